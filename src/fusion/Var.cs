using System;
using System.Collections;
using System.Collections.Generic;
using evnerel;
using evnerel.fusion.Utils;

namespace evnerel.fusion
{
    /// <summary>
    ///  Constructor-like class for creating variables.
    /// </summary>
    public class Var
    {
        /// <summary>
        /// Create a 0-dimensional variable containing just one empty element.
        /// </summary>
        /// <param name="shape">Integer array giving the shape of the variable</param>
        /// <returns>A variable</returns>
        public static Variable Empty(int[] shape)
        {
            // Every dimension must be non-negative; a zero dimension is allowed and gives a
            // variable with no elements.
            for (int i = 0; i < shape.Length; ++i)
                if (shape[i] < 0) throw new DimensionError("Invalid shape");
            return new NilVariable(shape);
        }

        /// <summary>
        /// Compress a variable by removing unit dimensions, e.g., if v is of shape {3,1,4,1} then 
        /// Var.Compress(v) will compress to shape {3,4}. If all dimensions are unit, the result will
        /// be a scalar variable of shape {1}.
        /// </summary>
        /// <param name="v">The variable</param>
        /// <returns>A new compressed variable</returns> 
        public static Variable Compress(Variable v)
        {
            // Dropping every unit dimension keeps the element count, so the reshape below never
            // changes the number of elements. Example: {3,1,4,1} keeps p=2 and becomes {3,4}; an
            // all-unit shape gives p=0 and an empty shape array.
            int[] shape = v.GetShape();
            int nd = shape.Length, p = 0;
            for (int i = 0; i < nd; ++i)
                if (shape[i] != 1) ++p;
            int[] cshape = new int[p];
            p = 0;
            for (int i = 0; i < nd; ++i)
                if (shape[i] != 1) { cshape[p] = shape[i]; ++p; }
            return Var.Reshape(v, cshape);
        }

        /// <summary>
        /// Reshapes a 1-dimensional variable. The reshape operation reinterprets the variable as if the elements
        /// were arranged differently in memory (row-major ordering).
        /// </summary>
        /// <param name="v">A variable</param>
        /// <param name="d1">The size of the new variable dimension</param>
        public static Variable Reshape(Variable v, int d1)
        {
            return Var.Reshape(v, new int[] { d1 });
        }
        /// <summary>
        /// Reshapes a 2-dimensional variable. 
        /// </summary>
        /// <param name="v">A variable</param>
        /// <param name="d1">1st dimension of the new variable</param>
        /// <param name="d2">2nd dimension of the new variable</param>
        /// <returns>A new variable</returns>
        public static Variable Reshape(Variable v, int d1, int d2)
        {
            return Var.Reshape(v, new int[] { d1, d2 });
        }

        /// <summary>
        /// Reshape a variable into 1-dimensional form.
        /// The reshape operation reinterprets the variable as if the elements were arranged in row-first memory order.
        /// </summary>
        /// <param name="v">The variable</param>
        /// <returns>The flattened variable</returns>
        public static Variable Flatten(Variable v)
        {
            // The single new dimension is the product of all dimensions, e.g. {2,3,4} flattens to
            // {24}; the cast truncates if that product exceeds the int range.
            return Reshape(v, new int[] { (int)Set.Size(v.GetShape()) });
        }

        /// <summary>
        /// Reshapes a variable into the given shape. 
        /// The reshape operation reinterprets the variable as if the elements were arranged differently in memory (row-major ordering).
        /// </summary>
        /// <param name="v">The variable</param>
        /// <param name="shape">The new shape</param>
        /// <returns>The reshaped variable</returns>
        public static Variable Reshape(Variable v, int[] shape)
        {
            return v.Reshape(shape);
        }



