/*
 * Wraps a conic block of native variables as a model variable. The constructor passes the native
 * indexes to ModelVariable shifted by one, and FlushNames later registers element names with the
 * Model at most once. The copy constructor, used by Clone, shares the source's arrays rather than
 * copying them.
 */
using evnerel.fusion.Utils;


namespace evnerel.fusion
{
  public class ConicVariable:ModelVariable
  {
    int[] Nativeidxs;
    int[] Shape;
    string Name;
    bool Names_flushed;
    int Varid;

    ConicVariable(ConicVariable v, Model m)
      : base((ModelVariable)v, m)
    {
      Names_flushed = v.Names_flushed;
      Shape = v.Shape;
      Nativeidxs = v.Nativeidxs;
      Shape = v.Shape;
      Varid = v.Varid;
      Name = v.Name;
    }

    protected internal ConicVariable(Model model, string name, int varid, int[] shape, int[] nativeidxs)
      : base(model, name, shape, varid, null, GlobalNativeIndexes(nativeidxs))
    {
      Name = name;
      Names_flushed = false;
      Varid = varid;
      Shape = shape;
      Nativeidxs = nativeidxs;

    }

    public override string ToString()
    {
      StringBuffer sb = new StringBuffer();
      sb.A("ConicVariable( ");
      // With an empty name the output is just the shape, e.g. "ConicVariable( (3,2) )".
      if (Name.Length > 0)
      {
        sb.A("'").A(Name).A("',");
      }
      sb.A("(");

      sb.A(Shape[0]);
      for (int i = 1; i < Shape.Length; ++i)
      {
        sb.A(",").A(Shape[i]);
      }
      sb.A(") )");
      return sb.ToString();
    }

    protected internal override void FlushNames()
    {
      Model m = GetModel();
      // An empty variable or an empty name sets the flag early, so the naming block below does not
      // run; the same flag stops repeat calls.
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
        // For name x and three dimensions the pattern becomes "x[%0,%1,%2]".
        namebuf.A("%0");
        for (int i = 1; i < GetND(); ++i)
        {
          namebuf.A(",%").A(i);
        }
        namebuf.A("]");
        m.Varnames(Nativeidxs, namebuf.ToString(), ((GetND() <= 0) ? new int[1] : GetShape()), null);
        Names_flushed = true;
      }

    }

    protected internal override ModelVariable Clone(Model m)
    {
      return new ConicVariable(this, m);
    }

    static long[] GlobalNativeIndexes(int[] nativeidxs)
    {
      long[] gni = new long[nativeidxs.Length];
      for (int i = 0; i < nativeidxs.Length; ++i)
      {
        // Native index 0 becomes 1, and 5 becomes 6.
        gni[i] = nativeidxs[i] + 1;
      }
      return gni;
    }
  }
}
