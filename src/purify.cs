/*
 * Defines codes 0 to 4, where the first four match intpnthotstart and auto is added as 4.
 */
namespace evnerel{
    public enum purify
    {
      none = 0,
      primal = 1,
      dual = 2,
      primal_dual = 3,
      auto = 4
    } // enum
} // namespace
