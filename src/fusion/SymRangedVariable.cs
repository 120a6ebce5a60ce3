/*
 * Wraps a symmetric dim by dim block of bounded native variables. The constructor gives
 * ModelVariable either a dense mirrored index array or, when sparse, a mirrored pattern and
 * matching indexes sorted by the same key. FlushNames names only the stored entries, and both dual
 * accessors go through the inherited Dual_lu. Clone shares the source's arrays.
 */
using System;
using evnerel.fusion.Utils;


namespace evnerel.fusion
{
  public class SymRangedVariable:ModelVariable, SymmetricVariable
  {
    int Dim;
    long[] Sparsity;
    int[] Nativeidxs;

    bool Names_flushed;
    string Name;

    SymRangedVariable(SymRangedVariable v, Model m)
      : base((ModelVariable)v, m)
    {
      Names_flushed = v.Names_flushed;
      Name = v.Name;
      Sparsity = v.Sparsity;
      Nativeidxs = v.Nativeidxs;
      Dim = v.Dim;
    }

    protected internal SymRangedVariable(Model model, string name, long varid, int dim, long[] sparsity, int[] nativeidxs)
      : base(model, name, new int[] { dim, dim }, varid, Mirror_sp(dim, sparsity), Mirror_idxs(dim, sparsity, nativeidxs))
    {
      Names_flushed = false;
      Name = name;
      Nativeidxs = nativeidxs;
      Sparsity = sparsity;
      Dim = dim;
    }

    /// <summary>
    /// Differs from Dual_l only in passing false to Dual_lu.
    /// </summary>
    protected internal virtual void Dual_u(int offset, double[] target)
    {
      Dual_lu(offset, (double[])target, false);
    }

    protected internal virtual void Dual_l(int offset, double[] target)
    {
      Dual_lu(offset, (double[])target, true);
    }

    protected internal override void FlushNames()
    {

      Model m = GetModel();
      if (!Names_flushed && Name.Length > 0)
      {
        // With no sparsity, Nativeidxs lists the upper triangle row by row, diagonal first, in the
        // same order Mirror_idxs reads it.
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
          // Each stored position k is named from its row Sparsity[k]/Dim and its column
          // Sparsity[k]%Dim. Mirrored copies get no separate name.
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
      return new SymRangedVariable(this, m);
    }
    static long[] Mirror_idxs(int dim, long[] sp, int[] idxs)
    {
      if (sp == null)
      {
        // Dense case: (i,j) and (j,i) get the same one-shifted index. For dim 2, {a,b,c} becomes
        // {a+1,b+1,b+1,c+1}.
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
        int lower = 0;
        for (int k = 0; k < sp.Length; k++)
        {
          // The linear index i*dim+j is a multiple of dim+1 only on the diagonal, so the diagonal
          // counts once and every other entry twice.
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
          // For dim 3, sp {1,4} with idxs {x,y} gives keys {1,3,4} and indexes {x+1,x+1,y+1}.
          if (i != j)
          {
            flatsp[jj] = ((j) * (long)dim + (i));
            mirroridxs[jj] = (idxs[k] + 1);
            ++jj;
          }
        }
        long[] per = new long[lower]; for (int _i = 0; _i < lower; _i++) { per[_i] = _i; }

        long[] sortedidxs = new long[lower];
        // The indexes are gathered through per, which is ordered by the same keys Mirror_sp sorts.
        // If this order differed, indexes would attach to the wrong positions.
        CommonTools.ArgQsort(per, flatsp, null, 0L, lower);

        for (int i = 0; i < lower; ++i)
        {
          sortedidxs[i] = mirroridxs[(int)per[i]];
        }


        return sortedidxs;
      }

    }

    /// <summary>
    /// Null input stays null and stands for a dense variable; otherwise the keys are expanded and
    /// sorted exactly as in Mirror_idxs.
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
