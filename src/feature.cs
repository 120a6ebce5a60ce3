namespace evnerel{
    /// <summary>
    /// Only two members, numbered 0 and 1.
    /// </summary>
    public enum feature
    {
      pts = 0,
      pton = 1
    } // enum
} // namespace
