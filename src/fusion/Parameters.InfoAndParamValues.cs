/*
 * Maps text names to integer codes through private static lookups on the partial Parameters class,
 * one method per kind of name. Each method compares its argument with a fixed list of string
 * literals in turn and returns the code paired with the first exact match, or -1 when nothing
 * matches. Most return literal numbers, but the mionodeseltype, mpsformat, value and optimizertype
 * lookups return Val constants, so they follow any change made there. The same text can mean
 * different codes in different methods, so a caller must use the lookup for the kind of name it
 * holds.
 */
namespace evnerel.fusion
{
    public partial class Parameters
    {
        /// <summary>
        /// Resolves a dinfitem name. The returned numbers do not follow the listing order: "biTime"
        /// is 5 while "biCleanDualTime", listed later, is 0, so a new entry needs its number chosen
        /// on its own rather than from its position in the chain.
        /// </summary>
        private static int String_to_dinfitem_value(string v)
        {
            // Matching is ordinal and case-sensitive, as C# string == is, so "BiTime" or " biTime"
            // fails every test and yields -1. A null v compares unequal to each literal and also
            // yields -1 rather than throwing.
            if (v == "biTime")
                  { return 5;}
            else if (v == "biPrimalTime")
                  { return 4;}
            else if (v == "biDualTime")
                  { return 3;}
            else if (v == "biCleanTime")
                  { return 2;}
            else if (v == "biCleanPrimalTime")
                  { return 1;}
            else if (v == "biCleanDualTime")
                  { return 0;}
            else if (v == "intpntTime")
                  { return 13;}
            else if (v == "intpntOrderTime")
                  { return 10;}
            else if (v == "intpntPrimalObj")
                  { return 12;}
            else if (v == "intpntDualObj")
                  { return 7;}
            else if (v == "intpntPrimalFeas")
                  { return 11;}
            else if (v == "intpntDualFeas")
                  { return 6;}
            else if (v == "intpntOptStatus")
                  { return 9;}
            else if (v == "simTime")
                  { return 45;}
            else if (v == "simPrimalTime")
                  { return 44;}
            else if (v == "simDualTime")
                  { return 41;}
            else if (v == "simObj")
                  { return 43;}
            else if (v == "simFeas")
                  { return 42;}
            else if (v == "mioTime")
                  { return 29;}
            else if (v == "mioRootPresolveTime")
                  { return 28;}
            else if (v == "mioRootOptimizerTime")
                  { return 27;}
            else if (v == "toConicTime")
                  { return 89;}
            else if (v == "mioConstructSolutionObj")
                  { return 16;}
            else if (v == "mioObjInt")
                  { return 23;}
            else if (v == "mioObjBound")
                  { return 22;}
            else if (v == "mioObjRelGap")
                  { return 24;}
            else if (v == "mioObjAbsGap")
                  { return 21;}
            else if (v == "mioUserObjCut")
                  { return 30;}
            else if (v == "mioCmirSeparationTime")
                  { return 15;}
            else if (v == "mioCliqueSeparationTime")
                  { return 14;}
            else if (v == "mioKnapsackCoverSeparationTime")
                  { return 20;}
            else if (v == "mioGmiSeparationTime")
                  { return 18;}
            else if (v == "mioImpliedBoundTime")
                  { return 19;}
            else if (v == "mioRootCutgenTime")
                  { return 26;}
            else if (v == "mioProbingTime")
                  { return 25;}
            else if (v == "optimizerTime")
                  { return 31;}
            else if (v == "presolveTime")
                  { return 34;}
            else if (v == "mioDualBoundAfterPresolve")
                  { return 17;}
            else if (v == "presolveEliTime")
                  { return 32;}
            else if (v == "presolveLindepTime")
                  { return 33;}
            else if (v == "rdTime")
                  { return 40;}
            else if (v == "solItrPrimalObj")
                  { return 84;}
            else if (v == "solItrPviolcon")
                  { return 86;}
            else if (v == "solItrPviolvar")
                  { return 88;}
            else if (v == "solItrPviolbarvar")
                  { return 85;}
            else if (v == "solItrPviolcones")
                  { return 87;}
            else if (v == "solItrDualObj")
                  { return 69;}
            else if (v == "solItrDviolcon")
                  { return 71;}
            else if (v == "solItrDviolvar")
                  { return 73;}
            else if (v == "solItrDviolbarvar")
                  { return 70;}
            else if (v == "solItrDviolcones")
                  { return 72;}
            else if (v == "solItrNrmXc")
                  { return 81;}
            else if (v == "solItrNrmXx")
                  { return 82;}
            else if (v == "solItrNrmBarx")
                  { return 75;}
            else if (v == "solItrNrmY")
                  { return 83;}
            else if (v == "solItrNrmSlc")
                  { return 76;}
            else if (v == "solItrNrmSuc")
                  { return 79;}
            else if (v == "solItrNrmSlx")
                  { return 77;}
            else if (v == "solItrNrmSux")
                  { return 80;}
            else if (v == "solItrNrmSnx")
                  { return 78;}
            else if (v == "solItrNrmBars")
                  { return 74;}
            else if (v == "solBasPrimalObj")
                  { return 57;}
            else if (v == "solBasPviolcon")
                  { return 58;}
            else if (v == "solBasPviolvar")
                  { return 59;}
            else if (v == "solBasDualObj")
                  { return 46;}
            else if (v == "solBasDviolcon")
                  { return 47;}
            else if (v == "solBasDviolvar")
                  { return 48;}
            else if (v == "solBasNrmXc")
                  { return 54;}
            else if (v == "solBasNrmXx")
                  { return 55;}
            else if (v == "solBasNrmBarx")
                  { return 49;}
            else if (v == "solBasNrmY")
                  { return 56;}
            else if (v == "solBasNrmSlc")
                  { return 50;}
            else if (v == "solBasNrmSuc")
                  { return 52;}
            else if (v == "solBasNrmSlx")
                  { return 51;}
            else if (v == "solBasNrmSux")
                  { return 53;}
            else if (v == "solItgPrimalObj")
                  { return 63;}
            else if (v == "solItgPviolcon")
                  { return 65;}
            else if (v == "solItgPviolvar")
                  { return 68;}
            else if (v == "solItgPviolbarvar")
                  { return 64;}
            else if (v == "solItgPviolcones")
                  { return 66;}
            else if (v == "solItgPviolitg")
                  { return 67;}
            else if (v == "solItgNrmXc")
                  { return 61;}
            else if (v == "solItgNrmXx")
                  { return 62;}
            else if (v == "solItgNrmBarx")
                  { return 60;}
            else if (v == "intpntFactorNumFlops")
                  { return 8;}
            else if (v == "qcqoReformulateTime")
                  { return 37;}
            else if (v == "qcqoReformulateMaxPerturbation")
                  { return 36;}
            else if (v == "qcqoReformulateWorstCholeskyDiagScaling")
                  { return 39;}
            else if (v == "qcqoReformulateWorstCholeskyColumnScaling")
                  { return 38;}
            else if (v == "primalRepairPenaltyObj")
                  { return 35;}
            else
                return -1;
        }

