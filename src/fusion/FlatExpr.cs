namespace evnerel.fusion
{
  /// <summary>
  /// An evaluated expression in flat form: for element i of the result (its position Inst[i] when
  /// sparse), the terms Ptrb[i]..Ptrb[i+1]-1 of Subj/Cof, and the constant Bfix[i].
  /// </summary>
  public class FlatExpr
  {
    public readonly double[] Bfix;
    public readonly long[] Ptrb;
    public readonly long[] Subj;
    public readonly double[] Cof;
    public readonly int[] Shape;
    public readonly long[] Inst;

    public FlatExpr(double[] bfix, long[] ptrb, long[] subj, double[] cof, int[] shape, long[] inst)
    {
      Bfix = bfix;
      Ptrb = ptrb;
      Subj = subj;
      Cof = cof;
      Shape = shape;
      Inst = inst;
    }
  }
}
