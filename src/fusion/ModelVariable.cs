/*
 * Abstract base for variables owned by a model. It keeps the name, id, shape, sparsity and native
 * indexes alongside BaseVariable, and leaves naming and cloning to subclasses.
 */
using evnerel.fusion.Utils;

namespace evnerel.fusion
{
  public abstract class ModelVariable:BaseVariable
  {
    long[] Sparsity;
    int[] Shape;
    long[] Nativeidxs;
    long Varid;
    string Name;

    protected internal ModelVariable(ModelVariable v, Model m)
      : base(v, m)
    {
      Name = v.Name;
      Varid = v.Varid;
      Nativeidxs = v.Nativeidxs;
      Shape = v.Shape;
      Sparsity = v.Sparsity;
    }

    protected internal ModelVariable(Model model, string name, int[] shape, long varid, long[] sparsity, long[] nativeidxs)
      : base(model, (int[])shape, (long[])sparsity, (long[])nativeidxs)
    {
      Name = name;
      Varid = varid;
      Shape = shape;
      Sparsity = sparsity;
      Nativeidxs = nativeidxs;
    }

    protected internal abstract void FlushNames();
    protected internal abstract ModelVariable Clone(Model m);

    public virtual void ElementName(long index, StringBuffer sb)
    {
      // An unnamed variable prints as "_[...]", with the index formatted against Shape by
      // Set.IndexToString.
      sb.A((Name.Length != 0) ? Name : "_").A("[").A(Set.IndexToString(Shape, index)).A("]");
    }
  }
}
