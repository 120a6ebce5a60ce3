using System;
using System.Collections.Generic;

namespace evnerel.fusion
{
    /// <summary>
    /// Each Fusion constraint is associated with a corresponding solver constraint which appears in the symbolic variable table. 
    /// </summary>
    public abstract class Constraint
    {
        /// <summary>
        /// Native index of each element (list in row-major order).
        /// </summary>
        private int[] Nativeidxs;
        /// <summary>
        /// Shape of the constraint: e.g. shape[0] = no. of rows, shape[1] = no. of columns ...
        /// </summary>
        private int[] Shape;
        /// <summary>
        /// The model this constraint belongs to.
        /// </summary>
        private Model Model;

        /// <summary>
        /// Copy constructor. Can be used to upcast a (Slice)Constraint.
        /// </summary>
        /// <param name="c">The constraint from which to copy information.</param>
        /// <param name="m">Model owning the new constraint.</param>
        public Constraint(Constraint c, Model m)
        {
            // The new constraint shares the shape and index arrays of c rather than copying them,
            // so both refer to the same solver rows.
            Model = m;
            Shape = c.Shape;
            Nativeidxs = c.Nativeidxs;
        }

        /// <summary>
        /// Primary constructor.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="shape"></param>
        /// <param name="nativeidxs"></param>
        public Constraint(Model model, int[] shape, int[] nativeidxs)
        {
            // The arrays are stored without a copy; a caller that changes shape or nativeidxs
            // afterwards changes this constraint too.
            Model = model;
            Shape = shape;
            Nativeidxs = nativeidxs;
        }
        /// <summary>
        /// Returns name of the constraint.
        /// This information is stored in the model. If the constraint was not defined with a name a name will be generated automatically.
        /// </summary>
        /// <returns>Name of the constraint.</returns>
        public override string ToString()
        {
            throw new UnimplementedError("Constraint.toString");
        }
        /// <summary>
        /// Append names of all elements in the constraint container to the list given in *result* starting from *dstidx*.
        /// </summary>
        /// <param name="subi">If not empty contains list of specific constraint indexes.</param> 
        /// <param name="dstidx">Index of the first value in *result* which should be modified.</param>
        /// <param name="result">List to fill with names.</param>
        protected internal virtual void ToStringArray(Int64[] subi, Int64 dstidx, String[] result)
        {
        }
        /// <summary>
        /// Retrieves the dual values of an equality constraint.
        /// </summary>
        /// <returns>List of all dual solution values the constraint in row major form.</returns>
        public virtual double[] Dual()
        {
            // The result holds one value per native row, in the same row-major order as
            // Nativeidxs.
            double[] result = new double[Nativeidxs.Length];
            Values(false, 0, result);
            return result;
        }
        /// <summary>
        /// Retrieves the primal values of an equality constraint.
        /// </summary>
        /// <returns>Primal values of the constraint.</returns>
        public virtual double[] Level()
        {
            double[] result = new double[Nativeidxs.Length];
            Values(true, 0, result);
            return result;
        }
        /// <summary>
        /// Copies primal or dual solution for elements in the constraint to a specified target list.
        /// </summary>
        /// <param name="primal">true means copy primal constraint level, false - dual constraint levels</param>
        /// <param name="offset">Position in *target* of first element to be copied</param>
        /// <param name="target">list in which to put primal values: list in row major form</param>

