/*
 * Stores a shape, sparsity and native index array and passes them unchanged to BaseVariable; it
 * adds no behavior.
 */
using evnerel.fusion.Utils;

namespace evnerel.fusion
{
  public class SliceVariable:BaseVariable
  {
    int[] Shape;
    long[] Sparsity;
    long[] Nativeidxs;

    protected internal SliceVariable(Model m, int[] shape, long[] sparsity, long[] nativeidxs)
      : base(m, shape, sparsity, nativeidxs)
    {
      Nativeidxs = nativeidxs;
      Sparsity = sparsity;
      Shape = shape;
    }
  }
}
