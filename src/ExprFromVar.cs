/*
 * Builds the record for a single variable: one nonzero per instance, the lower nnz doubles set to
 * 1.0 and the per-element doubles above them set to 0.0. A sparsity pattern is added when the
 * variable has fewer instances than its shape has entries.
 */
namespace evnerel
{
namespace fusion
{
    /// <summary>
/// <para>Expression consisting of a single variable.</para>
/// </summary>
public class ExprFromVar : BaseExpression
{
  public ExprFromVar(Variable x) : base(x.GetShape())
  {
    X=x;
  }
  private Variable X;

    public override void Eval(WorkStack rs, WorkStack ws, WorkStack xs)
    {
    int[] sp    = GetShape();
    long   nelm  = Set.Size(sp);
    int    nidxs = X.NumInst();
    int    nnz   = nidxs;
    bool   hassp = nelm > nidxs;
  
    int ptr    = rs.Alloci32(nidxs+1);
    int nzidxs = rs.Alloci64(nnz);
    int sidx   = (hassp) ? rs.Alloci64(nidxs) : -1;
  
    int bfix   = rs.Allocf64(nnz);
    int cof    = rs.Allocf64(nidxs);
  
    rs.Pushi32((hassp) ? 1 : 0);
    rs.Pushi32(nnz);
    rs.Pushi32(nidxs);
    for (int j = 0; j < sp.Length; j++)
      rs.Pushi32(sp[j]);
    rs.Pushi32(sp.Length);
  
    int[]  wi32 = rs.I32;
    long[] wi64 = rs.I64;
    double[] wf64 = rs.F64;
  
    // ptr[i] = i gives every element exactly one nonzero; e.g. 3 instances give ptr {0,1,2,3}.
    for (int i = 0; i <= nidxs; ++i) 
      wi32[(ptr + i)] = i;
    for (int i = 0; i < nidxs; ++i) 
      wf64[(cof + i)] = 0.0;
    for (int i = 0; i < nnz; ++i)   
      wf64[(bfix + i)] = 1.0;
  
    // X.Inst fills the index region, and when there is a pattern also the sparsity region, both in
    // I64 at the offsets reserved above.
    if (hassp)
      X.Inst(sidx, wi64, nzidxs, wi64);
    else
      X.Inst(nzidxs, wi64);
 }
    public override string ToString()
    {
    return (new evnerel.fusion.Utils.StringBuffer()).A("Expr(")
                    .A(X.ToString())
                    .A(")")
                    .ToString();
  }
}
}
}
