/*
 * Scales a variable by a constant. Each instantiated element becomes its own result entry with
 * coefficient C and a zero constant term, and the result keeps the variable's shape.
 */
using evnerel.fusion.Utils;

namespace evnerel.fusion
{
  /// <summary>
  /// Represents an expression of the form X*t, where X is variable and t scalar constant.
  /// </summary>
  public class ExprMulVarScalarConst : BaseExpression
  {
    double    C;
    Variable  X;

    /// <summary>
    /// Represents an expression X*c.
    /// </summary>
    /// <param name="x"></param>
    /// <param name="c"></param>
    public ExprMulVarScalarConst (Variable x, double c) : 
      base (x.GetShape())
    {
      X = x;
      C = c;
    }
    
    public override void Eval(WorkStack rs, WorkStack ws, WorkStack xs)
    {
      int    numinst  = X.NumInst();
      int    numaslice = numinst;
      int[]  xshape  = X.GetShape();
      int    nd     = xshape.Length;
      int    bptrb    = rs.Alloci32(numaslice+1);
      int    x_idxb   = rs.Alloci64(numinst);
      // dense_idx is true when the variable has fewer instances than elements, and only then are
      // element positions stored next to the variable indices.
      bool   dense_idx = Set.Size(xshape) > numaslice;
      int    x_slcb   = dense_idx ? rs.Alloci64(numaslice) : 0;
      int    cofb     = rs.Allocf64(numinst);
      int    bfixb    = rs.Allocf64(numaslice);
      // With two targets, Inst writes positions to the first region and variable indices to the
      // second.
      if (dense_idx)
        X.Inst (x_slcb,rs.I64,x_idxb,rs.I64);
      else
        X.Inst (x_idxb,rs.I64);
      
      // The header follows the pointer array on the int stack: the flag, the two counts, the shape
      // and, last, the number of dimensions.
      rs.Pushi32(dense_idx ? 1:0);
      rs.Pushi32(numaslice);
      rs.Pushi32(numinst);
      for (int i = 0, _n =  nd; i < _n; ++ i)
        rs.Pushi32 (xshape[i]);
      rs.Pushi32 (nd);
      {
        int[]    bptr    = rs.I32;
        long[]   x_idx   = rs.I64;
        double[] cof     = rs.F64;

        // Each entry holds exactly one term, so the pointers count up from 0 to numaslice.
        for (int i = 0; i < numaslice+1; ++ i)
          bptr[bptrb+i]  = i;
        for (int i = 0; i < numinst; ++i)
          cof[cofb+i] = C;
        for (int i = 0; i < numaslice;++i)
          cof[bfixb+i] = 0.0;
      }
    }
    public override string ToString()
    {
      return "ExprMulVarScalarConst()";
    }
  }
}