        /// <summary>
        /// Re-arrange the variable indices by permuting the dimensions
        /// </summary>
        /// <param name="v">The variable</param>
        /// <param name="perm">The array of permuted dimensions</param>
        /// <returns>The created index permuted variable</returns>
        protected internal static Variable Index_permute_(Variable v, int[] perm)
        {
            // When the variable has fewer instances than elements, idx holds the element positions
            // and instid the instance ids; otherwise idx stays null and instid is indexed by
            // element position directly.
            long[] idx, instid;

            int[] shape = v.GetShape();
            int nd = shape.Length;

            int srcsize = 1;
            for (int i = 0; i < nd; ++i) srcsize *= shape[i];

            int numins = v.NumInst();

            // Strides are for the permuted shape: the stride of output dimension i is the product
            // of the source sizes of the dimensions that follow it in perm. Example: shape {2,3}
            // with perm {1,0} gives pshape {3,2} and strides {2,1}.
            long[] strides = new long[nd];
            strides[nd - 1] = 1;
            for (int k = 1; k < nd; ++k)
                strides[nd - k - 1] = strides[nd - k] * shape[perm[nd - k]];


            // A variable with fewer instances than elements is stored sparsely, as pairs of
            // element position and instance id.
            if ((numins < srcsize))
            { /* sparse repr */
                idx = new long[numins];
                instid = new long[numins];

                v.Inst(0, idx, 0, instid);
            }
            else
            { /* sequential instance ids */
                idx = null;
                instid = new long[numins];

                v.Inst(0, instid);
            }

            // In the dense case every element is present, so each instance id is simply moved to
            // its permuted position.
            if ((idx == null))
            {
                /* if the variable has one instance per element we need to permute the element order*/
                long[] tinstid = new long[numins];
                int[] ijk = new int[nd];
                for (int e = 0; e < numins; ++e)
                {
                    // get the multi-index
                    int r = e;
                    // The multi-index is rebuilt from e, the element's row-major position. This is
                    // valid here only because the dense case has numins equal to srcsize.
                    for (int i = 0; i < nd; ++i) { ijk[nd - i - 1] = r % shape[nd - i - 1]; r /= shape[nd - i - 1]; }
                    // compute the new var element index and insert the instance at that position
                    int p = 0;
                    // p is the position of this element in the permuted shape; each output
                    // dimension i takes the coordinate of source dimension perm[i].
                    for (int i = 0; i < nd; ++i) p += (int)(ijk[perm[i]] * strides[i]);
                    tinstid[p] = instid[e]; /* this instid is inst ix of the var with old shape */
                }
                instid = tinstid;
            }
            else
            {
                // apply the permutaion to the instance ids, sort them and permute 
                long[] tidx = new long[numins];
                int[] ijk = new int[nd];
                for (int e = 0; e < numins; ++e)
                {
                    // The multi-index is taken from idx[e], the element position stored for that
                    // instance, and not from e, the position in the instance list.
                    int r = (int)idx[e];
                    for (int i = 0; i < nd; ++i) { ijk[nd - i - 1] = r % shape[nd - i - 1]; r /= shape[nd - i - 1]; }
                    int p = 0;
                    for (int i = 0; i < nd; ++i) p += (int)(ijk[perm[i]] * strides[i]);
                    tidx[e] = p;
                }
                // The new positions are sorted so the pairs stay in ascending element order, which
                // the sparse form is kept in throughout this file. idx and instid are reordered by
                // the same permutation so each pair stays together.
                long[] sperm = new long[numins];
                for (int i = 0; i < numins; ++i) sperm[i] = i;
                CommonTools.ArgQsort(sperm, tidx, (long[])null, 0, numins);
                long[] sidx = new long[numins];
                for (int i = 0; i < numins; ++i) sidx[i] = tidx[sperm[i]];
                idx = sidx;
                long[] sinstid = new long[numins];
                for (int i = 0; i < numins; ++i) sinstid[i] = instid[sperm[i]];
                instid = sinstid;
            }

            int[] pshape = new int[nd];
            // The output shape follows the same rule as the strides: output dimension i takes the
            // size of source dimension perm[i].
            for (int i = 0; i < nd; ++i) pshape[i] = shape[perm[i]];

            return new SliceVariable(v.GetModel(), pshape, idx, instid);
        }

        /// <summary>
        /// Repeats the elements of the variable in the 2nd dimension given number of times. 
        /// 
        /// If the variable shape is {d0,d1,d2,...}, the result will be of shape {d0,n*d1,d2,...}
        /// where the variable elements with index {i,*,j,...} now occur as {i,k*d1:(k+1)*d1-1,j,...}
        /// for k=0,...,n-1.
        /// 
        /// Effectively repeats the variable horizontally.
        /// 
        /// </summary>
        /// <param name="v"> The variable</param>
        /// <param name="n"> Number of times to repeat</param>
        /// <returns>New repeated variable</returns>
        public static Variable Hrepeat(Variable v, int n)
        {
            return Drepeat(v, 1, n);
        }

