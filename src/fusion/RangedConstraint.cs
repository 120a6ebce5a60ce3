/*
 * A constraint block with no data beyond the base class. It keeps its own references to the shape
 * and row indexes, and Clone rebinds a copy to another model.
 */
using evnerel.fusion.Utils;

namespace evnerel.fusion
{
  public class RangedConstraint : ModelConstraint
  {
    private int[] Nativeidxs;
    private int[] Shape;
    protected internal RangedConstraint(RangedConstraint c, Model m)
      : base(c,m)
    {
      Shape = c.Shape;
      Nativeidxs = c.Nativeidxs;
    }

    protected internal RangedConstraint(Model model, string name, int[] shape, int[] nativeidxs)
      : base(model, name, shape, nativeidxs)
    {
      Shape = shape;
      Nativeidxs = nativeidxs;
    }

    protected internal override ModelConstraint Clone(Model m)
    {
      return new RangedConstraint(this, m);
    }
  }
}
