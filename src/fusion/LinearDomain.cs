namespace evnerel.fusion
{
    /// <summary>
    /// A linear domain: a relation key with a right-hand side, an optional shape, and an optional
    /// sparsity pattern.
    /// </summary>
    public class LinearDomain
    {
        /// <summary>
        /// Whether domain is empty.
        /// </summary>
        protected internal bool Empty;
        /// <summary>
        /// Whether this domain is scalable.
        /// </summary>
        protected internal bool Scalable;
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
        /// The right hand side vector.
        /// </summary>
        protected internal double[] Bnd;
        /// <summary>
        /// Domain shape.
        /// </summary>
        protected internal int[] Shape;

        /// <summary>
        /// Create a linear domain with given boundary.
        /// </summary>
        /// <param name="k">Relational operator key.</param>
        /// <param name="scalable">Whether domain is scalable.</param>
        /// <param name="rhs">Right hand side vector.</param>
        /// <param name="dims">Shape.</param>
        protected internal LinearDomain(RelationKey k, bool scalable, double[] rhs, int[] dims) : this(k, scalable, rhs, dims, null, 1)
        { }

        /// <summary>
        /// Create a linear domain with given boundary.
        /// </summary>
        /// <param name="k">Relational operator key.</param>
        /// <param name="scalable">Whether domain is scalable.</param>
        /// <param name="rhs">Right hand side vector.</param>
        /// <param name="dims">Shape.</param>
        /// <param name="sp">Sparsity pattern.</param>
        /// <param name="steal">Not used.</param>
        protected internal LinearDomain(RelationKey k, bool scalable, double[] rhs, int[] dims, int[,] sp, int steal)
        {
            // steal is accepted but never read; rhs, dims and sp are stored without copies.
            Scalable = scalable;
            Shape = dims;
            Key = k;
            Bnd = rhs;
            Sparsity = sp;
            Cardinal_flag = false;
            Empty = false;
        }

        /// <summary>
      /// Copy constructor.
      /// </summary>
      /// <param name="other">Original linear domain.</param>
        protected internal LinearDomain(LinearDomain other)
        {
          Scalable = other.Scalable;
          Shape = other.Shape;
          Key = other.Key;
          Bnd = other.Bnd;
          Sparsity = other.Sparsity;
          Cardinal_flag = other.Cardinal_flag;
          Empty = other.Empty;
        }

        /// <summary>
        /// Make a symmetric domain out of a linear domain.
        /// </summary>
        /// <returns>Symmetric domain.</returns>
        public virtual SymmetricLinearDomain Symmetric()
        {
            return new SymmetricLinearDomain(this);
        }

        /// <summary>
        /// Set the linear domain sparsity pattern.
        /// </summary>
        /// <param name="sparsity">Sparsity pattern.</param>
        /// <returns>Linear domain.</returns>
        public virtual LinearDomain Sparse(int[,] sparsity)
        {
            Sparsity = new int[sparsity.GetLength(0), sparsity.GetLength(1)];
            // Setting an explicit pattern clears any earlier empty marking.
            Empty = false;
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
        /// Set the linear domain sparsity pattern.
        /// </summary>
        /// <param name="sparsity">Sparsity pattern.</param>
        /// <returns>Linear domain.</returns>
        public virtual LinearDomain Sparse(int[] sparsity)
        {
            // A flat list becomes an n-by-1 pattern.
            Sparsity = new int[sparsity.Length, 1];
            Empty = false;
            for (var i = 0; i < sparsity.Length; i++)
            {
                    Sparsity[i, 0] = sparsity[i];
            }
            return this;
        }

        /// <summary>
        /// Define an empty linear domain.
        /// </summary>
        /// <returns>Linear domain.</returns>
        public virtual LinearDomain Sparse()
        {
            // Marks the domain empty and drops any pattern set earlier.
            Empty = true;
            Sparsity = null;
            return this;
        }

        /// <summary>
        /// Mark linear domain as integral.
        /// </summary>
        /// <returns>Linear domain.</returns>
        public virtual LinearDomain Integral()
        {
            Cardinal_flag = true;
            return this;
        }

        /// <summary>
        /// Create a linear domain of the specified shape.
        /// </summary>
        /// <param name="shp">Domain shape.</param>
        /// <returns>Linear domain.</returns>
        public virtual LinearDomain WithShape(int[] shp)
        {
            Shape = shp;
            return this;
        }

        /// <summary>
        /// Check shape match.
        /// </summary>
        /// <param name="shp">Shape to check.</param>
        /// <returns>Whether shapes match.</returns>
        protected internal virtual bool Match_shape(int[] shp)
        {
          // A scalable domain accepts any shape. Otherwise the lengths and all entries must
          // agree.
          if (!Scalable)
          {          
            if (Shape != null && shp.Length != Shape.Length) return false;
            for (int i = 0, n = shp.Length; i < n; ++i)
            {
              if (shp[i] != Shape[i]) return false;
            }    
          } 
          return true;
        }
    }
}
