namespace evnerel.fusion
{
  /// <summary>
  /// Status of a solution in the Fusion model.
  /// </summary>
  public enum SolutionStatus
  {
    Undefined,
    Unknown,
    Optimal,
    Feasible,
    Certificate,
    IllposedCert
  }
}
