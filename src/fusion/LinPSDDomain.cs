namespace evnerel.fusion
{
    /// <summary>
    /// A domain for creating linear PSD constraints.
    /// The linear PSD domain can be defined only for Vector expressions. There are two options:
    /// 1. shape is not specified, in which case the variable will be a 1D vector, where the size is given by the last dimension of the argument shape
    /// 2. shape is given: Then the shape must be a non-scalar vector given as an array of ints. All dimensions except the last two must be > 0. The last two dimension must be equal.
    /// </summary>
    public class LinPSDDomain
    {
        /// <summary>
        /// Dimension.
        /// </summary>
        protected internal int Conedim;
        /// <summary>
        /// Shape.
        /// </summary>
        protected internal int[] Shape;

        /// <summary>
        /// Create a new domain with given shape and cone dimension.
        /// </summary>
        /// <param name="shp">Domain shape.</param>
        /// <param name="conedim">Cone dimension.</param>
        protected internal LinPSDDomain(int[] shp, int conedim)
        {
            Conedim = conedim;
            // The shape is copied, so the domain does not share the caller's array.
            Shape = evnerel.fusion.Utils.Tools.Arraycopy(shp);
        }

        /// <summary>
        /// Create a new domain.
        /// </summary>
        /// <param name="shp">Shape.</param>
        protected internal LinPSDDomain(int[] shp)
        {
            Shape = evnerel.fusion.Utils.Tools.Arraycopy(shp);
            // By default the cone runs along the last dimension. For shape [4,3], Conedim is 1.
            Conedim = Shape.Length - 1;
        }

        /// <summary>
        /// Create a new domain.
        /// </summary>
        protected internal LinPSDDomain()
        {
            Conedim = 0;
            // No shape means the domain is not yet fixed to a shape.
            Shape = null;
        }
    }
}