        /// <summary>
        /// Resolves one of five boundkey names to 0 through 4 in the order tested.
        /// </summary>
        private static int String_to_boundkey_value(string v)
        {
            // For "ra" the chain fails four tests and returns 4. "lo" and "up" give 0 and 1 here
            // as in String_to_uplo_value, and "lo" is also 0 in String_to_problemtype_value, which
            // is why the lookup must match the kind of name.
            if (v == "lo")
                  { return 0;}
            else if (v == "up")
                  { return 1;}
            else if (v == "fx")
                  { return 2;}
            else if (v == "fr")
                  { return 3;}
            else if (v == "ra")
                  { return 4;}
            else
                return -1;
        }

        /// <summary>
        /// Accepts only "lo" and "up"; other boundkey text such as "fx" gives -1 here even though
        /// String_to_boundkey_value accepts it.
        /// </summary>
        private static int String_to_uplo_value(string v)
        {
            // For example "up" fails the first test, matches the second and returns 1.
            if (v == "lo")
                  { return 0;}
            else if (v == "up")
                  { return 1;}
            else
                return -1;
        }

        /// <summary>
        /// Resolves one of five rescodetype names to 0 through 4 in the order tested.
        /// </summary>
        private static int String_to_rescodetype_value(string v)
        {
            // Every comparison is exact, so "OK" or "Wrn" returns -1; no accepted name maps to a
            // negative number, so -1 cannot be mistaken for a real code.
            if (v == "ok")
                  { return 0;}
            else if (v == "wrn")
                  { return 1;}
            else if (v == "trm")
                  { return 2;}
            else if (v == "err")
                  { return 3;}
            else if (v == "unk")
                  { return 4;}
            else
                return -1;
        }

