namespace evnerel{
    /// <summary>
    /// Classes of response codes, as returned by getresponseclass.
    /// </summary>
    public enum rescodetype
    {
      ok = 0,
      wrn = 1,
      trm = 2,
      err = 3,
      unk = 4
    } // enum
} // namespace
