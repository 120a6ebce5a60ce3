/*
 * Defines codes 0 to 4, and a zero-initialized value equals lo.
 */
namespace evnerel{
    public enum problemtype
    {
      lo = 0,
      qo = 1,
      qcqo = 2,
      conic = 3,
      mixed = 4
    } // enum
} // namespace