        /// <summary>
        /// Repeats the elements of the variable in the 1nd dimension the given number of times. 
        /// 
        /// If the variable shape is {d0,d1,d2,...}, the result will be of shape {n*d0,d1,d2,...}
        /// where the variable elements with index {*,i,j,...} now occur as {k*d0:(k+1)*d0-1,i,j,...}
        /// for k=0,...,n-1.
        /// 
        /// Effectively repeats the variable vertically.
        /// 
        /// </summary>
        /// <param name="v">The variable</param>
        /// <param name="n"> Number of times to repeat</param>
        /// <returns>New repeated variable</returns>
        public static Variable Vrepeat(Variable v, int n)
        {
            return Drepeat(v, 0, n);
        }

        /// <summary>
        /// Repeats the elements of the variable in the 1nd dimension the given number of times. 
        /// Same as Var.Vrepeat(v)   
        /// 
        /// </summary>
        /// <param name="v">The variable</param>
        /// <param name="n"> Number of times to repeat</param>
        /// <returns>New repeated variable</returns>
        public static Variable Repeat(Variable v, int n)
        {
            return Drepeat(v, 0, n);
        }

        /// <summary>
        /// Repeats the elements of the variable in the given dimension the given number of times. 
        /// 
        /// If the variable shape is {d0,d1,...,d_n}, the result will be of shape {d0,d1,...,d_{dim} * n,...,d_n}
        /// 
        /// </summary>
        /// <param name="v">The variable</param>
        /// <param name="n"> Number of times to repeat</param>
        /// <returns>New repeated variable</returns>
        public static Variable Repeat(Variable v, int dim, int n)
        {
            return Drepeat(v, dim, n);
        }

