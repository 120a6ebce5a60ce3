namespace evnerel{
    /// <summary>
    /// Selects whether a matrix is transposed.
    /// </summary>
    public enum transpose
    {
      no = 0,
      yes = 1
    } // enum
} // namespace
