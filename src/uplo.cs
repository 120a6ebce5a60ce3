namespace evnerel{
    /// <summary>
    /// Selects the lower or upper triangular part of a matrix.
    /// </summary>
    public enum uplo
    {
      lo = 0,
      up = 1
    } // enum
} // namespace