        /// <summary>
        /// Resolves one of five problemtype names to 0 through 4 in the order tested.
        /// </summary>
        private static int String_to_problemtype_value(string v)
        {
            // "conic" fails three tests and returns 3, "mixed" returns 4, and any other text falls
            // to the final else and returns -1.
            if (v == "lo")
                  { return 0;}
            else if (v == "qo")
                  { return 1;}
            else if (v == "qcqo")
                  { return 2;}
            else if (v == "conic")
                  { return 3;}
            else if (v == "mixed")
                  { return 4;}
            else
                return -1;
        }

        /// <summary>
        /// Resolves an sparam name; the twenty-four accepted names each return a different number,
        /// together covering 0 through 23.
        /// </summary>
        private static int String_to_sparam_value(string v)
        {
            // Test order again differs from the numbers: "dataFileName", tested first, returns 1
            // and "basSolFileName", tested sixth, returns 0. Names sharing a prefix, such as
            // "sensitivityFileName" (14) and "sensitivityResFileName" (15), stay apart because
            // each test compares the whole string.
            if (v == "dataFileName")
                  { return 1;}
            else if (v == "paramReadFileName")
                  { return 7;}
            else if (v == "paramWriteFileName")
                  { return 8;}
            else if (v == "paramCommentSign")
                  { return 6;}
            else if (v == "debugFileName")
                  { return 2;}
            else if (v == "basSolFileName")
                  { return 0;}
            else if (v == "itrSolFileName")
                  { return 4;}
            else if (v == "intSolFileName")
                  { return 3;}
            else if (v == "solFilterXcLow")
                  { return 16;}
            else if (v == "solFilterXcUpr")
                  { return 17;}
            else if (v == "solFilterXxLow")
                  { return 18;}
            else if (v == "solFilterXxUpr")
                  { return 19;}
            else if (v == "readMpsObjName")
                  { return 10;}
            else if (v == "readMpsRanName")
                  { return 11;}
            else if (v == "readMpsRhsName")
                  { return 12;}
            else if (v == "readMpsBouName")
                  { return 9;}
            else if (v == "statFileName")
                  { return 20;}
            else if (v == "statName")
                  { return 22;}
            else if (v == "statKey")
                  { return 21;}
            else if (v == "writeLpGenVarName")
                  { return 23;}
            else if (v == "sensitivityResFileName")
                  { return 15;}
            else if (v == "sensitivityFileName")
                  { return 14;}
            else if (v == "mioDebugString")
                  { return 5;}
            else if (v == "remoteAccessToken")
                  { return 13;}
            else
                return -1;
        }

        /// <summary>
        /// Resolves one of four intpnthotstart names to 0 through 3 in the order tested.
        /// </summary>
        private static int String_to_intpnthotstart_value(string v)
        {
            // Whole-string tests keep "primal" (1) and "primalDual" (3) apart, and "PrimalDual" or
            // "primal_dual" returns -1.
            if (v == "none")
                  { return 0;}
            else if (v == "primal")
                  { return 1;}
            else if (v == "dual")
                  { return 2;}
            else if (v == "primalDual")
                  { return 3;}
            else
                return -1;
        }

