/*
 * Maps the text names of solver information items to their evnerel enum values. There are three
 * families: double-valued, int-valued and long-valued items. Each family is a pair of parallel
 * static arrays, a sorted name array and an enum array in the same order, so the index a binary
 * search finds among the names also picks the matching enum. The three lookup methods share this
 * pattern and differ only in which pair they read. They report an unknown name through a false
 * return instead of throwing, and since the arrays are set once at type initialization and never
 * written here, no call order is needed.
 */
using System;

// extra utility methods for the Fusion API
internal class SolverInfo {
  /// <summary>
  /// Every other member is static, so an instance carries no state and the lookups are called on
  /// the type itself.
  /// </summary>
  public SolverInfo() { }
  #region evnerel::SolverInfo Sorted name list
  /// <summary>
  /// Each name array is searched with Array.BinarySearch and an ordinal string comparison, so
  /// the entries must stay sorted in ordinal order. A name inserted out of order
  /// can make lookups of other names fail silently, returning false even though the name is
  /// present.
  /// </summary>
  static private string[] dinfnames = new string[] 
    { "biCleanDualTime", "biCleanPrimalTime", "biCleanTime", "biDualTime", "biPrimalTime", "biTime", "intpntDualFeas", "intpntDualObj", "intpntFactorNumFlops", "intpntOptStatus", "intpntOrderTime", "intpntPrimalFeas", "intpntPrimalObj", "intpntTime", "mioCliqueSeparationTime", "mioCmirSeparationTime", "mioConstructSolutionObj", "mioDualBoundAfterPresolve", "mioGmiSeparationTime", "mioImpliedBoundTime", "mioKnapsackCoverSeparationTime", "mioObjAbsGap", "mioObjBound", "mioObjInt", "mioObjRelGap", "mioProbingTime", "mioRootCutgenTime", "mioRootOptimizerTime", "mioRootPresolveTime", "mioTime", "mioUserObjCut", "optimizerTime", "presolveEliTime", "presolveLindepTime", "presolveTime", "primalRepairPenaltyObj", "qcqoReformulateMaxPerturbation", "qcqoReformulateTime", "qcqoReformulateWorstCholeskyColumnScaling", "qcqoReformulateWorstCholeskyDiagScaling", "rdTime", "simDualTime", "simFeas", "simObj", "simPrimalTime", "simTime", "solBasDualObj", "solBasDviolcon", "solBasDviolvar", "solBasNrmBarx", "solBasNrmSlc", "solBasNrmSlx", "solBasNrmSuc", "solBasNrmSux", "solBasNrmXc", "solBasNrmXx", "solBasNrmY", "solBasPrimalObj", "solBasPviolcon", "solBasPviolvar", "solItgNrmBarx", "solItgNrmXc", "solItgNrmXx", "solItgPrimalObj", "solItgPviolbarvar", "solItgPviolcon", "solItgPviolcones", "solItgPviolitg", "solItgPviolvar", "solItrDualObj", "solItrDviolbarvar", "solItrDviolcon", "solItrDviolcones", "solItrDviolvar", "solItrNrmBars", "solItrNrmBarx", "solItrNrmSlc", "solItrNrmSlx", "solItrNrmSnx", "solItrNrmSuc", "solItrNrmSux", "solItrNrmXc", "solItrNrmXx", "solItrNrmY", "solItrPrimalObj", "solItrPviolbarvar", "solItrPviolcon", "solItrPviolcones", "solItrPviolvar", "toConicTime" };
  /// <summary>
  /// Integer-valued item names, under the same ordinal-sort rule as the double names above. Ordinal
  /// order puts uppercase before lowercase, so "mioNumRepeatedPresolve" precedes "mioNumbin" ('R'
  /// sorts before 'b') and "optNumvar" precedes "optimizeResponse" ('N' before 'i'). A
  /// culture-aware or case-insensitive sort could reorder such pairs and break the search.
  /// </summary>
  static private string[] iinfnames = new string[] 
    { "anaProNumCon", "anaProNumConEq", "anaProNumConFr", "anaProNumConLo", "anaProNumConRa", "anaProNumConUp", "anaProNumVar", "anaProNumVarBin", "anaProNumVarCont", "anaProNumVarEq", "anaProNumVarFr", "anaProNumVarInt", "anaProNumVarLo", "anaProNumVarRa", "anaProNumVarUp", "intpntFactorDimDense", "intpntIter", "intpntNumThreads", "intpntSolveDual", "mioAbsgapSatisfied", "mioCliqueTableSize", "mioConstructSolution", "mioNodeDepth", "mioNumActiveNodes", "mioNumBranch", "mioNumCliqueCuts", "mioNumCmirCuts", "mioNumGomoryCuts", "mioNumImpliedBoundCuts", "mioNumIntSolutions", "mioNumKnapsackCoverCuts", "mioNumRelax", "mioNumRepeatedPresolve", "mioNumbin", "mioNumbinconevar", "mioNumcon", "mioNumcone", "mioNumconevar", "mioNumcont", "mioNumcontconevar", "mioNumdexpcones", "mioNumdpowcones", "mioNumint", "mioNumintconevar", "mioNumpexpcones", "mioNumppowcones", "mioNumqcones", "mioNumrqcones", "mioNumvar", "mioObjBoundDefined", "mioPresolvedNumbin", "mioPresolvedNumbinconevar", "mioPresolvedNumcon", "mioPresolvedNumcone", "mioPresolvedNumconevar", "mioPresolvedNumcont", "mioPresolvedNumcontconevar", "mioPresolvedNumdexpcones", "mioPresolvedNumdpowcones", "mioPresolvedNumint", "mioPresolvedNumintconevar", "mioPresolvedNumpexpcones", "mioPresolvedNumppowcones", "mioPresolvedNumqcones", "mioPresolvedNumrqcones", "mioPresolvedNumvar", "mioRelgapSatisfied", "mioTotalNumCuts", "mioUserObjCut", "optNumcon", "optNumvar", "optimizeResponse", "purifyDualSuccess", "purifyPrimalSuccess", "rdNumbarvar", "rdNumcon", "rdNumcone", "rdNumintvar", "rdNumq", "rdNumvar", "rdProtype", "simDualDegIter", "simDualHotstart", "simDualHotstartLu", "simDualInfIter", "simDualIter", "simNumcon", "simNumvar", "simPrimalDegIter", "simPrimalHotstart", "simPrimalHotstartLu", "simPrimalInfIter", "simPrimalIter", "simSolveDual", "solBasProsta", "solBasSolsta", "solItgProsta", "solItgSolsta", "solItrProsta", "solItrSolsta", "stoNumARealloc" };
  /// <summary>
  /// Long-integer item names, searched by getlintinf. Like the other name arrays it must stay in
  /// ordinal order and line up entry for entry with liinfsyms.
  /// </summary>
  static private string[] liinfnames = new string[] 
    { "biCleanDualDegIter", "biCleanDualIter", "biCleanPrimalDegIter", "biCleanPrimalIter", "biDualIter", "biPrimalIter", "intpntFactorNumNz", "mioAnz", "mioIntpntIter", "mioPresolvedAnz", "mioSimplexIter", "rdNumanz", "rdNumqnz" };
  /// <summary>
  /// Enum values for the double items, parallel to dinfnames: the value at index i must be the item
  /// whose name sits at index i. Inserting a name without inserting its enum at the same index
  /// shifts every later mapping by one, so later lookups still succeed but return the neighbouring
  /// item.
  /// </summary>
  static private evnerel.dinfitem[] dinfsyms =  new evnerel.dinfitem[] 
    { evnerel.dinfitem.bi_clean_dual_time, evnerel.dinfitem.bi_clean_primal_time, evnerel.dinfitem.bi_clean_time, evnerel.dinfitem.bi_dual_time, evnerel.dinfitem.bi_primal_time, evnerel.dinfitem.bi_time, evnerel.dinfitem.intpnt_dual_feas, evnerel.dinfitem.intpnt_dual_obj, evnerel.dinfitem.intpnt_factor_num_flops, evnerel.dinfitem.intpnt_opt_status, evnerel.dinfitem.intpnt_order_time, evnerel.dinfitem.intpnt_primal_feas, evnerel.dinfitem.intpnt_primal_obj, evnerel.dinfitem.intpnt_time, evnerel.dinfitem.mio_clique_separation_time, evnerel.dinfitem.mio_cmir_separation_time, evnerel.dinfitem.mio_construct_solution_obj, evnerel.dinfitem.mio_dual_bound_after_presolve, evnerel.dinfitem.mio_gmi_separation_time, evnerel.dinfitem.mio_implied_bound_time, evnerel.dinfitem.mio_knapsack_cover_separation_time, evnerel.dinfitem.mio_obj_abs_gap, evnerel.dinfitem.mio_obj_bound, evnerel.dinfitem.mio_obj_int, evnerel.dinfitem.mio_obj_rel_gap, evnerel.dinfitem.mio_probing_time, evnerel.dinfitem.mio_root_cutgen_time, evnerel.dinfitem.mio_root_optimizer_time, evnerel.dinfitem.mio_root_presolve_time, evnerel.dinfitem.mio_time, evnerel.dinfitem.mio_user_obj_cut, evnerel.dinfitem.optimizer_time, evnerel.dinfitem.presolve_eli_time, evnerel.dinfitem.presolve_lindep_time, evnerel.dinfitem.presolve_time, evnerel.dinfitem.primal_repair_penalty_obj, evnerel.dinfitem.qcqo_reformulate_max_perturbation, evnerel.dinfitem.qcqo_reformulate_time, evnerel.dinfitem.qcqo_reformulate_worst_cholesky_column_scaling, evnerel.dinfitem.qcqo_reformulate_worst_cholesky_diag_scaling, evnerel.dinfitem.rd_time, evnerel.dinfitem.sim_dual_time, evnerel.dinfitem.sim_feas, evnerel.dinfitem.sim_obj, evnerel.dinfitem.sim_primal_time, evnerel.dinfitem.sim_time, evnerel.dinfitem.sol_bas_dual_obj, evnerel.dinfitem.sol_bas_dviolcon, evnerel.dinfitem.sol_bas_dviolvar, evnerel.dinfitem.sol_bas_nrm_barx, evnerel.dinfitem.sol_bas_nrm_slc, evnerel.dinfitem.sol_bas_nrm_slx, evnerel.dinfitem.sol_bas_nrm_suc, evnerel.dinfitem.sol_bas_nrm_sux, evnerel.dinfitem.sol_bas_nrm_xc, evnerel.dinfitem.sol_bas_nrm_xx, evnerel.dinfitem.sol_bas_nrm_y, evnerel.dinfitem.sol_bas_primal_obj, evnerel.dinfitem.sol_bas_pviolcon, evnerel.dinfitem.sol_bas_pviolvar, evnerel.dinfitem.sol_itg_nrm_barx, evnerel.dinfitem.sol_itg_nrm_xc, evnerel.dinfitem.sol_itg_nrm_xx, evnerel.dinfitem.sol_itg_primal_obj, evnerel.dinfitem.sol_itg_pviolbarvar, evnerel.dinfitem.sol_itg_pviolcon, evnerel.dinfitem.sol_itg_pviolcones, evnerel.dinfitem.sol_itg_pviolitg, evnerel.dinfitem.sol_itg_pviolvar, evnerel.dinfitem.sol_itr_dual_obj, evnerel.dinfitem.sol_itr_dviolbarvar, evnerel.dinfitem.sol_itr_dviolcon, evnerel.dinfitem.sol_itr_dviolcones, evnerel.dinfitem.sol_itr_dviolvar, evnerel.dinfitem.sol_itr_nrm_bars, evnerel.dinfitem.sol_itr_nrm_barx, evnerel.dinfitem.sol_itr_nrm_slc, evnerel.dinfitem.sol_itr_nrm_slx, evnerel.dinfitem.sol_itr_nrm_snx, evnerel.dinfitem.sol_itr_nrm_suc, evnerel.dinfitem.sol_itr_nrm_sux, evnerel.dinfitem.sol_itr_nrm_xc, evnerel.dinfitem.sol_itr_nrm_xx, evnerel.dinfitem.sol_itr_nrm_y, evnerel.dinfitem.sol_itr_primal_obj, evnerel.dinfitem.sol_itr_pviolbarvar, evnerel.dinfitem.sol_itr_pviolcon, evnerel.dinfitem.sol_itr_pviolcones, evnerel.dinfitem.sol_itr_pviolvar, evnerel.dinfitem.to_conic_time };
  /// <summary>
  /// Parallel to iinfnames in the same way. For example the name "mioNumbin" and the value
  /// mio_numbin must share an index, as must "optimizeResponse" and optimize_response.
  /// </summary>
  static private evnerel.iinfitem[] iinfsyms =  new evnerel.iinfitem[] 
    { evnerel.iinfitem.ana_pro_num_con, evnerel.iinfitem.ana_pro_num_con_eq, evnerel.iinfitem.ana_pro_num_con_fr, evnerel.iinfitem.ana_pro_num_con_lo, evnerel.iinfitem.ana_pro_num_con_ra, evnerel.iinfitem.ana_pro_num_con_up, evnerel.iinfitem.ana_pro_num_var, evnerel.iinfitem.ana_pro_num_var_bin, evnerel.iinfitem.ana_pro_num_var_cont, evnerel.iinfitem.ana_pro_num_var_eq, evnerel.iinfitem.ana_pro_num_var_fr, evnerel.iinfitem.ana_pro_num_var_int, evnerel.iinfitem.ana_pro_num_var_lo, evnerel.iinfitem.ana_pro_num_var_ra, evnerel.iinfitem.ana_pro_num_var_up, evnerel.iinfitem.intpnt_factor_dim_dense, evnerel.iinfitem.intpnt_iter, evnerel.iinfitem.intpnt_num_threads, evnerel.iinfitem.intpnt_solve_dual, evnerel.iinfitem.mio_absgap_satisfied, evnerel.iinfitem.mio_clique_table_size, evnerel.iinfitem.mio_construct_solution, evnerel.iinfitem.mio_node_depth, evnerel.iinfitem.mio_num_active_nodes, evnerel.iinfitem.mio_num_branch, evnerel.iinfitem.mio_num_clique_cuts, evnerel.iinfitem.mio_num_cmir_cuts, evnerel.iinfitem.mio_num_gomory_cuts, evnerel.iinfitem.mio_num_implied_bound_cuts, evnerel.iinfitem.mio_num_int_solutions, evnerel.iinfitem.mio_num_knapsack_cover_cuts, evnerel.iinfitem.mio_num_relax, evnerel.iinfitem.mio_num_repeated_presolve, evnerel.iinfitem.mio_numbin, evnerel.iinfitem.mio_numbinconevar, evnerel.iinfitem.mio_numcon, evnerel.iinfitem.mio_numcone, evnerel.iinfitem.mio_numconevar, evnerel.iinfitem.mio_numcont, evnerel.iinfitem.mio_numcontconevar, evnerel.iinfitem.mio_numdexpcones, evnerel.iinfitem.mio_numdpowcones, evnerel.iinfitem.mio_numint, evnerel.iinfitem.mio_numintconevar, evnerel.iinfitem.mio_numpexpcones, evnerel.iinfitem.mio_numppowcones, evnerel.iinfitem.mio_numqcones, evnerel.iinfitem.mio_numrqcones, evnerel.iinfitem.mio_numvar, evnerel.iinfitem.mio_obj_bound_defined, evnerel.iinfitem.mio_presolved_numbin, evnerel.iinfitem.mio_presolved_numbinconevar, evnerel.iinfitem.mio_presolved_numcon, evnerel.iinfitem.mio_presolved_numcone, evnerel.iinfitem.mio_presolved_numconevar, evnerel.iinfitem.mio_presolved_numcont, evnerel.iinfitem.mio_presolved_numcontconevar, evnerel.iinfitem.mio_presolved_numdexpcones, evnerel.iinfitem.mio_presolved_numdpowcones, evnerel.iinfitem.mio_presolved_numint, evnerel.iinfitem.mio_presolved_numintconevar, evnerel.iinfitem.mio_presolved_numpexpcones, evnerel.iinfitem.mio_presolved_numppowcones, evnerel.iinfitem.mio_presolved_numqcones, evnerel.iinfitem.mio_presolved_numrqcones, evnerel.iinfitem.mio_presolved_numvar, evnerel.iinfitem.mio_relgap_satisfied, evnerel.iinfitem.mio_total_num_cuts, evnerel.iinfitem.mio_user_obj_cut, evnerel.iinfitem.opt_numcon, evnerel.iinfitem.opt_numvar, evnerel.iinfitem.optimize_response, evnerel.iinfitem.purify_dual_success, evnerel.iinfitem.purify_primal_success, evnerel.iinfitem.rd_numbarvar, evnerel.iinfitem.rd_numcon, evnerel.iinfitem.rd_numcone, evnerel.iinfitem.rd_numintvar, evnerel.iinfitem.rd_numq, evnerel.iinfitem.rd_numvar, evnerel.iinfitem.rd_protype, evnerel.iinfitem.sim_dual_deg_iter, evnerel.iinfitem.sim_dual_hotstart, evnerel.iinfitem.sim_dual_hotstart_lu, evnerel.iinfitem.sim_dual_inf_iter, evnerel.iinfitem.sim_dual_iter, evnerel.iinfitem.sim_numcon, evnerel.iinfitem.sim_numvar, evnerel.iinfitem.sim_primal_deg_iter, evnerel.iinfitem.sim_primal_hotstart, evnerel.iinfitem.sim_primal_hotstart_lu, evnerel.iinfitem.sim_primal_inf_iter, evnerel.iinfitem.sim_primal_iter, evnerel.iinfitem.sim_solve_dual, evnerel.iinfitem.sol_bas_prosta, evnerel.iinfitem.sol_bas_solsta, evnerel.iinfitem.sol_itg_prosta, evnerel.iinfitem.sol_itg_solsta, evnerel.iinfitem.sol_itr_prosta, evnerel.iinfitem.sol_itr_solsta, evnerel.iinfitem.sto_num_a_realloc };
  /// <summary>
  /// Parallel to liinfnames. Both arrays hold 13 entries, running from bi_clean_dual_deg_iter to
  /// rd_numqnz in the same order as the names.
  /// </summary>
  static private evnerel.liinfitem[] liinfsyms =  new evnerel.liinfitem[] 
    { evnerel.liinfitem.bi_clean_dual_deg_iter, evnerel.liinfitem.bi_clean_dual_iter, evnerel.liinfitem.bi_clean_primal_deg_iter, evnerel.liinfitem.bi_clean_primal_iter, evnerel.liinfitem.bi_dual_iter, evnerel.liinfitem.bi_primal_iter, evnerel.liinfitem.intpnt_factor_num_nz, evnerel.liinfitem.mio_anz, evnerel.liinfitem.mio_intpnt_iter, evnerel.liinfitem.mio_presolved_anz, evnerel.liinfitem.mio_simplex_iter, evnerel.liinfitem.rd_numanz, evnerel.liinfitem.rd_numqnz };

