/*
 * Wraps a block of bounded scalar native variables, with optional sparsity, as a model variable.
 * FlushNames registers element names with the Model once, and Dual_u and Dual_l both go through
 * the inherited Dual_lu.
 */
using evnerel.fusion.Utils;

namespace evnerel.fusion
{
  public class RangedVariable:ModelVariable
  {
    int[] Shape;
    string Name;
    bool Names_flushed;
    int[] Nativeidxs;
    long[] Sparsity;

    RangedVariable(RangedVariable v, Model m)
      : base((ModelVariable)v, m)
    {
      Name = v.Name;
      Nativeidxs = v.Nativeidxs;
      Sparsity = v.Sparsity;
      Names_flushed = v.Names_flushed;

      Shape = v.Shape;
    }

    protected internal RangedVariable(Model model, string name, long varid, int[] shape, long[] sparsity, int[] nativeidxs)
      : base(model, name, shape, varid, sparsity, GlobalNativeIndexes(nativeidxs))
    {
      Nativeidxs = nativeidxs;
      Sparsity = sparsity;
      Name = name;
      Shape = shape;
      Names_flushed = false;
    }

    public virtual evnerel.fusion.Utils.StringBuffer ElementDesc(long index, evnerel.fusion.Utils.StringBuffer sb)
    {
      ElementName(index, sb);
      sb.A(" : in range");
      return sb;
    }

    protected internal override void FlushNames()
    {
      Model m = GetModel();
      // Only the flag and a non-empty name are checked. For name x and two dimensions the pattern
      // is "x[%0,%1]", passed with the unchanged shape and sparsity.
      if (!Names_flushed && Name.Length > 0)
      {
        StringBuffer namebuf = new StringBuffer();
        namebuf.A(Name).A("[");
        if (GetND() > 0)
        {
          namebuf.A("%0");
          for (int i = 1; i < GetND(); ++i)
          {
            namebuf.A(",%").A(i);
          }
        }
        namebuf.A("]");
        m.Varnames(Nativeidxs, namebuf.ToString(), GetShape(), Sparsity);
        Names_flushed = true;
      }

    }

    /// <summary>
    /// The two dual accessors differ only in the flag passed to Dual_lu: false here, true in
    /// Dual_l.
    /// </summary>
    protected internal virtual void Dual_u(int offset, double[] target)
    {
      Dual_lu(offset, target, false);
    }

    protected internal virtual void Dual_l(int offset, double[] target)
    {
      Dual_lu(offset, target, true);
    }

    protected internal override ModelVariable Clone(Model m)
    {
      return new RangedVariable(this, m);
    }

    static long[] GlobalNativeIndexes(int[] nativeidxs)
    {
      long[] gni = new long[nativeidxs.Length];
      for (int i = 0; i < nativeidxs.Length; ++i)
      {
        // Native index 0 becomes 1, and 3 becomes 4.
        gni[i] = nativeidxs[i] + 1;
      }
      return gni;
    }
  }
}