        private void Values(bool primal, int offset, double[] target)
        {
            // Reads the values of exactly the rows in Nativeidxs, writing them into target
            // starting at offset.
            this.Model.GetConstraintValues(primal, Nativeidxs, target, offset);
        }
        /// <summary>
        /// <para>Replaces right hand side of the constraint.
        /// </para>
        /// </summary>    
        /// <param name="bfix">A new list of value for the right hand side.</param>
        public virtual void Update(double[] bfix)
        {
            // bfix is passed on unchanged together with every native row of this constraint, one
            // entry per row in row-major order.
            this.Model.Update_bfix(Nativeidxs, bfix);
        }
        /// <summary>
        /// Replaces the content of a constraint with an expression.
        /// </summary>
        /// <param name="expr">The expression used to replace the existing expression.</param>
        public virtual void Update(Expression expr)
        {
            // The expression shape must equal a prefix of the constraint shape, and any remaining
            // constraint dimensions must be 1. For example, an expression of shape [3] fits a
            // constraint of shape [3,1] but not one of shape [3,2].
            int[] eshape = expr.GetShape();
            if (Shape.Length < eshape.Length)
            {
                throw new DimensionError("Expression shape does not match constraint");
            }
            for (int i = 0, n = eshape.Length; i < n; ++i)
            {
                if (eshape[i] != Shape[i])
                {
                    throw new DimensionError("Expression shape does not match constraint");
                }
            }

            // Trailing constraint dimensions beyond the expression's rank may only have size 1, so
            // the element count stays the same.
            for (int i = eshape.Length, n = Shape.Length; i < n; ++i)
            {
                if (Shape[i] != 1)
                {
                    throw new DimensionError("Expression shape does not match constraint");
                }
            }
            Model.Update(Nativeidxs, expr);
        }
        /// <summary>
        /// Replaces the content of a constraint with an expression. 
        /// </summary>
        /// <param name="expr">The expression used to replace the existing expression.</param>
        /// <param name="x">The variable can be used to relate the expression elements to variable elements. This can be used to achieve additional efficiency in the update step.</param>
        public virtual void Update(Expression expr, Variable x, bool bfixupdate)
        {
            // Applies the same prefix-shape rule as Update(Expression): the expression shape must
            // be a prefix of the constraint shape, with trailing constraint dimensions of 1.
            int nd = GetND();
            int[] shpe = expr.GetShape();

            if (nd < shpe.Length)
            {
                throw new DimensionError("Expression shape does not match constraint");
            }
            for (int i = 0, n = shpe.Length; i < n; ++i)
            {
                if (shpe[i] != this.Shape[i])
                {
                    throw new DimensionError("Expression shape does not match constraint");
                }
            }

            for (int i = shpe.Length, n = this.Shape.Length; i < n; ++i)
            {
                if (this.Shape[i] != 1)
                {
                    throw new DimensionError("Expression shape does not match constraint");
                }
            }

            // One entry of inst is collected per instantiated element of x; when x has fewer
            // instances than its size, the sparse form of Inst is used.
            int nx = x.NumInst();
            long[] inst = new long[nx];
            if (nx < x.GetSize())
            {
                long[] ind = new long[nx];
                x.Inst(0, ind, 0, inst);
            }
            else
            {
                x.Inst(0, inst);
            }
            for (int i = 0, n = nx; i < n; i++)
            {
                // A negative instance index rejects the whole update before anything is sent to
                // the model.
                if (inst[i] < 0)
                {
                    throw new UnimplementedError("Updating semidefinite terms is currently not possible");
                }
            }
            int[] reducedinst;
            bool sorted = true;
            // Checks for strictly increasing order, which also rules out duplicates. In that case
            // the indexes can be used directly without sorting.
            for (int i = 0, n = nx - 1; i < n; i++)
            {
                sorted = sorted && (inst[i] < inst[i + 1]);
            }
            if (sorted)
            {
                reducedinst = new int[nx];
                for (int i = 0, n = nx; i < n; i++)
                {
                    // Instance indexes are shifted down by one before being passed to the model.
                    // For example, instances 1,2,5 become 0,1,4.
                    reducedinst[i] = (int)(inst[i] - 1);
                }
            }
            else
            {
                // Sorts a permutation of positions by instance value, so inst itself keeps its
                // order and only the visiting order changes.
                long[] perm = new long[nx];
                for (int i = 0, n = nx; i < n; i++)
                {
                    perm[i] = i;
                }
                CommonTools.ArgQsort(perm, inst, null, 0L, (long)nx);
                // First pass counts the distinct values in sorted order, so reducedinst can be
                // sized exactly; repeated instances count once.
                int nrdinst = 1;
                for (int i = 1, n = nx; i < n; i++)
                {
                    if (inst[(int)perm[i - 1]] < inst[(int)perm[i]])
                    {
                        nrdinst++;
                    }
                }
                reducedinst = new int[nrdinst];
                // Second pass writes each distinct value once, shifted by one. For example, inst
                // 5,2,5 gives 1,4.
                int j = 1;
                reducedinst[0] = (int)(inst[(int)perm[0]] - 1);
                for (int i = 1, n = nx; i < n; i++)
                {
                    if (inst[(int)perm[i - 1]] < inst[(int)perm[i]])
                    {
                        reducedinst[j] = (int)(inst[(int)perm[i]] - 1);
                        j++;
                    }
                }
            }
            Model.Update(Nativeidxs, expr, reducedinst, bfixupdate);
        }
        /// <summary>
        /// Replaces the content of a constraint with an expression. 
        /// </summary>
        /// <param name="expr">The expression used to replace the existing expression.</param>
        /// <param name="x">The variable can be used to relate the expression elements to variable elements. This can be used to achieve additional efficiency in the update step.</param>
        public virtual void Update(Expression expr, Variable x)
        {
            // Passes false for bfixupdate.
            Update(expr, x, false);
        }
        /// <summary>
        /// Get model that owns the constraint.
        /// </summary>
        /// <returns>The model owning the object.</returns>
        public virtual Model Get_model()
        {
            return Model;
        }

