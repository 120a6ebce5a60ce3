/*
 * Three variable kinds built on ModelVariable whose elements come from semidefinite or symmetric
 * blocks. LinearPSDVariable and PSDVariable give the base negated, one-shifted native indexes;
 * PSDVariable first spreads a packed triangle over both halves of each square slice.
 * SymLinearVariable gives the base one-shifted indexes and, when sparse, a mirrored pattern sorted
 * in the same order as those indexes. Each Clone goes through a copy constructor that shares the
 * source's arrays.
 */
using System;
using evnerel.fusion.Utils;

namespace evnerel.fusion
{
  public class LinearPSDVariable:ModelVariable
  {

    int[] Shape;
    string Name;
    int Varid;
    long[] Nativeidxs;
    int Conedim;


    LinearPSDVariable(LinearPSDVariable v, Model m)
      : base((ModelVariable)v, m)
    {

      Conedim = v.Conedim;
      Varid = v.Varid;
      Name = v.Name;
      Shape = v.Shape;
      Nativeidxs = v.Nativeidxs;
    }

    protected internal LinearPSDVariable(Model model, string name, int varid, int[] shape, int conedim, long[] nativeidxs)
      : base(model, name, shape, varid, null, GlobalNativeIndexes(nativeidxs))
    {
      Name = name;
      Conedim = conedim;
      Varid = varid;
      Shape = shape;
      Nativeidxs = nativeidxs;
    }

    protected internal override void FlushNames()
    {

    }

    public override string ToString()
    {
      StringBuffer sb = new StringBuffer();
      sb.A("PSDVariable(");
      if (Name.Length > 0)
      {
        sb.A("'").A(Name).A("',");
      }

      sb.A(Shape[0]);
      for (int i = 1; i < Shape.Length; ++i)
      {
        sb.A(",").A(Shape[i]);
      }
      sb.A(")");
      return sb.ToString();
    }

    public virtual void Make_continuous(long[] idxs)
    {

    }
    /// <summary>
    /// Any call throws UnimplementedError, whatever idxs holds.
    /// </summary>
    public virtual void Make_integer(long[] idxs)
    {
      throw new UnimplementedError("Cannot make PSDVariable elements integer");
    }

    protected internal override ModelVariable Clone(Model m)
    {
      return new LinearPSDVariable(this, m);
    }

    static long[] GlobalNativeIndexes(long[] nativeidxs)
    {
      int jj = 0;
      long[] result = new long[nativeidxs.Length];
      for (int i = 0; i < nativeidxs.Length; ++i)
      {
        // Element i maps to -(nativeidxs[i]+1), so 0 gives -1 and 4 gives -5. This is the negative
        // of the +1 form the linear variables use.
        result[jj] = -((long)(nativeidxs[i] + 1));
        ++jj;
      }
      return result;
    }
  }

  public class PSDVariable:ModelVariable, SymmetricVariable
  {
    int Conedim2;
    int Conedim1;
    int[] Shape;
    string Name;
    long[] Nativeidxs;
    int Varid;

    PSDVariable(PSDVariable v, Model m)
      : base((ModelVariable)v, m)
    {

      Varid = v.Varid;
      Nativeidxs = v.Nativeidxs;
      Name = v.Name;
      Shape = v.Shape;
      Conedim1 = v.Conedim1;
      Conedim2 = v.Conedim2;
    }

    /// <summary>
    /// nativeidxs holds only the packed lower triangle of each cone slice. The base receives the
    /// expanded full array from Fullnativeidxs.
    /// </summary>
    protected internal PSDVariable(Model model, string name, int varid, int[] shape, int conedim1, int conedim2, long[] nativeidxs)
      : base(model, name, shape, varid, null, Fullnativeidxs(shape, conedim1, conedim2, nativeidxs))
    {
      Varid = varid;
      Nativeidxs = nativeidxs;
      Name = name;
      Shape = shape;
      Conedim1 = conedim1;
      Conedim2 = conedim2;

    }

    protected internal override void FlushNames()
    {

    }

    public override string ToString()
    {
      StringBuffer sb = new StringBuffer();
      sb.A("PSDVariable(");
      if (Name.Length > 0)
      {
        sb.A("'").A(Name).A("',");
      }

      sb.A(Shape[0]);
      for (int i = 1; i < Shape.Length; ++i)
      {
        sb.A(",").A(Shape[i]);
      }
      sb.A(")");
      return sb.ToString();
    }

