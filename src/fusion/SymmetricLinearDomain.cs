namespace evnerel.fusion
{
    /// <summary>
    /// Symmetric linear domain description.
    /// </summary>
    public class SymmetricLinearDomain
    {
        /// <summary>
        /// Domain sparsity pattern.
        /// </summary>
        protected internal int[,] Sparsity;
        /// <summary>
        /// Whether this domain is integral.
        /// </summary>
        protected internal bool Cardinal_flag;
        /// <summary>
        /// The relational operator to apply in the constraint.
        /// </summary>
        protected internal RelationKey Key;
        /// <summary>
        /// Domain shape.
        /// </summary>
        protected internal int[] Shape;
        /// <summary>
        /// Original linear domain.
        /// </summary>
        protected internal LinearDomain Dom;
        /// <summary>
        /// Dimensionality of the symmetric domain.
        /// </summary>
        protected internal int Dim;

        /// <summary>
        /// Copy constructor of symmetric domain.
        /// </summary>
        /// <param name="other">Linear domain.</param>
        protected internal SymmetricLinearDomain(LinearDomain other)
        {
            // Dom refers to the original domain; its arrays are shared, not copied.
            Dom = other;
            Shape = other.Shape;
            Key = other.Key;
            Cardinal_flag = other.Cardinal_flag;
            Sparsity = other.Sparsity;
            if (Shape != null)
            {
                // Only two-dimensional square shapes are accepted; Dim is the side length, or 0
                // when there is no shape.
                if (Shape.Length != 2 || Shape[0] != Shape[1])
                {
                    throw new DimensionError("Only square domains can be symmetric");
                }
            }
            Dim = (Shape != null) ? Shape[0] : 0;
        }

        /// <summary>
        /// Set sparsity pattern of the constraint.
        /// </summary>
        /// <param name="sparsity">Sparsity pattern.</param>
        /// <returns>Symmetric linear domain.</returns>
        public virtual SymmetricLinearDomain Sparse(int[,] sparsity)
        {
            Sparsity = new int[sparsity.GetLength(0), sparsity.GetLength(1)];
            for (var i = 0; i < sparsity.GetLength(0); i++)
            {
                for (var j = 0; j < sparsity.GetLength(1); j++)
                {
                    Sparsity[i, j] = sparsity[i, j];
                }
            }
            return this;
        }

        /// <summary>
        /// Set sparsity pattern of the constraint.
        /// </summary>
        /// <param name="sparsity">Sparsity pattern.</param>
        /// <returns>Symmetric linear domain.</returns>
        public virtual SymmetricLinearDomain Sparse(int[] sparsity)
        {
            Sparsity = new int[sparsity.Length, 1];
            for (var i = 0; i < sparsity.Length; i++)
            {
                Sparsity[i, 0] = sparsity[i];
            }
            return this;
        }

        /// <summary>
        /// Mark domain as integral.
        /// </summary>
        /// <returns>Symmetric linear domain.</returns>
        public virtual SymmetricLinearDomain Integral()
        {
            Cardinal_flag = true;
            return this;
        }

        /// <summary>
        /// Check shape match.
        /// </summary>
        /// <param name="shp">Shape to check.</param>
        /// <returns>Whether shapes match.</returns>
        protected internal virtual bool Match_shape(int[] shp)
        {
            // The lengths and all entries must agree. Shape must not be null here.
            if (shp.Length != Shape.Length) return false;
            for (int i = 0, n = shp.Length; i < n; ++i)
            {
                if (shp[i] != Shape[i]) return false;
            }
            return true;
        }
    }
}