        /// <summary>
        /// Get the number of indexes used to access elements of the constraint.
        /// <p/><i>Note: Constraint can contain more than 2147483647 elements by reducing the number of dimensions. This method helps to avoid the need to know the exact shape of the constraint in such situation.</i>
        /// </summary>
        /// <returns>Number of dimensions.</returns>
        public virtual int Get_nd()
        {
            return Shape.Length;
        }

        /// <summary>
        /// Get the total number of elements of the constraint.
        /// </summary>
        /// <returns>Total number of elements.</returns>
        public virtual long Size()
        {
            // Computed in long, so the product of the dimensions does not wrap for large shapes.
            // The empty shape of a scalar gives 1.
            long size = 1;
            for (int i = 0, n = Shape.Length; i < n; ++i)
            {
                size *= Shape[i];
            }

            return size;
        }
        /// <summary>
        /// Stacks the constraints in *clist* along the given dimension *dim*. Each element in *clist* needs to have the same shape except for the dimension indicated by *dim*.
        /// </summary>
        /// <param name="clist">Constraints used for the stacking operation.</param>
        /// <param name="dim">Dimension to stack along.</param>
        /// <returns>Constraint made out of the stacked constraint.</returns>
        public static Constraint Stack(Constraint[] clist, int dim)
        {
            return Constraint.Dstack(clist, dim);
        }

        /// <summary>
        /// Stacks the constraints in *clist* along the given dimension *dim*. Each element in *clist* needs to have the same shape except for the dimension indicated by *dim*.
        /// </summary>
        /// <param name="v1">Constraint used for the stacking operation.</param>
        /// <param name="v2">Constraint used for the stacking operation.</param>
        /// <param name="v3">Constraint used for the stacking operation.</param>
        /// <param name="dim">Dimension to stack along.</param>
        /// <returns>Constraint made out of the stacked constraint.</returns>
        public static Constraint Stack(Constraint v1, Constraint v2, Constraint v3, int dim)
        {
            return Constraint.Dstack(new Constraint[] { v1, v2, v3 }, dim);
        }

        /// <summary>
        /// Stacks the constraints in *clist* along the given dimension *dim*. Each element in *clist* needs to have the same shape except for the dimension indicated by *dim*.
        /// </summary>
        /// <param name="v1">Constraint used for the stacking operation.</param>
        /// <param name="v2">Constraint used for the stacking operation.</param>
        /// <param name="dim">Dimension to stack along.</param>
        /// <returns>Constraint made out of the stacked constraint.</returns>
        public static Constraint Stack(Constraint v1, Constraint v2, int dim)
        {
            return Constraint.Dstack(new Constraint[] { v1, v2 }, dim);
        }

        /// <summary>
        /// Horizontal concatenation of constraints.
        /// </summary>
        /// <param name="clist">List of constraints used in horizontal concatenation. The first two dimensions of all constraints are required to have same shape.</param>
        /// <returns>A single variable containing constraints.</returns>
        public static Constraint Hstack(Constraint[] clist)
        {
            return Constraint.Dstack(clist, 1);
        }

        /// <summary>
        /// Vertical concatenation of constraints.
        /// </summary>
        /// <param name="clist">List of constraints used in vertical concatenation. The final two dimension of all constraints are required to have same shape.</param>
        /// <returns>A single constraint containing the constraints in cl stacked vertically. The constraint has same shape as constraints from clist.</returns>
        public static Constraint Vstack(Constraint[] clist)
        {
            return Constraint.Dstack(clist, 0);
        }


