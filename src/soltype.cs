namespace evnerel{
    /// <summary>
    /// Solution types: the interior, basic and integer solution.
    /// </summary>
    public enum soltype
    {
      itr = 0,
      bas = 1,
      itg = 2
    } // enum
} // namespace
