/*
 * Stores a constant expression as values plus optional linear indexes into its shape, and writes
 * them into the result work stack when evaluated. Both constructors copy the sparsity and then
 * call Validate. The scalar constructor first repeats its one value once per index, or once per
 * shape element.
 */
using evnerel.fusion.Utils;

namespace evnerel.fusion {
  public class ExprConst : BaseExpression {
    private long[] Sparsity;
    private double[] Bfix;
    /// <summary>
    /// Constructs a constant expression with specified sparsity pattern.
    /// </summary>
    ///
    public
     ExprConst(int[] shape, long[] sparsity, double[] bfix) : base(shape) {
      Bfix = Tools.Arraycopy(bfix);
      Sparsity = (sparsity == null) ? null : Tools.Arraycopy(sparsity);
      Validate(shape, bfix, sparsity);
    }
    /// <summary>
    /// Constructs a constant expression from a homogeneous let-hand-side.
    /// </summary>
    public
     ExprConst(int[] shape, long[] sparsity, double bfix) : base(shape) {
      int varcol = 0;
      long start = 0;
      // With sparsity the count is its length, otherwise the shape's element count; for shape
      // {2,3} and no sparsity, bfix is repeated 6 times.
      long count = (sparsity != null) ? sparsity.Length : Set.Size(shape);
      int offset = (int)start;
      double[] buffer = new double[count <= start ? 0 : count - start];
      long k = start;
      for (; k < count; ++k) buffer[offset + (varcol++)] = bfix;
      double[] b = buffer;
      Bfix = b;

      Sparsity = (sparsity == null) ? null : Tools.Arraycopy(sparsity);
      Validate(shape, Bfix, sparsity);
    }

    public
     override void Eval(WorkStack rs, WorkStack ws, WorkStack xs) {
      int[] shp=GetShape();
      int ndim=shp.Length;
      int Nelm=Bfix.Length;
      // Sparse output is chosen only when there are fewer indexes than shape elements; a sparsity
      // that covers every element is written densely.
      bool Sparse=(Sparsity != null) && (Sparsity.Length<Set.Size(shp));

      rs.Alloc_expr(ndim,Nelm,0,Sparse);

      int shape_base=rs.Shape_base;
      int ptr_base=rs.Ptr_base;
      int sp_base=rs.Sp_base;
      int nidxs_base=rs.Nidxs_base;
      int bfix_base=rs.Bfix_base;
      int cof_base=rs.Cof_base;

      int[]  I32=rs.I32;
      long[] I64=rs.I64;
      double[] F64=rs.F64;

      for (int i=0; i<ndim; ++i) I32[shape_base+i]=shp[i];
      if (Sparse) 
        for (int i=0; i<Sparsity.Length; ++i) 
          I64[sp_base+i] = Sparsity[i];
      // In the dense case with indexes, the slots are zeroed and each value is added at its index.
      // Values given out of order therefore land in place, and duplicate indexes sum.
      if (Sparsity != null && !Sparse) {
        for (int i=0;i<Nelm; ++i) F64[bfix_base+i]=0.0;
        for (int i=0;i<Nelm; ++i) F64[bfix_base+(int)Sparsity[i]]+=Bfix[i];
      }
      else
        for (int i=0;i<Nelm; ++i) F64[bfix_base+i]=Bfix[i];
      // All Nelm+1 pointer entries are zero, so each element's term range is empty.
      for (int i=0;i<Nelm+1; ++i) I32[ptr_base+i]=0;
    }

    private static void Validate(int[] shape, double[] bfix, long[] sparsity) {
      long Nelm = Set.Size(shape);
      if (sparsity != null) {
        if (sparsity.Length != bfix.Length)
          throw new LengthError("Mismatching data lengths");
        else {
          var containsOutOfRange = false;

          // Every index must lie in [0, Nelm), or IndexError is thrown.
          for (int j = 0, len = sparsity.Length; j < len; ++j) {
            if (sparsity[j] < 0 || sparsity[j] >= Nelm) 
              containsOutOfRange = true;
          }
          if (containsOutOfRange) 
            throw new IndexError("Invalid sparsity index");        
        }
      }
      else if (bfix.Length != Nelm)
        throw new LengthError("Mismatching data length");    
    }
    public override string ToString() { return "ExprConst()"; }
  }
}