        /// <summary>
        /// dim may equal the current number of dimensions, and then a new trailing dimension of
        /// size n is appended. Example: shape {2,3} with dim=2 and n=4 gives shape {2,3,4}.
        /// </summary>
        private static Variable Drepeat(Variable v, int dim, int n)
        {
            if (n < 0) throw new LengthError("Cannot repeat less than 0 times");
            // Repeating zero times gives an empty variable, and repeating once returns the same
            // object rather than a copy.
            if (n == 0) return new NilVariable();
            if (n == 1) return v;

            Model m = v.GetModel();
            int[] srcshape = v.GetShape();

            int nd = srcshape.Length;
            if (dim < 0 || dim > nd) throw new DimensionError("Invalid stacking dimension");

            long srcsize = Set.Size(srcshape);
            int numins = v.NumInst();
            int nnumins = numins * n;

            // The shape is viewed as h x k x p: h is the product of the dimensions before dim, k
            // is the size of dim, and p is the product of the dimensions after it. Example:
            // {2,3,4} with dim=1 gives h=2, k=3, p=4, and with n=2 the result is {2,6,4}.
            int h = 1; for (int i = 0; i < dim; ++i) h *= srcshape[i];
            int k = dim >= nd ? 1 : srcshape[dim];
            int km = k * n;
            int p = 1; for (int i = dim + 1; i < nd; ++i) p *= srcshape[i];

            int nnd = (dim >= nd ? dim + 1 : nd);
            int[] shape = new int[nnd];
            for (int i = 0; i < nd; ++i) shape[i] = srcshape[i];
            for (int i = nd; i < nnd; ++i) shape[i] = 1;
            shape[dim] = km;

            // Sparse path: the n copies of each present element are written out as position and
            // instance pairs.
            if ((numins < srcsize))
            {
                long[] idx = new long[numins];
                long[] instid = new long[numins];
                long[] nidx = new long[nnumins];
                long[] ninstid = new long[nnumins];

                v.Inst(0, idx, 0, instid);

                int strh = km * p, strk = k * p, strp = p;

                // Repeating along dimension 0 places each copy t one block of srcsize further on.
                // Since the copies are emitted block by block, the positions are already ascending
                // and need no sort.
                if (dim == 0)
                {
                    // repeat in the leading dimension
                    int ni = 0;
                    for (int t = 0; t < n; ++t)
                        for (int e = 0; e < numins; ++e)
                        {
                            // Here ninstid receives positions and nidx receives instance ids; the
                            // SliceVariable call below receives them in that same order.
                            ninstid[ni] = idx[e] + t * srcsize;
                            nidx[ni] = instid[e]; ++ni;
                        }
                    return new SliceVariable(m, shape, ninstid, nidx);
                }
                else if (dim >= nd)
                {
                    // stack along new trailing dimension
                    int ni = 0;
                    // With a new trailing dimension, element position x becomes x*n + i. Each
                    // element's n copies are adjacent and increasing, so the output needs no sort.
                    for (int t = 0; t < numins; ++t)
                        for (int i = 0; i < n; ++i)
                        {
                            ninstid[ni] = idx[t] * n + i;
                            nidx[ni] = instid[t]; ++ni;
                        }
                    return new SliceVariable(m, shape, ninstid, nidx);
                }
                else
                {
                    int ni = 0;
                    for (int e = 0; e < numins; ++e)
                    {
                        // The position is split into the outer block (ij), the coordinate along
                        // dim (p1) and the inner offset (q). Copy d is then placed at coordinate
                        // p1 + d*k inside a block widened to strh = k*n*p.
                        long ij = idx[e] / strk;
                        long p1 = (idx[e]) / strp % k;
                        long q = (idx[e]) % p;
                        for (int d = 0; d < n; ++d)
                        {
                            ninstid[ni] = ij * strh + ((p1 + d * k) * p + q);
                            nidx[ni] = instid[e];
                            ++ni;
                        }
                    }

                    // Copies of different elements interleave, so the pairs are put back into
                    // ascending position order with a least-significant-first radix sort, one
                    // counting sort per dimension.
                    long dmax = 1;
                    for (int i = 0; i < nnd; ++i) dmax = Math.Max(dmax, shape[i]);
                    long[] accum = new long[nnd];
                    accum[nnd - 1] = 1;
                    for (int i = 1; i < nnd; ++i) accum[nnd - 1 - i] = accum[nnd - i] * shape[nnd - i];

                    int[] perm = new int[nnumins];
                    int[] ptmp = new int[nnumins];
                    for (int l = 0; l < nnumins; ++l) perm[l] = l;

                    // buckets needs one extra slot because each count is stored at index j+1 and
                    // then turned into a running start offset.
                    int[] buckets = new int[dmax + 1], tmp;
                    for (int i = 0; i < nnd; ++i)
                    {
                        int d = nnd - i - 1;
                        for (int l = 0; l <= shape[d]; ++l) buckets[l] = 0;

                        // Counting at j+1 means that, after the prefix sum, buckets[j] holds the
                        // first output slot for digit j.
                        for (int l = 0; l < nnumins; ++l) ++buckets[(int)(ninstid[l] / accum[d] % shape[d] + 1)];
                        for (int l = 0; l < shape[d]; ++l) buckets[l + 1] += buckets[l];
                        // The scatter visits elements in the order left by the previous pass and
                        // fills each bucket in that order, so the sort is stable. The digits
                        // sorted earlier therefore stay ordered within equal higher digits.
                        for (int l = 0; l < nnumins; ++l)
                        {
                            int r = perm[l];
                            int j = (int)(ninstid[r] / accum[d] % shape[d]);
                            ptmp[buckets[j]] = r;
                            ++buckets[j];
                        }
                        tmp = perm;
                        perm = ptmp;
                        ptmp = tmp;
                    }

                    long[] sidx = new long[nnumins];
                    long[] sinstid = new long[nnumins];
                    for (int l = 0; l < nnumins; ++l) sidx[l] = ninstid[perm[l]];
                    for (int l = 0; l < nnumins; ++l) sinstid[l] = nidx[perm[l]];

                    return new SliceVariable(m, shape, sidx, sinstid);
                }
            }
            else
            {
                // Dense path: every element is present, so instance ids are written straight to
                // their output positions and no position array is needed.
                long[] idx, instid;
                idx = new long[numins];
                instid = new long[numins * n];
                v.Inst(0, idx);

                int strh = km * p;
                int strp = p;
                int l = 0;
                for (int i = 0; i < h; ++i)
                    for (int j = 0; j < k; ++j)
                        for (int y = 0; y < p; ++y)
                        {
                            // Each source element is written to n positions that lie k*p apart
                            // along dim.
                            for (int r = 0; r < n; ++r) instid[i * strh + (j + r * k) * strp + y] = idx[l];
                            ++l;
                        }

                return new SliceVariable(m, shape, null, instid);
            }

        }

