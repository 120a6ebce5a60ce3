namespace evnerel.fusion
{
  /// <summary>
  /// The relation of a linear domain.
  /// </summary>
  public enum RelationKey
  {
    EqualsTo,
    LessThan,
    GreaterThan,
    IsFree
  }
}
