namespace evnerel.fusion
{
  /// <summary>
  /// A variable that is symmetric (semidefinite variables and their views).
  /// </summary>
  public interface SymmetricVariable : Variable
  {
  }
}
