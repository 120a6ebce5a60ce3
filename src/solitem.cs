namespace evnerel{
    /// <summary>
    /// Items of a solution, as selected in getsolutionslice.
    /// </summary>
    public enum solitem
    {
      xc = 0,
      xx = 1,
      y = 2,
      slc = 3,
      suc = 4,
      slx = 5,
      sux = 6,
      snx = 7
    } // enum
} // namespace