        /// <summary>
        /// Resolves one of three nametype names to 0, 1 or 2 in the order tested.
        /// </summary>
        private static int String_to_nametype_value(string v)
        {
            // Any other text, such as "free", reaches the final else and returns -1.
            if (v == "gen")
                  { return 0;}
            else if (v == "mps")
                  { return 1;}
            else if (v == "lp")
                  { return 2;}
            else
                return -1;
        }

        /// <summary>
        /// Resolves an iinfitem name; the returned codes range from 0 to 100 and are not in the
        /// order tested.
        /// </summary>
        private static int String_to_iinfitem_value(string v)
        {
            // "mioUserObjCut" returns 68 here but 30 in String_to_dinfitem_value, so the two
            // lookups cannot stand in for each other even for a shared name. Whole-string
            // comparison keeps close names apart, such as "mioNumcon" (35) and "mioNumcone" (36),
            // or "mioNumvar" (48) and "mioPresolvedNumvar" (65).
            if (v == "anaProNumCon")
                  { return 0;}
            else if (v == "anaProNumConLo")
                  { return 3;}
            else if (v == "anaProNumConUp")
                  { return 5;}
            else if (v == "anaProNumConRa")
                  { return 4;}
            else if (v == "anaProNumConEq")
                  { return 1;}
            else if (v == "anaProNumConFr")
                  { return 2;}
            else if (v == "anaProNumVar")
                  { return 6;}
            else if (v == "anaProNumVarLo")
                  { return 12;}
            else if (v == "anaProNumVarUp")
                  { return 14;}
            else if (v == "anaProNumVarRa")
                  { return 13;}
            else if (v == "anaProNumVarEq")
                  { return 9;}
            else if (v == "anaProNumVarFr")
                  { return 10;}
            else if (v == "anaProNumVarCont")
                  { return 8;}
            else if (v == "anaProNumVarBin")
                  { return 7;}
            else if (v == "anaProNumVarInt")
                  { return 11;}
            else if (v == "optimizeResponse")
                  { return 71;}
            else if (v == "intpntIter")
                  { return 16;}
            else if (v == "intpntFactorDimDense")
                  { return 15;}
            else if (v == "intpntSolveDual")
                  { return 18;}
            else if (v == "mioNodeDepth")
                  { return 22;}
            else if (v == "mioNumvar")
                  { return 48;}
            else if (v == "mioNumbin")
                  { return 33;}
            else if (v == "mioNumint")
                  { return 42;}
            else if (v == "mioNumcont")
                  { return 38;}
            else if (v == "mioNumcon")
                  { return 35;}
            else if (v == "mioNumcone")
                  { return 36;}
            else if (v == "mioNumqcones")
                  { return 46;}
            else if (v == "mioNumrqcones")
                  { return 47;}
            else if (v == "mioNumpexpcones")
                  { return 44;}
            else if (v == "mioNumdexpcones")
                  { return 40;}
            else if (v == "mioNumppowcones")
                  { return 45;}
            else if (v == "mioNumdpowcones")
                  { return 41;}
            else if (v == "mioNumconevar")
                  { return 37;}
            else if (v == "mioNumbinconevar")
                  { return 34;}
            else if (v == "mioNumintconevar")
                  { return 43;}
            else if (v == "mioNumcontconevar")
                  { return 39;}
            else if (v == "mioPresolvedNumvar")
                  { return 65;}
            else if (v == "mioPresolvedNumbin")
                  { return 50;}
            else if (v == "mioPresolvedNumint")
                  { return 59;}
            else if (v == "mioPresolvedNumcont")
                  { return 55;}
            else if (v == "mioPresolvedNumcon")
                  { return 52;}
            else if (v == "mioPresolvedNumcone")
                  { return 53;}
            else if (v == "mioPresolvedNumqcones")
                  { return 63;}
            else if (v == "mioPresolvedNumrqcones")
                  { return 64;}
            else if (v == "mioPresolvedNumpexpcones")
                  { return 61;}
            else if (v == "mioPresolvedNumdexpcones")
                  { return 57;}
            else if (v == "mioPresolvedNumppowcones")
                  { return 62;}
            else if (v == "mioPresolvedNumdpowcones")
                  { return 58;}
            else if (v == "mioPresolvedNumconevar")
                  { return 54;}
            else if (v == "mioPresolvedNumbinconevar")
                  { return 51;}
            else if (v == "mioPresolvedNumintconevar")
                  { return 60;}
            else if (v == "mioPresolvedNumcontconevar")
                  { return 56;}
            else if (v == "mioCliqueTableSize")
                  { return 20;}
            else if (v == "mioConstructSolution")
                  { return 21;}
            else if (v == "mioNumIntSolutions")
                  { return 29;}
            else if (v == "mioObjBoundDefined")
                  { return 49;}
            else if (v == "mioNumActiveNodes")
                  { return 23;}
            else if (v == "mioNumRelax")
                  { return 31;}
            else if (v == "mioNumBranch")
                  { return 24;}
            else if (v == "mioTotalNumCuts")
                  { return 67;}
            else if (v == "mioNumCmirCuts")
                  { return 26;}
            else if (v == "mioNumCliqueCuts")
                  { return 25;}
            else if (v == "mioNumImpliedBoundCuts")
                  { return 28;}
            else if (v == "mioNumKnapsackCoverCuts")
                  { return 30;}
            else if (v == "mioNumGomoryCuts")
                  { return 27;}
            else if (v == "mioNumRepeatedPresolve")
                  { return 32;}
            else if (v == "mioUserObjCut")
                  { return 68;}
            else if (v == "mioRelgapSatisfied")
                  { return 66;}
            else if (v == "mioAbsgapSatisfied")
                  { return 19;}
            else if (v == "rdProtype")
                  { return 80;}
            else if (v == "rdNumcon")
                  { return 75;}
            else if (v == "rdNumvar")
                  { return 79;}
            else if (v == "rdNumbarvar")
                  { return 74;}
            else if (v == "rdNumintvar")
                  { return 77;}
            else if (v == "rdNumq")
                  { return 78;}
            else if (v == "simDualDegIter")
                  { return 81;}
            else if (v == "simDualInfIter")
                  { return 84;}
            else if (v == "simDualHotstartLu")
                  { return 83;}
            else if (v == "simPrimalIter")
                  { return 92;}
            else if (v == "simDualIter")
                  { return 85;}
            else if (v == "intpntNumThreads")
                  { return 17;}
            else if (v == "simPrimalInfIter")
                  { return 91;}
            else if (v == "simPrimalDegIter")
                  { return 88;}
            else if (v == "simPrimalHotstart")
                  { return 89;}
            else if (v == "simPrimalHotstartLu")
                  { return 90;}
            else if (v == "simDualHotstart")
                  { return 82;}
            else if (v == "solItrProsta")
                  { return 98;}
            else if (v == "solItrSolsta")
                  { return 99;}
            else if (v == "solBasProsta")
                  { return 94;}
            else if (v == "solBasSolsta")
                  { return 95;}
            else if (v == "solItgProsta")
                  { return 96;}
            else if (v == "solItgSolsta")
                  { return 97;}
            else if (v == "simNumcon")
                  { return 86;}
            else if (v == "simNumvar")
                  { return 87;}
            else if (v == "optNumcon")
                  { return 69;}
            else if (v == "optNumvar")
                  { return 70;}
            else if (v == "stoNumARealloc")
                  { return 100;}
            else if (v == "rdNumcone")
                  { return 76;}
            else if (v == "simSolveDual")
                  { return 93;}
            else if (v == "purifyPrimalSuccess")
                  { return 73;}
            else if (v == "purifyDualSuccess")
                  { return 72;}
            else
                return -1;
        }

