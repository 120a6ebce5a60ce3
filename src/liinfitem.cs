/*
 * Defines 13 items with explicit codes 0 to 12 in alphabetical order; the bi_ and rd_ prefixes
 * also appear in dinfitem, but each enum numbers its own members.
 */
namespace evnerel{
    public enum liinfitem
    {
      bi_clean_dual_deg_iter = 0,
      bi_clean_dual_iter = 1,
      bi_clean_primal_deg_iter = 2,
      bi_clean_primal_iter = 3,
      bi_dual_iter = 4,
      bi_primal_iter = 5,
      intpnt_factor_num_nz = 6,
      mio_anz = 7,
      mio_intpnt_iter = 8,
      mio_presolved_anz = 9,
      mio_simplex_iter = 10,
      rd_numanz = 11,
      rd_numqnz = 12
    } // enum
} // namespace
