namespace evnerel.fusion
{
  /// <summary>
  /// The objective sense.
  /// </summary>
  public enum ObjectiveSense
  {
    Minimize,
    Maximize
  }
}
