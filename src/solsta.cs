/*
 * Integer codes 0 to 9 for a solution's status; an int cast gives these values, as when compared
 * with an integer info item.
 */
namespace evnerel{
    /// <summary>
    /// Solution status codes.
    /// </summary>
    public enum solsta
    {
      unknown = 0,
      optimal = 1,
      prim_feas = 2,
      dual_feas = 3,
      prim_and_dual_feas = 4,
      prim_infeas_cer = 5,
      dual_infeas_cer = 6,
      prim_illposed_cer = 7,
      dual_illposed_cer = 8,
      integer_optimal = 9
    } // enum
} // namespace
