/*
 * An empty variable of a given shape that has no model, empty sparsity and index arrays, and zero
 * instances. Its value, naming and integrality operations do nothing. Index and Slice check their
 * arguments and return new NilVariable objects, and the explicit Expression members forward to the
 * public overrides.
 */
using System;
using evnerel.fusion.Utils;

namespace evnerel.fusion
{
  public class NilVariable:BaseVariable, SymmetricVariable
  {
    int[] Shape;

    protected internal NilVariable(int[] shape)
      : base(null, Tools.Arraycopy(shape), new long[] { }, new long[] { })
    {
      // Shape is copied element by element, so later changes to the caller's array do not reach
      // it.
      int[] newShape;
      {
        int p = 0;
        int[] _t_0 = shape;
        int _o_0 = (0);
        int _n_0 = (_t_0).Length;
        newShape = new int[_n_0 - _o_0 <= 0 ? 0 : _n_0 - _o_0];
        for (int _i_0 = _o_0; _i_0 < _n_0; ++_i_0)
        {
          newShape[p] = _t_0[_i_0];
          ++p;
        }
      }
      Shape = newShape;

    }

    /// <summary>
    /// The default shape is {1}.
    /// </summary>
    protected internal NilVariable() : this(new int[] { 1 }) { }

    protected internal virtual void FlushNames()
    {
    }

    public virtual evnerel.fusion.Utils.StringBuffer ElementDesc(long index, evnerel.fusion.Utils.StringBuffer sb)
    {
      return sb;
    }

    public virtual void ElementName(long index, evnerel.fusion.Utils.StringBuffer sb)
    {
    }

    public override int NumInst()
    {
      return (0);
    }

    public virtual int Inst(int offset, long[] sparsity, long[] nativeidxs)
    {
      return (0);
    }

    public override void Inst(int offset, long[] nindex)
    {
    }

    public override void Set_values(double[] target, bool primal)
    {
    }

    public override void Values(int offset, double[] target, bool primal)
    {
    }

    public override void Make_continuous()
    {
    }

    public override void Make_integer()
    {
    }

    public override string ToString()
    {
      return "NilVariable";
    }

    public override Variable Index(int[] first)
    {
      // Any index keeps the rank but sets every dimension to 1, e.g. shape {3,4} gives {1,1}.
      int[] newShape = new int[Shape.Length]; for (int _i = 0; _i < Shape.Length; _i++) { newShape[_i] = 1; }

      return new NilVariable(newShape);
    }
    Expression Expression.Index(int[] indexes)
    {
      return Index(indexes);
    }

    public override Variable Index(int first)
    {
      int[] newShape = new int[Shape.Length]; for (int _i = 0; _i < Shape.Length; _i++) { newShape[_i] = 1; }

      return new NilVariable(newShape);
    }
    Expression Expression.Index(int i)
    {
      return Index(i);
    }

    public override Variable Slice(int[] first, int[] last)
    {
      // Both bounds must match the rank, and each dimension must satisfy 0 <= first <= last <=
      // Shape. For example, shape {5} with first {1} and last {4} gives {3}.
      if (Shape.Length != first.Length || Shape.Length != last.Length)
      {
        throw new DimensionError("Mismatching slice shape");
      }

      for (int i = 0; i < first.Length; ++i)
      {
        if (first[i] > last[i]
         || first[i] < (0)
         || last[i] > Shape[i])
        {
          throw new SliceError("Slice is out of bounds");
        }
      }
      int[] newShape;
      {
        int p = 0;
        int[] _t_1 = Shape;
        int _o_1 = (0);
        int _n_1 = (_t_1).Length;
        newShape = new int[_n_1 - _o_1 <= 0 ? 0 : _n_1 - _o_1];
        for (int _i_1 = _o_1; _i_1 < _n_1; ++_i_1)
        {
          newShape[p] = last[_i_1] - first[_i_1];
          ++p;
        }
      }

      return new NilVariable(newShape);
    }
    Expression Expression.Slice(int[] firsta, int[] lasta)
    {
      return Slice(firsta, lasta);
    }
    public override Variable Slice(int first, int last)
    {
      // The bounds are checked before the rank. A bad range on a multi-dimensional variable
      // therefore throws SliceError, not DimensionError.
      if (first > last)
      {
        throw new SliceError("Slice is out of bounds");
      }
      if (first < (0)
       || last > Shape[0])
      {
        throw new SliceError("Slice is out of bounds");
      }
      if (Shape.Length != 1)
      {
        throw new DimensionError("Mismatching slice shape");
      }
      return new NilVariable(new int[] { last - first });
    }

    Expression Expression.Slice(int first, int last)
    {
      return Slice(first, last);
    }
  }
}
