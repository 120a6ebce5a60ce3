namespace evnerel.fusion
{
    ///<summary>
    /// Class PSDDomain
    /// Class that represent a domain to create SDP variables in
    /// the class Variable.
    ///
    ///A positive semidefinite domain is defined by:
    ///1. the shape <code>shape[]</code> of the variable, e.g. 2x2x3x3
    /// 2. conedim1 and conedim2 - variables in the given domain are
    ///assumed to contain in all dimensions PSD symmetric matrices in
    /// the axis defined by conedim1 and conedim2.
    /// The axis can also be set with the
    /// <code>Axis(...)</code> method.
    ///</summary>
    public class PSDDomain
    {
        /// <summary>
        /// Is axis set.
        /// </summary>
        protected internal bool AxisIsSet;
        /// <summary>
        /// Axis indexes of the two dimensions that hold the symmetric matrices.
        /// </summary>
        protected internal int Conedim2, Conedim1;
        protected internal PSDKey Key;
        protected internal int[] Shape;

        /// <summary>
        /// Internal protected constructor.
        /// </summary>
        /// <param name="k">PSD key.</param>
        /// <param name="shp">Domain shape.</param>
        /// <param name="conedim1">First cone dimension.</param>
        /// <param name="conedim2">Second cone dimension.</param>
        protected internal PSDDomain(PSDKey k, int[] shp, int conedim1, int conedim2)
        {
            AxisIsSet = true;
            // The shape array is kept without a copy.
            Shape = shp;
            Key = k;
            Conedim1 = conedim1;
            Conedim2 = conedim2;
            // Both axes must be distinct and within range, and the matrix dimensions must have
            // equal size. For example, shape [2,3,3] with axes 1 and 2 passes; axes 0 and 1 fail.
            if (Shape.Length <= conedim1 || Shape.Length <= conedim2 || conedim1 < 0 || conedim2 < 0 || conedim1 == conedim2
                || Shape[conedim1] != Shape[conedim2])
            {
                throw new DimensionError("Mismatching shape or cone dimensions");
            }
        }

        /// <summary>
        /// Create new instance of PSD domain with specified default axis (nd-2,nd-1).
        /// </summary>
        /// <param name="k">PSD key.</param>
        /// <param name="shp">Domain shape.</param>
        protected internal PSDDomain(PSDKey k, int[] shp) : this(k, shp, shp.Length - 2, shp.Length - 1) { }

        /// <summary>
        /// Create a new dimension-free instance of PSD domain.
        /// </summary>
        /// <param name="k">PSD key.</param>
        protected internal PSDDomain(PSDKey k) { Shape = null; Key = k; Conedim1 = 0; Conedim2 = 0; AxisIsSet = false; }

        /// <summary>
        /// Sets the axis that stores symmetric matrices.
        /// </summary>
        /// <param name="conedim1">First cone dimension axis index.</param>
        /// <param name="conedim2">Second cone dimension axis index.</param>
        /// <returns>Constraint in the modified axis.</returns>
        public virtual PSDDomain Axis(int conedim1, int conedim2)
        {
            // The fields are assigned before validation, so a rejected call still leaves the new
            // axes and AxisIsSet in place.
            Conedim1 = conedim1;
            Conedim2 = conedim2;
            AxisIsSet = true;
            if (Shape == null)
            {
                // Without a shape only sign and distinctness can be checked; the sizes are checked
                // once a shape is known.
                if (conedim1 < 0 || conedim2 < 0 || conedim1 == conedim2)
                {
                    throw new DimensionError("Mismatching shape or cone dimensions");
                }
            }
            if (Shape != null)
            {
                if (Shape.Length <= conedim1 || Shape.Length <= conedim2 || conedim1 < 0 || conedim2 < 0 || conedim1 == conedim2
                    || Shape[conedim1] != Shape[conedim2])
                {
                    throw new DimensionError("Mismatching shape or cone dimensions");
                }
            }
            return this;
        }
    }
}
