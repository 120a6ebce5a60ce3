/*
 * Codes 0 to 23 that select string parameters. Each member has an explicit value, so a code can be
 * passed or stored as an int without depending on declaration order.
 */
namespace evnerel{
    /// <summary>
    /// Codes for string parameters.
    /// </summary>
    public enum sparam
    {
      bas_sol_file_name = 0,
      data_file_name = 1,
      debug_file_name = 2,
      int_sol_file_name = 3,
      itr_sol_file_name = 4,
      mio_debug_string = 5,
      param_comment_sign = 6,
      param_read_file_name = 7,
      param_write_file_name = 8,
      read_mps_bou_name = 9,
      read_mps_obj_name = 10,
      read_mps_ran_name = 11,
      read_mps_rhs_name = 12,
      remote_access_token = 13,
      sensitivity_file_name = 14,
      sensitivity_res_file_name = 15,
      sol_filter_xc_low = 16,
      sol_filter_xc_upr = 17,
      sol_filter_xx_low = 18,
      sol_filter_xx_upr = 19,
      stat_file_name = 20,
      stat_key = 21,
      /// <summary>
      /// The parameter that the parameter-file test sets from a file line and reads back with
      /// getstrparam.
      /// </summary>
      stat_name = 22,
      write_lp_gen_var_name = 23
    } // enum
} // namespace