        /// <summary>
        /// Stacking array of variables. This is a multi-dimensional stacking.
        /// For horizontal or vertical stacking the <c>Vstack</c> and <c>Hstack</c> functions are better suited.
        /// 
        /// A two level structure must be be used, so if <c>vlist[i][j][k]</c> is the <c>k</c>'th variable at
        /// horizontal position <c>j</c> and vertical position <c>i</c>, then
        /// a call to 
        /// <c>Stack(vlist,1)</c> will horoizontally stack each subarray <c>vlist[i]</c> giving new variables
        /// <c>List&lt;Variable&gt; h = {Stack(vlist[0],1), Stack(vlist[1],1), ...}</c>, then stacks
        /// all the variables in <c>h</c> vertically.
        /// 
        /// </summary>
        /// <param name="vlist">Array of array of variable</param>
        public static Variable Stack(Variable[][] vlist)
        {
            // Each row vlist[i] is first stacked along dimension 1, and the resulting rows are
            // then stacked along dimension 0.
            int k = 0;
            Variable[] h = new Variable[(vlist.Length - 0)];
            for (int i = 0; i < vlist.Length; i++)
            {
                h[k] = Dstack(vlist[i], 1);
                k++;
            }
            return (Dstack(h, 0));
        }







        /// <summary>
        /// 
        /// Stacks a list of variables vertically in the given order. What this means is that
        /// the each member of the list is concatenated to the previous member along the vertical dimension.
        /// For the resulting variable to be well-formed, the variables must have the same shape in all 
        /// dimensions but the (first) vertical dimension. 
        /// 
        /// The stacking is done after promoting each of the variables to the maximum required dimensionality - 
        /// the actual dimensionality is defined by the member with the highest dimensionality.
        /// E.g. when stacking scalars, the result will be a 1 dimensional vector, vs when stacking a vector
        /// and a matrix the resulting variable will be a matrix.
        /// </summary>
        /// <param name="v1">One of the variables to concatenate</param>
        /// <param name="v2">One of the variables to concatenate</param>
        /// <param name="v3">One of the variables to concatenate</param>
        /// <returns>The concatenated variable</returns>
        public static Variable Vstack(Variable v1, Variable v2, Variable v3)
        {
            return Dstack(new Variable[] { v1, v2, v3 }, 0);
        }
        /// <summary>
        /// 
        /// Stacks a list of variables vertically in the given order. What this means is that
        /// the each member of the list is concatenated to the previous member along the vertical dimension.
        /// For the resulting variable to be well-formed, the variables must have the same shape in all 
        /// dimensions but the (first) vertical dimension. 
        /// 
        /// The stacking is done after promoting each of the variables to the maximum required dimensionality - 
        /// the actual dimensionality is defined by the member with the highest dimensionality.
        /// E.g. when stacking scalars, the result will be a 1 dimensional vector, vs when stacking a vector
        /// and a matrix the resulting variable will be a matrix.
        /// </summary>
        /// <param name="v1">One of the variables to concatenate</param>
        /// <param name="v2">One of the variables to concatenate</param>
        /// <returns>The concatenated variable</returns>
        public static Variable Vstack(Variable v1, Variable v2)
        {
            return Dstack(new Variable[] { v1, v2 }, 0);
        }
        /// <summary>
        /// 
        /// Stacks a list of variables vertically in the given order. What this means is that
        /// the each member of the list is concatenated to the previous member along the vertical dimension.
        /// For the resulting variable to be well-formed, the variables must have the same shape in all 
        /// dimensions but the (first) vertical dimension. 
        /// 
        /// The stacking is done after promoting each of the variables to the maximum required dimensionality - 
        /// the actual dimensionality is defined by the member with the highest dimensionality.
        /// E.g. when stacking scalars, the result will be a 1 dimensional vector, vs when stacking a vector
        /// and a matrix the resulting variable will be a matrix.
        /// </summary>
        /// <param name="v">Sequence of variables to concatenate</param>
        /// <returns>The concatenated variable</returns>
        public static Variable Vstack(Variable[] v)
        {
            return Dstack(v, 0);
        }

        /// <summary>
        /// 
        /// Stacks a list of variables horizontally in the given order. What this means is that
        /// the each member of the list is concatenated to the previous member along the 2nd dimensions (index 1).
        /// For the resulting variable to be well-formed, the variables must have the same shape in all other
        /// dimensions. 
        /// 
        /// The stacking is done after promoting each of the variables to the maximum required dimensionality - 
        /// the actual dimensionality is defined by the member with the highest dimensionality.
        /// </summary>
        /// <param name="v1">One of the variables to concatenate</param>
        /// <param name="v2">One of the variables to concatenate</param>
        /// <param name="v3">One of the variables to concatenate</param>
        /// <returns>The concatenated variable</returns>
        public static Variable Hstack(Variable v1, Variable v2, Variable v3)
        {
            return Dstack(new Variable[] { v1, v2, v3 }, 1);
        }