        /// <summary>
        /// Resolves a mionodeseltype name to the Val.mio_node_selection_* constants, the same
        /// numbers the mionodeseltype class exposes, which Val sets to 0 through 3.
        /// </summary>
        private static int String_to_mionodeseltype_value(string v)
        {
            // Because the results are Val members, renumbering them in Val changes what this
            // returns with no edit here; "best" gives Val.mio_node_selection_best, which is 2.
            if (v == "free")
                  { return Val.mio_node_selection_free;}
            else if (v == "first")
                  { return Val.mio_node_selection_first;}
            else if (v == "best")
                  { return Val.mio_node_selection_best;}
            else if (v == "pseudo")
                  { return Val.mio_node_selection_pseudo;}
            else
                return -1;
        }

        /// <summary>
        /// Resolves one of seven conetype names to 0 through 6 in the order tested.
        /// </summary>
        private static int String_to_conetype_value(string v)
        {
            // "zero" is the last accepted name and returns 6; the test is exact, so "Zero" or
            // "quadratic" yields -1.
            if (v == "quad")
                  { return 0;}
            else if (v == "rquad")
                  { return 1;}
            else if (v == "pexp")
                  { return 2;}
            else if (v == "dexp")
                  { return 3;}
            else if (v == "ppow")
                  { return 4;}
            else if (v == "dpow")
                  { return 5;}
            else if (v == "zero")
                  { return 6;}
            else
                return -1;
        }

