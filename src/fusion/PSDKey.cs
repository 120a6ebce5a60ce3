namespace evnerel.fusion
{
  /// <summary>
  /// The kind of a semidefinite domain: the whole symmetric matrix, or its lower triangle.
  /// </summary>
  public enum PSDKey
  {
    IsSymPSD,
    IsTrilPSD
  }
}
