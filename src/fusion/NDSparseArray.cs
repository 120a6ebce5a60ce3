namespace evnerel.fusion
{
  /// <summary>
  /// A sparse n-dimensional array of constants: Cof[k] is the value at the row-major linear
  /// position Inst[k] of an array of shape Dims.
  /// </summary>
  public class NDSparseArray
  {
    public int[] Dims;
    public long[] Inst;
    public double[] Cof;
  }
}