        /// <summary>
        /// 
        /// Stacks a list of variables horizontally in the given order. What this means is that
        /// the each member of the list is concatenated to the previous member along the 2nd dimensions (index 1).
        /// For the resulting variable to be well-formed, the variables must have the same shape in all other
        /// dimensions. 
        /// 
        /// The stacking is done after promoting each of the variables to the maximum required dimensionality - 
        /// the actual dimensionality is defined by the member with the highest dimensionality.
        /// </summary>
        /// <param name="v1">One of the variables to concatenate</param>
        /// <param name="v2">One of the variables to concatenate</param>
        /// <returns>The concatenated variable</returns>
        public static Variable Hstack(Variable v1, Variable v2)
        {
            return Dstack(new Variable[] { v1, v2 }, 1);
        }

        /// <summary>
        /// 
        /// Stacks a list of variables horizontally in the given order. What this means is that
        /// the each member of the list is concatenated to the previous member along the 2nd dimensions (index 1).
        /// For the resulting variable to be well-formed, the variables must have the same shape in all other
        /// dimensions. 
        /// 
        /// The stacking is done after promoting each of the variables to the maximum required dimensionality - 
        /// the actual dimensionality is defined by the member with the highest dimensionality.
        /// </summary>
        /// <param name="v">Sequence of variables to concatenate</param>
        /// <returns>The concatenated variable</returns>
        public static Variable Hstack(Variable[] v)
        {
            return Dstack(v, 1);
        }

        /// <summary>
        /// 
        /// A generalization of the Vstack and Hstack functions to an arbitrary, but fixed set of variables
        /// and an arbitrary stack dimension. When stacking n-dimensional variables along the i'th dimension,
        /// all the variable dimensions except i must match.
        /// 
        /// As an example, Stack(x,y,z,1) is equivalent to Var.Hstack(x,y,z), but it is more flexible 
        /// because it can stack along higher order dimensions.
        /// 
        /// The stacking is done after promoting each of the variables to the maximum required dimensionality - 
        /// the actual dimensionality is defined by the member with the highest dimensionality.
        /// </summary>
        /// <param name="v1">One of the variables to concatenate</param>
        /// <param name="v2">One of the variables to concatenate</param>
        /// <param name="v3">One of the variables to concatenate</param>
        /// <param name="dim">The stack dimension</param>
        /// <returns>The concatenated variable</returns>
        public static Variable Stack(Variable v1, Variable v2, Variable v3, int dim)
        {
            return Dstack(new Variable[] { v1, v2, v3 }, dim);
        }

        /// <summary>
        /// 
        /// A generalization of the Vstack and Hstack functions to an arbitrary, but fixed set of variables
        /// and an arbitrary stack dimension. When stacking n-dimensional variables along the i'th dimension,
        /// all the variable dimensions except i must match.
        /// 
        /// As an example, Stack(x,y,1) is equivalent to Var.Hstack(x,y), but it is more flexible 
        /// because it can stack along higher order dimensions.
        /// 
        /// The stacking is done after promoting each of the variables to the maximum required dimensionality - 
        /// the actual dimensionality is defined by the member with the highest dimensionality.
        /// </summary>
        /// <param name="v1">One of the variables to concatenate</param>
        /// <param name="v2">One of the variables to concatenate</param>
        /// <param name="dim">The stack dimension</param>
        /// <returns>The concatenated variable</returns>
        public static Variable Stack(Variable v1, Variable v2, int dim)
        {
            return Dstack(new Variable[] { v1, v2 }, dim);
        }

        /// <summary>
        /// 
        /// A generalization of the Vstack and Hstack functions to an arbitrary, but fixed set of variables
        /// and an arbitrary stack dimension. When stacking n-dimensional variables along the i'th dimension,
        /// all the variable dimensions except i must match.
        /// 
        /// As an example, Stack(x,y,1) is equivalent to Var.Hstack(x,y), but it is more flexible 
        /// because it can stack along higher order dimensions.
        /// 
        /// The stacking is done after promoting each of the variables to the maximum required dimensionality - 
        /// the actual dimensionality is defined by the member with the highest dimensionality.
        /// </summary>
        /// <param name="v">The sequence of variables to concatenate</param>
        /// <param name="dim">The stack dimension</param>
        /// <returns>The concatenated variable</returns>
        public static Variable Stack(Variable[] v, int dim)
        {
            // d is computed here but never passed on; stacking receives dim unchanged.
            int d = dim;
            for (int i = 0; i < v.Length; ++i)
                if (d < v[i].GetND()) d = v[i].GetND();
            return Dstack(v, dim);
        }

