/*
 * Wraps a block of scalar native variables, with optional sparsity, as a model variable. The
 * constructor gives ModelVariable the native indexes shifted by one, and FlushNames registers a
 * name pattern with the Model at most once.
 */
using evnerel.fusion.Utils;


namespace evnerel.fusion
{
  public class LinearVariable:ModelVariable
  {
    int[] Shape;
    long[] Sparsity;
    int[] Nativeidxs;
    bool Names_flushed;
    string Name;

    LinearVariable(LinearVariable v, Model m)
      : base((ModelVariable)v, m)
    {
      Names_flushed = v.Names_flushed;
      Nativeidxs = v.Nativeidxs;
      Sparsity = v.Sparsity;
      Shape = v.Shape;
      Name = v.Name;
    }
    protected internal LinearVariable(Model model, string name, long varid, int[] shape, long[] sparsity, int[] nativeidxs)
      : base(model, name, shape, varid, sparsity, GlobalNativeIndexes(nativeidxs))
    {
      Names_flushed = false;
      Name = name;
      Nativeidxs = nativeidxs;
      Sparsity = sparsity;
      Shape = shape;
    }

    public override string ToString()
    {
      StringBuffer sb = new StringBuffer();
      sb.A("LinearVariable((");
      // A zero-dimensional shape prints as "LinearVariable(())".
      if (Shape.Length > 0)
      {
        sb.A(Shape[0]);
        for (int i = 1; i < Shape.Length; ++i)
        {
          sb.A(",").A(Shape[i]);
        }
      }
      sb.A("))");
      return sb.ToString();
    }

    protected internal override void FlushNames()
    {
      Model m = GetModel();
      // An empty variable or an empty name sets the flag early, so the naming block below is
      // skipped.
      if (GetSize() == (long)(0))
      {
        Names_flushed = true;
      }
      else if (Name.Length == 0)
      {
        Names_flushed = true;
      }

      if (!Names_flushed)
      {
        StringBuffer namebuf = new StringBuffer();
        namebuf.A(Name).A("[");
        // With no dimensions the pattern is just "x[]", and {1} is passed instead of the empty
        // shape.
        if (GetND() > 0)
        {
          namebuf.A("%0");
          for (int i = 1; i < GetND(); ++i)
          {
            namebuf.A(",%").A(i);
          }
        }
        namebuf.A("]");
        m.Varnames(Nativeidxs, namebuf.ToString(), ((GetND() <= 0) ? new int[] { 1 } : GetShape()), Sparsity);
        Names_flushed = true;
      }

    }

    protected internal override ModelVariable Clone(Model m)
    {
      return new LinearVariable(this, m);
    }

    static long[] GlobalNativeIndexes(int[] nativeidxs)
    {
      long[] gni = new long[nativeidxs.Length];
      for (int i = 0; i < nativeidxs.Length; ++i)
      {
        // Native index 0 becomes 1, and 7 becomes 8.
        gni[i] = nativeidxs[i] + 1;
      }
      return gni;
    }
  }
}
