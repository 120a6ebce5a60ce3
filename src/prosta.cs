/*
 * Defines nine status codes, 0 to 8; a zero-initialized value reads as unknown, and
 * prim_infeas_or_unbounded takes the last code.
 */
namespace evnerel{
    public enum prosta
    {
      unknown = 0,
      prim_and_dual_feas = 1,
      prim_feas = 2,
      dual_feas = 3,
      prim_infeas = 4,
      dual_infeas = 5,
      prim_and_dual_infeas = 6,
      ill_posed = 7,
      prim_infeas_or_unbounded = 8
    } // enum
} // namespace
