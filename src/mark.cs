namespace evnerel{
    /// <summary>
    /// Marks either a lower bound (0) or an upper bound (1).
    /// </summary>
    public enum mark
    {
      lo = 0,
      up = 1
    } // enum
} // namespace