        /// <summary>
        /// Resolves one of five simdegen names to 0 through 4 in the order tested. Here "free" is
        /// 1, unlike the 0 from String_to_mionodeseltype_value or the 2 from
        /// String_to_optimizertype_value and String_to_mpsformat_value.
        /// </summary>
        private static int String_to_simdegen_value(string v)
        {
            // "minimum", tested last, returns 4 after four failed comparisons; unmatched text
            // fails all five and returns -1.
            if (v == "none")
                  { return 0;}
            else if (v == "free")
                  { return 1;}
            else if (v == "aggressive")
                  { return 2;}
            else if (v == "moderate")
                  { return 3;}
            else if (v == "minimum")
                  { return 4;}
            else
                return -1;
        }

        /// <summary>
        /// Resolves one of nine prosta names to 0 through 8 in the order tested.
        /// </summary>
        private static int String_to_prosta_value(string v)
        {
            // Several names also appear in String_to_solsta_value: "primAndDualFeas" is 1 here and
            // 4 there, while "unknown", "primFeas" and "dualFeas" agree at 0, 2 and 3.
            if (v == "unknown")
                  { return 0;}
            else if (v == "primAndDualFeas")
                  { return 1;}
            else if (v == "primFeas")
                  { return 2;}
            else if (v == "dualFeas")
                  { return 3;}
            else if (v == "primInfeas")
                  { return 4;}
            else if (v == "dualInfeas")
                  { return 5;}
            else if (v == "primAndDualInfeas")
                  { return 6;}
            else if (v == "illPosed")
                  { return 7;}
            else if (v == "primInfeasOrUnbounded")
                  { return 8;}
            else
                return -1;
        }

        /// <summary>
        /// Resolves one of ten solsta names to 0 through 9 in the order tested.
        /// </summary>
        private static int String_to_solsta_value(string v)
        {
            // "integerOptimal" is tested last, so it takes ten comparisons before returning 9, and
            // unmatched text takes the same ten before returning -1.
            if (v == "unknown")
                  { return 0;}
            else if (v == "optimal")
                  { return 1;}
            else if (v == "primFeas")
                  { return 2;}
            else if (v == "dualFeas")
                  { return 3;}
            else if (v == "primAndDualFeas")
                  { return 4;}
            else if (v == "primInfeasCer")
                  { return 5;}
            else if (v == "dualInfeasCer")
                  { return 6;}
            else if (v == "primIllposedCer")
                  { return 7;}
            else if (v == "dualIllposedCer")
                  { return 8;}
            else if (v == "integerOptimal")
                  { return 9;}
            else
                return -1;
        }

