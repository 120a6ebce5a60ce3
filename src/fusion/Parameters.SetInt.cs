/*
 * Checks an integer setting by name and passes it to the model's task under a fixed solver key.
 * SetParameter runs one long if/else-if chain of string comparisons, and the first branch whose
 * name matches decides the outcome. A matching branch either forwards the value through
 * M.Task_put_param, sometimes after a range check, or throws ParameterError. A failed range check
 * throws before anything is sent. Names with an MSK_IPAR key pass the value as an int, names with
 * an MSK_DPAR key widen it to double first, and a third group rejects every int outright.
 */
using System;
using evnerel;

namespace evnerel.fusion
{
  /// <summary>
  /// Collection of functions for sending parameters to the Evnerel task in the model object.
  /// </summary>
  public partial class Parameters
  {
    /// <summary>
    /// Matching uses C# string ==, which compares characters exactly, so "NumThreads" does not
    /// select the "numThreads" branch. A null name equals none of the literals. Like any unlisted
    /// name, it falls through to the final else, which throws ParameterError("Unknown parameter")
    /// without naming what was passed. M is dereferenced only inside branches that call
    /// Task_put_param. So a null model paired with a rejected or unknown name still produces
    /// ParameterError rather than a NullReferenceException.
    /// </summary>
    static public void SetParameter (Model M, String name, int value)
    {
      if (name == "autoUpdateSolInfo")
      {
        // This branch throws without reading value, so no int, not even 0 or 1, can set this
        // parameter through this method. Many later names follow the same pattern. The message
        // includes the parameter name, which lets a caller tell "known name, rejected" apart from
        // the generic unknown-name message at the end.
        throw new ParameterError("Invalid value for parameter (autoUpdateSolInfo)");
      }
      else if (name == "removeUnusedSolutions")
      {
        throw new ParameterError("Invalid value for parameter (removeUnusedSolutions)");
      }
      else if (name == "numThreads")
      {
        // The cast is an identity conversion, so value_ always equals value here and in every
        // other int branch.
        int value_ = (int)value;
        // Only a lower bound applies: numThreads = 0 is accepted and forwarded, and -1 throws.
        // This method sets no upper limit, so int.MaxValue is passed through unchanged.
        if (0 <= value_) { M.Task_put_param("MSK_IPAR_NUM_THREADS", value_); }
        else { throw new ParameterError("Invalid value for parameter (numThreads)"); }
      }
      else if (name == "intpntMultiThread")
      {
        throw new ParameterError("Invalid value for parameter (intpntMultiThread)");
      }
      else if (name == "mtSpincount")
      {
        int value_ = (int)value;
        // Both ends are inclusive: 0 and 1000000000 are forwarded, and 1000000001 throws. Because
        // && short-circuits, a negative value fails the first test and the upper comparison is
        // never evaluated.
        if (0 <= value_ && value_ <= 1000000000) { M.Task_put_param("MSK_IPAR_MT_SPINCOUNT", value_); }
        else { throw new ParameterError("Invalid value for parameter (mtSpincount)"); }
      }
      else if (name == "optimizer")
      {
        throw new ParameterError("Invalid value for parameter (optimizer)");
      }
      else if (name == "biMaxIterations")
      {
        int value_ = (int)value;
        // The non-negative check used for numThreads recurs for most MSK_IPAR names below. Each
        // copy differs only in its key string and message, so changing the rule for one name means
        // editing that branch alone.
        if (0 <= value_) { M.Task_put_param("MSK_IPAR_BI_MAX_ITERATIONS", value_); }
        else { throw new ParameterError("Invalid value for parameter (biMaxIterations)"); }
      }
      else if (name == "licenseTrhExpiryWrn")
      {
        int value_ = (int)value;
        if (0 <= value_) { M.Task_put_param("MSK_IPAR_LICENSE_TRH_EXPIRY_WRN", value_); }
        else { throw new ParameterError("Invalid value for parameter (licenseTrhExpiryWrn)"); }
      }
      else if (name == "logCutSecondOpt")
      {
        int value_ = (int)value;
        if (0 <= value_) { M.Task_put_param("MSK_IPAR_LOG_CUT_SECOND_OPT", value_); }
        else { throw new ParameterError("Invalid value for parameter (logCutSecondOpt)"); }
      }
      else if (name == "logResponse")
      {
        int value_ = (int)value;
        if (0 <= value_) { M.Task_put_param("MSK_IPAR_LOG_RESPONSE", value_); }
        else { throw new ParameterError("Invalid value for parameter (logResponse)"); }
      }
      else if (name == "logLocalInfo")
      {
        throw new ParameterError("Invalid value for parameter (logLocalInfo)");
      }
      else if (name == "logBi")
      {
        int value_ = (int)value;
        if (0 <= value_) { M.Task_put_param("MSK_IPAR_LOG_BI", value_); }
        else { throw new ParameterError("Invalid value for parameter (logBi)"); }
      }
      else if (name == "logBiFreq")
      {
        int value_ = (int)value;
        if (0 <= value_) { M.Task_put_param("MSK_IPAR_LOG_BI_FREQ", value_); }
        else { throw new ParameterError("Invalid value for parameter (logBiFreq)"); }
      }
      else if (name == "biCleanOptimizer")
      {
        throw new ParameterError("Invalid value for parameter (biCleanOptimizer)");
      }
      else if (name == "intpntStartingPoint")
      {
        throw new ParameterError("Invalid value for parameter (intpntStartingPoint)");
      }
      else if (name == "intpntDiffStep")
      {
        throw new ParameterError("Invalid value for parameter (intpntDiffStep)");
      }
      else if (name == "intpntScaling")
      {
        throw new ParameterError("Invalid value for parameter (intpntScaling)");
      }
      else if (name == "intpntSolveForm")
      {
        throw new ParameterError("Invalid value for parameter (intpntSolveForm)");
      }
      else if (name == "logIntpnt")
      {
        int value_ = (int)value;
        if (0 <= value_) { M.Task_put_param("MSK_IPAR_LOG_INTPNT", value_); }
        else { throw new ParameterError("Invalid value for parameter (logIntpnt)"); }
      }
      else if (name == "intpntMaxIterations")
      {
        int value_ = (int)value;
        if (0 <= value_) { M.Task_put_param("MSK_IPAR_INTPNT_MAX_ITERATIONS", value_); }
        else { throw new ParameterError("Invalid value for parameter (intpntMaxIterations)"); }
      }
      else if (name == "intpntOffColTrh")
      {
        int value_ = (int)value;
        if (0 <= value_) { M.Task_put_param("MSK_IPAR_INTPNT_OFF_COL_TRH", value_); }
        else { throw new ParameterError("Invalid value for parameter (intpntOffColTrh)"); }
      }
      else if (name == "intpntOrderMethod")
      {
        throw new ParameterError("Invalid value for parameter (intpntOrderMethod)");
      }
      else if (name == "intpntOrderGpNumSeeds")
      {
        int value_ = (int)value;
        if (0 <= value_) { M.Task_put_param("MSK_IPAR_INTPNT_ORDER_GP_NUM_SEEDS", value_); }
        else { throw new ParameterError("Invalid value for parameter (intpntOrderGpNumSeeds)"); }
      }
      else if (name == "intpntBasis")
      {
        throw new ParameterError("Invalid value for parameter (intpntBasis)");
      }
      else if (name == "biIgnoreMaxIter")
      {
        throw new ParameterError("Invalid value for parameter (biIgnoreMaxIter)");
      }
      else if (name == "biIgnoreNumError")
      {
        throw new ParameterError("Invalid value for parameter (biIgnoreNumError)");
      }
      else if (name == "intpntMaxNumCor")
      {
        int value_ = (int)value;
        // The floor here is -1 rather than 0. intpntMaxNumCor = -1 is forwarded, and -2 throws.
        // There is no upper end.
        if (-1 <= value_) { M.Task_put_param("MSK_IPAR_INTPNT_MAX_NUM_COR", value_); }
        else { throw new ParameterError("Invalid value for parameter (intpntMaxNumCor)"); }
      }
      else if (name == "presolveUse")
      {
        throw new ParameterError("Invalid value for parameter (presolveUse)");
      }
      else if (name == "presolveLevel")
      {
        int value_ = (int)value;
        // No range check at all: any int, negative or not, goes straight to Task_put_param, so
        // this branch never throws ParameterError itself. The same unchecked path applies to
        // presolveMaxNumPass, presolveEliminatorMaxNumTries, presolveEliminatorMaxFill,
        // mioMaxNumRelaxs, mioMaxNumBranches, mioMaxNumSolutions, mioHeuristicLevel,
        // presolveLindepRelWorkTrh and presolveLindepAbsWorkTrh.
        M.Task_put_param("MSK_IPAR_PRESOLVE_LEVEL", value_);
      }
      else if (name == "logPresolve")
      {
        int value_ = (int)value;
        if (0 <= value_) { M.Task_put_param("MSK_IPAR_LOG_PRESOLVE", value_); }
        else { throw new ParameterError("Invalid value for parameter (logPresolve)"); }
      }
      else if (name == "presolveLindepUse")
      {
        throw new ParameterError("Invalid value for parameter (presolveLindepUse)");
      }
      else if (name == "presolveMaxNumPass")
      {
        int value_ = (int)value;
        M.Task_put_param("MSK_IPAR_PRESOLVE_MAX_NUM_PASS", value_);
      }
      else if (name == "presolveEliminatorMaxNumTries")
      {
        int value_ = (int)value;
        M.Task_put_param("MSK_IPAR_PRESOLVE_ELIMINATOR_MAX_NUM_TRIES", value_);
      }
      else if (name == "presolveEliminatorMaxFill")
      {
        int value_ = (int)value;
        M.Task_put_param("MSK_IPAR_PRESOLVE_ELIMINATOR_MAX_FILL", value_);
      }
      else if (name == "simPrimalCrash")
      {
        int value_ = (int)value;
        if (0 <= value_) { M.Task_put_param("MSK_IPAR_SIM_PRIMAL_CRASH", value_); }
        else { throw new ParameterError("Invalid value for parameter (simPrimalCrash)"); }
      }
      else if (name == "logSim")
      {
        int value_ = (int)value;
        if (0 <= value_) { M.Task_put_param("MSK_IPAR_LOG_SIM", value_); }
        else { throw new ParameterError("Invalid value for parameter (logSim)"); }
      }
      else if (name == "logSimMinor")
      {
        int value_ = (int)value;
        if (0 <= value_) { M.Task_put_param("MSK_IPAR_LOG_SIM_MINOR", value_); }
        else { throw new ParameterError("Invalid value for parameter (logSimMinor)"); }
      }
      else if (name == "logSimFreq")
      {
        int value_ = (int)value;
        if (0 <= value_) { M.Task_put_param("MSK_IPAR_LOG_SIM_FREQ", value_); }
        else { throw new ParameterError("Invalid value for parameter (logSimFreq)"); }
      }
      else if (name == "simPrimalRestrictSelection")
      {
        int value_ = (int)value;
        // Closed range 0 to 100: 100 is forwarded, while 101 and -1 throw.
        // simDualRestrictSelection below applies the identical range.
        if (0 <= value_ && value_ <= 100) { M.Task_put_param("MSK_IPAR_SIM_PRIMAL_RESTRICT_SELECTION", value_); }
        else { throw new ParameterError("Invalid value for parameter (simPrimalRestrictSelection)"); }
      }
      else if (name == "simPrimalSelection")
      {
        throw new ParameterError("Invalid value for parameter (simPrimalSelection)");
      }
      else if (name == "simDualRestrictSelection")
      {
        int value_ = (int)value;
        if (0 <= value_ && value_ <= 100) { M.Task_put_param("MSK_IPAR_SIM_DUAL_RESTRICT_SELECTION", value_); }
        else { throw new ParameterError("Invalid value for parameter (simDualRestrictSelection)"); }
      }
      else if (name == "simDualSelection")
      {
        throw new ParameterError("Invalid value for parameter (simDualSelection)");
      }
      else if (name == "simMaxIterations")
      {
        int value_ = (int)value;
        if (0 <= value_) { M.Task_put_param("MSK_IPAR_SIM_MAX_ITERATIONS", value_); }
        else { throw new ParameterError("Invalid value for parameter (simMaxIterations)"); }
      }
      else if (name == "simHotstartLu")
      {
        throw new ParameterError("Invalid value for parameter (simHotstartLu)");
      }
      else if (name == "simRefactorFreq")
      {
        int value_ = (int)value;
        if (0 <= value_) { M.Task_put_param("MSK_IPAR_SIM_REFACTOR_FREQ", value_); }
        else { throw new ParameterError("Invalid value for parameter (simRefactorFreq)"); }
      }
      else if (name == "simSeed")
      {
        int value_ = (int)value;
        // The upper bound 32749 is inclusive: simSeed = 32749 is accepted, and 32750 throws.
        if (0 <= value_ && value_ <= 32749) { M.Task_put_param("MSK_IPAR_SIM_SEED", value_); }
        else { throw new ParameterError("Invalid value for parameter (simSeed)"); }
      }
      else if (name == "mioMode")
      {
        throw new ParameterError("Invalid value for parameter (mioMode)");
      }
      else if (name == "logMio")
      {
        int value_ = (int)value;
        if (0 <= value_) { M.Task_put_param("MSK_IPAR_LOG_MIO", value_); }
        else { throw new ParameterError("Invalid value for parameter (logMio)"); }
      }
      else if (name == "logMioFreq")
      {
        int value_ = (int)value;
        // Unlike logMio just above, logMioFreq is not range checked, so a negative value is
        // forwarded as is.
        M.Task_put_param("MSK_IPAR_LOG_MIO_FREQ", value_);
      }
      else if (name == "mioMaxNumRelaxs")
      {
        int value_ = (int)value;
        M.Task_put_param("MSK_IPAR_MIO_MAX_NUM_RELAXS", value_);
      }
      else if (name == "mioMaxNumBranches")
      {
        int value_ = (int)value;
        M.Task_put_param("MSK_IPAR_MIO_MAX_NUM_BRANCHES", value_);
      }
      else if (name == "mioMaxNumRootCutRounds")
      {
        int value_ = (int)value;
        if (0 <= value_) { M.Task_put_param("MSK_IPAR_MIO_MAX_NUM_ROOT_CUT_ROUNDS", value_); }
        else { throw new ParameterError("Invalid value for parameter (mioMaxNumRootCutRounds)"); }
      }
      else if (name == "mioMaxNumSolutions")
      {
        int value_ = (int)value;
        M.Task_put_param("MSK_IPAR_MIO_MAX_NUM_SOLUTIONS", value_);
      }
      else if (name == "mioNodeSelection")
      {
        throw new ParameterError("Invalid value for parameter (mioNodeSelection)");
      }
      else if (name == "mioHeuristicLevel")
      {
        int value_ = (int)value;
        M.Task_put_param("MSK_IPAR_MIO_HEURISTIC_LEVEL", value_);
      }
      else if (name == "mioProbingLevel")
      {
        int value_ = (int)value;
        // This narrow two-sided range lets only five values pass: -1, 0, 1, 2 and 3.
        // mioCutSelectionLevel (-1..1), mioVbDetectionLevel (-1..2), mioRootRepeatPresolveLevel
        // (-1..1) and mioFeaspumpLevel (-1..2) use the same shape with their own upper ends.
        if (-1 <= value_ && value_ <= 3) { M.Task_put_param("MSK_IPAR_MIO_PROBING_LEVEL", value_); }
        else { throw new ParameterError("Invalid value for parameter (mioProbingLevel)"); }
      }
      else if (name == "mioCutSelectionLevel")
      {
        int value_ = (int)value;
        if (-1 <= value_ && value_ <= 1) { M.Task_put_param("MSK_IPAR_MIO_CUT_SELECTION_LEVEL", value_); }
        else { throw new ParameterError("Invalid value for parameter (mioCutSelectionLevel)"); }
      }
      else if (name == "mioVbDetectionLevel")
      {
        int value_ = (int)value;
        if (-1 <= value_ && value_ <= 2) { M.Task_put_param("MSK_IPAR_MIO_VB_DETECTION_LEVEL", value_); }
        else { throw new ParameterError("Invalid value for parameter (mioVbDetectionLevel)"); }
      }
      else if (name == "mioBranchDir")
      {
        throw new ParameterError("Invalid value for parameter (mioBranchDir)");
      }
      else if (name == "mioRootOptimizer")
      {
        throw new ParameterError("Invalid value for parameter (mioRootOptimizer)");
      }
      else if (name == "mioNodeOptimizer")
      {
        throw new ParameterError("Invalid value for parameter (mioNodeOptimizer)");
      }
      else if (name == "mioPerspectiveReformulate")
      {
        throw new ParameterError("Invalid value for parameter (mioPerspectiveReformulate)");
      }
      else if (name == "mioPropagateObjectiveConstraint")
      {
        throw new ParameterError("Invalid value for parameter (mioPropagateObjectiveConstraint)");
      }
      else if (name == "mioSeed")
      {
        int value_ = (int)value;
        // Unlike simSeed, mioSeed has only a lower bound, so every non-negative int, including
        // int.MaxValue, is forwarded.
        if (0 <= value_) { M.Task_put_param("MSK_IPAR_MIO_SEED", value_); }
        else { throw new ParameterError("Invalid value for parameter (mioSeed)"); }
      }
      else if (name == "mioConicOuterApproximation")
      {
        throw new ParameterError("Invalid value for parameter (mioConicOuterApproximation)");
      }
      else if (name == "writeLpQuotedNames")
      {
        throw new ParameterError("Invalid value for parameter (writeLpQuotedNames)");
      }
      else if (name == "writeLpLineWidth")
      {
        int value_ = (int)value;
        // The floor is 40, not 0: a width of 40 is forwarded and 39 throws. There is no upper
        // limit.
        if (40 <= value_) { M.Task_put_param("MSK_IPAR_WRITE_LP_LINE_WIDTH", value_); }
        else { throw new ParameterError("Invalid value for parameter (writeLpLineWidth)"); }
      }
      else if (name == "writeLpTermsPerLine")
      {
        int value_ = (int)value;
        if (0 <= value_) { M.Task_put_param("MSK_IPAR_WRITE_LP_TERMS_PER_LINE", value_); }
        else { throw new ParameterError("Invalid value for parameter (writeLpTermsPerLine)"); }
      }
      else if (name == "writeLpFullObj")
      {
        throw new ParameterError("Invalid value for parameter (writeLpFullObj)");
      }
      else if (name == "logInfeasAna")
      {
        int value_ = (int)value;
        if (0 <= value_) { M.Task_put_param("MSK_IPAR_LOG_INFEAS_ANA", value_); }
        else { throw new ParameterError("Invalid value for parameter (logInfeasAna)"); }
      }
      else if (name == "licenseWait")
      {
        throw new ParameterError("Invalid value for parameter (licenseWait)");
      }
      else if (name == "licenseSuppressExpireWrns")
      {
        throw new ParameterError("Invalid value for parameter (licenseSuppressExpireWrns)");
      }
      else if (name == "licensePauseTime")
      {
        int value_ = (int)value;
        // Closed range 0 to 1000000: 1000000 passes and 1000001 throws.
        if (0 <= value_ && value_ <= 1000000) { M.Task_put_param("MSK_IPAR_LICENSE_PAUSE_TIME", value_); }
        else { throw new ParameterError("Invalid value for parameter (licensePauseTime)"); }
      }
      else if (name == "licenseDebug")
      {
        throw new ParameterError("Invalid value for parameter (licenseDebug)");
      }
      else if (name == "log")
      {
        int value_ = (int)value;
        if (0 <= value_) { M.Task_put_param("MSK_IPAR_LOG", value_); }
        else { throw new ParameterError("Invalid value for parameter (log)"); }
      }
      else if (name == "logExpand")
      {
        int value_ = (int)value;
        if (0 <= value_) { M.Task_put_param("MSK_IPAR_LOG_EXPAND", value_); }
        else { throw new ParameterError("Invalid value for parameter (logExpand)"); }
      }
      else if (name == "logFile")
      {
        int value_ = (int)value;
        if (0 <= value_) { M.Task_put_param("MSK_IPAR_LOG_FILE", value_); }
        else { throw new ParameterError("Invalid value for parameter (logFile)"); }
      }
      else if (name == "logOrder")
      {
        int value_ = (int)value;
        if (0 <= value_) { M.Task_put_param("MSK_IPAR_LOG_ORDER", value_); }
        else { throw new ParameterError("Invalid value for parameter (logOrder)"); }
      }
      else if (name == "simScaling")
      {
        throw new ParameterError("Invalid value for parameter (simScaling)");
      }
      else if (name == "simScalingMethod")
      {
        throw new ParameterError("Invalid value for parameter (simScalingMethod)");
      }
      else if (name == "simPrimalPhaseoneMethod")
      {
        int value_ = (int)value;
        // Both phase-one settings share the closed range 0 to 10: 10 is forwarded and 11 throws.
        if (0 <= value_ && value_ <= 10) { M.Task_put_param("MSK_IPAR_SIM_PRIMAL_PHASEONE_METHOD", value_); }
        else { throw new ParameterError("Invalid value for parameter (simPrimalPhaseoneMethod)"); }
      }
      else if (name == "simDualPhaseoneMethod")
      {
        int value_ = (int)value;
        if (0 <= value_ && value_ <= 10) { M.Task_put_param("MSK_IPAR_SIM_DUAL_PHASEONE_METHOD", value_); }
        else { throw new ParameterError("Invalid value for parameter (simDualPhaseoneMethod)"); }
      }
      else if (name == "simMaxNumSetbacks")
      {
        int value_ = (int)value;
        if (0 <= value_) { M.Task_put_param("MSK_IPAR_SIM_MAX_NUM_SETBACKS", value_); }
        else { throw new ParameterError("Invalid value for parameter (simMaxNumSetbacks)"); }
      }
      else if (name == "simHotstart")
      {
        throw new ParameterError("Invalid value for parameter (simHotstart)");
      }
      else if (name == "simBasisFactorUse")
      {
        throw new ParameterError("Invalid value for parameter (simBasisFactorUse)");
      }
      else if (name == "simDegen")
      {
        throw new ParameterError("Invalid value for parameter (simDegen)");
      }
      else if (name == "simReformulation")
      {
        throw new ParameterError("Invalid value for parameter (simReformulation)");
      }
      else if (name == "simExploitDupvec")
      {
        throw new ParameterError("Invalid value for parameter (simExploitDupvec)");
      }
      else if (name == "simSaveLu")
      {
        throw new ParameterError("Invalid value for parameter (simSaveLu)");
      }
      else if (name == "simNonSingular")
      {
        throw new ParameterError("Invalid value for parameter (simNonSingular)");
      }
      else if (name == "simDualCrash")
      {
        int value_ = (int)value;
        if (0 <= value_) { M.Task_put_param("MSK_IPAR_SIM_DUAL_CRASH", value_); }
        else { throw new ParameterError("Invalid value for parameter (simDualCrash)"); }
      }
      else if (name == "infeasPreferPrimal")
      {
        throw new ParameterError("Invalid value for parameter (infeasPreferPrimal)");
      }
      else if (name == "mioRootRepeatPresolveLevel")
      {
        int value_ = (int)value;
        if (-1 <= value_ && value_ <= 1) { M.Task_put_param("MSK_IPAR_MIO_ROOT_REPEAT_PRESOLVE_LEVEL", value_); }
        else { throw new ParameterError("Invalid value for parameter (mioRootRepeatPresolveLevel)"); }
      }
      else if (name == "mioCutCmir")
      {
        throw new ParameterError("Invalid value for parameter (mioCutCmir)");
      }
      else if (name == "mioCutClique")
      {
        throw new ParameterError("Invalid value for parameter (mioCutClique)");
      }
      else if (name == "mioCutImpliedBound")
      {
        throw new ParameterError("Invalid value for parameter (mioCutImpliedBound)");
      }
      else if (name == "mioCutKnapsackCover")
      {
        throw new ParameterError("Invalid value for parameter (mioCutKnapsackCover)");
      }
      else if (name == "mioCutGmi")
      {
        throw new ParameterError("Invalid value for parameter (mioCutGmi)");
      }
      else if (name == "presolveLindepRelWorkTrh")
      {
        int value_ = (int)value;
        M.Task_put_param("MSK_IPAR_PRESOLVE_LINDEP_REL_WORK_TRH", value_);
      }
      else if (name == "presolveLindepAbsWorkTrh")
      {
        int value_ = (int)value;
        M.Task_put_param("MSK_IPAR_PRESOLVE_LINDEP_ABS_WORK_TRH", value_);
      }
      else if (name == "cacheLicense")
      {
        throw new ParameterError("Invalid value for parameter (cacheLicense)");
      }
      else if (name == "intpntRegularizationUse")
      {
        throw new ParameterError("Invalid value for parameter (intpntRegularizationUse)");
      }
      else if (name == "simSolveForm")
      {
        throw new ParameterError("Invalid value for parameter (simSolveForm)");
      }
      else if (name == "simSwitchOptimizer")
      {
        throw new ParameterError("Invalid value for parameter (simSwitchOptimizer)");
      }
      else if (name == "mioRinsMaxNodes")
      {
        int value_ = (int)value;
        // Same -1 floor as intpntMaxNumCor with no ceiling: -1 is forwarded and -2 throws.
        if (-1 <= value_) { M.Task_put_param("MSK_IPAR_MIO_RINS_MAX_NODES", value_); }
        else { throw new ParameterError("Invalid value for parameter (mioRinsMaxNodes)"); }
      }
      else if (name == "mioFeaspumpLevel")
      {
        int value_ = (int)value;
        if (-1 <= value_ && value_ <= 2) { M.Task_put_param("MSK_IPAR_MIO_FEASPUMP_LEVEL", value_); }
        else { throw new ParameterError("Invalid value for parameter (mioFeaspumpLevel)"); }
      }
      else if (name == "optimizerMaxTime")
      {
        // From here on, the int is widened to double. Every int converts to a double exactly, so 7
        // becomes 7.0 with nothing lost. The key switches to the MSK_DPAR prefix, and
        // Task_put_param receives a double argument instead of an int.
        double value_ = (double)value;
        // optimizerMaxTime is not checked, so any int, negatives included, is sent as a double.
        // lowerObjCut, upperObjCut, upperObjCutFiniteTrh, lowerObjCutFiniteTrh and mioMaxTime are
        // forwarded the same way.
        M.Task_put_param("MSK_DPAR_OPTIMIZER_MAX_TIME", value_);
      }
      else if (name == "lowerObjCut")
      {
        double value_ = (double)value;
        M.Task_put_param("MSK_DPAR_LOWER_OBJ_CUT", value_);
      }
      else if (name == "upperObjCut")
      {
        double value_ = (double)value;
        M.Task_put_param("MSK_DPAR_UPPER_OBJ_CUT", value_);
      }
      else if (name == "upperObjCutFiniteTrh")
      {
        double value_ = (double)value;
        M.Task_put_param("MSK_DPAR_UPPER_OBJ_CUT_FINITE_TRH", value_);
      }
      else if (name == "lowerObjCutFiniteTrh")
      {
        double value_ = (double)value;
        M.Task_put_param("MSK_DPAR_LOWER_OBJ_CUT_FINITE_TRH", value_);
      }
      else if (name == "intpntTolRelGap")
      {
        double value_ = (double)value;
        // The bound is fractional, but the input is always a whole number, so the test amounts to
        // value >= 1. An input of 0 becomes 0.0, which is below 1.0e-14 and throws. An input of 1
        // becomes 1.0 and is forwarded. mioRelGapConst, presolveTolAij, simplexAbsTolPiv,
        // mioTolAbsRelaxInt, basisTolX and basisTolS have small positive floors and reduce to the
        // same rule.
        if (1.0e-14 <= value_) { M.Task_put_param("MSK_DPAR_INTPNT_TOL_REL_GAP", value_); }
        else { throw new ParameterError("Invalid value for parameter (intpntTolRelGap)"); }
      }
      else if (name == "intpntTolStepSize")
      {
        double value_ = (double)value;
        // With an int input, the closed range 0.0 to 1.0 admits only two values, 0 and 1. An input
        // of 2 becomes 2.0, exceeds 1.0 and throws. Every later 0.0 to 1.0 check admits the same
        // two values, including intpntTolPfeas, the CoTol group and mioTolRelDualBoundImprovement.
        if (0.0 <= value_ && value_ <= 1.0) { M.Task_put_param("MSK_DPAR_INTPNT_TOL_STEP_SIZE", value_); }
        else { throw new ParameterError("Invalid value for parameter (intpntTolStepSize)"); }
      }
      else if (name == "simLuTolRelPiv")
      {
        double value_ = (double)value;
        // No whole number lies between 1.0e-06 and 0.999999. An input of 0 fails the lower bound,
        // and 1 exceeds 0.999999, so every int reaching this branch throws. intpntTolRelStep
        // (0.0001 to 0.999999) and mioTolFeas (1.0e-09 to 1.0e-03) reject every int for the same
        // reason.
        if (1.0e-06 <= value_ && value_ <= 0.999999) { M.Task_put_param("MSK_DPAR_SIM_LU_TOL_REL_PIV", value_); }
        else { throw new ParameterError("Invalid value for parameter (simLuTolRelPiv)"); }
      }
      else if (name == "intpntTolRelStep")
      {
        double value_ = (double)value;
        if (0.0001 <= value_ && value_ <= 0.999999) { M.Task_put_param("MSK_DPAR_INTPNT_TOL_REL_STEP", value_); }
        else { throw new ParameterError("Invalid value for parameter (intpntTolRelStep)"); }
      }
      else if (name == "intpntTolPath")
      {
        double value_ = (double)value;
        // The range 0.0 to 0.9999 contains exactly one whole number, so only 0 is forwarded. An
        // input of 1 becomes 1.0, exceeds 0.9999 and throws.
        if (0.0 <= value_ && value_ <= 0.9999) { M.Task_put_param("MSK_DPAR_INTPNT_TOL_PATH", value_); }
        else { throw new ParameterError("Invalid value for parameter (intpntTolPath)"); }
      }
      else if (name == "intpntTolPfeas")
      {
        double value_ = (double)value;
        if (0.0 <= value_ && value_ <= 1.0) { M.Task_put_param("MSK_DPAR_INTPNT_TOL_PFEAS", value_); }
        else { throw new ParameterError("Invalid value for parameter (intpntTolPfeas)"); }
      }
      else if (name == "intpntTolDfeas")
      {
        double value_ = (double)value;
        if (0.0 <= value_ && value_ <= 1.0) { M.Task_put_param("MSK_DPAR_INTPNT_TOL_DFEAS", value_); }
        else { throw new ParameterError("Invalid value for parameter (intpntTolDfeas)"); }
      }
      else if (name == "intpntTolMuRed")
      {
        double value_ = (double)value;
        if (0.0 <= value_ && value_ <= 1.0) { M.Task_put_param("MSK_DPAR_INTPNT_TOL_MU_RED", value_); }
        else { throw new ParameterError("Invalid value for parameter (intpntTolMuRed)"); }
      }
      else if (name == "intpntTolInfeas")
      {
        double value_ = (double)value;
        if (0.0 <= value_ && value_ <= 1.0) { M.Task_put_param("MSK_DPAR_INTPNT_TOL_INFEAS", value_); }
        else { throw new ParameterError("Invalid value for parameter (intpntTolInfeas)"); }
      }
      else if (name == "intpntCoTolRelGap")
      {
        double value_ = (double)value;
        if (0.0 <= value_ && value_ <= 1.0) { M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_REL_GAP", value_); }
        else { throw new ParameterError("Invalid value for parameter (intpntCoTolRelGap)"); }
      }
      else if (name == "intpntCoTolPfeas")
      {
        double value_ = (double)value;
        if (0.0 <= value_ && value_ <= 1.0) { M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_PFEAS", value_); }
        else { throw new ParameterError("Invalid value for parameter (intpntCoTolPfeas)"); }
      }
      else if (name == "intpntCoTolDfeas")
      {
        double value_ = (double)value;
        if (0.0 <= value_ && value_ <= 1.0) { M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_DFEAS", value_); }
        else { throw new ParameterError("Invalid value for parameter (intpntCoTolDfeas)"); }
      }
      else if (name == "intpntCoTolMuRed")
      {
        double value_ = (double)value;
        if (0.0 <= value_ && value_ <= 1.0) { M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_MU_RED", value_); }
        else { throw new ParameterError("Invalid value for parameter (intpntCoTolMuRed)"); }
      }
      else if (name == "intpntCoTolNearRel")
      {
        double value_ = (double)value;
        // A floor of 1.0 with no ceiling means value >= 1 for an int: 1 is forwarded and 0 throws.
        if (1.0 <= value_) { M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_NEAR_REL", value_); }
        else { throw new ParameterError("Invalid value for parameter (intpntCoTolNearRel)"); }
      }
      else if (name == "intpntCoTolInfeas")
      {
        double value_ = (double)value;
        if (0.0 <= value_ && value_ <= 1.0) { M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_INFEAS", value_); }
        else { throw new ParameterError("Invalid value for parameter (intpntCoTolInfeas)"); }
      }
      else if (name == "intpntTolPsafe")
      {
        double value_ = (double)value;
        // A floor of 0.0001 lets every int from 1 upward through and rejects 0 and all negatives.
        // intpntTolDsafe below uses the same floor.
        if (0.0001 <= value_) { M.Task_put_param("MSK_DPAR_INTPNT_TOL_PSAFE", value_); }
        else { throw new ParameterError("Invalid value for parameter (intpntTolPsafe)"); }
      }
      else if (name == "intpntTolDsafe")
      {
        double value_ = (double)value;
        if (0.0001 <= value_) { M.Task_put_param("MSK_DPAR_INTPNT_TOL_DSAFE", value_); }
        else { throw new ParameterError("Invalid value for parameter (intpntTolDsafe)"); }
      }
      else if (name == "mioMaxTime")
      {
        double value_ = (double)value;
        M.Task_put_param("MSK_DPAR_MIO_MAX_TIME", value_);
      }
      else if (name == "mioRelGapConst")
      {
        double value_ = (double)value;
        if (1.0e-15 <= value_) { M.Task_put_param("MSK_DPAR_MIO_REL_GAP_CONST", value_); }
        else { throw new ParameterError("Invalid value for parameter (mioRelGapConst)"); }
      }
      else if (name == "mioTolRelGap")
      {
        double value_ = (double)value;
        // A floor of 0.0 accepts 0 and every positive int. An input of -1 becomes -1.0 and throws.
        // mioTolAbsGap, basisRelTolS, presolveTolX, presolveTolS, presolveTolAbsLindep and
        // presolveTolRelLindep share this rule.
        if (0.0 <= value_) { M.Task_put_param("MSK_DPAR_MIO_TOL_REL_GAP", value_); }
        else { throw new ParameterError("Invalid value for parameter (mioTolRelGap)"); }
      }
      else if (name == "mioTolAbsGap")
      {
        double value_ = (double)value;
        if (0.0 <= value_) { M.Task_put_param("MSK_DPAR_MIO_TOL_ABS_GAP", value_); }
        else { throw new ParameterError("Invalid value for parameter (mioTolAbsGap)"); }
      }
      else if (name == "mioTolAbsRelaxInt")
      {
        double value_ = (double)value;
        if (1.0e-09 <= value_) { M.Task_put_param("MSK_DPAR_MIO_TOL_ABS_RELAX_INT", value_); }
        else { throw new ParameterError("Invalid value for parameter (mioTolAbsRelaxInt)"); }
      }
      else if (name == "basisTolX")
      {
        double value_ = (double)value;
        if (1.0e-09 <= value_) { M.Task_put_param("MSK_DPAR_BASIS_TOL_X", value_); }
        else { throw new ParameterError("Invalid value for parameter (basisTolX)"); }
      }
      else if (name == "basisTolS")
      {
        double value_ = (double)value;
        if (1.0e-09 <= value_) { M.Task_put_param("MSK_DPAR_BASIS_TOL_S", value_); }
        else { throw new ParameterError("Invalid value for parameter (basisTolS)"); }
      }
      else if (name == "basisRelTolS")
      {
        double value_ = (double)value;
        if (0.0 <= value_) { M.Task_put_param("MSK_DPAR_BASIS_REL_TOL_S", value_); }
        else { throw new ParameterError("Invalid value for parameter (basisRelTolS)"); }
      }
      else if (name == "presolveTolX")
      {
        double value_ = (double)value;
        if (0.0 <= value_) { M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_X", value_); }
        else { throw new ParameterError("Invalid value for parameter (presolveTolX)"); }
      }
      else if (name == "presolveTolS")
      {
        double value_ = (double)value;
        if (0.0 <= value_) { M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_S", value_); }
        else { throw new ParameterError("Invalid value for parameter (presolveTolS)"); }
      }
      else if (name == "presolveTolAij")
      {
        double value_ = (double)value;
        if (1.0e-15 <= value_) { M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_AIJ", value_); }
        else { throw new ParameterError("Invalid value for parameter (presolveTolAij)"); }
      }
      else if (name == "presolveTolAbsLindep")
      {
        double value_ = (double)value;
        if (0.0 <= value_) { M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_ABS_LINDEP", value_); }
        else { throw new ParameterError("Invalid value for parameter (presolveTolAbsLindep)"); }
      }
      else if (name == "presolveTolRelLindep")
      {
        double value_ = (double)value;
        if (0.0 <= value_) { M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_REL_LINDEP", value_); }
        else { throw new ParameterError("Invalid value for parameter (presolveTolRelLindep)"); }
      }
      else if (name == "simplexAbsTolPiv")
      {
        double value_ = (double)value;
        if (1.0e-12 <= value_) { M.Task_put_param("MSK_DPAR_SIMPLEX_ABS_TOL_PIV", value_); }
        else { throw new ParameterError("Invalid value for parameter (simplexAbsTolPiv)"); }
      }
      else if (name == "mioTolFeas")
      {
        double value_ = (double)value;
        if (1.0e-09 <= value_ && value_ <= 1.0e-03) { M.Task_put_param("MSK_DPAR_MIO_TOL_FEAS", value_); }
        else { throw new ParameterError("Invalid value for parameter (mioTolFeas)"); }
      }
      else if (name == "mioTolRelDualBoundImprovement")
      {
        double value_ = (double)value;
        // As with the other 0.0 to 1.0 tolerances, only 0 and 1 survive the check once the int is
        // widened.
        if (0.0 <= value_ && value_ <= 1.0) { M.Task_put_param("MSK_DPAR_MIO_TOL_REL_DUAL_BOUND_IMPROVEMENT", value_); }
        else { throw new ParameterError("Invalid value for parameter (mioTolRelDualBoundImprovement)"); }
      }
      else if (name == "dataFileName")
      {
        // The names from here to the end of the chain, including the file-name settings and
        // remoteAccessToken, throw for every int, so an integer can never set them through this
        // method.
        throw new ParameterError("Invalid value for parameter (dataFileName)");
      }
      else if (name == "basSolFileName")
      {
        throw new ParameterError("Invalid value for parameter (basSolFileName)");
      }
      else if (name == "itrSolFileName")
      {
        throw new ParameterError("Invalid value for parameter (itrSolFileName)");
      }
      else if (name == "intSolFileName")
      {
        throw new ParameterError("Invalid value for parameter (intSolFileName)");
      }
      else if (name == "writeLpGenVarName")
      {
        throw new ParameterError("Invalid value for parameter (writeLpGenVarName)");
      }
      else if (name == "remoteAccessToken")
      {
        // Rejected values, always-rejected names and unknown names all throw the same
        // ParameterError type. A caller catching that type can tell them apart only by the message
        // text: known names are quoted in parentheses, while the unknown case carries no name.
        throw new ParameterError("Invalid value for parameter (remoteAccessToken)");
      }
      else
        throw new ParameterError("Unknown parameter");
    }
  }
}