        /// <summary>
        /// Promote variable to given dimensionality. This does not change any aspect of the variable except for
        /// its shape. This can be used for explicit promotion of the required dimensionalities before stacking for
        /// better control of the process.
        /// </summary>
        /// <param name="v">The variable</param>
        /// <param name="nd">The new required dimensionality. Must be greater or equal to the current dimensionality</param>
        /// <returns>The promoted variable</returns>
        public static Variable Promote(Variable v, int nd)
        {
            // Padding adds trailing unit dimensions, e.g. {3} promoted to 3 dimensions becomes
            // {3,1,1}. A requested nd that is not larger than the current one returns v unchanged.
            if (nd > v.GetND())
            {
                int[] shape = new int[nd];
                int[] vshape = v.GetShape();
                for (int i = 0; i < vshape.Length; ++i)
                    shape[i] = vshape[i];
                for (int i = vshape.Length; i < nd; ++i)
                    shape[i] = 1;
                return v.Reshape(shape);
            }
            else
                return v;
        }

        /// <summary>
        /// Internal implementation of stacking.
        /// </summary>
        /// <param name="v">The variables</param>
        /// <param name="dim">The stack dimension</param>
        protected internal static Variable Dstack(Variable[] v, int dim)
        {
            if (dim < 0) throw new DimensionError("Invalid stacking dimension");

            /* Determine the model */
            Model m = null;
            // The first non-null model is adopted. Variables with no model are allowed next to it,
            // but two different non-null models raise ModelError.
            for (int i = 0; i < v.Length; ++i)
            {
                if (m == null)
                    m = v[i].GetModel();
                else if (v[i].GetModel() != null && v[i].GetModel() != m)
                {
                    StringBuffer buf = new StringBuffer();
                    string n1 = (m.GetName().Length > 0 ? m.GetName() : "?");
                    string n2 = (v[i].GetModel().GetName().Length > 0 ? v[i].GetModel().GetName() : "?");
                    buf.A("Variables belong to different models: '").A(n1).A("' and '").A(n2).A("'");
                    throw new ModelError(buf.ToString());
                }
            }

            // handle special cases
            if ((v.Length == 0))
                return new NilVariable();
            else if ((v.Length == 1))
                return v[0];

            int[] vnumins = new int[v.Length]; for (int i = 0; i < v.Length; ++i) vnumins[i] = v[i].NumInst();

            int[][] vshapes = new int[v.Length][]; for (int i = 0; i < v.Length; ++i) vshapes[i] = v[i].GetShape();
            int[] dims = new int[v.Length]; for (int i = 0; i < v.Length; ++i) dims[i] = vshapes[i].Length;

            /* Compute the new shape, also check shape correct
               for stacking along dimension dim */
            int[] vshape = vshapes[0]; int nd = dims[0];
            int numins = 0;

            for (int i = 0; i < v.Length; ++i)
                numins += vnumins[i];

            // The output has at least dim+1 dimensions, and as many as the highest-dimensional
            // input if that is more. A shorter input counts as size 1 along any dimension it
            // lacks.
            int outd = dim + 1;
            for (int i = 0; i < v.Length; ++i) if (outd < dims[i]) outd = dims[i];

            int[] shape = new int[outd];
            for (int i = 0; i < nd; ++i) shape[i] = vshape[i];
            for (int i = nd; i < outd; ++i) shape[i] = 1;
            shape[dim] = 0;

            // Along dim the sizes add up, e.g. stacking {2,3} and {4,3} with dim=0 gives {6,3}.
            for (int i = 0; i < v.Length; ++i)
                shape[dim] += (dims[i] <= dim ? 1 : vshapes[i][dim]);

            // The other dimensions are checked against the first input's shape, and dimensions
            // missing from an input must be 1 in the result.
            for (int i = 0; i < v.Length; ++i)
            {
                for (int j = 0; j < vshapes[i].Length; ++j)
                    if (j != dim && vshapes[i][j] != shape[j]) throw new DimensionError("Variable dimensions do not match");
                for (int j = vshapes[i].Length; j < outd; ++j)
                    if (j != dim && shape[j] != 1) throw new DimensionError("Variable dimensions do not match");
            }

            // (Instid, idxs) stores which instances of which variables are placed where

            long[] instid = new long[numins];
            long[] idxs = new long[numins];

            /* Maps each variable to its index range at the dim'th dimension */
            int pos = 0;
            int[] vdims = new int[v.Length];
            for (int i = 0; i < v.Length; ++i) vdims[pos++] = (dim >= vshapes[i].Length ? 1 : vshapes[i][dim]);

            // compute the repetition parameters
            int h = 1;
            // h, k and p split the result into h outer blocks, k total slices along dim and p
            // inner elements. The products are taken from the first input's shape.
            for (int i = 0; i < dim; ++i) h *= (i >= vshape.Length ? 1 : vshape[i]);
            int k = 0;
            for (int i = 0; i < v.Length; ++i) k += vdims[i];

            int p = 1;
            for (int i = dim + 1; i < vshape.Length; ++i) p *= vshape[i];

            // With h == 1 each input is one contiguous block, so offsetting positions by the sizes
            // of the earlier inputs keeps everything sorted.
            if (h == 1)
            {
                // stacking along the leading dimension only
                int srcptr = 0;
                long offset = 0;
                for (int i = 0; i < v.Length; ++i)
                {
                    v[i].Inst(srcptr, idxs, srcptr, instid);
                    for (int j = 0; j < vnumins[i]; ++j)
                    {
                        idxs[srcptr] += offset;
                        ++srcptr;
                    }
                    offset += Set.Size(vshapes[i]);
                }
                // The position array is dropped when every element is present, matching the dense
                // representation used elsewhere in this file.
                return new SliceVariable(m, shape, (numins < h * k * p ? idxs : null), instid);
            }
            else
            {
                // slower, fully general stacking
                int srcptr = 0;

                for (int i = 0; i < v.Length; ++i)
                    srcptr += v[i].Inst(srcptr, idxs, srcptr, instid);

                // This is the permutation transformation
                int[] perm = new int[numins];
                int[] tmp = new int[numins];
                int[] offsets = new int[v.Length];
                for (int i = 0; i < v.Length - 1; ++i) offsets[i + 1] = offsets[i] + vdims[i];

                for (int i = 0; i < numins; ++i) perm[i] = i;
                for (int i = 0, pi = 0; i < v.Length; ++i)
                    for (int j = 0; j < vnumins[i]; ++j, ++pi)
                    {
                        // Each local position is split into an outer block (a), the coordinate
                        // along dim (b) and the inner offset (c). It is then rebuilt in the output
                        // shape, with b shifted by the starting slice of its input.
                        long a = idxs[pi] / (vdims[i] * p);
                        long b = (idxs[pi] / p) % (vdims[i]);
                        long c = idxs[pi] % (p);
                        idxs[pi] = (a * k + b + offsets[i]) * p + c;
                    }

                // start bucket sorting
                int maxd = 1;
                for (int i = 0; i < outd; ++i) maxd = (maxd < shape[i] ? shape[i] : maxd);
                long[] accum = new long[outd];
                accum[outd - 1] = 1;
                for (int i = 1; i < outd; ++i) accum[outd - 1 - i] = accum[outd - i] * shape[outd - i];

                int[] buckets = new int[maxd + 1], stmp;
                for (int i = 0; i < outd; ++i)
                {
                    int d = outd - i - 1;
                    for (int l = 0; l <= shape[d]; ++l) buckets[l] = 0;

                    for (int l = 0; l < numins; ++l) ++buckets[(int)(idxs[l] / accum[d] % shape[d] + 1)];
                    for (int l = 0; l < shape[d]; ++l) buckets[l + 1] += buckets[l];
                    for (int l = 0; l < numins; ++l)
                    {
                        int r = (int)perm[l];
                        int j = (int)(idxs[r] / accum[d] % shape[d]);
                        tmp[buckets[j]] = r;
                        ++buckets[j];
                    }
                    stmp = perm;
                    perm = tmp;
                    tmp = stmp;
                }

                long[] ridxs = null;
                if (numins < h * k * p)
                {
                    ridxs = new long[numins];
                    for (int i = 0; i < numins; ++i) ridxs[i] = idxs[perm[i]];
                }
                long[] rinstid = new long[numins];
                for (int i = 0; i < numins; ++i) rinstid[i] = instid[perm[i]];

                return new SliceVariable(m, shape, ridxs, rinstid);
            }
        }
    }

}
