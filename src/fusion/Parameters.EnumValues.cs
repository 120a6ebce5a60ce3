/*
 * Turns textual names into integer codes, with one private static lookup per named group. Each
 * lookup is a chain of ordinal, case-sensitive string comparisons that returns the code of the
 * first match, or -1 when nothing matches. The methods share no state and need no call order; each
 * depends only on its argument. The same word can sit in several groups with different codes:
 * "free" gives 0 from String_to_simseltype_value, String_to_orderingtype_value,
 * String_to_solveform_value and String_to_scalingtype_value, but 2 from String_to_simreform_value.
 * So the method must match the group being parsed, and a returned code means something only
 * together with the method that produced it.
 */
using System;

using evnerel;

namespace evnerel.fusion
{
  public partial class Parameters
  {

    /// <summary>
    /// Maps 13 names to codes from 0 to 12, listed out of numeric order, so "biCleanDualDegIter"
    /// yields 0 and "rdNumqnz" yields 12. C# string equality is ordinal and case-sensitive, so
    /// "mioanz" falls through to -1. A null argument also yields -1, because the == operator treats
    /// null as unequal to each literal rather than throwing.
    /// </summary>
    private static int String_to_liinfitem_value(String v)
    {
      // Tests run top to bottom and return at the first hit. No name repeats in this method, so
      // the order affects only how many comparisons a lookup costs, not its result.
      if (v == "mioAnz") { return 7; }
      if (v == "mioPresolvedAnz") { return 9; }
      if (v == "mioSimplexIter") { return 10; }
      if (v == "mioIntpntIter") { return 8; }
      if (v == "biPrimalIter") { return 5; }
      if (v == "biDualIter") { return 4; }
      if (v == "biCleanPrimalIter") { return 3; }
      if (v == "biCleanDualIter") { return 1; }
      if (v == "biCleanPrimalDegIter") { return 2; }
      if (v == "biCleanDualDegIter") { return 0; }
      if (v == "intpntFactorNumNz") { return 6; }
      if (v == "rdNumanz") { return 11; }
      if (v == "rdNumqnz") { return 12; }
      // -1 lies below the 0 to 12 range above, so it can never be mistaken for a valid code.
      return -1;
    }
    /// <summary>
    /// Only the exact spellings "row" (0) and "col" (1) are accepted; "Row" or "column" give -1.
    /// </summary>
    private static int String_to_xmlwriteroutputtype_value(String v)
    {
      if (v == "row") { return 0; }
      if (v == "col") { return 1; }
      return -1;
    }
    /// <summary>
    /// Same pattern as the other two-name lookups, with "pts" as 0 and "pton" as 1.
    /// </summary>
    private static int String_to_feature_value(String v)
    {
      if (v == "pts") { return 0; }
      if (v == "pton") { return 1; }
      return -1;
    }
    /// <summary>
    /// 83 names map to codes from 0 to 82. The lowest, 0, belongs to "biCrashLuTime" near the
    /// bottom, and the highest, 82, to "simPrimalObj", so the listing order says nothing about the
    /// codes. A name near the end, such as "intpntPurifyTime", is found only after every earlier
    /// comparison has failed.
    /// </summary>
    private static int String_to_internal_dinf_value(String v)
    {
      if (v == "sensitivityPrimalTime") { return 78; }
      if (v == "sensitivityDualTime") { return 77; }
      if (v == "intpntGfeas") { return 55; }
      if (v == "intpntMu") { return 62; }
      if (v == "intpntInitIterTime") { return 57; }
      if (v == "intpntFactorTime") { return 53; }
      if (v == "intpntInitSearchTime") { return 58; }
      if (v == "intpntFormSearchTime") { return 54; }
      if (v == "intpntUpdateTime") { return 67; }
      if (v == "intpntFactorSetupTime") { return 46; }
      if (v == "intpntFactorSchurTime") { return 40; }
      if (v == "intpntFactorHatSchurTime") { return 37; }
      if (v == "intpntFactorHatSchurPushTime") { return 36; }
      if (v == "intpntFactorHatSchurPullTime") { return 34; }
      if (v == "intpntFactorBarSchurTime") { return 14; }
      if (v == "intpntFactorBarSchurDeTabTime") { return 11; }
      if (v == "intpntFactorBarSchurSpTabTime") { return 13; }
      if (v == "intpntFactorSparseLTime") { return 50; }
      if (v == "intpntFactorSparseLUpdateLastTime") { return 52; }
      if (v == "intpntFactorSparseLFactorLastTime") { return 48; }
      if (v == "intpntFactorDenseLTime") { return 29; }
      if (v == "intpntFactorDenseTime") { return 30; }
      if (v == "intpntFactorDenseDotaTime") { return 17; }
      if (v == "intpntFactorDenseDotaSolveTime") { return 16; }
      if (v == "intpntFactorDenseDotatdotaTime") { return 19; }
      if (v == "intpntFactorDenseDotlInitTime") { return 26; }
      if (v == "intpntFactorDenseDotlFactorTime") { return 25; }
      if (v == "intpntIterNonCorrectorFlops") { return 59; }
      if (v == "intpntIterOneCorrectorFlops") { return 60; }
      if (v == "intpntSolveTime") { return 66; }
      if (v == "intpntIterRefTime") { return 61; }
      if (v == "intpntSolveSparseLTime") { return 65; }
      if (v == "intpntSolveDenseLTime") { return 64; }
      if (v == "intpntFactorSetupFlops") { return 42; }
      if (v == "intpntFactorSetupHatSchurFlops") { return 44; }
      if (v == "intpntFactorSchurFlops") { return 39; }
      if (v == "intpntFactorHatSchurFlops") { return 32; }
      if (v == "intpntFactorHatSchurPushFlops") { return 35; }
      if (v == "intpntFactorHatSchurPullFlops") { return 33; }
      if (v == "intpntFactorBarSchurFlops") { return 12; }
      if (v == "intpntFactorSparseLFlops") { return 49; }
      if (v == "intpntFactorMlOrderSparseLFlops") { return 38; }
      if (v == "intpntFactorGpOrderSparseLFlops") { return 31; }
      if (v == "intpntFactorSparseLUpdateLastFlops") { return 51; }
      if (v == "intpntFactorSparseLFactorLastFlops") { return 47; }
      if (v == "intpntFactorDenseLFlops") { return 28; }
      if (v == "intpntFactorDenseFlops") { return 27; }
      if (v == "intpntFactorDenseDotaFlops") { return 15; }
      if (v == "intpntFactorDenseDotatdotaFlops") { return 18; }
      if (v == "intpntFactorDenseDotlFactor_initFlops") { return 23; }
      if (v == "intpntFactorDenseDotlFactorFlops") { return 24; }
      if (v == "intpntFactorDenseDotl11FactorFlops") { return 20; }
      if (v == "intpntFactorDenseDotl21FactorFlops") { return 21; }
      if (v == "intpntFactorDenseDotl22FactorFlops") { return 22; }
      if (v == "presolveAcoltTime") { return 68; }
      if (v == "presolveSetupTime") { return 73; }
      if (v == "presolveCheckproTime") { return 69; }
      if (v == "presolveDupconTime") { return 70; }
      if (v == "presolveDupvarTime") { return 71; }
      if (v == "presolveFinalTime") { return 72; }
      if (v == "presolveSubDomvarTime") { return 74; }
      if (v == "presolveSubRelaxTime") { return 75; }
      if (v == "primalSimplexInftime") { return 76; }
      // "dualSimplexInftime" gets 10, far from "primalSimplexInftime" at 76, so paired names
      // cannot be derived from each other by offset.
      if (v == "dualSimplexInftime") { return 10; }
      if (v == "intpntGpOrderSavedFlops") { return 56; }
      if (v == "intpntFactorSetupDetectDenseTime") { return 41; }
      if (v == "intpntFactorSetupMlOrderTime") { return 45; }
      if (v == "intpntFactorSetupGpOrderTime") { return 43; }
      // Codes are numbered per method: 1 means "biCrashTime" here but "biCleanDualIter" in
      // String_to_liinfitem_value.
      if (v == "biCrashTime") { return 1; }
      if (v == "biCrashLuTime") { return 0; }
      if (v == "biFactorTime") { return 5; }
      if (v == "biFactorWork") { return 6; }
      if (v == "biPrimalDone") { return 7; }
      if (v == "biDualDone") { return 2; }
      if (v == "simPrimalObj") { return 82; }
      if (v == "simPrimalFeas") { return 81; }
      if (v == "simDualObj") { return 80; }
      if (v == "simDualFeas") { return 79; }
      if (v == "biPrimalObj") { return 9; }
      if (v == "biDualObj") { return 4; }
      if (v == "biPrimalFeas") { return 8; }
      if (v == "biDualFeas") { return 3; }
      if (v == "intpntPurifyTime") { return 63; }
      // Any name not listed above, including a differently cased one, ends here.
      return -1;
    }
    /// <summary>
    /// Six names map to 0 through 5 in the order listed. "full" gives 1 here but 2 in
    /// String_to_checkconvexitytype_value.
    /// </summary>
    private static int String_to_simseltype_value(String v)
    {
      if (v == "free") { return 0; }
      if (v == "full") { return 1; }
      if (v == "ase") { return 2; }
      if (v == "devex") { return 3; }
      if (v == "se") { return 4; }
      if (v == "partial") { return 5; }
      return -1;
    }
    /// <summary>
    /// Nine names map to 0 through 8 in listing order, so "extension" is 0 and "jsonTask" is 8.
    /// Appending a new name with the next code leaves every existing code unchanged.
    /// </summary>
    private static int String_to_dataformat_value(String v)
    {
      if (v == "extension") { return 0; }
      if (v == "mps") { return 1; }
      if (v == "lp") { return 2; }
      if (v == "op") { return 3; }
      if (v == "freeMps") { return 4; }
      if (v == "task") { return 5; }
      if (v == "ptf") { return 6; }
      if (v == "cb") { return 7; }
      if (v == "jsonTask") { return 8; }
      return -1;
    }
    /// <summary>
    /// Codes 0 through 5 follow the listing order. "none" gives 5 here, while the same word gives 1
    /// in String_to_scalingtype_value and 0 in String_to_checkconvexitytype_value.
    /// </summary>
    private static int String_to_orderingtype_value(String v)
    {
      if (v == "free") { return 0; }
      if (v == "appminloc") { return 1; }
      if (v == "experimental") { return 2; }
      if (v == "tryGraphpar") { return 3; }
      if (v == "forceGraphpar") { return 4; }
      if (v == "none") { return 5; }
      return -1;
    }
    /// <summary>
    /// Eight names cover codes 0 through 7, each used once but in scrambled order:
    /// "intpntFactorGpOrderSparseLNz" is 0 and "presolveStackSize" is 7.
    /// </summary>
    private static int String_to_internal_liinf_value(String v)
    {
      if (v == "intpntLenbarvar") { return 6; }
      if (v == "intpntFactorNumNzBefore") { return 3; }
      if (v == "intpntFactorNumNzAfter") { return 2; }
      if (v == "intpntFactorMlOrderSparseLNz") { return 1; }
      if (v == "intpntFactorGpOrderSparseLNz") { return 0; }
      if (v == "presolveStackSize") { return 7; }
      if (v == "intpntFactorVNz") { return 5; }
      if (v == "intpntFactorUpdatedVNz") { return 4; }
      return -1;
    }
    /// <summary>
    /// Only the exact spellings "typeCont" (0) and "typeInt" (1) are accepted.
    /// </summary>
    private static int String_to_variabletype_value(String v)
    {
      if (v == "typeCont") { return 0; }
      if (v == "typeInt") { return 1; }
      return -1;
    }
    /// <summary>
    /// Codes run from 0 for "beginBi" to 92 for "writeOpf". The begin, intermediate and end names
    /// of one stage do not get adjacent codes: "beginIntpnt" is 9, "imIntpnt" 62 and "endIntpnt"
    /// 38. One event's code therefore cannot be computed from another's.
    /// </summary>
    private static int String_to_callbackcode_value(String v)
    {
      if (v == "beginRootCutgen") { return 22; }
      if (v == "imRootCutgen") { return 76; }
      if (v == "endRootCutgen") { return 51; }
      if (v == "beginOptimizer") { return 12; }
      if (v == "endOptimizer") { return 41; }
      if (v == "beginPresolve") { return 13; }
      if (v == "updatePresolve") { return 88; }
      if (v == "imPresolve") { return 70; }
      if (v == "endPresolve") { return 42; }
      if (v == "beginIntpnt") { return 9; }
      if (v == "intpnt") { return 79; }
      if (v == "imIntpnt") { return 62; }
      if (v == "endIntpnt") { return 38; }
      if (v == "beginConic") { return 1; }
      if (v == "conic") { return 27; }
      if (v == "imConic") { return 57; }
      if (v == "endConic") { return 30; }
      if (v == "primalSimplex") { return 81; }
      if (v == "dualSimplex") { return 28; }
      // "beginBi", the source of code 0, sits in the middle of the chain, so the lowest code is
      // not the cheapest lookup.
      if (v == "beginBi") { return 0; }
      if (v == "imBi") { return 56; }
      if (v == "endBi") { return 29; }
      if (v == "beginPrimalBi") { return 14; }
      if (v == "imPrimalBi") { return 71; }
      if (v == "updatePrimalBi") { return 89; }
      if (v == "endPrimalBi") { return 43; }
      if (v == "beginDualBi") { return 2; }
      if (v == "imDualBi") { return 58; }
      if (v == "updateDualBi") { return 85; }
      if (v == "endDualBi") { return 31; }
      if (v == "beginSimplexBi") { return 24; }
      if (v == "imSimplexBi") { return 78; }
      if (v == "beginPrimalSimplexBi") { return 19; }
      if (v == "updatePrimalSimplexBi") { return 91; }
      if (v == "endPrimalSimplexBi") { return 48; }
      if (v == "beginDualSimplexBi") { return 6; }
      if (v == "updateDualSimplexBi") { return 87; }
      if (v == "endDualSimplexBi") { return 35; }
      if (v == "endSimplexBi") { return 53; }
      if (v == "beginMio") { return 11; }
      if (v == "imMio") { return 65; }
      if (v == "newIntMio") { return 80; }
      if (v == "endMio") { return 40; }
      if (v == "beginSimplex") { return 23; }
      if (v == "beginDualSimplex") { return 5; }
      if (v == "imDualSimplex") { return 60; }
      if (v == "updateDualSimplex") { return 86; }
      if (v == "endDualSimplex") { return 34; }
      if (v == "beginPrimalSimplex") { return 18; }
      if (v == "imPrimalSimplex") { return 73; }
      if (v == "updatePrimalSimplex") { return 90; }
      if (v == "endPrimalSimplex") { return 47; }
      if (v == "endSimplex") { return 52; }
      if (v == "beginInfeasAna") { return 8; }
      if (v == "endInfeasAna") { return 37; }
      if (v == "imPrimalSensivity") { return 72; }
      if (v == "imDualSensivity") { return 59; }
      if (v == "imMioIntpnt") { return 67; }
      if (v == "imMioPrimalSimplex") { return 68; }
      if (v == "imMioDualSimplex") { return 66; }
      if (v == "beginPrimalSetupBi") { return 17; }
      if (v == "endPrimalSetupBi") { return 46; }
      if (v == "beginDualSetupBi") { return 4; }
      if (v == "endDualSetupBi") { return 33; }
      if (v == "beginPrimalSensitivity") { return 16; }
      if (v == "endPrimalSensitivity") { return 45; }
      if (v == "beginDualSensitivity") { return 3; }
      if (v == "endDualSensitivity") { return 32; }
      if (v == "beginLicenseWait") { return 10; }
      if (v == "endLicenseWait") { return 39; }
      if (v == "imLicenseWait") { return 63; }
      if (v == "beginQcqoReformulate") { return 20; }
      if (v == "endQcqoReformulate") { return 49; }
      if (v == "imQoReformulate") { return 74; }
      if (v == "beginToConic") { return 25; }
      if (v == "endToConic") { return 54; }
      if (v == "beginFullConvexityCheck") { return 7; }
      if (v == "endFullConvexityCheck") { return 36; }
      if (v == "imFullConvexityCheck") { return 61; }
      if (v == "beginPrimalRepair") { return 15; }
      if (v == "endPrimalRepair") { return 44; }
      if (v == "beginRead") { return 21; }
      if (v == "imRead") { return 75; }
      if (v == "endRead") { return 50; }
      if (v == "beginWrite") { return 26; }
      if (v == "endWrite") { return 55; }
      if (v == "readOpfSection") { return 83; }
      if (v == "imLu") { return 64; }
      if (v == "imOrder") { return 69; }
      if (v == "imSimplex") { return 77; }
      if (v == "readOpf") { return 82; }
      if (v == "writeOpf") { return 92; }
      // This chain holds 93 comparisons, so "solvingRemote", the last entry, is reached only after
      // all the others fail.
      if (v == "solvingRemote") { return 84; }
      return -1;
    }
    /// <summary>
    /// "eng" gives 0 and "dan" gives 1; any other code or spelling gives -1.
    /// </summary>
    private static int String_to_language_value(String v)
    {
      if (v == "eng") { return 0; }
      if (v == "dan") { return 1; }
      return -1;
    }
    /// <summary>
    /// Three names in listing order: "free" 0, "primal" 1, "dual" 2.
    /// </summary>
    private static int String_to_solveform_value(String v)
    {
      if (v == "free") { return 0; }
      if (v == "primal") { return 1; }
      if (v == "dual") { return 2; }
      return -1;
    }
    /// <summary>
    /// "on" is tested first but gets 1, and "off" gets 0, following the 1-for-on, 0-for-off
    /// convention rather than listing order.
    /// </summary>
    private static int String_to_onoffkey_value(String v)
    {
      if (v == "on") { return 1; }
      if (v == "off") { return 0; }
      return -1;
    }
    /// <summary>
    /// Codes are not in listing order: "itr" is 0, "bas" 1 and "itg" 2. "bas" also yields 1 from
    /// String_to_stakey_value.
    /// </summary>
    private static int String_to_soltype_value(String v)
    {
      if (v == "bas") { return 1; }
      if (v == "itr") { return 0; }
      if (v == "itg") { return 2; }
      return -1;
    }
    /// <summary>
    /// Keeps "on" as 1 and "off" as 0, as in String_to_onoffkey_value, and adds "free" as 2 and
    /// "aggressive" as 3. A name accepted by that method therefore gets the same code here.
    /// </summary>
    private static int String_to_simreform_value(String v)
    {
      if (v == "on") { return 1; }
      if (v == "off") { return 0; }
      if (v == "free") { return 2; }
      if (v == "aggressive") { return 3; }
      return -1;
    }
    /// <summary>
    /// Four names in listing order: "log" 0, "msg" 1, "err" 2, "wrn" 3.
    /// </summary>
    private static int String_to_streamtype_value(String v)
    {
      if (v == "log") { return 0; }
      if (v == "msg") { return 1; }
      if (v == "err") { return 2; }
      if (v == "wrn") { return 3; }
      return -1;
    }
    /// <summary>
    /// The longest chain, with 180 entries. Codes run from 0 ("anaSolBasis", near the end) to 179
    /// ("writeXmlMode"). "autoUpdateSolInfo" matches on the first test, while "mioFeaspumpLevel",
    /// the last entry, needs all 180. Reordering entries changes only speed, as long as the names
    /// stay distinct.
    /// </summary>
    private static int String_to_iparam_value(String v)
    {
      if (v == "autoUpdateSolInfo") { return 3; }
      if (v == "removeUnusedSolutions") { return 118; }
      if (v == "intpntHotstart") { return 18; }
      if (v == "intpntPurify") { return 26; }
      if (v == "numThreads") { return 87; }
      if (v == "intpntMultiThread") { return 22; }
      if (v == "timingLevel") { return 152; }
      if (v == "mtSpincount") { return 86; }
      if (v == "maxNumWarnings") { return 60; }
      if (v == "optimizer") { return 97; }
      if (v == "biMaxIterations") { return 8; }
      if (v == "licenseTrhExpiryWrn") { return 34; }
      if (v == "logIncludeSummary") { return 45; }
      if (v == "logCutSecondOpt") { return 41; }
      if (v == "logAnaPro") { return 37; }
      if (v == "logResponse") { return 53; }
      if (v == "logLocalInfo") { return 48; }
      if (v == "logBi") { return 38; }
      if (v == "logBiFreq") { return 39; }
      if (v == "biCleanOptimizer") { return 5; }
      if (v == "intpntMaxNumRefinementSteps") { return 21; }
      if (v == "intpntStartingPoint") { return 30; }
      if (v == "intpntDiffStep") { return 17; }
      if (v == "intpntScaling") { return 28; }
      if (v == "intpntSolveForm") { return 29; }
      if (v == "logIntpnt") { return 47; }
      if (v == "intpntMaxIterations") { return 19; }
      if (v == "intpntOffColTrh") { return 23; }
      if (v == "intpntOrderMethod") { return 25; }
      if (v == "intpntOrderGpNumSeeds") { return 24; }
      if (v == "intpntBasis") { return 16; }
      if (v == "biIgnoreMaxIter") { return 6; }
      if (v == "biIgnoreNumError") { return 7; }
      if (v == "intpntMaxNumCor") { return 20; }
      if (v == "presolveUse") { return 108; }
      if (v == "presolveLevel") { return 102; }
      if (v == "logPresolve") { return 52; }
      if (v == "presolveLindepUse") { return 105; }
      if (v == "presolveMaxNumPass") { return 106; }
      if (v == "presolveEliminatorMaxNumTries") { return 101; }
      if (v == "presolveEliminatorMaxFill") { return 100; }
      if (v == "presolveMaxNumReductions") { return 107; }
      if (v == "simStabilityPriority") { return 145; }
      if (v == "simPrimalCrash") { return 134; }
      if (v == "logSim") { return 56; }
      if (v == "logSimMinor") { return 58; }
      if (v == "logSimFreq") { return 57; }
      if (v == "simPrimalRestrictSelection") { return 136; }
      if (v == "simPrimalSelection") { return 137; }
      if (v == "simDualRestrictSelection") { return 126; }
      if (v == "simDualSelection") { return 127; }
      if (v == "simMaxIterations") { return 131; }
      if (v == "simHotstartLu") { return 130; }
      if (v == "simRefactorFreq") { return 138; }
      if (v == "simSeed") { return 143; }
      if (v == "mioMode") { return 75; }
      if (v == "logMio") { return 49; }
      if (v == "logMioFreq") { return 50; }
      if (v == "mioMaxNumRelaxs") { return 72; }
      if (v == "mioMaxNumBranches") { return 71; }
      if (v == "mioMaxNumRootCutRounds") { return 73; }
      if (v == "mioMaxNumSolutions") { return 74; }
      if (v == "mioNodeSelection") { return 77; }
      if (v == "mioHeuristicLevel") { return 70; }
      if (v == "mioProbingLevel") { return 79; }
      if (v == "mioCutSelectionLevel") { return 68; }
      if (v == "mioVbDetectionLevel") { return 85; }
      if (v == "mioBranchDir") { return 61; }
      if (v == "mioRootOptimizer") { return 82; }
      if (v == "mioNodeOptimizer") { return 76; }
      if (v == "mioPerspectiveReformulate") { return 78; }
      if (v == "mioPropagateObjectiveConstraint") { return 80; }
      if (v == "mioSeed") { return 84; }
      if (v == "mioConicOuterApproximation") { return 62; }
      if (v == "readKeepFreeCon") { return 112; }
      if (v == "readMpsFormat") { return 115; }
      if (v == "writeMpsFormat") { return 170; }
      if (v == "readMpsWidth") { return 116; }
      if (v == "readDebug") { return 111; }
      if (v == "readLpQuotedNames") { return 114; }
      if (v == "writeDataParam") { return 157; }
      if (v == "writeFreeCon") { return 158; }
      if (v == "writeGenericNames") { return 159; }
      if (v == "writeGenericNamesIo") { return 160; }
      if (v == "writeCompression") { return 156; }
      if (v == "writeMpsInt") { return 171; }
      if (v == "writeLpStrictFormat") { return 168; }
      if (v == "writeLpQuotedNames") { return 167; }
      if (v == "writeLpLineWidth") { return 166; }
      if (v == "writeLpTermsPerLine") { return 169; }
      if (v == "writeLpFullObj") { return 165; }
      if (v == "writePrecision") { return 172; }
      if (v == "writeSolIgnoreInvalidNames") { return 176; }
      if (v == "writeSolHead") { return 175; }
      if (v == "writeSolConstraints") { return 174; }
      if (v == "writeSolVariables") { return 177; }
      if (v == "writeSolBarvariables") { return 173; }
      if (v == "writeBasHead") { return 154; }
      if (v == "writeBasConstraints") { return 153; }
      if (v == "writeBasVariables") { return 155; }
      if (v == "writeIntHead") { return 163; }
      if (v == "writeIntConstraints") { return 162; }
      if (v == "writeIntVariables") { return 164; }
      if (v == "solReadNameWidth") { return 149; }
      if (v == "solReadWidth") { return 150; }
      if (v == "infeasReportAuto") { return 14; }
      if (v == "infeasReportLevel") { return 15; }
      if (v == "infeasGenericNames") { return 12; }
      if (v == "logInfeasAna") { return 46; }
      if (v == "licenseWait") { return 35; }
      if (v == "licenseSuppressExpireWrns") { return 33; }
      if (v == "licensePauseTime") { return 32; }
      if (v == "licenseDebug") { return 31; }
      if (v == "solFilterKeepBasic") { return 147; }
      if (v == "solFilterKeepRanged") { return 148; }
      // The comparison is whole-string equality, so "log" matches only itself. Longer names that
      // share its prefix, such as "logFile" or "logBi", never stop the chain here.
      if (v == "log") { return 36; }
      if (v == "logExpand") { return 42; }
      if (v == "logFile") { return 44; }
      if (v == "logOrder") { return 51; }
      if (v == "logSensitivity") { return 54; }
      if (v == "logSensitivityOpt") { return 55; }
      if (v == "readTaskIgnoreParam") { return 117; }
      if (v == "writeTaskIncSol") { return 178; }
      if (v == "paramReadCaseName") { return 98; }
      if (v == "paramReadIgnError") { return 99; }
      if (v == "solutionCallback") { return 151; }
      if (v == "simScaling") { return 141; }
      if (v == "simScalingMethod") { return 142; }
      if (v == "simPrimalPhaseoneMethod") { return 135; }
      if (v == "simDualPhaseoneMethod") { return 125; }
      if (v == "simMaxNumSetbacks") { return 132; }
      if (v == "simHotstart") { return 129; }
      if (v == "simBasisFactorUse") { return 122; }
      if (v == "simDegen") { return 123; }
      if (v == "simReformulation") { return 139; }
      if (v == "simExploitDupvec") { return 128; }
      if (v == "simSaveLu") { return 140; }
      if (v == "simNonSingular") { return 133; }
      if (v == "simDualCrash") { return 124; }
      if (v == "logStorage") { return 59; }
      if (v == "infeasPreferPrimal") { return 13; }
      if (v == "readLpDropNewVarsInBou") { return 113; }
      if (v == "opfWriteLineLength") { return 90; }
      if (v == "opfWriteHints") { return 89; }
      if (v == "opfWriteParameters") { return 91; }
      if (v == "opfWriteProblem") { return 92; }
      if (v == "opfWriteHeader") { return 88; }
      if (v == "opfWriteSolutions") { return 96; }
      if (v == "opfWriteSolBas") { return 93; }
      if (v == "opfWriteSolItg") { return 94; }
      if (v == "opfWriteSolItr") { return 95; }
      if (v == "ptfWriteTransform") { return 110; }
      if (v == "primalRepairOptimizer") { return 109; }
      if (v == "mioRootRepeatPresolveLevel") { return 83; }
      if (v == "mioCutCmir") { return 64; }
      if (v == "mioCutClique") { return 63; }
      if (v == "mioCutImpliedBound") { return 66; }
      if (v == "mioCutKnapsackCover") { return 67; }
      if (v == "mioCutGmi") { return 65; }
      if (v == "sensitivityType") { return 121; }
      if (v == "presolveLindepRelWorkTrh") { return 104; }
      if (v == "presolveLindepAbsWorkTrh") { return 103; }
      if (v == "sensitivityAll") { return 119; }
      if (v == "logFeasRepair") { return 43; }
      if (v == "cacheLicense") { return 9; }
      if (v == "intpntRegularizationUse") { return 27; }
      if (v == "simSolveForm") { return 144; }
      if (v == "simSwitchOptimizer") { return 146; }
      if (v == "writeIgnoreIncompatibleItems") { return 161; }
      if (v == "checkConvexity") { return 10; }
      if (v == "logCheckConvexity") { return 40; }
      if (v == "autoSortABeforeOpt") { return 2; }
      if (v == "sensitivityOptimizer") { return 120; }
      if (v == "writeXmlMode") { return 179; }
      if (v == "anaSolBasis") { return 0; }
      if (v == "anaSolPrintViolated") { return 1; }
      if (v == "basisSolveUsePlusOne") { return 4; }
      if (v == "compressStatfile") { return 11; }
      if (v == "mioRinsMaxNodes") { return 81; }
      if (v == "mioFeaspumpLevel") { return 69; }
      // Reached for any name outside the 180 entries above; every real code in this method is 0 or
      // more, so -1 is unambiguous.
      return -1;
    }
    /// <summary>
    /// "free" is 0, "none" 1, "moderate" 2 and "aggressive" 3. "aggressive" also yields 3 from
    /// String_to_simreform_value, while "free" differs between the two methods.
    /// </summary>
    private static int String_to_scalingtype_value(String v)
    {
      if (v == "free") { return 0; }
      if (v == "none") { return 1; }
      if (v == "moderate") { return 2; }
      if (v == "aggressive") { return 3; }
      return -1;
    }
    /// <summary>
    /// "none" 0, "simple" 1, "full" 2, in listing order.
    /// </summary>
    private static int String_to_checkconvexitytype_value(String v)
    {
      if (v == "none") { return 0; }
      if (v == "simple") { return 1; }
      if (v == "full") { return 2; }
      return -1;
    }
    /// <summary>
    /// "readwrite" gets its own code 2, which is not the bitwise OR of "read" (0) and "write" (1).
    /// The codes are therefore alternatives, not combinable flags.
    /// </summary>
    private static int String_to_iomode_value(String v)
    {
      if (v == "read") { return 0; }
      if (v == "write") { return 1; }
      if (v == "readwrite") { return 2; }
      return -1;
    }
    /// <summary>
    /// Seven names map to 0 through 6 in listing order, starting with "unk" as 0 and ending with
    /// "inf" as 6.
    /// </summary>
    private static int String_to_stakey_value(String v)
    {
      if (v == "unk") { return 0; }
      if (v == "bas") { return 1; }
      if (v == "supbas") { return 2; }
      if (v == "low") { return 3; }
      if (v == "upr") { return 4; }
      if (v == "fix") { return 5; }
      if (v == "inf") { return 6; }
      return -1;
    }
    /// <summary>
    /// "lo" gives 0 and "up" gives 1; "low" and "upr" are not accepted here, although
    /// String_to_stakey_value accepts them.
    /// </summary>
    private static int String_to_mark_value(String v)
    {
      if (v == "lo") { return 0; }
      if (v == "up") { return 1; }
      return -1;
    }
    /// <summary>
    /// "no" gives 0 and "yes" gives 1; other spellings such as "true" or "Yes" give -1.
    /// </summary>
    private static int String_to_transpose_value(String v)
    {
      if (v == "no") { return 0; }
      if (v == "yes") { return 1; }
      return -1;
    }
  }
}
