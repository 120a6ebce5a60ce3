using System.Linq.Expressions;
using evnerel.fusion.Utils;
namespace evnerel.fusion
{
    /// <summary>
    ///  This class contains static methods that directly set solver parameters from Fusion.
    /// </summary>
  public partial class  Parameters
    {
        /// <summary>
        ///   This method sets a solver parameter given its name.
        /// </summary>
      public static void  SetParameter(Model M, string name, string value)
        {
            // Names are compared with the string == operator, which is ordinal and case-sensitive.
            // So "NumThreads" or "numThreads " match no branch and reach the final "Unknown
            // parameter" error, and a null name fails every comparison the same way. Branches are
            // tried top to bottom until one matches, so a name near the end, such as
            // remoteAccessToken, is compared against every earlier name first. A new parameter
            // needs its own else-if placed before the final else.
            if (name == "autoUpdateSolInfo")
            {
                // String_to_onoffkey_value maps the text to the integer code of an on/off setting.
                // This method reads any negative result as "not recognised", so only a
                // non-negative code reaches the task. The same lookup, negative check and write
                // shape recurs for every enumerated integer parameter below, each with its own
                // lookup helper.
                int _value = String_to_onoffkey_value(value);
                // The throw comes before any call on M, so an unrecognised word leaves the key's
                // current setting untouched. The message names the parameter but not the rejected
                // text.
                if (_value<0) { throw new ParameterError("Invalid value for parameter (autoUpdateSolInfo)"); }
                // Because _value is an int, the int overload of Task_put_param is the one called,
                // which matches the IPAR prefix of the key.
                M.Task_put_param("MSK_IPAR_AUTO_UPDATE_SOL_INFO", _value);
            }
            else if (name == "removeUnusedSolutions")
            {
                // This uses the same on/off lookup as autoUpdateSolInfo, so any word accepted
                // there is accepted here, and both store the helper's code rather than the
                // caller's text.
                int _value = String_to_onoffkey_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (removeUnusedSolutions)"); }
                M.Task_put_param("MSK_IPAR_REMOVE_UNUSED_SOLUTIONS", _value);
            }
            else if (name == "numThreads")
            {
                // _value is declared before the try so that both the conversion and the range test
                // sit inside it. It is not read after the block.
                int _value;
                try
                { 
                    // Tools.ToInt reports unparsable text with a ValueConversionError. The catch
                    // clause after this block turns that into a ParameterError, so a caller of
                    // SetParameter handles ParameterError alone for a bad numThreads.
                    _value = Tools.ToInt(value);
                    // Zero passes along with every positive count, while "-2" parses but fails
                    // 0<=_value. A range failure and a conversion failure both end in a
                    // ParameterError carrying the same message, so the caller cannot tell the two
                    // apart from the message text.
                    if (0<=_value) { M.Task_put_param("MSK_IPAR_NUM_THREADS", _value); }
                    else { throw new ParameterError("Invalid value for parameter (numThreads)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (numThreads)"); }
            }
            else if (name == "intpntMultiThread")
            {
                // This is another on/off switch. The result of the lookup, not the original
                // string, is what the task receives.
                int _value = String_to_onoffkey_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (intpntMultiThread)"); }
                M.Task_put_param("MSK_IPAR_INTPNT_MULTI_THREAD", _value);
            }
            else if (name == "mtSpincount")
            {
                // mtSpincount is one of the few integer parameters bounded on both sides, so both
                // tests in the condition below matter.
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // Both limits are inclusive. For example, "0" and "1000000000" are stored,
                    // while "1000000001" fails the upper test and "-1" fails the lower one, each
                    // raising a ParameterError.
                    if (0<=_value && _value<=1000000000) { M.Task_put_param("MSK_IPAR_MT_SPINCOUNT", _value); }
                    else { throw new ParameterError("Invalid value for parameter (mtSpincount)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mtSpincount)"); }
            }
            else if (name == "optimizer")
            {
                // String_to_optimizertype_value is shared by optimizer, biCleanOptimizer,
                // mioRootOptimizer and mioNodeOptimizer, so all four accept exactly the same set
                // of words. A change to that helper changes what all four keys accept.
                int _value = String_to_optimizertype_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (optimizer)"); }
                // Only a non-negative optimizer code reaches this write, because the check just
                // above throws for anything below zero.
                M.Task_put_param("MSK_IPAR_OPTIMIZER", _value);
            }
            else if (name == "biMaxIterations")
            {
                // This is the plain non-negative integer pattern, shared with many branches below:
                // convert with ToInt, require 0<=_value with no upper limit, then write the IPAR
                // key.
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // "0" is accepted here as an iteration limit, and "5" is stored as 5, while
                    // "-1" is rejected.
                    if (0<=_value) { M.Task_put_param("MSK_IPAR_BI_MAX_ITERATIONS", _value); }
                    else { throw new ParameterError("Invalid value for parameter (biMaxIterations)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (biMaxIterations)"); }
            }
            else if (name == "licenseTrhExpiryWrn")
            {
                // This follows the same non-negative integer pattern. Only the parameter name in
                // the message and the key differ from biMaxIterations.
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // Any count from 0 upward is forwarded, so a value such as 30 reaches the key
                    // unchanged.
                    if (0<=_value) { M.Task_put_param("MSK_IPAR_LICENSE_TRH_EXPIRY_WRN", _value); }
                    else { throw new ParameterError("Invalid value for parameter (licenseTrhExpiryWrn)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (licenseTrhExpiryWrn)"); }
            }
            else if (name == "logCutSecondOpt")
            {
                // This is the first of many log-related integers. All of them take any
                // non-negative int and reject negatives through the same two ParameterError paths.
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // For example, "2" is stored as 2 and "-3" is rejected, with no upper limit
                    // checked in this branch.
                    if (0<=_value) { M.Task_put_param("MSK_IPAR_LOG_CUT_SECOND_OPT", _value); }
                    else { throw new ParameterError("Invalid value for parameter (logCutSecondOpt)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logCutSecondOpt)"); }
            }
            else if (name == "logResponse")
            {
                // logResponse follows the same non-negative integer pattern as the other log
                // counters.
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    if (0<=_value) { M.Task_put_param("MSK_IPAR_LOG_RESPONSE", _value); }
                    else { throw new ParameterError("Invalid value for parameter (logResponse)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logResponse)"); }
            }
            else if (name == "logLocalInfo")
            {
                // logLocalInfo is treated as an on/off switch rather than a numeric level, so it
                // goes through the lookup helper and not Tools.ToInt.
                int _value = String_to_onoffkey_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (logLocalInfo)"); }
                M.Task_put_param("MSK_IPAR_LOG_LOCAL_INFO", _value);
            }
            else if (name == "logBi")
            {
                // logBi and logBiFreq are each converted independently. Setting one does not
                // affect or check the other.
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    if (0<=_value) { M.Task_put_param("MSK_IPAR_LOG_BI", _value); }
                    else { throw new ParameterError("Invalid value for parameter (logBi)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logBi)"); }
            }
            else if (name == "logBiFreq")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // A frequency of 0 passes the test here; the only rejections are text that
                    // ToInt cannot parse and negative numbers.
                    if (0<=_value) { M.Task_put_param("MSK_IPAR_LOG_BI_FREQ", _value); }
                    else { throw new ParameterError("Invalid value for parameter (logBiFreq)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logBiFreq)"); }
            }
            else if (name == "biCleanOptimizer")
            {
                // This reuses the optimizer lookup, so the same words valid for "optimizer" are
                // the only ones valid for this key.
                int _value = String_to_optimizertype_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (biCleanOptimizer)"); }
                M.Task_put_param("MSK_IPAR_BI_CLEAN_OPTIMIZER", _value);
            }
            else if (name == "intpntStartingPoint")
            {
                // String_to_startpointtype_value is used only by this branch. Its negative result
                // marks an unknown word, which is rejected before the write.
                int _value = String_to_startpointtype_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (intpntStartingPoint)"); }
                M.Task_put_param("MSK_IPAR_INTPNT_STARTING_POINT", _value);
            }
            else if (name == "intpntDiffStep")
            {
                // intpntDiffStep is an on/off switch stored through the shared on/off lookup.
                int _value = String_to_onoffkey_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (intpntDiffStep)"); }
                M.Task_put_param("MSK_IPAR_INTPNT_DIFF_STEP", _value);
            }
            else if (name == "intpntScaling")
            {
                // String_to_scalingtype_value is shared with simScaling, so intpntScaling and
                // simScaling accept the same words.
                int _value = String_to_scalingtype_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (intpntScaling)"); }
                M.Task_put_param("MSK_IPAR_INTPNT_SCALING", _value);
            }
            else if (name == "intpntSolveForm")
            {
                // String_to_solveform_value is shared with simSolveForm, so both keys accept the
                // same set of solve-form words.
                int _value = String_to_solveform_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (intpntSolveForm)"); }
                M.Task_put_param("MSK_IPAR_INTPNT_SOLVE_FORM", _value);
            }
            else if (name == "logIntpnt")
            {
                // logIntpnt uses the non-negative integer pattern.
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    if (0<=_value) { M.Task_put_param("MSK_IPAR_LOG_INTPNT", _value); }
                    else { throw new ParameterError("Invalid value for parameter (logIntpnt)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logIntpnt)"); }
            }
            else if (name == "intpntMaxIterations")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // An iteration limit of 0 is allowed through; larger values are accepted
                    // without an upper bound in this branch.
                    if (0<=_value) { M.Task_put_param("MSK_IPAR_INTPNT_MAX_ITERATIONS", _value); }
                    else { throw new ParameterError("Invalid value for parameter (intpntMaxIterations)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntMaxIterations)"); }
            }
            else if (name == "intpntOffColTrh")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // intpntOffColTrh takes any non-negative int; for example, "40" is stored as
                    // 40.
                    if (0<=_value) { M.Task_put_param("MSK_IPAR_INTPNT_OFF_COL_TRH", _value); }
                    else { throw new ParameterError("Invalid value for parameter (intpntOffColTrh)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntOffColTrh)"); }
            }
            else if (name == "intpntOrderMethod")
            {
                // String_to_orderingtype_value is used only here; any word it does not recognise
                // yields a negative code and a ParameterError.
                int _value = String_to_orderingtype_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (intpntOrderMethod)"); }
                M.Task_put_param("MSK_IPAR_INTPNT_ORDER_METHOD", _value);
            }
            else if (name == "intpntOrderGpNumSeeds")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // This is a non-negative seed count, so "0" passes and "-1" is rejected.
                    if (0<=_value) { M.Task_put_param("MSK_IPAR_INTPNT_ORDER_GP_NUM_SEEDS", _value); }
                    else { throw new ParameterError("Invalid value for parameter (intpntOrderGpNumSeeds)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntOrderGpNumSeeds)"); }
            }
            else if (name == "intpntBasis")
            {
                // String_to_basindtype_value maps the text for this key only; the write happens
                // after the negative check.
                int _value = String_to_basindtype_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (intpntBasis)"); }
                M.Task_put_param("MSK_IPAR_INTPNT_BASIS", _value);
            }
            else if (name == "biIgnoreMaxIter")
            {
                // biIgnoreMaxIter and biIgnoreNumError are separate on/off switches, each stored
                // through the shared lookup.
                int _value = String_to_onoffkey_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (biIgnoreMaxIter)"); }
                M.Task_put_param("MSK_IPAR_BI_IGNORE_MAX_ITER", _value);
            }
            else if (name == "biIgnoreNumError")
            {
                int _value = String_to_onoffkey_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (biIgnoreNumError)"); }
                M.Task_put_param("MSK_IPAR_BI_IGNORE_NUM_ERROR", _value);
            }
            else if (name == "intpntMaxNumCor")
            {
                // intpntMaxNumCor differs from its neighbours in that its lower bound is -1 rather
                // than 0.
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // "-1" passes the -1<=_value test and is stored, while "-2" is rejected. There
                    // is no upper bound, so any larger int that ToInt accepts is forwarded.
                    if (-1<=_value) { M.Task_put_param("MSK_IPAR_INTPNT_MAX_NUM_COR", _value); }
                    else { throw new ParameterError("Invalid value for parameter (intpntMaxNumCor)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntMaxNumCor)"); }
            }
            else if (name == "presolveUse")
            {
                // String_to_presolvemode_value is used only for presolveUse; a negative result
                // means the word was not recognised.
                int _value = String_to_presolvemode_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (presolveUse)"); }
                M.Task_put_param("MSK_IPAR_PRESOLVE_USE", _value);
            }
            else if (name == "presolveLevel")
            {
                // This branch has only the conversion check; there is no range test.
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // Any int that ToInt returns, including negatives such as -1, goes straight to
                    // the task. The only ParameterError here comes from the catch for unparsable
                    // text.
                    M.Task_put_param("MSK_IPAR_PRESOLVE_LEVEL", _value);
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (presolveLevel)"); }
            }
            else if (name == "logPresolve")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // logPresolve uses the non-negative integer pattern.
                    if (0<=_value) { M.Task_put_param("MSK_IPAR_LOG_PRESOLVE", _value); }
                    else { throw new ParameterError("Invalid value for parameter (logPresolve)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logPresolve)"); }
            }
            else if (name == "presolveLindepUse")
            {
                // presolveLindepUse is an on/off switch stored through the shared lookup.
                int _value = String_to_onoffkey_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (presolveLindepUse)"); }
                M.Task_put_param("MSK_IPAR_PRESOLVE_LINDEP_USE", _value);
            }
            else if (name == "presolveMaxNumPass")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // As with presolveLevel, no range is tested, so "-1", "0" and "100" are all
                    // forwarded as given once they parse.
                    M.Task_put_param("MSK_IPAR_PRESOLVE_MAX_NUM_PASS", _value);
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (presolveMaxNumPass)"); }
            }
            else if (name == "presolveEliminatorMaxNumTries")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // This is another conversion-only branch; presolveEliminatorMaxFill below
                    // follows the same shape.
                    M.Task_put_param("MSK_IPAR_PRESOLVE_ELIMINATOR_MAX_NUM_TRIES", _value);
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (presolveEliminatorMaxNumTries)"); }
            }
            else if (name == "presolveEliminatorMaxFill")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // Any parsed int is written, so the value seen by the task can be negative if
                    // the caller passes one.
                    M.Task_put_param("MSK_IPAR_PRESOLVE_ELIMINATOR_MAX_FILL", _value);
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (presolveEliminatorMaxFill)"); }
            }
            else if (name == "simPrimalCrash")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // simPrimalCrash takes any non-negative int; simDualCrash further down has the
                    // same check.
                    if (0<=_value) { M.Task_put_param("MSK_IPAR_SIM_PRIMAL_CRASH", _value); }
                    else { throw new ParameterError("Invalid value for parameter (simPrimalCrash)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simPrimalCrash)"); }
            }
            else if (name == "logSim")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // logSim, logSimMinor and logSimFreq all use the non-negative integer pattern
                    // independently.
                    if (0<=_value) { M.Task_put_param("MSK_IPAR_LOG_SIM", _value); }
                    else { throw new ParameterError("Invalid value for parameter (logSim)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logSim)"); }
            }
            else if (name == "logSimMinor")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    if (0<=_value) { M.Task_put_param("MSK_IPAR_LOG_SIM_MINOR", _value); }
                    else { throw new ParameterError("Invalid value for parameter (logSimMinor)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logSimMinor)"); }
            }
            else if (name == "logSimFreq")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // A frequency of 0 is accepted here, and negatives are rejected.
                    if (0<=_value) { M.Task_put_param("MSK_IPAR_LOG_SIM_FREQ", _value); }
                    else { throw new ParameterError("Invalid value for parameter (logSimFreq)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logSimFreq)"); }
            }
            else if (name == "simPrimalRestrictSelection")
            {
                // The restrict-selection parameters for primal and dual are bounded on both sides,
                // unlike most integer parameters.
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // The accepted range is 0 to 100 inclusive: "100" is stored, "101" and "-1"
                    // raise a ParameterError.
                    if (0<=_value && _value<=100) { M.Task_put_param("MSK_IPAR_SIM_PRIMAL_RESTRICT_SELECTION", _value); }
                    else { throw new ParameterError("Invalid value for parameter (simPrimalRestrictSelection)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simPrimalRestrictSelection)"); }
            }
            else if (name == "simPrimalSelection")
            {
                // String_to_simseltype_value is shared by simPrimalSelection and simDualSelection,
                // so both accept the same words.
                int _value = String_to_simseltype_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (simPrimalSelection)"); }
                M.Task_put_param("MSK_IPAR_SIM_PRIMAL_SELECTION", _value);
            }
            else if (name == "simDualRestrictSelection")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // This has the same inclusive 0 to 100 range as the primal restrict selection;
                    // "50" is stored as 50.
                    if (0<=_value && _value<=100) { M.Task_put_param("MSK_IPAR_SIM_DUAL_RESTRICT_SELECTION", _value); }
                    else { throw new ParameterError("Invalid value for parameter (simDualRestrictSelection)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simDualRestrictSelection)"); }
            }
            else if (name == "simDualSelection")
            {
                int _value = String_to_simseltype_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (simDualSelection)"); }
                M.Task_put_param("MSK_IPAR_SIM_DUAL_SELECTION", _value);
            }
            else if (name == "simMaxIterations")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // simMaxIterations accepts 0 and any positive int, with no upper limit checked
                    // here.
                    if (0<=_value) { M.Task_put_param("MSK_IPAR_SIM_MAX_ITERATIONS", _value); }
                    else { throw new ParameterError("Invalid value for parameter (simMaxIterations)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simMaxIterations)"); }
            }
            else if (name == "simHotstartLu")
            {
                // simHotstartLu is an on/off switch, which is distinct from the simHotstart
                // enumeration further down.
                int _value = String_to_onoffkey_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (simHotstartLu)"); }
                M.Task_put_param("MSK_IPAR_SIM_HOTSTART_LU", _value);
            }
            else if (name == "simRefactorFreq")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // simRefactorFreq accepts 0 and positive values, while negative text is
                    // rejected.
                    if (0<=_value) { M.Task_put_param("MSK_IPAR_SIM_REFACTOR_FREQ", _value); }
                    else { throw new ParameterError("Invalid value for parameter (simRefactorFreq)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simRefactorFreq)"); }
            }
            else if (name == "simSeed")
            {
                // simSeed is bounded on both sides with specific limits.
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // Both limits are inclusive: "0" and "32749" are stored, "32750" and "-1" are
                    // rejected.
                    if (0<=_value && _value<=32749) { M.Task_put_param("MSK_IPAR_SIM_SEED", _value); }
                    else { throw new ParameterError("Invalid value for parameter (simSeed)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simSeed)"); }
            }
            else if (name == "mioMode")
            {
                // String_to_miomode_value is used only for mioMode; an unknown word gives a
                // negative code and an error.
                int _value = String_to_miomode_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (mioMode)"); }
                M.Task_put_param("MSK_IPAR_MIO_MODE", _value);
            }
            else if (name == "logMio")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // logMio uses the non-negative integer pattern, but logMioFreq just below does
                    // not.
                    if (0<=_value) { M.Task_put_param("MSK_IPAR_LOG_MIO", _value); }
                    else { throw new ParameterError("Invalid value for parameter (logMio)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logMio)"); }
            }
            else if (name == "logMioFreq")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // logMioFreq has no range test, so a negative frequency that parses is
                    // forwarded unchanged.
                    M.Task_put_param("MSK_IPAR_LOG_MIO_FREQ", _value);
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logMioFreq)"); }
            }
            else if (name == "mioMaxNumRelaxs")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // mioMaxNumRelaxs, mioMaxNumBranches and mioMaxNumSolutions are
                    // conversion-only, so "-1" reaches the task for each of them.
                    M.Task_put_param("MSK_IPAR_MIO_MAX_NUM_RELAXS", _value);
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioMaxNumRelaxs)"); }
            }
            else if (name == "mioMaxNumBranches")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    M.Task_put_param("MSK_IPAR_MIO_MAX_NUM_BRANCHES", _value);
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioMaxNumBranches)"); }
            }
            else if (name == "mioMaxNumRootCutRounds")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // Unlike the other mio maximum counts around it, mioMaxNumRootCutRounds is
                    // checked for 0<=_value.
                    if (0<=_value) { M.Task_put_param("MSK_IPAR_MIO_MAX_NUM_ROOT_CUT_ROUNDS", _value); }
                    else { throw new ParameterError("Invalid value for parameter (mioMaxNumRootCutRounds)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioMaxNumRootCutRounds)"); }
            }
            else if (name == "mioMaxNumSolutions")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    M.Task_put_param("MSK_IPAR_MIO_MAX_NUM_SOLUTIONS", _value);
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioMaxNumSolutions)"); }
            }
            else if (name == "mioNodeSelection")
            {
                // String_to_mionodeseltype_value is used only here; a negative code is rejected
                // before the write.
                int _value = String_to_mionodeseltype_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (mioNodeSelection)"); }
                M.Task_put_param("MSK_IPAR_MIO_NODE_SELECTION", _value);
            }
            else if (name == "mioHeuristicLevel")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // mioHeuristicLevel is conversion-only with no range check in this branch.
                    M.Task_put_param("MSK_IPAR_MIO_HEURISTIC_LEVEL", _value);
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioHeuristicLevel)"); }
            }
            else if (name == "mioProbingLevel")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // mioProbingLevel accepts -1 through 3 inclusive: "-1" and "3" are stored, "4"
                    // and "-2" are rejected.
                    if (-1<=_value && _value<=3) { M.Task_put_param("MSK_IPAR_MIO_PROBING_LEVEL", _value); }
                    else { throw new ParameterError("Invalid value for parameter (mioProbingLevel)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioProbingLevel)"); }
            }
            else if (name == "mioCutSelectionLevel")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // The window here is narrower, -1 through 1 inclusive, so "2" fails the upper
                    // test.
                    if (-1<=_value && _value<=1) { M.Task_put_param("MSK_IPAR_MIO_CUT_SELECTION_LEVEL", _value); }
                    else { throw new ParameterError("Invalid value for parameter (mioCutSelectionLevel)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioCutSelectionLevel)"); }
            }
            else if (name == "mioVbDetectionLevel")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // mioVbDetectionLevel accepts -1 through 2 inclusive; "2" is stored and "3" is
                    // rejected.
                    if (-1<=_value && _value<=2) { M.Task_put_param("MSK_IPAR_MIO_VB_DETECTION_LEVEL", _value); }
                    else { throw new ParameterError("Invalid value for parameter (mioVbDetectionLevel)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioVbDetectionLevel)"); }
            }
            else if (name == "mioBranchDir")
            {
                // String_to_branchdir_value is used only for mioBranchDir; any unrecognised word
                // ends in ParameterError.
                int _value = String_to_branchdir_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (mioBranchDir)"); }
                M.Task_put_param("MSK_IPAR_MIO_BRANCH_DIR", _value);
            }
            else if (name == "mioRootOptimizer")
            {
                // The root and node optimizers share the optimizer lookup with "optimizer" but
                // write separate keys, so setting one leaves the other unchanged.
                int _value = String_to_optimizertype_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (mioRootOptimizer)"); }
                M.Task_put_param("MSK_IPAR_MIO_ROOT_OPTIMIZER", _value);
            }
            else if (name == "mioNodeOptimizer")
            {
                int _value = String_to_optimizertype_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (mioNodeOptimizer)"); }
                M.Task_put_param("MSK_IPAR_MIO_NODE_OPTIMIZER", _value);
            }
            else if (name == "mioPerspectiveReformulate")
            {
                // The perspective and objective-propagation switches below both go through the
                // shared on/off lookup.
                int _value = String_to_onoffkey_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (mioPerspectiveReformulate)"); }
                M.Task_put_param("MSK_IPAR_MIO_PERSPECTIVE_REFORMULATE", _value);
            }
            else if (name == "mioPropagateObjectiveConstraint")
            {
                int _value = String_to_onoffkey_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (mioPropagateObjectiveConstraint)"); }
                M.Task_put_param("MSK_IPAR_MIO_PROPAGATE_OBJECTIVE_CONSTRAINT", _value);
            }
            else if (name == "mioSeed")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // mioSeed only needs to be non-negative; unlike simSeed it has no upper bound
                    // here.
                    if (0<=_value) { M.Task_put_param("MSK_IPAR_MIO_SEED", _value); }
                    else { throw new ParameterError("Invalid value for parameter (mioSeed)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioSeed)"); }
            }
            else if (name == "mioConicOuterApproximation")
            {
                // mioConicOuterApproximation is an on/off switch stored through the shared lookup.
                int _value = String_to_onoffkey_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (mioConicOuterApproximation)"); }
                M.Task_put_param("MSK_IPAR_MIO_CONIC_OUTER_APPROXIMATION", _value);
            }
            else if (name == "writeLpQuotedNames")
            {
                // The writeLp parameters group here. Quoted names and full objective are on/off
                // switches, while line width and terms per line are integers.
                int _value = String_to_onoffkey_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (writeLpQuotedNames)"); }
                M.Task_put_param("MSK_IPAR_WRITE_LP_QUOTED_NAMES", _value);
            }
            else if (name == "writeLpLineWidth")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // writeLpLineWidth has a lower bound of 40 rather than 0: "40" and "80" are
                    // stored, "39" is rejected.
                    if (40<=_value) { M.Task_put_param("MSK_IPAR_WRITE_LP_LINE_WIDTH", _value); }
                    else { throw new ParameterError("Invalid value for parameter (writeLpLineWidth)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (writeLpLineWidth)"); }
            }
            else if (name == "writeLpTermsPerLine")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // writeLpTermsPerLine accepts 0 and upward.
                    if (0<=_value) { M.Task_put_param("MSK_IPAR_WRITE_LP_TERMS_PER_LINE", _value); }
                    else { throw new ParameterError("Invalid value for parameter (writeLpTermsPerLine)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (writeLpTermsPerLine)"); }
            }
            else if (name == "writeLpFullObj")
            {
                int _value = String_to_onoffkey_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (writeLpFullObj)"); }
                M.Task_put_param("MSK_IPAR_WRITE_LP_FULL_OBJ", _value);
            }
            else if (name == "logInfeasAna")
            {
                // logInfeasAna uses the non-negative integer pattern.
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    if (0<=_value) { M.Task_put_param("MSK_IPAR_LOG_INFEAS_ANA", _value); }
                    else { throw new ParameterError("Invalid value for parameter (logInfeasAna)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logInfeasAna)"); }
            }
            else if (name == "licenseWait")
            {
                // licenseWait, licenseSuppressExpireWrns and licenseDebug are on/off switches;
                // licensePauseTime between them is an integer.
                int _value = String_to_onoffkey_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (licenseWait)"); }
                M.Task_put_param("MSK_IPAR_LICENSE_WAIT", _value);
            }
            else if (name == "licenseSuppressExpireWrns")
            {
                int _value = String_to_onoffkey_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (licenseSuppressExpireWrns)"); }
                M.Task_put_param("MSK_IPAR_LICENSE_SUPPRESS_EXPIRE_WRNS", _value);
            }
            else if (name == "licensePauseTime")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // licensePauseTime accepts 0 through 1000000 inclusive; "1000001" is rejected
                    // by the upper test.
                    if (0<=_value && _value<=1000000) { M.Task_put_param("MSK_IPAR_LICENSE_PAUSE_TIME", _value); }
                    else { throw new ParameterError("Invalid value for parameter (licensePauseTime)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (licensePauseTime)"); }
            }
            else if (name == "licenseDebug")
            {
                int _value = String_to_onoffkey_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (licenseDebug)"); }
                M.Task_put_param("MSK_IPAR_LICENSE_DEBUG", _value);
            }
            else if (name == "log")
            {
                // The bare "log" name matches only that exact string; because == compares whole
                // strings, names such as logExpand are not caught by this branch.
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    if (0<=_value) { M.Task_put_param("MSK_IPAR_LOG", _value); }
                    else { throw new ParameterError("Invalid value for parameter (log)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (log)"); }
            }
            else if (name == "logExpand")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // logExpand, logFile and logOrder all use the non-negative integer pattern.
                    if (0<=_value) { M.Task_put_param("MSK_IPAR_LOG_EXPAND", _value); }
                    else { throw new ParameterError("Invalid value for parameter (logExpand)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logExpand)"); }
            }
            else if (name == "logFile")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    if (0<=_value) { M.Task_put_param("MSK_IPAR_LOG_FILE", _value); }
                    else { throw new ParameterError("Invalid value for parameter (logFile)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logFile)"); }
            }
            else if (name == "logOrder")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    if (0<=_value) { M.Task_put_param("MSK_IPAR_LOG_ORDER", _value); }
                    else { throw new ParameterError("Invalid value for parameter (logOrder)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logOrder)"); }
            }
            else if (name == "simScaling")
            {
                // simScaling reuses the scaling-type lookup from intpntScaling, so the same words
                // work for both.
                int _value = String_to_scalingtype_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (simScaling)"); }
                M.Task_put_param("MSK_IPAR_SIM_SCALING", _value);
            }
            else if (name == "simScalingMethod")
            {
                // simScalingMethod uses its own lookup, String_to_scalingmethod_value, which is
                // separate from the scaling-type one.
                int _value = String_to_scalingmethod_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (simScalingMethod)"); }
                M.Task_put_param("MSK_IPAR_SIM_SCALING_METHOD", _value);
            }
            else if (name == "simPrimalPhaseoneMethod")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // The phase-one method parameters accept 0 through 10 inclusive: "10" is
                    // stored, "11" is rejected.
                    if (0<=_value && _value<=10) { M.Task_put_param("MSK_IPAR_SIM_PRIMAL_PHASEONE_METHOD", _value); }
                    else { throw new ParameterError("Invalid value for parameter (simPrimalPhaseoneMethod)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simPrimalPhaseoneMethod)"); }
            }
            else if (name == "simDualPhaseoneMethod")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // This has the same 0 to 10 inclusive window as simPrimalPhaseoneMethod but
                    // writes the dual key.
                    if (0<=_value && _value<=10) { M.Task_put_param("MSK_IPAR_SIM_DUAL_PHASEONE_METHOD", _value); }
                    else { throw new ParameterError("Invalid value for parameter (simDualPhaseoneMethod)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simDualPhaseoneMethod)"); }
            }
            else if (name == "simMaxNumSetbacks")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // simMaxNumSetbacks accepts any non-negative int.
                    if (0<=_value) { M.Task_put_param("MSK_IPAR_SIM_MAX_NUM_SETBACKS", _value); }
                    else { throw new ParameterError("Invalid value for parameter (simMaxNumSetbacks)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simMaxNumSetbacks)"); }
            }
            else if (name == "simHotstart")
            {
                // String_to_simhotstart_value is used only for simHotstart and is distinct from
                // the on/off lookup used by simHotstartLu.
                int _value = String_to_simhotstart_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (simHotstart)"); }
                M.Task_put_param("MSK_IPAR_SIM_HOTSTART", _value);
            }
            else if (name == "simBasisFactorUse")
            {
                int _value = String_to_onoffkey_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (simBasisFactorUse)"); }
                M.Task_put_param("MSK_IPAR_SIM_BASIS_FACTOR_USE", _value);
            }
            else if (name == "simDegen")
            {
                // simDegen, simReformulation and simExploitDupvec each have a dedicated lookup
                // helper, and each is rejected on a negative result.
                int _value = String_to_simdegen_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (simDegen)"); }
                M.Task_put_param("MSK_IPAR_SIM_DEGEN", _value);
            }
            else if (name == "simReformulation")
            {
                int _value = String_to_simreform_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (simReformulation)"); }
                M.Task_put_param("MSK_IPAR_SIM_REFORMULATION", _value);
            }
            else if (name == "simExploitDupvec")
            {
                int _value = String_to_simdupvec_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (simExploitDupvec)"); }
                M.Task_put_param("MSK_IPAR_SIM_EXPLOIT_DUPVEC", _value);
            }
            else if (name == "simSaveLu")
            {
                // simSaveLu and simNonSingular are plain on/off switches.
                int _value = String_to_onoffkey_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (simSaveLu)"); }
                M.Task_put_param("MSK_IPAR_SIM_SAVE_LU", _value);
            }
            else if (name == "simNonSingular")
            {
                int _value = String_to_onoffkey_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (simNonSingular)"); }
                M.Task_put_param("MSK_IPAR_SIM_NON_SINGULAR", _value);
            }
            else if (name == "simDualCrash")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // simDualCrash mirrors simPrimalCrash: any non-negative int is stored.
                    if (0<=_value) { M.Task_put_param("MSK_IPAR_SIM_DUAL_CRASH", _value); }
                    else { throw new ParameterError("Invalid value for parameter (simDualCrash)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simDualCrash)"); }
            }
            else if (name == "infeasPreferPrimal")
            {
                // infeasPreferPrimal is an on/off switch stored through the shared lookup.
                int _value = String_to_onoffkey_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (infeasPreferPrimal)"); }
                M.Task_put_param("MSK_IPAR_INFEAS_PREFER_PRIMAL", _value);
            }
            else if (name == "mioRootRepeatPresolveLevel")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // mioRootRepeatPresolveLevel accepts -1 through 1 inclusive; "1" passes and
                    // "2" fails the upper test.
                    if (-1<=_value && _value<=1) { M.Task_put_param("MSK_IPAR_MIO_ROOT_REPEAT_PRESOLVE_LEVEL", _value); }
                    else { throw new ParameterError("Invalid value for parameter (mioRootRepeatPresolveLevel)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioRootRepeatPresolveLevel)"); }
            }
            else if (name == "mioCutCmir")
            {
                // The mioCut branches from here down are independent on/off switches, one key
                // each, so setting one cut type leaves the others unchanged.
                int _value = String_to_onoffkey_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (mioCutCmir)"); }
                M.Task_put_param("MSK_IPAR_MIO_CUT_CMIR", _value);
            }
            else if (name == "mioCutClique")
            {
                int _value = String_to_onoffkey_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (mioCutClique)"); }
                M.Task_put_param("MSK_IPAR_MIO_CUT_CLIQUE", _value);
            }
            else if (name == "mioCutImpliedBound")
            {
                int _value = String_to_onoffkey_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (mioCutImpliedBound)"); }
                M.Task_put_param("MSK_IPAR_MIO_CUT_IMPLIED_BOUND", _value);
            }
            else if (name == "mioCutKnapsackCover")
            {
                int _value = String_to_onoffkey_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (mioCutKnapsackCover)"); }
                M.Task_put_param("MSK_IPAR_MIO_CUT_KNAPSACK_COVER", _value);
            }
            else if (name == "mioCutGmi")
            {
                int _value = String_to_onoffkey_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (mioCutGmi)"); }
                M.Task_put_param("MSK_IPAR_MIO_CUT_GMI", _value);
            }
            else if (name == "presolveLindepRelWorkTrh")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // The two lindep work thresholds are conversion-only, so any parsed int,
                    // negative included, is written.
                    M.Task_put_param("MSK_IPAR_PRESOLVE_LINDEP_REL_WORK_TRH", _value);
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (presolveLindepRelWorkTrh)"); }
            }
            else if (name == "presolveLindepAbsWorkTrh")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    M.Task_put_param("MSK_IPAR_PRESOLVE_LINDEP_ABS_WORK_TRH", _value);
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (presolveLindepAbsWorkTrh)"); }
            }
            else if (name == "cacheLicense")
            {
                // cacheLicense is an on/off switch stored through the shared lookup.
                int _value = String_to_onoffkey_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (cacheLicense)"); }
                M.Task_put_param("MSK_IPAR_CACHE_LICENSE", _value);
            }
            else if (name == "intpntRegularizationUse")
            {
                // intpntRegularizationUse is an on/off switch stored through the shared lookup.
                int _value = String_to_onoffkey_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (intpntRegularizationUse)"); }
                M.Task_put_param("MSK_IPAR_INTPNT_REGULARIZATION_USE", _value);
            }
            else if (name == "simSolveForm")
            {
                // simSolveForm shares String_to_solveform_value with intpntSolveForm.
                int _value = String_to_solveform_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (simSolveForm)"); }
                M.Task_put_param("MSK_IPAR_SIM_SOLVE_FORM", _value);
            }
            else if (name == "simSwitchOptimizer")
            {
                // simSwitchOptimizer is an on/off switch stored through the shared lookup.
                int _value = String_to_onoffkey_value(value);
                if (_value<0) { throw new ParameterError("Invalid value for parameter (simSwitchOptimizer)"); }
                M.Task_put_param("MSK_IPAR_SIM_SWITCH_OPTIMIZER", _value);
            }
            else if (name == "mioRinsMaxNodes")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // mioRinsMaxNodes, like intpntMaxNumCor, allows -1 as its lowest value and has
                    // no upper bound.
                    if (-1<=_value) { M.Task_put_param("MSK_IPAR_MIO_RINS_MAX_NODES", _value); }
                    else { throw new ParameterError("Invalid value for parameter (mioRinsMaxNodes)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioRinsMaxNodes)"); }
            }
            else if (name == "mioFeaspumpLevel")
            {
                int _value;
                try
                { 
                    _value = Tools.ToInt(value);
                    // mioFeaspumpLevel accepts -1 through 2 inclusive; "3" is rejected.
                    if (-1<=_value && _value<=2) { M.Task_put_param("MSK_IPAR_MIO_FEASPUMP_LEVEL", _value); }
                    else { throw new ParameterError("Invalid value for parameter (mioFeaspumpLevel)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioFeaspumpLevel)"); }
            }
            else if (name == "optimizerMaxTime")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    M.Task_put_param("MSK_DPAR_OPTIMIZER_MAX_TIME", _value);
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (optimizerMaxTime)"); }
            }
            else if (name == "lowerObjCut")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    // lowerObjCut and upperObjCut are conversion-only, and nothing here checks
                    // that the lower cut stays below the upper one.
                    M.Task_put_param("MSK_DPAR_LOWER_OBJ_CUT", _value);
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (lowerObjCut)"); }
            }
            else if (name == "upperObjCut")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    M.Task_put_param("MSK_DPAR_UPPER_OBJ_CUT", _value);
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (upperObjCut)"); }
            }
            else if (name == "upperObjCutFiniteTrh")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    // The two finite-threshold doubles are also conversion-only, with only
                    // unparsable text rejected.
                    M.Task_put_param("MSK_DPAR_UPPER_OBJ_CUT_FINITE_TRH", _value);
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (upperObjCutFiniteTrh)"); }
            }
            else if (name == "lowerObjCutFiniteTrh")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    M.Task_put_param("MSK_DPAR_LOWER_OBJ_CUT_FINITE_TRH", _value);
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (lowerObjCutFiniteTrh)"); }
            }
            else if (name == "intpntTolRelGap")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    // This has a lower bound only: "0.5" is stored, "0" is rejected because it is
                    // below 1.0E-14.
                    if (1.0E-14<=_value) { M.Task_put_param("MSK_DPAR_INTPNT_TOL_REL_GAP", _value); }
                    else { throw new ParameterError("Invalid value for parameter (intpntTolRelGap)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntTolRelGap)"); }
            }
            else if (name == "intpntTolStepSize")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    // The tolerance must lie in 0.0 to 1.0 inclusive; "1.0" passes and "1.5" is
                    // rejected.
                    if (0.0<=_value && _value<=1.0) { M.Task_put_param("MSK_DPAR_INTPNT_TOL_STEP_SIZE", _value); }
                    else { throw new ParameterError("Invalid value for parameter (intpntTolStepSize)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntTolStepSize)"); }
            }
            else if (name == "simLuTolRelPiv")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    // Both ends are inclusive but stop short of 1: "0.999999" is stored, while "1"
                    // exceeds the upper bound and is rejected.
                    if (1.0E-6<=_value && _value<=0.999999) { M.Task_put_param("MSK_DPAR_SIM_LU_TOL_REL_PIV", _value); }
                    else { throw new ParameterError("Invalid value for parameter (simLuTolRelPiv)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simLuTolRelPiv)"); }
            }
            else if (name == "intpntTolRelStep")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    // intpntTolRelStep accepts 1.0E-4 through 0.999999; "0.5" passes and "0.00001"
                    // falls below the lower bound.
                    if (1.0E-4<=_value && _value<=0.999999) { M.Task_put_param("MSK_DPAR_INTPNT_TOL_REL_STEP", _value); }
                    else { throw new ParameterError("Invalid value for parameter (intpntTolRelStep)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntTolRelStep)"); }
            }
            else if (name == "intpntTolPath")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    // The upper limit here is 0.9999, so "0.99999" is rejected even though it is
                    // below 1.
                    if (0.0<=_value && _value<=0.9999) { M.Task_put_param("MSK_DPAR_INTPNT_TOL_PATH", _value); }
                    else { throw new ParameterError("Invalid value for parameter (intpntTolPath)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntTolPath)"); }
            }
            else if (name == "intpntTolPfeas")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    // The feasibility, mu-reduction and infeasibility tolerances below all share
                    // the inclusive 0.0 to 1.0 window.
                    if (0.0<=_value && _value<=1.0) { M.Task_put_param("MSK_DPAR_INTPNT_TOL_PFEAS", _value); }
                    else { throw new ParameterError("Invalid value for parameter (intpntTolPfeas)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntTolPfeas)"); }
            }
            else if (name == "intpntTolDfeas")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    if (0.0<=_value && _value<=1.0) { M.Task_put_param("MSK_DPAR_INTPNT_TOL_DFEAS", _value); }
                    else { throw new ParameterError("Invalid value for parameter (intpntTolDfeas)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntTolDfeas)"); }
            }
            else if (name == "intpntTolMuRed")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    if (0.0<=_value && _value<=1.0) { M.Task_put_param("MSK_DPAR_INTPNT_TOL_MU_RED", _value); }
                    else { throw new ParameterError("Invalid value for parameter (intpntTolMuRed)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntTolMuRed)"); }
            }
            else if (name == "intpntTolInfeas")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    if (0.0<=_value && _value<=1.0) { M.Task_put_param("MSK_DPAR_INTPNT_TOL_INFEAS", _value); }
                    else { throw new ParameterError("Invalid value for parameter (intpntTolInfeas)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntTolInfeas)"); }
            }
            else if (name == "intpntCoTolRelGap")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    // The conic (Co) tolerances use the same inclusive 0.0 to 1.0 window as the
                    // intpnt tolerances above them.
                    if (0.0<=_value && _value<=1.0) { M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_REL_GAP", _value); }
                    else { throw new ParameterError("Invalid value for parameter (intpntCoTolRelGap)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntCoTolRelGap)"); }
            }
            else if (name == "intpntCoTolPfeas")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    if (0.0<=_value && _value<=1.0) { M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_PFEAS", _value); }
                    else { throw new ParameterError("Invalid value for parameter (intpntCoTolPfeas)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntCoTolPfeas)"); }
            }
            else if (name == "intpntCoTolDfeas")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    if (0.0<=_value && _value<=1.0) { M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_DFEAS", _value); }
                    else { throw new ParameterError("Invalid value for parameter (intpntCoTolDfeas)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntCoTolDfeas)"); }
            }
            else if (name == "intpntCoTolMuRed")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    if (0.0<=_value && _value<=1.0) { M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_MU_RED", _value); }
                    else { throw new ParameterError("Invalid value for parameter (intpntCoTolMuRed)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntCoTolMuRed)"); }
            }
            else if (name == "intpntCoTolNearRel")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    // intpntCoTolNearRel must be at least 1.0: "1" and "1000" are stored, "0.5" is
                    // rejected.
                    if (1.0<=_value) { M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_NEAR_REL", _value); }
                    else { throw new ParameterError("Invalid value for parameter (intpntCoTolNearRel)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntCoTolNearRel)"); }
            }
            else if (name == "intpntCoTolInfeas")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    if (0.0<=_value && _value<=1.0) { M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_INFEAS", _value); }
                    else { throw new ParameterError("Invalid value for parameter (intpntCoTolInfeas)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntCoTolInfeas)"); }
            }
            else if (name == "intpntTolPsafe")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    // The Psafe and Dsafe tolerances require at least 0.0001 and have no upper
                    // limit.
                    if (0.0001<=_value) { M.Task_put_param("MSK_DPAR_INTPNT_TOL_PSAFE", _value); }
                    else { throw new ParameterError("Invalid value for parameter (intpntTolPsafe)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntTolPsafe)"); }
            }
            else if (name == "intpntTolDsafe")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    if (0.0001<=_value) { M.Task_put_param("MSK_DPAR_INTPNT_TOL_DSAFE", _value); }
                    else { throw new ParameterError("Invalid value for parameter (intpntTolDsafe)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntTolDsafe)"); }
            }
            else if (name == "mioMaxTime")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    // mioMaxTime is conversion-only, like optimizerMaxTime.
                    M.Task_put_param("MSK_DPAR_MIO_MAX_TIME", _value);
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioMaxTime)"); }
            }
            else if (name == "mioRelGapConst")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    // mioRelGapConst must be at least 1.0E-15, so "0" is rejected.
                    if (1.0E-15<=_value) { M.Task_put_param("MSK_DPAR_MIO_REL_GAP_CONST", _value); }
                    else { throw new ParameterError("Invalid value for parameter (mioRelGapConst)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioRelGapConst)"); }
            }
            else if (name == "mioTolRelGap")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    // Both mio gap tolerances only need to be non-negative; "0" is accepted.
                    if (0.0<=_value) { M.Task_put_param("MSK_DPAR_MIO_TOL_REL_GAP", _value); }
                    else { throw new ParameterError("Invalid value for parameter (mioTolRelGap)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioTolRelGap)"); }
            }
            else if (name == "mioTolAbsGap")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    if (0.0<=_value) { M.Task_put_param("MSK_DPAR_MIO_TOL_ABS_GAP", _value); }
                    else { throw new ParameterError("Invalid value for parameter (mioTolAbsGap)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioTolAbsGap)"); }
            }
            else if (name == "mioTolAbsRelaxInt")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    // The lower bound of 1.0E-9 rejects "0", and basisTolX and basisTolS below use
                    // the same bound.
                    if (1.0E-9<=_value) { M.Task_put_param("MSK_DPAR_MIO_TOL_ABS_RELAX_INT", _value); }
                    else { throw new ParameterError("Invalid value for parameter (mioTolAbsRelaxInt)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioTolAbsRelaxInt)"); }
            }
            else if (name == "basisTolX")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    if (1.0E-9<=_value) { M.Task_put_param("MSK_DPAR_BASIS_TOL_X", _value); }
                    else { throw new ParameterError("Invalid value for parameter (basisTolX)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (basisTolX)"); }
            }
            else if (name == "basisTolS")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    if (1.0E-9<=_value) { M.Task_put_param("MSK_DPAR_BASIS_TOL_S", _value); }
                    else { throw new ParameterError("Invalid value for parameter (basisTolS)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (basisTolS)"); }
            }
            else if (name == "basisRelTolS")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    // basisRelTolS only needs to be non-negative.
                    if (0.0<=_value) { M.Task_put_param("MSK_DPAR_BASIS_REL_TOL_S", _value); }
                    else { throw new ParameterError("Invalid value for parameter (basisRelTolS)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (basisRelTolS)"); }
            }
            else if (name == "presolveTolX")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    // The presolve tolerances X, S and both lindep ones accept any non-negative
                    // double; presolveTolAij below is the exception with a positive lower bound.
                    if (0.0<=_value) { M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_X", _value); }
                    else { throw new ParameterError("Invalid value for parameter (presolveTolX)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (presolveTolX)"); }
            }
            else if (name == "presolveTolS")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    if (0.0<=_value) { M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_S", _value); }
                    else { throw new ParameterError("Invalid value for parameter (presolveTolS)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (presolveTolS)"); }
            }
            else if (name == "presolveTolAij")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    // presolveTolAij must be at least 1.0E-15, so "0" is rejected.
                    if (1.0E-15<=_value) { M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_AIJ", _value); }
                    else { throw new ParameterError("Invalid value for parameter (presolveTolAij)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (presolveTolAij)"); }
            }
            else if (name == "presolveTolAbsLindep")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    if (0.0<=_value) { M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_ABS_LINDEP", _value); }
                    else { throw new ParameterError("Invalid value for parameter (presolveTolAbsLindep)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (presolveTolAbsLindep)"); }
            }
            else if (name == "presolveTolRelLindep")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    if (0.0<=_value) { M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_REL_LINDEP", _value); }
                    else { throw new ParameterError("Invalid value for parameter (presolveTolRelLindep)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (presolveTolRelLindep)"); }
            }
            else if (name == "simplexAbsTolPiv")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    // simplexAbsTolPiv must be at least 1.0E-12, with no upper limit.
                    if (1.0E-12<=_value) { M.Task_put_param("MSK_DPAR_SIMPLEX_ABS_TOL_PIV", _value); }
                    else { throw new ParameterError("Invalid value for parameter (simplexAbsTolPiv)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simplexAbsTolPiv)"); }
            }
            else if (name == "mioTolFeas")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    // mioTolFeas is bounded on both sides, 1.0E-9 to 0.001 inclusive: "0.001" is
                    // stored, "0.01" is rejected.
                    if (1.0E-9<=_value && _value<=0.001) { M.Task_put_param("MSK_DPAR_MIO_TOL_FEAS", _value); }
                    else { throw new ParameterError("Invalid value for parameter (mioTolFeas)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioTolFeas)"); }
            }
            else if (name == "mioTolRelDualBoundImprovement")
            {
                double _value;
                try
                { 
                    _value = Tools.ToDouble(value);
                    // This accepts 0.0 through 1.0 inclusive, like the intpnt tolerances.
                    if (0.0<=_value && _value<=1.0) { M.Task_put_param("MSK_DPAR_MIO_TOL_REL_DUAL_BOUND_IMPROVEMENT", _value); }
                    else { throw new ParameterError("Invalid value for parameter (mioTolRelDualBoundImprovement)"); }
                }
                catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioTolRelDualBoundImprovement)"); }
            }
            else if (name == "dataFileName")
            {
                // The string parameters take the text as given. There is no conversion step and no
                // check in this method, so no ParameterError comes from these branches, and the
                // value reaches the string overload of Task_put_param for the SPAR key.
                M.Task_put_param("MSK_SPAR_DATA_FILE_NAME", value);
            }
            else if (name == "basSolFileName")
            {
                // The solution file names are written independently, so setting one leaves the
                // others as they were.
                M.Task_put_param("MSK_SPAR_BAS_SOL_FILE_NAME", value);
            }
            else if (name == "itrSolFileName")
            {
                M.Task_put_param("MSK_SPAR_ITR_SOL_FILE_NAME", value);
            }
            else if (name == "intSolFileName")
            {
                M.Task_put_param("MSK_SPAR_INT_SOL_FILE_NAME", value);
            }
            else if (name == "writeLpGenVarName")
            {
                // The generated variable name text is forwarded unchanged, like the other SPAR
                // values.
                M.Task_put_param("MSK_SPAR_WRITE_LP_GEN_VAR_NAME", value);
            }
            else if (name == "remoteAccessToken")
            {
                // The token text is passed through unchanged, exactly like the file names above.
                M.Task_put_param("MSK_SPAR_REMOTE_ACCESS_TOKEN", value);
            }
            else
            { 
				// This is reached by any name not matched above, including a null name or one with
				// different case. The message does not include the name that was given.
				throw new ParameterError("Unknown parameter");
            }
        }
    }
}
