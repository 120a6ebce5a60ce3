/*
 * Checks a setting given by name with a double value, then passes a key string and the same double
 * to Task_put_param on the supplied Model. The name is tested against a fixed chain of exact,
 * case-sensitive string comparisons, and the first match decides three things: the key, the checks
 * applied, and whether the call is made at all. Keys starting with MSK_IPAR accept only a whole
 * number, while keys starting with MSK_DPAR take the double as given, subject to inclusive bounds
 * set per name. Names that never accept a double, and names outside the chain, raise
 * ParameterError before Task_put_param is reached.
 */
using System;

namespace evnerel.fusion {
    public partial class Parameters {
        /// <summary>
        /// Each branch either calls Task_put_param exactly once or throws ParameterError, and there
        /// is no return value, so a caller learns of rejection only through the exception. Matching
        /// uses the string equality operator, so a null name equals none of the literals and ends
        /// at the final "Unknown parameter" throw. The comparisons run in sequence, so a name near
        /// the bottom is found only after every earlier comparison has failed.
        /// </summary>
        public static void SetParameter(Model M,string name,Double value)
		{
			// autoUpdateSolInfo is a recognised name with no double form in this method. Every
			// value, including 0 and 1, is rejected with the "Invalid value" message rather than
			// the unknown-name message, which tells the caller that the name itself is known.
			if (name == "autoUpdateSolInfo")
			{
				throw new ParameterError("Invalid value for parameter (autoUpdateSolInfo)");
			}
			else if (name == "removeUnusedSolutions")
			{
				throw new ParameterError("Invalid value for parameter (removeUnusedSolutions)");
			}
			else if (name == "numThreads")
			{
				// This test guards every MSK_IPAR branch. 4.0 casts to 4 and compares equal, so it
				// passes; 4.5 casts to 4, compares unequal and throws. NaN and both infinities
				// fail because no int equals them. A value beyond the int range, such as 3e9, also
				// fails: whatever int the cast yields cannot equal 3e9, so large whole numbers are
				// rejected here.
				if ((int)value == value)
				{
					// dvalue is the same double under another name. The whole-number test only
					// proves the value has no fractional part, and Task_put_param still receives a
					// double, not an int.
					Double dvalue = value;
					// The lower bound is inclusive, so 0 is forwarded. With no upper bound, any
					// whole value up to int.MaxValue passes, because larger ones have already
					// failed the cast comparison above. Negative zero also passes, since 0 <= -0.0
					// holds.
					if (0 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_NUM_THREADS", dvalue);
					}
					else
					{
						// The negative-value path and the non-integral path throw the same text,
						// so the message does not say which check failed. For numThreads, -1 and
						// 2.5 both produce "Invalid value for parameter (numThreads)".
						throw new ParameterError("Invalid value for parameter (numThreads)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (numThreads)");
				}
			}
			else if (name == "intpntMultiThread")
			{
				// intpntMultiThread, like optimizer below it, can never be set through this
				// method. The branch exists only so that the error names the parameter instead of
				// reporting it as unknown.
				throw new ParameterError("Invalid value for parameter (intpntMultiThread)");
			}
			else if (name == "mtSpincount")
			{
				if ((int)value == value)
				{
					Double dvalue = value;
					// Both ends are inclusive: 1000000000 is forwarded and 1000000001 throws. The
					// cap sits inside the int range, so this comparison, not the cast comparison,
					// is what rejects values between the cap and int.MaxValue.
					if (0 <= dvalue && dvalue <= 1000000000)
					{
						M.Task_put_param("MSK_IPAR_MT_SPINCOUNT", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (mtSpincount)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (mtSpincount)");
				}
			}
			else if (name == "optimizer")
			{
				throw new ParameterError("Invalid value for parameter (optimizer)");
			}
			else if (name == "biMaxIterations")
			{
				// biMaxIterations follows the common whole-number pattern: reject fractions,
				// reject negatives, forward the rest. Here 0 is a legal value and is sent
				// unchanged.
				if ((int)value == value)
				{
					Double dvalue = value;
					if (0 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_BI_MAX_ITERATIONS", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (biMaxIterations)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (biMaxIterations)");
				}
			}
			else if (name == "licenseTrhExpiryWrn")
			{
				// licenseTrhExpiryWrn is checked exactly like the iteration counts: whole and at
				// least 0. Only the key string and the message text differ.
				if ((int)value == value)
				{
					Double dvalue = value;
					if (0 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_LICENSE_TRH_EXPIRY_WRN", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (licenseTrhExpiryWrn)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (licenseTrhExpiryWrn)");
				}
			}
			else if (name == "logCutSecondOpt")
			{
				if ((int)value == value)
				{
					Double dvalue = value;
					if (0 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_LOG_CUT_SECOND_OPT", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (logCutSecondOpt)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (logCutSecondOpt)");
				}
			}
			else if (name == "logResponse")
			{
				if ((int)value == value)
				{
					Double dvalue = value;
					if (0 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_LOG_RESPONSE", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (logResponse)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (logResponse)");
				}
			}
			else if (name == "logLocalInfo")
			{
				// logLocalInfo is one of several log-related names that accept no double, while
				// the neighbouring logResponse and logBi do. An entry cannot be moved between
				// these groups just by its name prefix.
				throw new ParameterError("Invalid value for parameter (logLocalInfo)");
			}
			else if (name == "logBi")
			{
				if ((int)value == value)
				{
					Double dvalue = value;
					if (0 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_LOG_BI", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (logBi)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (logBi)");
				}
			}
			else if (name == "logBiFreq")
			{
				if ((int)value == value)
				{
					Double dvalue = value;
					if (0 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_LOG_BI_FREQ", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (logBiFreq)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (logBiFreq)");
				}
			}
			else if (name == "biCleanOptimizer")
			{
				// From biCleanOptimizer through intpntSolveForm, every name throws
				// unconditionally. Adding a numeric path for any of them means replacing the throw
				// with the integrality and range checks used elsewhere.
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
				if ((int)value == value)
				{
					Double dvalue = value;
					if (0 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_LOG_INTPNT", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (logIntpnt)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (logIntpnt)");
				}
			}
			else if (name == "intpntMaxIterations")
			{
				// intpntMaxIterations accepts 0 and any larger whole number. For example, 400.0
				// reaches Task_put_param as 400.0, and 399.9 throws at the integrality check.
				if ((int)value == value)
				{
					Double dvalue = value;
					if (0 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_INTPNT_MAX_ITERATIONS", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (intpntMaxIterations)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (intpntMaxIterations)");
				}
			}
			else if (name == "intpntOffColTrh")
			{
				if ((int)value == value)
				{
					Double dvalue = value;
					if (0 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_INTPNT_OFF_COL_TRH", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (intpntOffColTrh)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (intpntOffColTrh)");
				}
			}
			else if (name == "intpntOrderMethod")
			{
				throw new ParameterError("Invalid value for parameter (intpntOrderMethod)");
			}
			else if (name == "intpntOrderGpNumSeeds")
			{
				if ((int)value == value)
				{
					Double dvalue = value;
					if (0 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_INTPNT_ORDER_GP_NUM_SEEDS", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (intpntOrderGpNumSeeds)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (intpntOrderGpNumSeeds)");
				}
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
				// intpntMaxNumCor follows the same two-step pattern, but its floor is lower than
				// that of the counts around it.
				if ((int)value == value)
				{
					Double dvalue = value;
					// The floor here is -1, so -1 is forwarded while -2 throws. Changing this to 0
					// would reject a value that this branch currently lets through.
					if (-1 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_INTPNT_MAX_NUM_COR", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (intpntMaxNumCor)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (intpntMaxNumCor)");
				}
			}
			else if (name == "presolveUse")
			{
				throw new ParameterError("Invalid value for parameter (presolveUse)");
			}
			else if (name == "presolveLevel")
			{
				// This whole-number branch applies no range check at all. Any integral value,
				// including negatives such as -5, is sent to Task_put_param, and no bound is
				// enforced in this method.
				if ((int)value == value)
				{
					Double dvalue = value;
					M.Task_put_param("MSK_IPAR_PRESOLVE_LEVEL", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (presolveLevel)");
				}
			}
			else if (name == "logPresolve")
			{
				if ((int)value == value)
				{
					Double dvalue = value;
					if (0 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_LOG_PRESOLVE", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (logPresolve)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (logPresolve)");
				}
			}
			else if (name == "presolveLindepUse")
			{
				throw new ParameterError("Invalid value for parameter (presolveLindepUse)");
			}
			else if (name == "presolveMaxNumPass")
			{
				// presolveMaxNumPass, like presolveLevel above, is checked only for being whole.
				// -1 and 1000 are both forwarded.
				if ((int)value == value)
				{
					Double dvalue = value;
					M.Task_put_param("MSK_IPAR_PRESOLVE_MAX_NUM_PASS", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (presolveMaxNumPass)");
				}
			}
			else if (name == "presolveEliminatorMaxNumTries")
			{
				// presolveEliminatorMaxNumTries is checked only for integrality. There is no sign
				// check, so negative whole numbers reach Task_put_param.
				if ((int)value == value)
				{
					Double dvalue = value;
					M.Task_put_param("MSK_IPAR_PRESOLVE_ELIMINATOR_MAX_NUM_TRIES", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (presolveEliminatorMaxNumTries)");
				}
			}
			else if (name == "presolveEliminatorMaxFill")
			{
				// presolveEliminatorMaxFill likewise has no bounds: 7.0 and -7.0 pass, and 7.25
				// throws.
				if ((int)value == value)
				{
					Double dvalue = value;
					M.Task_put_param("MSK_IPAR_PRESOLVE_ELIMINATOR_MAX_FILL", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (presolveEliminatorMaxFill)");
				}
			}
			else if (name == "simPrimalCrash")
			{
				// simPrimalCrash accepts 0 and every larger whole number. simDualCrash further
				// down uses the identical check.
				if ((int)value == value)
				{
					Double dvalue = value;
					if (0 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_SIM_PRIMAL_CRASH", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (simPrimalCrash)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (simPrimalCrash)");
				}
			}
			else if (name == "logSim")
			{
				if ((int)value == value)
				{
					Double dvalue = value;
					if (0 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_LOG_SIM", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (logSim)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (logSim)");
				}
			}
			else if (name == "logSimMinor")
			{
				if ((int)value == value)
				{
					Double dvalue = value;
					if (0 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_LOG_SIM_MINOR", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (logSimMinor)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (logSimMinor)");
				}
			}
			else if (name == "logSimFreq")
			{
				if ((int)value == value)
				{
					Double dvalue = value;
					if (0 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_LOG_SIM_FREQ", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (logSimFreq)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (logSimFreq)");
				}
			}
			else if (name == "simPrimalRestrictSelection")
			{
				// simPrimalRestrictSelection, and simDualRestrictSelection below it, are the only
				// counts bounded to 0 through 100.
				if ((int)value == value)
				{
					Double dvalue = value;
					// Both bounds are inclusive. 0 and 100 pass, 101 and -1 throw, and 50.5 never
					// gets here because it fails the whole-number test first.
					if (0 <= dvalue && dvalue <= 100)
					{
						M.Task_put_param("MSK_IPAR_SIM_PRIMAL_RESTRICT_SELECTION", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (simPrimalRestrictSelection)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (simPrimalRestrictSelection)");
				}
			}
			else if (name == "simPrimalSelection")
			{
				// simPrimalSelection and simDualSelection accept no double, unlike their
				// RestrictSelection counterparts directly beside them.
				throw new ParameterError("Invalid value for parameter (simPrimalSelection)");
			}
			else if (name == "simDualRestrictSelection")
			{
				if ((int)value == value)
				{
					Double dvalue = value;
					if (0 <= dvalue && dvalue <= 100)
					{
						M.Task_put_param("MSK_IPAR_SIM_DUAL_RESTRICT_SELECTION", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (simDualRestrictSelection)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (simDualRestrictSelection)");
				}
			}
			else if (name == "simDualSelection")
			{
				throw new ParameterError("Invalid value for parameter (simDualSelection)");
			}
			else if (name == "simMaxIterations")
			{
				if ((int)value == value)
				{
					Double dvalue = value;
					if (0 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_SIM_MAX_ITERATIONS", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (simMaxIterations)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (simMaxIterations)");
				}
			}
			else if (name == "simHotstartLu")
			{
				throw new ParameterError("Invalid value for parameter (simHotstartLu)");
			}
			else if (name == "simRefactorFreq")
			{
				// simRefactorFreq uses the plain non-negative whole-number rule. 0 is a legal
				// value and is forwarded.
				if ((int)value == value)
				{
					Double dvalue = value;
					if (0 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_SIM_REFACTOR_FREQ", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (simRefactorFreq)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (simRefactorFreq)");
				}
			}
			else if (name == "simSeed")
			{
				if ((int)value == value)
				{
					Double dvalue = value;
					// The accepted range is 0 through 32749 inclusive, so 32749 passes and 32750
					// throws. The check happens after the integrality test, so 32749.5 fails on
					// integrality instead.
					if (0 <= dvalue && dvalue <= 32749)
					{
						M.Task_put_param("MSK_IPAR_SIM_SEED", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (simSeed)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (simSeed)");
				}
			}
			else if (name == "mioMode")
			{
				throw new ParameterError("Invalid value for parameter (mioMode)");
			}
			else if (name == "logMio")
			{
				if ((int)value == value)
				{
					Double dvalue = value;
					if (0 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_LOG_MIO", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (logMio)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (logMio)");
				}
			}
			else if (name == "logMioFreq")
			{
				// logMioFreq has no range check, unlike the other log settings, which require at
				// least 0. -1 is therefore forwarded here, while the same value would throw for
				// logMio.
				if ((int)value == value)
				{
					Double dvalue = value;
					M.Task_put_param("MSK_IPAR_LOG_MIO_FREQ", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (logMioFreq)");
				}
			}
			else if (name == "mioMaxNumRelaxs")
			{
				// mioMaxNumRelaxs, mioMaxNumBranches and mioMaxNumSolutions are checked only for
				// integrality. Any whole value, negative included, is forwarded.
				if ((int)value == value)
				{
					Double dvalue = value;
					M.Task_put_param("MSK_IPAR_MIO_MAX_NUM_RELAXS", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (mioMaxNumRelaxs)");
				}
			}
			else if (name == "mioMaxNumBranches")
			{
				if ((int)value == value)
				{
					Double dvalue = value;
					M.Task_put_param("MSK_IPAR_MIO_MAX_NUM_BRANCHES", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (mioMaxNumBranches)");
				}
			}
			else if (name == "mioMaxNumRootCutRounds")
			{
				if ((int)value == value)
				{
					Double dvalue = value;
					if (0 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_MIO_MAX_NUM_ROOT_CUT_ROUNDS", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (mioMaxNumRootCutRounds)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (mioMaxNumRootCutRounds)");
				}
			}
			else if (name == "mioMaxNumSolutions")
			{
				if ((int)value == value)
				{
					Double dvalue = value;
					M.Task_put_param("MSK_IPAR_MIO_MAX_NUM_SOLUTIONS", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (mioMaxNumSolutions)");
				}
			}
			else if (name == "mioNodeSelection")
			{
				throw new ParameterError("Invalid value for parameter (mioNodeSelection)");
			}
			else if (name == "mioHeuristicLevel")
			{
				// mioHeuristicLevel has no bounds in this method, unlike mioProbingLevel and the
				// other level settings that follow it.
				if ((int)value == value)
				{
					Double dvalue = value;
					M.Task_put_param("MSK_IPAR_MIO_HEURISTIC_LEVEL", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (mioHeuristicLevel)");
				}
			}
			else if (name == "mioProbingLevel")
			{
				if ((int)value == value)
				{
					Double dvalue = value;
					// Inclusive range from -1 to 3. For example, -1 and 3 pass, while 4 and -2
					// throw.
					if (-1 <= dvalue && dvalue <= 3)
					{
						M.Task_put_param("MSK_IPAR_MIO_PROBING_LEVEL", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (mioProbingLevel)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (mioProbingLevel)");
				}
			}
			else if (name == "mioCutSelectionLevel")
			{
				if ((int)value == value)
				{
					Double dvalue = value;
					// mioCutSelectionLevel allows only the three whole values -1, 0 and 1.
					if (-1 <= dvalue && dvalue <= 1)
					{
						M.Task_put_param("MSK_IPAR_MIO_CUT_SELECTION_LEVEL", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (mioCutSelectionLevel)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (mioCutSelectionLevel)");
				}
			}
			else if (name == "mioVbDetectionLevel")
			{
				if ((int)value == value)
				{
					Double dvalue = value;
					// Inclusive range from -1 to 2, so 2 passes and 3 throws. mioFeaspumpLevel
					// further down uses the same range.
					if (-1 <= dvalue && dvalue <= 2)
					{
						M.Task_put_param("MSK_IPAR_MIO_VB_DETECTION_LEVEL", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (mioVbDetectionLevel)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (mioVbDetectionLevel)");
				}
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
				// From mioBranchDir through mioPropagateObjectiveConstraint, every name is
				// rejected for any double.
				throw new ParameterError("Invalid value for parameter (mioPerspectiveReformulate)");
			}
			else if (name == "mioPropagateObjectiveConstraint")
			{
				throw new ParameterError("Invalid value for parameter (mioPropagateObjectiveConstraint)");
			}
			else if (name == "mioSeed")
			{
				// mioSeed, unlike simSeed, has no upper bound. Any non-negative whole number up to
				// int.MaxValue is forwarded.
				if ((int)value == value)
				{
					Double dvalue = value;
					if (0 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_MIO_SEED", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (mioSeed)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (mioSeed)");
				}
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
				if ((int)value == value)
				{
					Double dvalue = value;
					// This is the only whole-number branch with a floor above 0: 39 throws and 40
					// passes. Nothing caps the value from above.
					if (40 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_WRITE_LP_LINE_WIDTH", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (writeLpLineWidth)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (writeLpLineWidth)");
				}
			}
			else if (name == "writeLpTermsPerLine")
			{
				if ((int)value == value)
				{
					Double dvalue = value;
					if (0 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_WRITE_LP_TERMS_PER_LINE", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (writeLpTermsPerLine)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (writeLpTermsPerLine)");
				}
			}
			else if (name == "writeLpFullObj")
			{
				throw new ParameterError("Invalid value for parameter (writeLpFullObj)");
			}
			else if (name == "logInfeasAna")
			{
				if ((int)value == value)
				{
					Double dvalue = value;
					if (0 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_LOG_INFEAS_ANA", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (logInfeasAna)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (logInfeasAna)");
				}
			}
			else if (name == "licenseWait")
			{
				// licenseWait, licenseSuppressExpireWrns and licenseDebug accept no double, while
				// licensePauseTime between them does.
				throw new ParameterError("Invalid value for parameter (licenseWait)");
			}
			else if (name == "licenseSuppressExpireWrns")
			{
				throw new ParameterError("Invalid value for parameter (licenseSuppressExpireWrns)");
			}
			else if (name == "licensePauseTime")
			{
				if ((int)value == value)
				{
					Double dvalue = value;
					// Inclusive range from 0 to 1000000. 1000000 is forwarded and 1000001 throws.
					if (0 <= dvalue && dvalue <= 1000000)
					{
						M.Task_put_param("MSK_IPAR_LICENSE_PAUSE_TIME", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (licensePauseTime)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (licensePauseTime)");
				}
			}
			else if (name == "licenseDebug")
			{
				throw new ParameterError("Invalid value for parameter (licenseDebug)");
			}
			else if (name == "log")
			{
				// log and the log-related names below it (logExpand, logFile, logOrder) share the
				// non-negative whole-number rule.
				if ((int)value == value)
				{
					Double dvalue = value;
					if (0 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_LOG", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (log)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (log)");
				}
			}
			else if (name == "logExpand")
			{
				if ((int)value == value)
				{
					Double dvalue = value;
					if (0 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_LOG_EXPAND", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (logExpand)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (logExpand)");
				}
			}
			else if (name == "logFile")
			{
				if ((int)value == value)
				{
					Double dvalue = value;
					if (0 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_LOG_FILE", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (logFile)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (logFile)");
				}
			}
			else if (name == "logOrder")
			{
				if ((int)value == value)
				{
					Double dvalue = value;
					if (0 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_LOG_ORDER", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (logOrder)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (logOrder)");
				}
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
				// Both phase-one method settings accept only the whole values 0 through 10
				// inclusive. For example, 10 passes and 11 throws.
				if ((int)value == value)
				{
					Double dvalue = value;
					if (0 <= dvalue && dvalue <= 10)
					{
						M.Task_put_param("MSK_IPAR_SIM_PRIMAL_PHASEONE_METHOD", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (simPrimalPhaseoneMethod)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (simPrimalPhaseoneMethod)");
				}
			}
			else if (name == "simDualPhaseoneMethod")
			{
				if ((int)value == value)
				{
					Double dvalue = value;
					if (0 <= dvalue && dvalue <= 10)
					{
						M.Task_put_param("MSK_IPAR_SIM_DUAL_PHASEONE_METHOD", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (simDualPhaseoneMethod)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (simDualPhaseoneMethod)");
				}
			}
			else if (name == "simMaxNumSetbacks")
			{
				// simMaxNumSetbacks accepts any non-negative whole number, with 0 included.
				if ((int)value == value)
				{
					Double dvalue = value;
					if (0 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_SIM_MAX_NUM_SETBACKS", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (simMaxNumSetbacks)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (simMaxNumSetbacks)");
				}
			}
			else if (name == "simHotstart")
			{
				// From simHotstart through simNonSingular, every name is rejected for any double,
				// so this method gives no way to set them.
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
				if ((int)value == value)
				{
					Double dvalue = value;
					if (0 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_SIM_DUAL_CRASH", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (simDualCrash)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (simDualCrash)");
				}
			}
			else if (name == "infeasPreferPrimal")
			{
				throw new ParameterError("Invalid value for parameter (infeasPreferPrimal)");
			}
			else if (name == "mioRootRepeatPresolveLevel")
			{
				// mioRootRepeatPresolveLevel allows only -1, 0 and 1, the same set as
				// mioCutSelectionLevel.
				if ((int)value == value)
				{
					Double dvalue = value;
					if (-1 <= dvalue && dvalue <= 1)
					{
						M.Task_put_param("MSK_IPAR_MIO_ROOT_REPEAT_PRESOLVE_LEVEL", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (mioRootRepeatPresolveLevel)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (mioRootRepeatPresolveLevel)");
				}
			}
			else if (name == "mioCutCmir")
			{
				// All five mioCut names are rejected for any double.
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
				// presolveLindepRelWorkTrh and presolveLindepAbsWorkTrh are checked only for
				// integrality, so negative whole numbers are forwarded.
				if ((int)value == value)
				{
					Double dvalue = value;
					M.Task_put_param("MSK_IPAR_PRESOLVE_LINDEP_REL_WORK_TRH", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (presolveLindepRelWorkTrh)");
				}
			}
			else if (name == "presolveLindepAbsWorkTrh")
			{
				if ((int)value == value)
				{
					Double dvalue = value;
					M.Task_put_param("MSK_IPAR_PRESOLVE_LINDEP_ABS_WORK_TRH", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (presolveLindepAbsWorkTrh)");
				}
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
				if ((int)value == value)
				{
					Double dvalue = value;
					// mioRinsMaxNodes, like intpntMaxNumCor, accepts -1 and anything above it,
					// with no upper bound.
					if (-1 <= dvalue)
					{
						M.Task_put_param("MSK_IPAR_MIO_RINS_MAX_NODES", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (mioRinsMaxNodes)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (mioRinsMaxNodes)");
				}
			}
			else if (name == "mioFeaspumpLevel")
			{
				if ((int)value == value)
				{
					Double dvalue = value;
					if (-1 <= dvalue && dvalue <= 2)
					{
						M.Task_put_param("MSK_IPAR_MIO_FEASPUMP_LEVEL", dvalue);
					}
					else
					{
						throw new ParameterError("Invalid value for parameter (mioFeaspumpLevel)");
					}
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (mioFeaspumpLevel)");
				}
			}
			else if (name == "optimizerMaxTime")
			{
				// The double-valued branches start here and skip the whole-number test. This one
				// has no bounds at all, so 0.5, negative numbers, infinities and NaN are all
				// forwarded unchanged.
				Double dvalue = value;
				M.Task_put_param("MSK_DPAR_OPTIMIZER_MAX_TIME", dvalue);
			}
			else if (name == "lowerObjCut")
			{
				// lowerObjCut and upperObjCut pass through without any check. Nothing here keeps
				// the lower cut below the upper cut, since each name is set independently.
				Double dvalue = value;
				M.Task_put_param("MSK_DPAR_LOWER_OBJ_CUT", dvalue);
			}
			else if (name == "upperObjCut")
			{
				Double dvalue = value;
				M.Task_put_param("MSK_DPAR_UPPER_OBJ_CUT", dvalue);
			}
			else if (name == "upperObjCutFiniteTrh")
			{
				// The two FiniteTrh settings are also unchecked, so infinities and NaN reach
				// Task_put_param.
				Double dvalue = value;
				M.Task_put_param("MSK_DPAR_UPPER_OBJ_CUT_FINITE_TRH", dvalue);
			}
			else if (name == "lowerObjCutFiniteTrh")
			{
				Double dvalue = value;
				M.Task_put_param("MSK_DPAR_LOWER_OBJ_CUT_FINITE_TRH", dvalue);
			}
			else if (name == "intpntTolRelGap")
			{
				Double dvalue = value;
				// Inclusive floor of 1e-14, so 0 throws. NaN also throws, because every comparison
				// with NaN is false, which sets bounded double branches apart from the unchecked
				// ones above.
				if (1e-14 <= dvalue)
				{
					M.Task_put_param("MSK_DPAR_INTPNT_TOL_REL_GAP", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (intpntTolRelGap)");
				}
			}
			else if (name == "intpntTolStepSize")
			{
				Double dvalue = value;
				// Closed interval from 0 to 1: 0 and 1 both pass, while 1.0000001 and -0.1 throw.
				if (0 <= dvalue && dvalue <= 1)
				{
					M.Task_put_param("MSK_DPAR_INTPNT_TOL_STEP_SIZE", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (intpntTolStepSize)");
				}
			}
			else if (name == "simLuTolRelPiv")
			{
				Double dvalue = value;
				// The upper bound is 0.999999, not 1, so exactly 1.0 throws. 1e-6 itself passes.
				if (1e-6 <= dvalue && dvalue <= 0.999999)
				{
					M.Task_put_param("MSK_DPAR_SIM_LU_TOL_REL_PIV", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (simLuTolRelPiv)");
				}
			}
			else if (name == "intpntTolRelStep")
			{
				Double dvalue = value;
				// Range from 1e-4 to 0.999999 inclusive. For example, 0.5 passes, while 1e-5 and
				// 1.0 throw.
				if (1e-4 <= dvalue && dvalue <= 0.999999)
				{
					M.Task_put_param("MSK_DPAR_INTPNT_TOL_REL_STEP", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (intpntTolRelStep)");
				}
			}
			else if (name == "intpntTolPath")
			{
				Double dvalue = value;
				// The upper bound is 0.9999, so 0.99995 throws. 0 passes.
				if (0 <= dvalue && dvalue <= 0.9999)
				{
					M.Task_put_param("MSK_DPAR_INTPNT_TOL_PATH", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (intpntTolPath)");
				}
			}
			else if (name == "intpntTolPfeas")
			{
				Double dvalue = value;
				// Most remaining intpnt tolerances, including the Co variants, use the closed
				// interval from 0 to 1.
				if (0 <= dvalue && dvalue <= 1)
				{
					M.Task_put_param("MSK_DPAR_INTPNT_TOL_PFEAS", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (intpntTolPfeas)");
				}
			}
			else if (name == "intpntTolDfeas")
			{
				Double dvalue = value;
				if (0 <= dvalue && dvalue <= 1)
				{
					M.Task_put_param("MSK_DPAR_INTPNT_TOL_DFEAS", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (intpntTolDfeas)");
				}
			}
			else if (name == "intpntTolMuRed")
			{
				Double dvalue = value;
				if (0 <= dvalue && dvalue <= 1)
				{
					M.Task_put_param("MSK_DPAR_INTPNT_TOL_MU_RED", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (intpntTolMuRed)");
				}
			}
			else if (name == "intpntTolInfeas")
			{
				Double dvalue = value;
				if (0 <= dvalue && dvalue <= 1)
				{
					M.Task_put_param("MSK_DPAR_INTPNT_TOL_INFEAS", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (intpntTolInfeas)");
				}
			}
			else if (name == "intpntCoTolRelGap")
			{
				Double dvalue = value;
				if (0 <= dvalue && dvalue <= 1)
				{
					M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_REL_GAP", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (intpntCoTolRelGap)");
				}
			}
			else if (name == "intpntCoTolPfeas")
			{
				Double dvalue = value;
				if (0 <= dvalue && dvalue <= 1)
				{
					M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_PFEAS", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (intpntCoTolPfeas)");
				}
			}
			else if (name == "intpntCoTolDfeas")
			{
				Double dvalue = value;
				if (0 <= dvalue && dvalue <= 1)
				{
					M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_DFEAS", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (intpntCoTolDfeas)");
				}
			}
			else if (name == "intpntCoTolMuRed")
			{
				Double dvalue = value;
				if (0 <= dvalue && dvalue <= 1)
				{
					M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_MU_RED", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (intpntCoTolMuRed)");
				}
			}
			else if (name == "intpntCoTolNearRel")
			{
				Double dvalue = value;
				// Only a lower bound of 1 applies: 1.0 passes and 0.99 throws. Positive infinity
				// passes, because 1 <= infinity holds.
				if (1 <= dvalue)
				{
					M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_NEAR_REL", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (intpntCoTolNearRel)");
				}
			}
			else if (name == "intpntCoTolInfeas")
			{
				Double dvalue = value;
				if (0 <= dvalue && dvalue <= 1)
				{
					M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_INFEAS", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (intpntCoTolInfeas)");
				}
			}
			else if (name == "intpntTolPsafe")
			{
				Double dvalue = value;
				// intpntTolPsafe and intpntTolDsafe share an inclusive floor of 1e-4 and have no
				// ceiling.
				if (1e-4 <= dvalue)
				{
					M.Task_put_param("MSK_DPAR_INTPNT_TOL_PSAFE", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (intpntTolPsafe)");
				}
			}
			else if (name == "intpntTolDsafe")
			{
				Double dvalue = value;
				if (1e-4 <= dvalue)
				{
					M.Task_put_param("MSK_DPAR_INTPNT_TOL_DSAFE", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (intpntTolDsafe)");
				}
			}
			else if (name == "mioMaxTime")
			{
				// mioMaxTime, like optimizerMaxTime, is forwarded with no checks, so NaN and
				// negative values go through.
				Double dvalue = value;
				M.Task_put_param("MSK_DPAR_MIO_MAX_TIME", dvalue);
			}
			else if (name == "mioRelGapConst")
			{
				Double dvalue = value;
				// Inclusive floor of 1e-15, so 0 throws while 1e-15 passes.
				if (1e-15 <= dvalue)
				{
					M.Task_put_param("MSK_DPAR_MIO_REL_GAP_CONST", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (mioRelGapConst)");
				}
			}
			else if (name == "mioTolRelGap")
			{
				Double dvalue = value;
				// The gap tolerances require at least 0. Negative zero passes because 0 <= -0.0 is
				// true, and NaN throws.
				if (0 <= dvalue)
				{
					M.Task_put_param("MSK_DPAR_MIO_TOL_REL_GAP", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (mioTolRelGap)");
				}
			}
			else if (name == "mioTolAbsGap")
			{
				Double dvalue = value;
				if (0 <= dvalue)
				{
					M.Task_put_param("MSK_DPAR_MIO_TOL_ABS_GAP", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (mioTolAbsGap)");
				}
			}
			else if (name == "mioTolAbsRelaxInt")
			{
				Double dvalue = value;
				// mioTolAbsRelaxInt, basisTolX and basisTolS share an inclusive floor of 1e-9, so
				// 1e-10 throws.
				if (1e-9 <= dvalue)
				{
					M.Task_put_param("MSK_DPAR_MIO_TOL_ABS_RELAX_INT", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (mioTolAbsRelaxInt)");
				}
			}
			else if (name == "basisTolX")
			{
				Double dvalue = value;
				if (1e-9 <= dvalue)
				{
					M.Task_put_param("MSK_DPAR_BASIS_TOL_X", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (basisTolX)");
				}
			}
			else if (name == "basisTolS")
			{
				Double dvalue = value;
				if (1e-9 <= dvalue)
				{
					M.Task_put_param("MSK_DPAR_BASIS_TOL_S", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (basisTolS)");
				}
			}
			else if (name == "basisRelTolS")
			{
				Double dvalue = value;
				if (0 <= dvalue)
				{
					M.Task_put_param("MSK_DPAR_BASIS_REL_TOL_S", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (basisRelTolS)");
				}
			}
			else if (name == "presolveTolX")
			{
				// The presolve tolerances require at least 0, except presolveTolAij, which needs
				// at least 1e-15.
				Double dvalue = value;
				if (0 <= dvalue)
				{
					M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_X", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (presolveTolX)");
				}
			}
			else if (name == "presolveTolS")
			{
				Double dvalue = value;
				if (0 <= dvalue)
				{
					M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_S", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (presolveTolS)");
				}
			}
			else if (name == "presolveTolAij")
			{
				Double dvalue = value;
				if (1e-15 <= dvalue)
				{
					M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_AIJ", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (presolveTolAij)");
				}
			}
			else if (name == "presolveTolAbsLindep")
			{
				Double dvalue = value;
				if (0 <= dvalue)
				{
					M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_ABS_LINDEP", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (presolveTolAbsLindep)");
				}
			}
			else if (name == "presolveTolRelLindep")
			{
				Double dvalue = value;
				if (0 <= dvalue)
				{
					M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_REL_LINDEP", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (presolveTolRelLindep)");
				}
			}
			else if (name == "simplexAbsTolPiv")
			{
				// Inclusive floor of 1e-12. For example, 1e-13 throws, and there is no ceiling.
				Double dvalue = value;
				if (1e-12 <= dvalue)
				{
					M.Task_put_param("MSK_DPAR_SIMPLEX_ABS_TOL_PIV", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (simplexAbsTolPiv)");
				}
			}
			else if (name == "mioTolFeas")
			{
				Double dvalue = value;
				// A narrow closed interval: 1e-9 through 1e-3. For example, 1e-4 passes, and both
				// 0.01 and 1e-10 throw.
				if (1e-9 <= dvalue && dvalue <= 1e-3)
				{
					M.Task_put_param("MSK_DPAR_MIO_TOL_FEAS", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (mioTolFeas)");
				}
			}
			else if (name == "mioTolRelDualBoundImprovement")
			{
				Double dvalue = value;
				// Closed interval from 0 to 1, the same as the intpnt tolerances.
				if (0 <= dvalue && dvalue <= 1)
				{
					M.Task_put_param("MSK_DPAR_MIO_TOL_REL_DUAL_BOUND_IMPROVEMENT", dvalue);
				}
				else
				{
					throw new ParameterError("Invalid value for parameter (mioTolRelDualBoundImprovement)");
				}
			}
			else if (name == "dataFileName")
			{
				// The file-name settings, writeLpGenVarName and remoteAccessToken accept no
				// double. Any value throws with the name in the message.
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
				throw new ParameterError("Invalid value for parameter (remoteAccessToken)");
			}
			else
			{
				// Reached for any name not matched above: null, the empty string, or names that
				// differ only in case, such as "NumThreads". Unlike the other errors, this message
				// does not include the name.
				throw new ParameterError("Unknown parameter");
			}
		}
    }
}
