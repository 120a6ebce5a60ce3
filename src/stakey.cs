namespace evnerel{
    /// <summary>
    /// Status keys of constraints, variables and cone members in a solution.
    /// </summary>
    public enum stakey
    {
      unk = 0,
      bas = 1,
      supbas = 2,
      low = 3,
      upr = 4,
      fix = 5,
      inf = 6
    } // enum
} // namespace
