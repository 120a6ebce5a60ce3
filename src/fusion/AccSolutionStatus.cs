namespace evnerel.fusion
{
  /// <summary>
  /// Which solution statuses a model accepts when a solution is read.
  /// </summary>
  public enum AccSolutionStatus
  {
    Anything,
    Optimal,
    Feasible,
    Certificate
  }
}
