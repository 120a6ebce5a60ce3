namespace evnerel{
    /// <summary>
    /// Variable types: continuous or integer.
    /// </summary>
    public enum variabletype
    {
      type_cont = 0,
      type_int = 1
    } // enum
} // namespace