        /// <summary>
        /// Resolves an mpsformat name to the Val.mps_format_* constants, the numbers the mpsformat
        /// class exposes.
        /// </summary>
        private static int String_to_mpsformat_value(string v)
        {
            // "cplex" returns Val.mps_format_cplex, which is 3; because the results come from Val,
            // they change along with it.
            if (v == "strict")
                  { return Val.mps_format_strict;}
            else if (v == "relaxed")
                  { return Val.mps_format_relaxed;}
            else if (v == "free")
                  { return Val.mps_format_free;}
            else if (v == "cplex")
                  { return Val.mps_format_cplex;}
            else
                return -1;
        }

        /// <summary>
        /// Resolves a value name to Val.max_str_len (1024) or Val.license_buffer_length (21);
        /// unlike the other lookups, its results are not a sequence counted from 0.
        /// </summary>
        private static int String_to_value_value(string v)
        {
            // Both results are positive, so -1 still marks an unknown name; "maxStrLen" and
            // "licenseBufferLength" are the only accepted names.
            if (v == "maxStrLen")
                  { return Val.max_str_len;}
            else if (v == "licenseBufferLength")
                  { return Val.license_buffer_length;}
            else
                return -1;
        }

        /// <summary>
        /// Resolves one of three inftype names to 0, 1 or 2 in the order tested.
        /// </summary>
        private static int String_to_inftype_value(string v)
        {
            // "lintType" is not caught by the "intType" test because the whole string is compared,
            // so it reaches its own test and returns 2.
            if (v == "douType")
                  { return 0;}
            else if (v == "intType")
                  { return 1;}
            else if (v == "lintType")
                  { return 2;}
            else
                return -1;
        }

        /// <summary>
        /// Accepts a single symmattype name.
        /// </summary>
        private static int String_to_symmattype_value(string v)
        {
            // "sparse" returns 0, and any other text, null included, returns -1.
            if (v == "sparse")
                  { return 0;}
            else
                return -1;
        }

        /// <summary>
        /// Resolves an optimizertype name to the Val.optimizer_* constants. The test order differs
        /// from the numbers: "free", tested first, returns 2, and "conic", tested third, returns 0.
        /// </summary>
        private static int String_to_optimizertype_value(string v)
        {
            // Names here use camel case while the optimizertype members use underscores, so
            // "dualSimplex" returns Val.optimizer_dual_simplex (1) but "dual_simplex" returns -1.
            if (v == "free")
                  { return Val.optimizer_free;}
            else if (v == "intpnt")
                  { return Val.optimizer_intpnt;}
            else if (v == "conic")
                  { return Val.optimizer_conic;}
            else if (v == "primalSimplex")
                  { return Val.optimizer_primal_simplex;}
            else if (v == "dualSimplex")
                  { return Val.optimizer_dual_simplex;}
            else if (v == "freeSimplex")
                  { return Val.optimizer_free_simplex;}
            else if (v == "mixedInt")
                  { return Val.optimizer_mixed_int;}
            else
                return -1;
        }

