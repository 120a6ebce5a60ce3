namespace evnerel.fusion
{
  /// <summary>
  /// Status of the problem in the Fusion model.
  /// </summary>
  public enum ProblemStatus
  {
    Unknown,
    PrimalAndDualFeasible,
    PrimalFeasible,
    DualFeasible,
    PrimalInfeasible,
    DualInfeasible,
    PrimalAndDualInfeasible,
    IllPosed,
    PrimalInfeasibleOrUnbounded
  }
}
