namespace evnerel{
    /// <summary>
    /// Storage types of symmetric matrices.
    /// </summary>
    public enum symmattype
    {
      sparse = 0
    } // enum
} // namespace
