/*
 * Base for named constraint blocks in a model. It keeps the name, shape and row indexes, and
 * FlushNames passes names for those rows to the model. Subclasses add their own data and must
 * supply Clone to rebind to another model.
 */
using evnerel.fusion.Utils;


namespace evnerel.fusion
{
  public abstract class ModelConstraint : Constraint
  {
    private int[] Shape;
    private int[] Nativeidxs;
    private bool Names_flushed;
    private string Name;

    protected internal abstract ModelConstraint Clone(Model m);


    protected internal ModelConstraint(ModelConstraint c, Model m)
      : base(c, m)
    {
      Name = c.Name;
      Names_flushed = c.Names_flushed;
      Nativeidxs = c.Nativeidxs;
      Shape = c.Shape;
    }

    protected internal ModelConstraint(Model model, string name,
       int[] shape, int[] nidxs)
      : base(model, shape, nidxs)
    {
      Name = name;
      Names_flushed = false;
      Nativeidxs = nidxs;
      Shape = shape;
    }



    public override string ToString()
    {
      StringBuffer sb = new StringBuffer();
      sb.A("Constraint('").A(Name).A("')");
      return sb.ToString();
    }

    protected internal virtual void FlushNames()
    {
      Model mt = GetModel();
      if (!Names_flushed)
      {
        // An empty block needs no names. An empty name passes the row indexes with a
        // one-dimensional shape of the block size and leaves the flag unset, so each call repeats
        // it.
        if (GetSize() == 0)
        {
          Names_flushed = true;
        }
        else if (Name.Length == 0)
        {
          mt.Connames(Nativeidxs, string.Empty, new int[] { GetSize() }, null);
        }
        else
        {
          // Builds a pattern with one placeholder per dimension. A name c with two dimensions
          // gives c[%0,%1] with the block's shape; with no dimensions it gives c[] with shape {1}.
          StringBuffer sb = new StringBuffer();
          sb.A(Name).A("[");
          {
            if (GetND() > 0)
            {
              sb.A("%0");
              for (int i = 1; i < GetND(); ++i)
              {
                sb.A(",%").A(i);
              }
            }
          }
          sb.A("]");
          mt.Connames(Nativeidxs, sb.ToString(), (GetND() > 0) ? GetShape() : new int[] { 1 }, null);
          Names_flushed = true;
        }
      }
    }
  }
}
