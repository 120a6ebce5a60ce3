/*
 * Translates option-value names into integer codes, with one private static lookup per option
 * family of the partial Parameters class. Each lookup compares its argument with a fixed list of
 * string literals, one after another. It returns the code paired with the first match, or -1 if
 * nothing matches. The methods share no state, so they can be called in any order. The same name
 * can map to different codes in different families, so the caller must use the method that belongs
 * to the option being set.
 */
using System;
using evnerel;

namespace evnerel.fusion
{
  public partial class Parameters
  {
    /// <summary>
    /// Scans about a hundred names in turn. Codes do not follow the order of the checks:
    /// "versionMajor" is tested first and gives 95, while "biDualInfo" near the end gives 0. A
    /// trace for "presolveLindepWork" fails three comparisons and returns 60 on the fourth. An
    /// unknown name costs a comparison against every entry before it reaches -1.
    /// </summary>
    private static int String_to_internal_iinf_value(String v)
    {
      // C# string == is ordinal and case-sensitive, so "VersionMajor" or " versionMajor" matches
      // nothing here and ends as -1.
      if (v == "versionMajor") return 95;
      if (v == "versionMinor") return 96;
      if (v == "versionRevision") return 97;
      if (v == "presolveLindepWork") return 60;
      if (v == "presolveLindepPivots") return 58;
      if (v == "presolveLindepSkipped") return 59;
      if (v == "presolveOutofspace") return 80;
      if (v == "presolveBadPrecision") return 32;
      if (v == "optObjectiveSense") return 30;
      if (v == "optimizer") return 31;
      if (v == "intpntFirRefIter") return 9;
      if (v == "intpntNumRefSteps") return 14;
      if (v == "intpntFactorDim") return 2;
      if (v == "intpntFactorSchurNumSingular") return 8;
      if (v == "intpntFactorNumDenseA") return 4;
      if (v == "intpntFactorNumDenseADup") return 5;
      if (v == "intpntFactorNumDenseW") return 6;
      if (v == "intpntNumcon") return 21;
      if (v == "intpntNumvar") return 28;
      if (v == "intpntNumbarvar") return 15;
      if (v == "intpntNumblo") return 18;
      if (v == "intpntNumbup") return 20;
      if (v == "intpntNumbfr") return 16;
      if (v == "intpntNumbfx") return 17;
      if (v == "intpntNumcone") return 22;
      if (v == "intpntNumconevar") return 23;
      if (v == "intpntNumbndcone") return 19;
      if (v == "intpntNumrqcones") return 27;
      if (v == "intpntNumqcones") return 26;
      if (v == "intpntNumpexpcones") return 24;
      if (v == "intpntNumppowcones") return 25;
      if (v == "intpntMinconedim") return 13;
      if (v == "intpntMaxconedim") return 12;
      if (v == "intpntMaxbarvardim") return 11;
      if (v == "presolveNumcon") return 69;
      if (v == "presolveNumcfr") return 65;
      if (v == "presolveNumcfx") return 66;
      if (v == "presolveNumclo") return 67;
      if (v == "presolveNumcup") return 71;
      if (v == "presolveNumcra") return 70;
      if (v == "presolveNumcnl") return 68;
      if (v == "presolveNumvar") return 73;
      if (v == "presolveNumvfr") return 74;
      if (v == "presolveNumvfx") return 75;
      if (v == "presolveNumvlo") return 76;
      if (v == "presolveNumvup") return 79;
      if (v == "presolveNumvra") return 78;
      if (v == "presolveNumvnl") return 77;
      if (v == "presolveNumnza") return 72;
      if (v == "presolveFnumcon") return 40;
      if (v == "presolveFnumcfr") return 36;
      if (v == "presolveFnumcfx") return 37;
      if (v == "presolveFnumclo") return 38;
      if (v == "presolveFnumcup") return 42;
      if (v == "presolveFnumcra") return 41;
      if (v == "presolveFnumcnl") return 39;
      if (v == "presolveFnumvar") return 44;
      if (v == "presolveFnumvfr") return 45;
      if (v == "presolveFnumvfx") return 46;
      if (v == "presolveFnumvlo") return 47;
      if (v == "presolveFnumvup") return 50;
      if (v == "presolveFnumvra") return 49;
      if (v == "presolveFnumvnl") return 48;
      if (v == "presolveFnumnza") return 43;
      if (v == "presolveNumElimns") return 62;
      if (v == "presolveEliNumTries") return 35;
      if (v == "presolveEliNumFreedCon") return 33;
      if (v == "presolveEliNumFreedConTotal") return 34;
      if (v == "presolveLindepNumTries") return 56;
      if (v == "presolveLindepNum") return 55;
      if (v == "presolveForceConNum") return 51;
      if (v == "presolveForceConNumVar") return 52;
      if (v == "presolveForceVarNum") return 53;
      if (v == "presolveForceVarNumCon") return 54;
      if (v == "presolvePivOnConNum") return 81;
      if (v == "presolveNumDouBlocks") return 61;
      if (v == "presolveNumSimplifiedDouBlocks") return 64;
      if (v == "presolveSizeSimplifiedDouBlocks") return 82;
      if (v == "presolveNumQuadConeOrthoTrans") return 63;
      if (v == "intpntFactorNum") return 3;
      if (v == "intpntFactorNumSolve") return 7;
      if (v == "simPrimalHotstartNumBasics") return 92;
      if (v == "simPrimalHotstartBasisRank") return 91;
      if (v == "simDualHotstartNumBasics") return 84;
      if (v == "simDualHotstartBasisRank") return 83;
      if (v == "intpntGpOrderEmployed") return 10;
      if (v == "numLuFactorizations") return 29;
      if (v == "simPrimalTrust") return 94;
      if (v == "simDualTrust") return 86;
      if (v == "simPrimalNumSetbacks") return 93;
      if (v == "simDualNumSetbacks") return 85;
      if (v == "simNumDupvec") return 89;
      if (v == "simNumPrimalBoundswaps") return 90;
      if (v == "simNumDualBoundswaps") return 87;
      if (v == "simNumDualIntegerPivots") return 88;
      if (v == "biPrimalInfo") return 1;
      // A result of 0 is a genuine match here, so callers must treat only -1 as not found, never 0
      // or other falsy checks.
      if (v == "biDualInfo") return 0;
      if (v == "presolveLindepNumTruncTries") return 57;
      // A null argument fails every == comparison without throwing and arrives here, so null and
      // unknown names both yield -1.
      return -1;
    }

