namespace evnerel.fusion
{
  /// <summary>
  /// Selects a solution: Default picks the one the model chooses.
  /// </summary>
  public enum SolutionType
  {
    Default,
    Basic,
    Interior,
    Integer
  }
}
