using System;

namespace evnerel.fusion
{
    /// <summary>
    /// Domain generator for ranged domains.
    /// </summary>
    public class RangeDomain
    {
        /// <summary>
        /// Whether domain is integral.
        /// </summary>
        protected internal bool Cardinal_flag;
        /// <summary>
        /// Whether domain is scalable.
        /// </summary>
        protected internal bool Scalable;
        /// <summary>
        /// Upper bounds.
        /// </summary>
        protected internal double[] Ub;
        /// <summary>
        /// Lower bounds.
        /// </summary>
        protected internal double[] Lb;
        /// <summary>
        /// Domain sparsity pattern.
        /// </summary>
        protected internal int[,] Sparsity;
        /// <summary>
        /// Whether domain is empty.
        /// </summary>
        protected internal bool Empty;
        /// <summary>
        /// Domain shape.
        /// </summary>
        protected internal int[] Shape;

        /// <summary>
        /// Create a range domain with given bounds and shape.
        /// </summary>
        /// <param name="scalable">Whether range can be scalable.</param>
        /// <param name="lb">Lower bounds.</param>
        /// <param name="ub">Upper bounds.</param>
        /// <param name="dims">Shape.</param>
        protected internal RangeDomain(bool scalable, double[] lb, double[] ub, int[] dims)
            : this(scalable, lb, ub, dims, null, 1)
        {
        }

        /// <summary>
        /// Create a range domain with given sparsity pattern, bounds and shape.
        /// </summary>
        /// <param name="scalable">Whether range can be scalable.</param>
        /// <param name="lb">Lower bounds.</param>
        /// <param name="ub">Upper bounds.</param>
        /// <param name="dims">Shape.</param>
        /// <param name="sp">Sparsity pattern.</param>
        protected internal RangeDomain(bool scalable, double[] lb, double[] ub, int[] dims, int[,] sp)
            : this(scalable, lb, ub, dims, sp, 1)
        {
        }

        /// <summary>
        /// Create a range domain with given sparsity pattern, bounds and shape.
        /// </summary>
        /// <param name="scalable">Whether range can be scalable.</param>
        /// <param name="lb">Lower bounds.</param>
        /// <param name="ub">Upper bounds.</param>
        /// <param name="dims">Shape.</param>
        /// <param name="sp">Sparsity pattern.</param>
        /// <param name="steal">Not used.</param>
        protected internal RangeDomain(bool scalable, double[] lb, double[] ub, int[] dims, int[,] sp, int steal)
        {
            // steal is accepted but never read.
            Cardinal_flag = false;
            Shape = dims;
            Sparsity = null;
            Scalable = scalable;
            Ub = ub;
            Lb = lb;
            // The sparsity array, like the bounds and shape, is kept without a copy.
            Sparsity = sp;
            Empty = false;
        }

        /// <summary>
        /// Copy Constructor.
        /// </summary>
        /// <param name="other">Original range domain.</param>
        protected internal RangeDomain(RangeDomain other)
        {
            Cardinal_flag = other.Cardinal_flag;
            // The copy shares the arrays with other, so changes made in place are seen by both.
            Sparsity = other.Sparsity;
            Scalable = other.Scalable;
            Shape = other.Shape;
            Ub = other.Ub;
            Lb = other.Lb;
            Empty = other.Empty;
        }

        /// <summary>
        /// Make a symmetric domain out of a range domain.
        /// </summary>
        /// <returns>Symmetric domain.</returns>
        public virtual SymmetricRangeDomain Symmetric()
        {
            return new SymmetricRangeDomain(this);
        }

        /// <summary>
        /// Create a range domain with given sparsity pattern.
        /// </summary>
        /// <param name="sparsity">Sparsity pattern.</param>
        /// <returns>Range domain.</returns>
        public virtual RangeDomain Sparse(int[,] sparsity)
        {
            // The pattern is copied, so later changes by the caller do not reach the domain.
            // Unlike LinearDomain.Sparse, Empty is not reset here.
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
        /// Create a range domain with given sparsity pattern.
        /// </summary>
        /// <param name="sparsity">Sparsity pattern.</param>
        /// <returns>Range domain.</returns>
        public virtual RangeDomain Sparse(int[] sparsity)
        {
            // A flat list becomes an n-by-1 pattern.
            Sparsity = new int[sparsity.Length, 1];
            for (var i = 0; i < sparsity.Length; i++)
            {
                    Sparsity[i, 0] = sparsity[i];
            }
            return this;
        }

        /// <summary>
        /// Create an empty range domain.
        /// </summary>
        /// <returns>Range domain.</returns>
        public virtual RangeDomain Sparse()
        {
            // Marks the domain empty and drops any pattern set earlier.
            Empty = true;
            Sparsity = null;
            return this;
        }

        /// <summary>
        /// Mark domain as integral.
        /// </summary>
        /// <returns>Range domain.</returns>
        public virtual RangeDomain Integral()
        {
            Cardinal_flag = true;
            return this;
        }

        /// <summary>
        /// Create a range domain with given shape.
        /// </summary>
        /// <param name="shp">Domain shape.</param>
        /// <returns>Range domain.</returns>
        public virtual RangeDomain WithShape(int[] shp)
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
            // A scalable domain accepts any shape. Otherwise Shape must be set and match exactly.
            if (Scalable) return true;
            if (Shape.Length != shp.Length) return false;
            for (var i = 0; i < Shape.Length; ++i)
            {
                if (Shape[i] != shp[i]) return false;
            }
            return true;
        }
    }
}
