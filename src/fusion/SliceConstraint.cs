/*
 * An unnamed view over a set of constraint rows with a given shape. It has no naming step and no
 * Clone of its own.
 */
using evnerel.fusion.Utils;

namespace evnerel.fusion
{
  public class SliceConstraint : Constraint
  {
    protected internal SliceConstraint(Model model, int[] shape, int[] nativeidxs)
      : base(model, shape, nativeidxs) {}

    public override string ToString()
    {
      StringBuffer sb = new StringBuffer();
      sb.A("SliceConstraint()");
      return sb.ToString();
    }
  }
}
