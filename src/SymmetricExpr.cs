/*
 * Holds an order N, a list of symmetric matrices Ms, a list of variables Xs, and an optional
 * constant matrix B, where null means no constant. The static operations never modify their
 * inputs; each builds a new instance and throws DimensionError when the orders differ.
 */
namespace evnerel
{
namespace fusion
{
    public class SymmetricExpr
    {
  private Variable[] Xs;
  private SymmetricMatrix B;
  private SymmetricMatrix[] Ms;
  private int N;

  protected internal SymmetricExpr(int n, SymmetricMatrix[] Ms, Variable[] xs, SymmetricMatrix b)
  {
    this.N = n;
    this.Ms = Ms;
    this.Xs = xs;
    this.B = b;
  }

  protected internal static SymmetricExpr Add(SymmetricExpr e, SymmetricMatrix m)
  {
    if (e.N != m.Getdim())
      throw new evnerel.fusion.DimensionError("Dimension does not match");
    // Shares e's Ms and Xs arrays. The constant becomes m when e has none, otherwise B.Add(m).
    return new SymmetricExpr(e.N,e.Ms,e.Xs,(e.B==null)?m:e.B.Add(m));
  }

  protected internal static SymmetricExpr Mul(SymmetricExpr e, double v)
  {
    int _n =e.N;
    SymmetricMatrix[] _Ms = new SymmetricMatrix[e.Ms.Length];
    // Scales every matrix and the constant by v but reuses the same Xs array, so the result shares
    // it with e.
    for (int j = 0; j < e.Ms.Length; j++) { _Ms[j] = e.Ms[j].Mul(v); }
    Variable[] _Xs = e.Xs;
    SymmetricMatrix _B = (e.B == null) ? null : e.B.Mul(v);
    return new SymmetricExpr(_n,_Ms,_Xs,_B);
  }

  protected internal static SymmetricExpr Add(SymmetricExpr lhs, SymmetricExpr rhs)
  {
    if (lhs.N != rhs.N)
      throw new evnerel.fusion.DimensionError("Mismatching dimensions of operands");
  
            // Concatenates lhs before rhs in both Ms and Xs, so each list keeps its operands'
            // order. Two constants are added, a single one is taken as is, and the result stays
            // null when both are absent.
            SymmetricMatrix[] Ms = new SymmetricMatrix[lhs.Ms.Length+rhs.Ms.Length];
            Variable[] Xs = new Variable[lhs.Xs.Length+rhs.Xs.Length];

    int off1 = lhs.Ms.Length;
    for (int i = 0; i < lhs.Ms.Length; i++) Ms[i] = lhs.Ms[i];
    for (int i = 0; i < rhs.Ms.Length; i++) Ms[off1+i] = rhs.Ms[i];

    int off2 = lhs.Xs.Length;
    for (int i = 0; i < lhs.Xs.Length; i++) Xs[i] = lhs.Xs[i];
    for (int i = 0; i < rhs.Xs.Length; i++) Xs[off2+i] = rhs.Xs[i];
  
    SymmetricMatrix B;
    if (lhs.B == null && rhs.B == null)
      B = null;
    else if (lhs.B == null || rhs.B == null)
      B = (lhs.B == null) ? rhs.B : lhs.B;
    else
      B=lhs.B.Add(rhs.B);

    return new SymmetricExpr(lhs.N,Ms,Xs,B);
  }

  public override string ToString()
  {
    evnerel.fusion.Utils.StringBuffer buf = new evnerel.fusion.Utils.StringBuffer();
    buf.A("SymmetricExpr( (").A(N).A(",").A(N).A(") )");
    return buf.ToString();
  }
}
}
}
