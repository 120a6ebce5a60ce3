namespace evnerel.fusion
{
  /// <summary>
  /// The kind of a cone domain.
  /// </summary>
  public enum QConeKey
  {
    InQCone,
    InRotatedQCone,
    InPExpCone,
    InPPowCone,
    InDExpCone,
    InDPowCone
  }
}