        /// <summary>
        /// Horizontal concatenation of constraints.
        /// </summary>
        /// <param name="v1">Constraint used in horizontal concatenation. First two dimensions of all constraints in must have compatible shapes.</param>        
        /// <param name="v2">Constraint used in horizontal concatenation. First two dimensions of all constraints in must have compatible shapes.</param>
        /// <param name="v3">Constraint used in horizontal concatenation. First two dimensions of all constraints in must have compatible shapes.</param>
        /// <returns>A single constraint containing the constraints in *cl* stacked horizontally. The constraint has same shape as constraints from *cl*.</returns>
        public static Constraint Hstack(Constraint v1, Constraint v2, Constraint v3)
        {
            return Constraint.Dstack(new Constraint[] { v1, v2, v3 }, 1);
        }

        /// <summary>
        /// Vertical concatenation of constraints.
        /// </summary>
        /// <param name="v1">Constraint used in vertical concatenation. Final two dimensions of all constraints in must have compatible shapes.</param>        
        /// <param name="v2">Constraint used in vertical concatenation. Final two dimensions of all constraints in must have compatible shapes.</param>        
        /// <param name="v3">Constraint used in vertical concatenation. Final two dimensions of all constraints in must have compatible shapes.</param>
        /// <returns>A single constraint containing the constraints in cl stacked vertically. The constraint has same shape as constraints from *cl*.</returns>
        public static Constraint Vstack(Constraint v1, Constraint v2, Constraint v3)
        {
            return Constraint.Dstack(new Constraint[] { v1, v2, v3 }, 0);
        }

        /// <summary>
        /// Horizontal concatenation of constraints.
        /// </summary>
        /// <param name="v1">Constraint used in horizontal concatenation. First two dimensions of all constraints in must have compatible shapes.</param>        
        /// <param name="v2">Constraint used in horizontal concatenation. First two dimensions of all constraints in must have compatible shapes.</param>
        /// <returns>A single constraint containing the constraints in *cl* stacked horizontally. The constraints has same shape as constraints from *cl*.</returns>
        public static Constraint Hstack(Constraint v1, Constraint v2)
        {
            return Constraint.Dstack(new Constraint[] { v1, v2 }, 1);
        }

        /// <summary>
        /// Vertical concatenation of constraints.
        /// </summary>
        /// <param name="v1">Constraint used in vertical concatenation. Final two dimensions of all constraints in must have compatible shapes.</param>        
        /// <param name="v2">Constraint used in vertical concatenation. Final two dimensions of all constraints in must have compatible shapes.</param>
        /// <returns>A single constraint containing the constraints in *cl* stacked vertically. The constraint has the same shape as constraints from cl.</returns>
        public static Constraint Vstack(Constraint v1, Constraint v2)
        {
            return Constraint.Dstack(new Constraint[] { v1, v2 }, 0);
        }