    /// <summary>
    /// The five names map to 0 through 4 in the order they are checked.
    /// </summary>
    private static int String_to_scopr_value(String v)
    {
      if (v == "ent") return 0;
      if (v == "exp") return 1;
      if (v == "log") return 2;
      if (v == "pow") return 3;
      if (v == "sqrt") return 4;
      return -1;
    }

    /// <summary>
    /// Codes run from 0 through 7 in check order, so "guided" gives 6 and "pseudocost" gives 7.
    /// </summary>
    private static int String_to_branchdir_value(String v)
    {
      if (v == "free") return 0;
      if (v == "up") return 1;
      if (v == "down") return 2;
      if (v == "near") return 3;
      if (v == "far") return 4;
      if (v == "rootLp") return 5;
      if (v == "guided") return 6;
      if (v == "pseudocost") return 7;
      return -1;
    }

    /// <summary>
    /// Matching is literal, so only the exact spelling in each condition returns its code; any
    /// variant yields -1.
    /// </summary>
    private static int String_to_basindtype_value(String v)
    {
      if (v == "never") return 0;
      if (v == "always") return 1;
      if (v == "noError") return 2;
      if (v == "ifFeasible") return 3;
      if (v == "reservered") return 4;
      return -1;
    }

    /// <summary>
    /// "none" gives 0 here and also in the simhotstart and compresstype lookups, but each family
    /// keeps its own numbering.
    /// </summary>
    private static int String_to_purify_value(String v)
    {
      if (v == "none") return 0;
      if (v == "primal") return 1;
      if (v == "dual") return 2;
      if (v == "primalDual") return 3;
      if (v == "auto") return 4;
      return -1;
    }

    /// <summary>
    /// Only "basis" is accepted, so every other input, including an empty string, returns -1.
    /// </summary>
    private static int String_to_sensitivitytype_value(String v)
    {
      if (v == "basis") return 0;
      return -1;
    }