    /// <summary>
    /// Appends the name from ElementName and a fixed cone description, then returns the same
    /// buffer.
    /// </summary>
    public virtual evnerel.fusion.Utils.StringBuffer ElementDesc(long index, evnerel.fusion.Utils.StringBuffer sb)
    {
      ElementName(index, sb);
      sb.A(" : element in positive semidefinite cone");
      return sb;
    }

    protected internal override ModelVariable Clone(Model m)
    {
      return new PSDVariable(this, m);
    }

    static long[] Fullnativeidxs(int[] shape, int conedim1, int conedim2, long[] nativeidxs)
    {
      int NN = shape.Length;
      // The cone dimensions are ordered so that cdim1 < cdim2. Passing them in either order gives
      // the same layout.
      bool condim12 = conedim1 < conedim2;
      int cdim1, cdim2;
      if (condim12)
      {
        cdim1 = conedim1;
        cdim2 = conedim2;
      }
      else
      {
        cdim1 = conedim2;
        cdim2 = conedim1;
      }
      // The shape is split around the two cone dimensions into leading, size1, inner, size2 and
      // trailing blocks. Their product is the full element count.
      int leadingSize = 1;
      for (int i = 0; i < cdim1; ++i)
      {
        leadingSize *= shape[i];
      }
      int size1 = shape[cdim1];
      int innerSize = 1;
      for (int i = cdim1 + 1; i < cdim2; ++i)
      {
        innerSize *= shape[i];
      }

      int size2 = shape[cdim2];
      int trailingSize = 1;
      for (int i = cdim2 + 1; i < NN; ++i)
      {
        trailingSize *= shape[i];
      }
      int size = leadingSize * size1 * innerSize * size2 * trailingSize;

      long[] fullnativeidxs = new long[size];
      // These are row-major strides. s1 steps the second cone dimension, s3 the first, and s4 one
      // leading block.
      int s1 = trailingSize;
      int s2 = s1 * size2;
      int s3 = s2 * innerSize;
      int s4 = s3 * size1;

      int jj = 0;
      // nativeidxs is read in order, with b1 as the column and a1 >= b1 as the row. Each value is
      // written to (a1,b1) and to its mirror (b1,a1). Example: shape {2,2} with cone dims 0 and 1
      // turns {p,q,r} into {-(p+1), -(q+1), -(q+1), -(r+1)}.
      for (int j = 0; j < leadingSize; ++j)
      {
        for (int b1 = 0; b1 < size2; ++b1)
        {
          for (int t = 0; t < innerSize; ++t)
          {
            for (int a1 = b1; a1 < size1; ++a1)
            {
              for (int at = 0; at < trailingSize; ++at)
              {
                fullnativeidxs[j * s4 + (a1) * s3 + (t) * s2 + (b1) * s1 + (at)] = -((long)(nativeidxs[jj] + 1));
                fullnativeidxs[j * s4 + (b1) * s3 + (t) * s2 + (a1) * s1 + (at)] = -((long)(nativeidxs[jj] + 1));
                ++jj;
              }
            }
          }
        }

      }

      return fullnativeidxs;
    }
  }

  public class SymLinearVariable:ModelVariable, SymmetricVariable
  {
    int Dim;
    long[] Sparsity;
    int[] Nativeidxs;

    bool Names_flushed;
    string Name;

    SymLinearVariable(SymLinearVariable v, Model m)
      : base((ModelVariable)v, m)
    {
      Names_flushed = v.Names_flushed;
      Name = v.Name;
      Sparsity = v.Sparsity;
      Nativeidxs = v.Nativeidxs;
      Dim = v.Dim;
    }

    /// <summary>
    /// Mirror_sp and Mirror_idxs sort the same key array, so entry k of the pattern lines up with
    /// entry k of the indexes.
    /// </summary>
    protected internal SymLinearVariable(Model model, string name, long varid, int dim, long[] sparsity, int[] nativeidxs)
      : base(model, name, new int[] { dim, dim }, varid, Mirror_sp(dim, sparsity), Mirror_idxs(dim, sparsity, nativeidxs))
    {
      Names_flushed = false;
      Name = name;
      Nativeidxs = nativeidxs;
      Sparsity = sparsity;
      Dim = dim;
    }