        /// <summary>
        /// Stacks the constraints of c along the given dimension.
        /// </summary>
        /// <param name="c">the constraints to stack</param>
        /// <param name="dim">Dimension to stack along</param>
        protected internal static Constraint Dstack(Constraint[] c, int dim)
        {
            // check input, determine size of the result
            Model m = null;
            for (int i = 0, n = c.Length; i < n; ++i)
            {
                // The first constraint fixes the model; every later constraint that has a model
                // must belong to that same model.
                if (m == null) m = c[i].GetModel();
                else if (c[i].Model != null && c[i].Model != m)
                {
                    evnerel.fusion.Utils.StringBuffer buf = new evnerel.fusion.Utils.StringBuffer();
                    String mname = m.GetName().Length > 0 ? m.GetName() : "?";
                    String cmname = c[i].GetModel().GetName().Length > 0 ? c[i].GetModel().GetName() : "?";
                    buf.A("Constraints belong to different models: '").A(mname).A("' and '").A(cmname).A("'");
                    throw new ModelError(buf.ToString());
                }
            }
            // An empty list yields an empty one-dimensional slice with shape [0] and no model.
            if (c.Length == 0)
            {
                return new SliceConstraint(null, new int[1], new int[0]);
            }
            else if (c.Length == 1)
            {
                // A single constraint is returned itself rather than a copy, whatever dim is.
                return c[0];
            }
            else
            {
                // find maximum order
                int ncons = c.Length;
                // The result rank is the largest rank among the inputs, and at least 1.
                int dims = 1;
                for (int i = 0, n = ncons; i < n; ++i)
                {
                    dims = dims > c[i].GetND() ? dims : c[i].GetND();
                }
                // Stacking along the dimension just past the highest one adds a new axis. For
                // example, two constraints of shape [3] stacked with dim 1 give shape [3,2].
                if (dim == dims) dims = dims + 1;

                int[,] allshapes = new int[ncons, dims];
                for (int i = 0, n = ncons; i < n; ++i)
                {
                    for (int j = 0, m2 = dims; j < m2; ++j)
                    {
                        // Lower-rank shapes are padded with trailing 1s so every input can be
                        // compared across dims dimensions.
                        allshapes[i, j] = 1;
                    }
                }

                int[] sizes = new int[ncons];
                for (int i = 0, n = ncons; i < n; i++)
                {
                    sizes[i] = c[i].GetSize();
                }

                // totsize is the number of native indexes in the result; it assumes each input has
                // exactly GetSize() entries in Nativeidxs.
                int totsize = 0;
                for (int i = 0, n = ncons; i < n; i++)
                {
                    totsize += sizes[i];
                }
                for (int i = 0, n = ncons; i < n; ++i)
                {
                    int[] shp = c[i].GetShape();
                    for (int j = 0, n2 = shp.Length; j < n2; j++)
                    {
                        allshapes[i, j] = shp[j];
                    }
                }
                // check dimensionalities
                if (dim < 0 || dim > dims)
                {
                    throw new DimensionError("Invalid stacking dimension");
                }
                // Every dimension other than dim must agree across all inputs, both before and
                // after it.
                for (int j = 0, m2 = dim; j < m2; ++j)
                {
                    for (int i = 1, n = ncons; i < n; ++i)
                    {
                        if (allshapes[0, j] != allshapes[i, j])
                        {
                            throw new DimensionError("Constraint dimensions do not match");
                        }
                    }
                }
                for (int j = dim + 1, m2 = dims; j < m2; ++j)
                {
                    for (int i = 1, n = ncons; i < n; ++i)
                    {
                        if (allshapes[0, j] != allshapes[i, j])
                        {
                            throw new DimensionError("Constraint dimensions do not match");
                        }
                    }
                }

                int[] resnatives = new int[totsize];

                int[] shape = new int[dims];
                for (int i = 0, n = dims; i < n; ++i) shape[i] = allshapes[0, i];
                // Only the stacking dimension grows, by the sum of the inputs' sizes along it.
                for (int i = 1, n = ncons; i < n; ++i) shape[dim] += allshapes[i, dim];

                if (dim == 0)
                {
                    // Fast mode: Along the 1st dimension, so the results are sequential on allocated indexes
                    int idxPos = 0;
                    // With row-major order and stacking along axis 0, each input's rows form one
                    // contiguous block, so plain concatenation suffices.
                    for (int i = 0, n = ncons; i < n; i++)
                    {
                        int clen = c[i].Nativeidxs.Length;
                        Array.Copy(c[i].Nativeidxs, 0, resnatives, idxPos, clen);
                        idxPos += clen;
                    }
                }
                else
                {
                    // Slightly slower mode: cols must be interleaved
                    int[][] nativelist = new int[ncons][];
                    for (int i = 0, n = ncons; i < n; ++i)
                    {
                        nativelist[i] = c[i].Nativeidxs;
                    }

                    if (dim < dims)
                    {
                        // in the middle: higher accumulated along higher dims
                        int p = 1;
                        // p is the number of outer blocks before dim, and q is the inner block
                        // size after dim in the result shape. Each outer block takes shape[dim] by
                        // q entries, in input order.
                        for (int i = 0, n = dim; i < n; ++i) p *= shape[i];
                        int q = 1;
                        for (int i = dim + 1, n = dims; i < n; ++i) q *= shape[i];

                        int pos = 0;
                        for (int oi = 0, opmax = p; oi < opmax; ++oi)
                        {
                            for (int ci = 0, cmax = ncons; ci < cmax; ++ci)
                            {
                                int j = 0;
                                int stchk = allshapes[ci, dim];
                                for (int cj = 0, stmax = stchk; cj < stmax; ++cj)
                                {
                                    for (int oj = 0, omax = q; oj < omax; ++oj)
                                    {
                                        // Input ci's outer block oi starts at oi*q*stchk; j walks
                                        // its stchk*q entries in order. For example, with [2,2]
                                        // and [2,1] stacked along dim 1 and q=1, each row takes 2
                                        // entries from the first input, then 1 from the second.
                                        resnatives[pos++] = c[ci].Nativeidxs[oi * q * stchk + j++];
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Slowest mode:
                        int p = 1;

                        // Here dim equals the old rank, so a new last axis is formed. Element oi
                        // of every input is placed side by side, and p counts elements excluding
                        // the new axis.
                        for (int i = 0; i < dims; ++i) p *= shape[i];

                        int pos = 0;
                        for (int oi = 0; oi < p; ++oi)
                        {
                            for (int ci = 0; ci < ncons; ++ci)
                            {
                                // All inputs share the same shape, so they all have the same
                                // number of entries, p.
                                resnatives[pos++] = nativelist[ci][oi];
                            }
                        }
                    }
                }
                return new SliceConstraint(m, shape, resnatives);
            }
        }

        /// <summary>
        /// Gets individual constraint element.
        /// </summary>
        /// <param name="idxa">Index of the constraint element.</param> 
        /// <returns>Slice defining the element specified by *idxa*.</returns>
        public virtual Constraint Index(int[] idxa)
        {
            // check index
            if (idxa.Length != Shape.Length)
            {
                throw new DimensionError("variable shape and slice do not match");
            }
            for (int i = 0, n = Shape.Length; i < n; ++i)
            {
                if (idxa[i] < 0 || idxa[i] >= Shape[i]) { throw new IndexError("index is out of bounds"); }
            }

            int ndim = Shape.Length;

            // compute index
            long[] stride = new long[ndim];
            // The last dimension has stride 1, and each earlier stride is the product of the later
            // dimensions. For shape [2,3,4] the strides are [12,4,1].
            stride[ndim - 1] = 1;
            for (int i = 1, n = ndim; i < n; ++i)
            {
                stride[ndim - i - 1] = stride[ndim - i] * Shape[ndim - i];
            }
            int elemintidx = 0;
            for (int i = 0, n = ndim; i < n; ++i)
            {
                // The strides are long, but the sum is narrowed back to int because it indexes
                // Nativeidxs.
                elemintidx += (int)(stride[i] * idxa[i]);
            }
            // An element is returned as a scalar slice: empty shape, one native row.
            return new SliceConstraint(Model, new int[] { }, new int[] { Nativeidxs[elemintidx] });
        }

        /// <summary>
        /// Gets individual constraint element.
        /// </summary>
        /// <param name="idx">Index of the constraint element.</param>
        /// <returns>Slice defining the element specified by idx.</returns>
        public virtual Constraint Index(int idx)
        {
            // A scalar constraint accepts only index 0 and returns itself.
            if (Shape.Length == 0 && idx == 0)
            {
                return this;
            }
            else if (Shape.Length != 1)
            {
                throw new DimensionError("Variable shape and slice do not match");
            }

            if (idx < 0 || idx >= Shape[0])
            {
                throw new IndexError("Index is out of bounds");
            }
            return new SliceConstraint(Model, new int[] { }, new int[] { Nativeidxs[idx] });
        }

        /// <summary>
        /// Creates a sub-constraint by selecting range of values for each
        /// dimension.
        /// </summary>
        /// <param name="firsta">List of first indexes (inclusive) of the slice.</param>
        /// <param name="lasta">List of last indexes (exclusive) of the slice.</param>
        /// <returns>Constraint defining the slice.</returns>
        public virtual Constraint Slice(int[] firsta, int[] lasta)
        {
            // check slice
            if (firsta.Length != lasta.Length)
            {
                throw new SliceError("invalid slice");
            }
            if (firsta.Length != Shape.Length)
            {
                throw new DimensionError("variable shape and slice do not match");
            }
            for (int i = 0, nd = Shape.Length; i < nd; ++i)
            {
                // The bounds are half-open [first, last); equal values give an empty range.
                if (firsta[i] < 0 || lasta[i] > Shape[i]) { throw new IndexError("slice is out of bounds"); }
                if (firsta[i] > lasta[i])
                {
                    throw new SliceError("invalid slice");
                }
            }
            // compute slice
            int n = Shape.Length;
            int[] newshape = new int[n];
            for (int i = 0, nn = n; i < nn; ++i)
            {
                newshape[i] = lasta[i] - firsta[i];
            }
            int size = 1;
            for (int i = 0, nn = n; i < nn; ++i)
            {
                size *= lasta[i] - firsta[i];
            }
            // Any empty range yields a constraint with the slice shape but no rows, before the
            // strides are computed.
            if (size == 0)
            {
                return new SliceConstraint(Model, newshape, new int[] { });
            }
            int[] natives = new int[size];

            // compute index
            int[] stride = new int[n];
            // The strides come from the full shape, not the slice, because the positions index the
            // parent's Nativeidxs.
            stride[n - 1] = 1;
            for (int i = 1, nn = n; i < nn; ++i)
            {
                stride[n - i - 1] = stride[n - i] * Shape[n - i];
            }
            int basep = 0;
            for (int i = 0, nn = n; i < nn; ++i)
            {
                basep += firsta[i] * stride[i];
            }
            // p[k] holds the base position for the current index prefix up to dimension k. Every
            // level starts at the offset of firsta.
            int[] p = new int[n];
            int[] indices = new int[n];
            for (int i = 0, nn = n; i < nn; ++i)
            {
                p[i] = basep;
                indices[i] = firsta[i];
            }

            for (int i = 0, nn = size; i < nn; ++i)
            {
                natives[i] = Nativeidxs[p[n - 1]];
                // Advance the last index like an odometer; when it passes lasta, carry into
                // earlier dimensions.
                indices[n - 1]++;
                p[n - 1] += stride[n - 1];
                if (indices[n - 1] >= lasta[n - 1])
                {
                    int j = n - 1;
                    // Each overflowing dimension is reset to firsta, and its parent moves one
                    // stride forward.
                    for (; j > 0 && indices[j] >= lasta[j]; j--)
                    {
                        indices[j] = firsta[j];
                        indices[j - 1]++;
                        p[j - 1] += stride[j - 1];
                    }
                    // After a carry at level j, all deeper positions restart from the new base
                    // p[j]. For example, slicing rows 1..3 and columns 0..2 of [4,5] visits
                    // 5,6,10,11.
                    for (int k = j + 1, m = n; k < m; k++)
                    {
                        p[k] = p[j];
                    }
                }
            }

            return new SliceConstraint(GetModel(), newshape, natives);
        }

        /// <summary>
        /// Gets the given range of indexes. Similar to Numpy array semantics. *first* is inclusive, *last* is exclusive.
        /// </summary>
        /// <param name="first">Initial index in the slice (inclusive).</param>
        /// <param name="last">Final index of the slice (exclusive).</param>
        /// <returns>A sub-constraint as defined by range of row indexes.</returns>
        public virtual Constraint Slice(int first, int last)
        {
            if (Shape.Length != 1)
            {
                throw new DimensionError("Variable shape and slice do not match");
            }

            // The full range returns this constraint itself rather than a new slice.
            if (first == 0 && last == Shape[0])
            {
                return this;
            }

            if (first < 0 || last > Shape[0])
            {
                throw new IndexError("Slice is out of bounds");
            }

            if (first > last)
            {
                throw new SliceError("Invalid slice");
            }
            // The rows are taken directly from Nativeidxs[first..last); the result is
            // one-dimensional with last-first elements.
            int[] newshape = new int[] { (int)(last - first) };

            int[] natives = new int[last - first];
            for (int i = first; i < last; ++i)
            {
                natives[i - first] = Nativeidxs[i];
            }
            return new SliceConstraint(Model, newshape, natives);

        }

        /// <summary>
        /// Get the number of dimensions.
        /// </summary>
        /// <returns>Number of dimensions of shape of the constraint.</returns>
        public virtual int GetND()
        {
            return Shape.Length;
        }

        /// <summary>
        /// Total number of elements in the constraint.
        /// </summary>
        /// <returns>Represents number of elements of the constraint.</returns>
        public virtual int GetSize()
        {
            // The size is computed in int, unlike Size(); the product wraps when the constraint
            // has more than int.MaxValue elements.
            int size = 1;
            for (int i = 0, n = Shape.Length; i < n; ++i)
            {
                size *= Shape[i];
            }
            return size;
        }

        /// <summary>
        /// Defines the model which owns this entity.
        /// </summary>
        /// <returns>Model owning this entity.</returns>
        public virtual Model GetModel()
        {
            return Model;
        }

        /// <summary>
        /// Size of each dimension.
        /// </summary>
        /// <returns>A list of integers representing size of each dimension.</returns>
        public virtual int[] GetShape()
        {
            // Returns a copy, so callers cannot change the constraint's shape through the result.
            int[] result = new int[Shape.Length];
            for (int i = 0, n = Shape.Length; i < n; ++i)
            {
                result[i] = Shape[i];
            }
            return result;
        }
    }
}
