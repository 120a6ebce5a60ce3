/*
 * Gives expression nodes a fixed shape, shape queries, and helpers that wrap the node in an
 * ExprPick or ExprSlice. Subclasses supply the three-stack Eval, which leaves one expression
 * record on rs. The parameterless Eval runs it on fresh stacks and unpacks that record into a
 * FlatExpr, while Storeexpr pushes caller arrays onto a stack as such a record.
 */
using System;

namespace evnerel
{
namespace fusion
{
    /// <summary>
/// <p>A base class that provides a basic expression framework.</p>
    /// </summary>
public abstract class BaseExpression : Expression
{
  public override string ToString()
  {
    return "Expression()";
      }

  public BaseExpression(int[] shape)
  {
    this.Shape = shape;
  }

  /// <summary>
  /// GetShape hands out a copy of this array, while GetND and GetDim read it directly, so callers
  /// cannot change the shape through GetShape.
  /// </summary>
  private int[] Shape;

  public abstract void Eval(WorkStack rs, WorkStack ws, WorkStack xs);

  /// <summary>
  /// Pops in reverse push order: nd, the dims, the element count (nelem), the nonzero count (nnz),
  /// then the sparsity flag. The regions follow from the top down: the sparsity pattern if flagged,
  /// then nelem pointers into ptr from index 1, so ptr[0] stays 0. Next come nnz indexes, then the
  /// top nelem doubles into cof and the nnz doubles below them into bfix.
  /// </summary>
  public virtual FlatExpr Eval()
  {
    WorkStack rs = new WorkStack();
    WorkStack ws = new WorkStack();
    WorkStack xs = new WorkStack();
  
    Eval(rs, ws, xs);
  
    int nd = rs.Popi32();
    int[] dims = new int[nd];
    rs.Popi32(nd, dims, 0);
  
    int nelem = rs.Popi32();
    int nnz = rs.Popi32();
    bool hassp = rs.Popi32() != 0;
  
    long[] wi64 = new long[nnz];
    int[] ptr = new int[nelem+1];
    double[] cof = new double[nelem];
    double[] bfix = new double[nnz];
  
    long[] sp = null;
    if (hassp)
    {
      sp = new long[nelem];
      rs.Popi64(nelem,sp,0);
    }
  
    rs.Popi32(nelem, ptr, 1);
    rs.Popi64(nnz, wi64, 0);
    rs.Popf64(nelem, cof, 0);
    rs.Popf64(nnz, bfix, 0);
  
    long[] _ptr = new long[nelem+1];
    for (int i = 0; i < nelem+1; i++) { _ptr[i] = ptr[i]; }
  
    return new FlatExpr(cof, _ptr, wi64, bfix, dims, sp);
  }

  /// <summary>
  /// The last ptr entry is the nonzero count; e.g. ptr {0,2,3} gives 2 elements and 3 nonzeros. A
  /// null bfix still reserves the per-element doubles and zeroes them, while a null sp only clears
  /// the flag and skips its region.
  /// </summary>
  public static void Storeexpr(WorkStack s, int[] shape, int[] ptr, long[] sp, long[] subj, double[] cof, double[] bfix)
  {
    // store ptr
    int nelem = ptr[ptr.Length-1];
    int nidxs = ptr.Length - 1;
    int nd = shape.Length;
  
    int d = s.Alloci32(nidxs + 1);
          evnerel.fusion.Utils.Tools.Arraycopy( ptr, 0, s.I32, d, nidxs + 1);
  
    s.Pushi32((sp==null)?0:1);
    s.Pushi32(nelem);
    s.Pushi32(nidxs);  // nidxs
  
    d = s.Alloci32(nd);
          evnerel.fusion.Utils.Tools.Arraycopy( shape, 0, s.I32, d, nd);
    s.Pushi32(nd);
  
    int e = s.Alloci64(nelem);
          evnerel.fusion.Utils.Tools.Arraycopy( subj, 0, s.I64, e, nelem);
  
    if (sp != null)
    {
        int f = s.Alloci64(nidxs);
          evnerel.fusion.Utils.Tools.Arraycopy( sp, 0, s.I64, f, nidxs);
    }
  
    int g = s.Allocf64(nelem);
          evnerel.fusion.Utils.Tools.Arraycopy( cof, 0, s.F64, g, nelem);
  
    int h = s.Allocf64(nidxs);
    if (bfix!=null)
            evnerel.fusion.Utils.Tools.Arraycopy( bfix, 0, s.F64, h, nidxs);
    else
      for (int n = 0; n < nidxs; n++) s.F64[h + n] = 0.0;
  }

  public virtual Expression Pick(int[,] indexrows)
  {
    return new ExprPick((Expression)this,indexrows);
  }

  /// <summary>
  /// Each index becomes its own one-column row, picking several entries; Index below instead puts
  /// all indexes in one row to address a single entry.
  /// </summary>
  public virtual Expression Pick(int[] indexes)
  {
    int[,] idxs = new int[indexes.Length,1];
    for (int i = 0; i < indexes.Length; ++i)
      idxs[i,0]=indexes[i];
    return new ExprPick((Expression)this,idxs);
  }

  public virtual Expression Index(int[] indexes)
  {
    int[,] idxs = new int[1,indexes.Length];
    for (int i = 0; i < indexes.Length; ++i)
      idxs[0,i]=indexes[i];
    return new ExprPick((Expression)this,idxs);
  }

  public virtual Expression Index(int i)
  {
    return new ExprPick((Expression)this,new int[1,1]{{i}});
  }

  public virtual Expression Slice(int[] firsta, int[] lasta)
  {
    return new ExprSlice(this,firsta,lasta);
  }

  public virtual Expression Slice(int first, int last)
  {
    return new ExprSlice(this,new int[]{first}, new int[]{last});
  }

  public virtual long GetSize()
  {
    return evnerel.fusion.Set.Size(Shape);
  }

  public virtual int GetND()
  {
    return Shape.Length;
  }

  public virtual int GetDim(int d)
  {
    return Shape[d];
  }

  public virtual int[] GetShape()
  {
    return evnerel.fusion.Utils.Tools.Arraycopy(Shape);
  }
}

}
}