    protected internal override void FlushNames()
    {
      Model m = GetModel();
      if (!Names_flushed && Name.Length > 0)
      {

        // With no sparsity, Nativeidxs follows the upper triangle row by row, as in Mirror_idxs.
        if (Sparsity == null)
        {
          int jj = 0;
          for (int i = 0; i < Dim; ++i)
          {
            for (int j = i; j < Dim; ++j, ++jj)
            {
              m.Varname(Nativeidxs[jj], ((Name.Length != 0) ? new evnerel.fusion.Utils.StringBuffer().A(Name).
               A("[").A(i).
               A(",").A(j).
               A("]").ToString() : String.Empty));
            }
          }
        }
        else
        {
          // Only the stored entries are named. Their mirrored positions share the same native
          // index and are not named again.
          for (int k = 0; k < Sparsity.Length; k++)
          {
            m.Varname(Nativeidxs[k], new evnerel.fusion.Utils.StringBuffer().A(Name).A("[").A((double)(Sparsity[k] / Dim)).A(",").A((double)(Sparsity[k] % Dim)).A("]").ToString());
          }
        }

        Names_flushed = true;
      }
    }

    protected internal override ModelVariable Clone(Model m)
    {
      return new SymLinearVariable(this, m);
    }

    static long[] Mirror_idxs(int dim, long[] sp, int[] idxs)
    {
      if (sp == null)
      {
        // For dim 2, the triangle {a,b,c} becomes {a+1,b+1,b+1,c+1}.
        long[] res = new long[dim * dim];

        int jj = 0;
        for (int i = 0; i < dim; ++i)
        {
          res[i * dim + i] = (idxs[jj] + 1);
          ++jj;
          for (int j = i + 1; j < dim; ++j, ++jj)
          {
            res[i * dim + j] = (idxs[jj] + 1);
            res[j * dim + i] = (idxs[jj] + 1);
          }
        }

        return res;
      }
      else
      {
        // A linear index i*dim+j is a multiple of dim+1 only on the diagonal. Diagonal entries
        // therefore count once and off-diagonal ones twice.
        int lower = 0;
        for (int k = 0; k < sp.Length; k++)
        {
          lower += (sp[k] % (dim + 1) != 0 ? 2 : 1);
        }

        long[] flatsp = new long[lower];
        long[] mirroridxs = new long[lower];
        int jj = 0;
        for (int k = 0; k < sp.Length; k++)
        {
          long i = (sp[k] / (long)dim);
          long j = (sp[k] % (long)dim);

          flatsp[jj] = sp[k];
          mirroridxs[jj] = (idxs[k] + 1);
          ++jj;
          // An off-diagonal entry also adds its transpose j*dim+i with the same native index. For
          // dim 3, sp {1,4} with idxs {x,y} gives keys {1,3,4} and indexes {x+1,x+1,y+1}. If an
          // entry is given at both (i,j) and (j,i), the keys are duplicated.
          if (i != j)
          {
            flatsp[jj] = ((j) * (long)dim + (i));
            mirroridxs[jj] = (idxs[k] + 1);
            ++jj;
          }
        }
        long[] per = new long[lower]; for (int _i = 0; _i < lower; _i++) { per[_i] = _i; }

        long[] sortedidxs = new long[lower];
        // Once ArgQsort has ordered per by the flatsp keys, the indexes are gathered through per.
        // This keeps them aligned with the pattern Mirror_sp sorts the same way.
        CommonTools.ArgQsort(per, flatsp, null, 0L, lower);

        for (int i = 0; i < lower; ++i)
        {
          sortedidxs[i] = mirroridxs[(int)per[i]];
        }


        return sortedidxs;
      }

    }

    /// <summary>
    /// A dense variable gives null; otherwise the result is the same expanded, sorted keys that
    /// Mirror_idxs uses.
    /// </summary>
    static long[] Mirror_sp(int dim, long[] sp)
    {
      if (sp == null)
      {
        return null;
      }
      else
      {
        int lower = 0;
        for (int k = 0; k < sp.Length; k++)
        {
          lower += (sp[k] % (dim + 1) != 0 ? 2 : 1);
        }
        long[] flatsp = new long[lower];
        int jj = 0;
        for (int k = 0; k < sp.Length; k++)
        {
          long i = (sp[k] / (long)dim);
          long j = (sp[k] % (long)dim);

          flatsp[jj] = sp[k];
          ++jj;
          if (i != j)
          {
            flatsp[jj] = ((j) * (long)dim + (i));
            ++jj;
          }
        }
        long[] per = new long[lower]; for (int _i = 0; _i < lower; _i++) { per[_i] = _i; }

        long[] sp2 = new long[lower];
        CommonTools.ArgQsort(per, flatsp, null, 0L, lower);

        for (int i = 0; i < lower; ++i)
        {
          sp2[i] = flatsp[(int)(per[i])];
        }
        return sp2;
      }
    }

  }
}
