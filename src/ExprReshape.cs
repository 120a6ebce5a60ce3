/*
 * Re-labels an expression with a new shape of the same total size. The constructor rejects a size
 * mismatch, and Eval replaces only the shape header of the evaluated record, so its data regions
 * are left untouched.
 */
namespace evnerel
{
namespace fusion
{
    /// <summary>
/// <para>Redimension the expression.</para>
/// </summary>
public class ExprReshape : BaseExpression
{
  public ExprReshape(int[] shape, Expression e) : base(evnerel.fusion.Utils.Tools.Arraycopy(shape))
  {
    if (Set.Size(shape) != e.GetSize())
      throw new evnerel.fusion.LengthError("Cannot reshape to mismatching shape");
  
    this.E = e;
  }

    public override void Eval(WorkStack rs, WorkStack ws, WorkStack xs)
    {
    int[] tdims = GetShape();
    E.Eval(rs, ws, xs);
  
    // Peek_expr loads the region offsets without consuming anything. The pops that follow remove
    // only nd and the old dims; e.g. a 2x3 shape gives n = 6, which must equal the new size before
    // the new dims and nd go on top.
    rs.Peek_expr();
    int nd = rs.Popi32();
    long n = 1;
    for (int j = 0; j < nd; j++)
      n *= rs.Popi32();
    if (n != GetSize())
      throw new evnerel.fusion.DimensionError("The two shapes have different sizes");
  
    for (int i = 0; i < tdims.Length; i++) 
      rs.Pushi32(tdims[i]);
    rs.Pushi32(tdims.Length);
    }
    public override string ToString()
    {
    evnerel.fusion.Utils.StringBuffer buf = (new evnerel.fusion.Utils.StringBuffer()).A("ExprReshape((");
    if (GetND() > 0)
    {
      buf.A(GetDim(0));
      for (int j = 1; j < GetND(); ++j)
        buf.A(",").A(GetDim(j));
    }
    buf.A("),").A(E.ToString()).A(")");
    return buf.ToString();
  }
    private Expression E;
}
}
}
