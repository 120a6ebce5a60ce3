/*
 * Defines codes 0 to 2, and a zero-initialized value equals gen.
 */
namespace evnerel{
    public enum nametype
    {
      gen = 0,
      mps = 1,
      lp = 2
    } // enum
} // namespace
