/*
 * Re-labels the evaluated expression as a one-dimensional record with one entry per element,
 * leaving its pointer, index and double regions in place.
 */
namespace evnerel
{
namespace fusion
{
    /// <summary>
/// <para>Remove empty rows.</para>
/// </summary>
public class ExprCondense : BaseExpression
{
  public ExprCondense(Expression expr) : base(expr.GetShape())
  {
    this.Expr = expr;
  }
  private Expression Expr;

    public override void Eval(WorkStack rs, WorkStack ws, WorkStack xs)
    {
    Expr.Eval(rs, ws, xs);
  
    int nd = rs.Popi32();
    long n = 1;
    for (int i = 0; i < nd; i++)
      n *= rs.Popi32();
    int nelem = rs.Popi32();
    int nnz = rs.Popi32();
    bool hassp = rs.Popi32() != 0;
  
    if (hassp)
      rs.Popi64(nelem);
  
    // The sparsity pattern was dropped above. These pushes give flag 0, the nonzero count, the
    // element count, a single dim equal to the element count, and nd 1.
    rs.Pushi32(0);
    rs.Pushi32(nnz);
    rs.Pushi32(nelem);
    rs.Pushi32(nelem);
    rs.Pushi32(1);
}
}
}
}