    /// <summary>
    /// Eight names map to 0 through 7. "y" is a single letter, so a longer string that starts with
    /// y still fails and gives -1.
    /// </summary>
    private static int String_to_solitem_value(String v)
    {
      if (v == "xc") return 0;
      if (v == "xx") return 1;
      if (v == "y") return 2;
      if (v == "slc") return 3;
      if (v == "suc") return 4;
      if (v == "slx") return 5;
      if (v == "sux") return 6;
      if (v == "snx") return 7;
      return -1;
    }

    /// <summary>
    /// "free" gives 1 here but 0 in the branchdir and startpointtype lookups, which shows why the
    /// family-specific method matters.
    /// </summary>
    private static int String_to_simhotstart_value(String v)
    {
      if (v == "none") return 0;
      if (v == "free") return 1;
      if (v == "statusKeys") return 2;
      return -1;
    }

    /// <summary>
    /// "invalidType" is a successful match with code 0 and is distinct from the -1 returned for
    /// unknown text.
    /// </summary>
    private static int String_to_parametertype_value(String v)
    {
      if (v == "invalidType") return 0;
      if (v == "douType") return 1;
      if (v == "intType") return 2;
      if (v == "strType") return 3;
      return -1;
    }

    /// <summary>
    /// "on" is tested before "off", yet off=0, on=1 and free=2. The literals are all distinct, so
    /// the order of the tests does not change any result.
    /// </summary>
    private static int String_to_simdupvec_value(String v)
    {
      if (v == "on") return 1;
      if (v == "off") return 0;
      if (v == "free") return 2;
      return -1;
    }

    /// <summary>
    /// Four names map to 0 through 3 in check order, and "zstd" gives 3.
    /// </summary>
    private static int String_to_compresstype_value(String v)
    {
      if (v == "none") return 0;
      if (v == "free") return 1;
      if (v == "gzip") return 2;
      if (v == "zstd") return 3;
      return -1;
    }

    /// <summary>
    /// "var", "con" and "cone" are whole-string comparisons, so "cone" never matches the "con"
    /// entry and gets 2.
    /// </summary>
    private static int String_to_problemitem_value(String v)
    {
      if (v == "var") return 0;
      if (v == "con") return 1;
      if (v == "cone") return 2;
      return -1;
    }

    /// <summary>
    /// "satisfyBounds" returns 3, the highest code in this family.
    /// </summary>
    private static int String_to_startpointtype_value(String v)
    {
      if (v == "free") return 0;
      if (v == "guess") return 1;
      if (v == "constant") return 2;
      if (v == "satisfyBounds") return 3;
      return -1;
    }

    /// <summary>
    /// This family has only two codes, "pow2" for 0 and "free" for 1.
    /// </summary>
    private static int String_to_scalingmethod_value(String v)
    {
      if (v == "pow2") return 0;
      if (v == "free") return 1;
      return -1;
    }

    /// <summary>
    /// Two accepted names, "ignored" for 0 and "satisfied" for 1, and -1 for anything else.
    /// </summary>
    private static int String_to_miomode_value(String v)
    {
      if (v == "ignored") return 0;
      if (v == "satisfied") return 1;
      return -1;
    }

    /// <summary>
    /// Gives the same codes as the simdupvec lookup for "off", "on" and "free", although the tests
    /// run in a different order.
    /// </summary>
    private static int String_to_presolvemode_value(String v)
    {
      if (v == "off") return 0;
      if (v == "on") return 1;
      if (v == "free") return 2;
      return -1;
    }

    /// <summary>
    /// "itg" and "itgRel" are separate exact matches, so "itgRel" returns 3 and never stops at
    /// "itg".
    /// </summary>
    private static int String_to_miocontsoltype_value(String v)
    {
      if (v == "none") return 0;
      if (v == "root") return 1;
      if (v == "itg") return 2;
      if (v == "itgRel") return 3;
      return -1;
    }

    /// <summary>
    /// Only lowercase "minimize" (0) and "maximize" (1) are accepted. For example, "Maximize" falls
    /// through to -1.
    /// </summary>
    private static int String_to_objsense_value(String v)
    {
      if (v == "minimize") return 0;
      if (v == "maximize") return 1;
      return -1;
    }

  }

} // namespace evnerel.fusion