  #endregion
  #region evnerel::SolverInfo extra methods
  /// <summary>
  /// Looks up a double-valued item by its exact, case-sensitive name and returns whether it was
  /// found. The out value means something only when the result is true.
  /// </summary>
  protected internal static bool getdouinf(string infname, out evnerel.dinfitem itm) {
    // BinarySearch returns the index of a match, or a negative number (the bitwise complement of
    // the insertion point) when there is none, so only the sign is tested. For example "mioTime"
    // yields its own index and maps to dinfitem.mio_time, while "MioTime" or "mioTimes" yields a
    // negative value.
    int pos=System.Array.BinarySearch<String>(dinfnames, infname, System.StringComparer.Ordinal);
    // The found index is used directly on dinfsyms, which is why the two arrays must share order
    // and length. On a miss the out parameter must still be assigned, so it gets the array's first
    // enum, bi_clean_dual_time. That is a real item, so a caller that ignores the false return
    // would silently read it.
    if (pos>=0) { itm = dinfsyms[pos]; return true; }
    else { itm = dinfsyms[0]; return false; } // 0 is the default value
  }
  /// <summary>
  /// Same lookup as getdouinf over the integer item tables; for instance "rdNumcon" maps to
  /// iinfitem.rd_numcon.
  /// </summary>
  protected internal static bool getintinf(string infname, out evnerel.iinfitem itm) {
    // The comparer must match the order the names were sorted in. Searching with a different
    // comparer can send the search into the wrong half of the array and miss names that are
    // present.
    int pos=System.Array.BinarySearch<String>(iinfnames, infname, System.StringComparer.Ordinal);
    // A hit indexes iinfsyms with the same position. A miss sets itm to ana_pro_num_con, the first
    // entry, so callers must check the returned bool before using it.
    if (pos>=0) { itm = iinfsyms[pos]; return true; }
    else { itm = iinfsyms[0]; return false; } // 0 is the default value
  }
  /// <summary>
  /// Same lookup over the long-integer tables; for example "mioSimplexIter" maps to
  /// liinfitem.mio_simplex_iter and "mioAnz" to liinfitem.mio_anz.
  /// </summary>
  protected internal  static bool getlintinf(string infname, out evnerel.liinfitem itm) {
    // Ordinal search over the short long-integer name list; a name that belongs to the double or
    // int families, such as "mioTime", is not found here and gives a negative result.
    int pos=System.Array.BinarySearch<String>(liinfnames, infname, System.StringComparer.Ordinal);
    // On a miss the out value is bi_clean_dual_deg_iter, the first entry, and the false return is
    // the only sign the name was unknown.
    if (pos>=0) { itm = liinfsyms[pos]; return true; }
    else { itm = liinfsyms[0]; return false; } // 0 is the default value
  }
  #endregion
} // class SolverInfo
