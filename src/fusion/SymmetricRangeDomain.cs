namespace evnerel.fusion
{
   /// <summary>
   /// Domain generator for ranged domains.
   /// </summary>
   public class SymmetricRangeDomain : RangeDomain
   {
       /// <summary>
       /// Size in the first two dimensions.
       /// </summary>
       protected internal int Dim;

       /// <summary>
       /// Make a symmetric domain out of a range domain.
       /// </summary>
       /// <param name="other">The original range domain.</param>
       protected internal SymmetricRangeDomain(RangeDomain other) : base(other)
       {
         // A domain without a shape passes here, and Dim stays 0.
         if (Shape != null)
         {
           // Only two-dimensional square shapes are accepted. For [3,3], Dim becomes 3; [3,4] and
           // [3,3,3] throw.
           if (Shape.Length != 2 || Shape[0] != Shape[1])
           {
            throw new DimensionError("Only square domains can be symmetric");
           }
         }
         Dim = (Shape != null) ? Shape[0] : 0;
       }
   }
}
