/*
 * Defines codes 0 to 3, and a zero-initialized value equals none.
 */
namespace evnerel{
    public enum intpnthotstart
    {
      none = 0,
      primal = 1,
      dual = 2,
      primal_dual = 3
    } // enum
} // namespace