        /// <summary>
        /// Resolves a dparam name; the returned codes range from 0 to 58, in an order unrelated to
        /// the order tested.
        /// </summary>
        private static int String_to_dparam_value(string v)
        {
            // Whole-string tests separate names that extend one another, such as "dataSymMatTol"
            // (5), "dataSymMatTolLarge" (7) and "dataSymMatTolHuge" (6), or "upperObjCut" (57) and
            // "upperObjCutFiniteTrh" (58). A misspelled or differently cased name falls through
            // every test to -1.
            if (v == "dataTolCjLarge")
                  { return 13;}
            else if (v == "dataTolCHuge")
                  { return 12;}
            else if (v == "dataTolAijLarge")
                  { return 9;}
            else if (v == "dataTolAijHuge")
                  { return 8;}
            else if (v == "dataSymMatTol")
                  { return 5;}
            else if (v == "dataSymMatTolLarge")
                  { return 7;}
            else if (v == "dataSymMatTolHuge")
                  { return 6;}
            else if (v == "dataTolBoundInf")
                  { return 10;}
            else if (v == "dataTolBoundWrn")
                  { return 11;}
            else if (v == "dataTolQij")
                  { return 14;}
            else if (v == "dataTolX")
                  { return 15;}
            else if (v == "semidefiniteTolApprox")
                  { return 54;}
            else if (v == "optimizerMaxTime")
                  { return 47;}
            else if (v == "lowerObjCut")
                  { return 38;}
            else if (v == "upperObjCut")
                  { return 57;}
            else if (v == "upperObjCutFiniteTrh")
                  { return 58;}
            else if (v == "lowerObjCutFiniteTrh")
                  { return 39;}
            else if (v == "intpntTolRelGap")
                  { return 35;}
            else if (v == "intpntTolStepSize")
                  { return 37;}
            else if (v == "simLuTolRelPiv")
                  { return 55;}
            else if (v == "intpntTolRelStep")
                  { return 36;}
            else if (v == "intpntTolPath")
                  { return 32;}
            else if (v == "intpntTolPfeas")
                  { return 33;}
            else if (v == "intpntTolDfeas")
                  { return 28;}
            else if (v == "intpntTolMuRed")
                  { return 31;}
            else if (v == "intpntTolInfeas")
                  { return 30;}
            else if (v == "intpntCoTolRelGap")
                  { return 21;}
            else if (v == "intpntCoTolPfeas")
                  { return 20;}
            else if (v == "intpntCoTolDfeas")
                  { return 16;}
            else if (v == "intpntCoTolMuRed")
                  { return 18;}
            else if (v == "intpntCoTolNearRel")
                  { return 19;}
            else if (v == "intpntCoTolInfeas")
                  { return 17;}
            else if (v == "intpntQoTolRelGap")
                  { return 27;}
            else if (v == "intpntQoTolPfeas")
                  { return 26;}
            else if (v == "intpntQoTolDfeas")
                  { return 22;}
            else if (v == "intpntQoTolMuRed")
                  { return 24;}
            else if (v == "intpntQoTolNearRel")
                  { return 25;}
            else if (v == "intpntQoTolInfeas")
                  { return 23;}
            else if (v == "intpntTolPsafe")
                  { return 34;}
            else if (v == "intpntTolDsafe")
                  { return 29;}
            else if (v == "mioMaxTime")
                  { return 40;}
            else if (v == "mioRelGapConst")
                  { return 41;}
            else if (v == "mioTolRelGap")
                  { return 46;}
            else if (v == "mioTolAbsGap")
                  { return 42;}
            else if (v == "mioTolAbsRelaxInt")
                  { return 43;}
            else if (v == "basisTolX")
                  { return 3;}
            else if (v == "basisTolS")
                  { return 2;}
            else if (v == "basisRelTolS")
                  { return 1;}
            else if (v == "presolveTolX")
                  { return 52;}
            else if (v == "presolveTolS")
                  { return 51;}
            else if (v == "presolveTolAij")
                  { return 49;}
            else if (v == "presolveTolAbsLindep")
                  { return 48;}
            else if (v == "presolveTolRelLindep")
                  { return 50;}
            else if (v == "simplexAbsTolPiv")
                  { return 56;}
            else if (v == "mioTolFeas")
                  { return 44;}
            else if (v == "anaSolInfeasTol")
                  { return 0;}
            else if (v == "checkConvexityRelTol")
                  { return 4;}
            else if (v == "qcqoReformulateRelDropTol")
                  { return 53;}
            else if (v == "mioTolRelDualBoundImprovement")
                  { return 45;}
            else
                return -1;
        }
    }
}
