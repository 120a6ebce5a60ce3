namespace evnerel{
    /// <summary>
    /// Stream types that a Stream can be linked to.
    /// </summary>
    public enum streamtype
    {
      log = 0,
      msg = 1,
      err = 2,
      wrn = 3
    } // enum
} // namespace
