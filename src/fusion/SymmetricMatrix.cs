namespace evnerel.fusion
{
  /// <summary>
  /// A symmetric matrix of dimension Dim, kept as the lower-triangular nonzeros (Subi &gt;= Subj).
  /// </summary>
  public class SymmetricMatrix
  {
    private int Dim;
    private int[] Subi;
    private int[] Subj;
    private double[] Val;

    internal SymmetricMatrix(int dim, int[] subi, int[] subj, double[] val)
    {
      Dim = dim;
      Subi = subi;
      Subj = subj;
      Val = val;
    }

    public int Getdim()
    {
      return Dim;
    }

    /// <summary>The sum of this and m; the nonzeros of both are kept, duplicates add up.</summary>
    public SymmetricMatrix Add(SymmetricMatrix m)
    {
      if (m.Dim != Dim)
        throw new DimensionError("Mismatching dimensions of symmetric matrices");
      int n = Val.Length;
      int[] subi = new int[n + m.Val.Length];
      int[] subj = new int[n + m.Val.Length];
      double[] val = new double[n + m.Val.Length];
      System.Array.Copy(Subi, subi, n); System.Array.Copy(m.Subi, 0, subi, n, m.Val.Length);
      System.Array.Copy(Subj, subj, n); System.Array.Copy(m.Subj, 0, subj, n, m.Val.Length);
      System.Array.Copy(Val, val, n); System.Array.Copy(m.Val, 0, val, n, m.Val.Length);
      return new SymmetricMatrix(Dim, subi, subj, val);
    }

    /// <summary>This matrix scaled by v.</summary>
    public SymmetricMatrix Mul(double v)
    {
      double[] val = new double[Val.Length];
      for (int k = 0; k < Val.Length; ++k) val[k] = v * Val[k];
      return new SymmetricMatrix(Dim, Subi, Subj, val);
    }
  }
}
