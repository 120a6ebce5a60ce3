/*
 * Keeps the triangle of an expression over two equal-sized dimensions: the elements whose index
 * along Dim0 is at least their index along Dim1. The result is always sparse. The shape is folded
 * into five blocks, so any element index splits into five coordinates: the product of the
 * dimensions before the first chosen one, the first chosen size, the product between, the second
 * chosen size, and the product after. Eval evaluates the inner expression onto ws and counts the
 * nonzero terms of the kept elements. It then builds the output on rs, listing every triangle
 * position in ascending order and filling each from the source or with zeros.
 */
using evnerel.fusion.Utils;
namespace evnerel.fusion
{
    public class ExprDenseTril : BaseExpression
    {
        private int Dim1;
        private int Dim0;
        private Expression Expr;
        /// <summary>
        /// Stores the dimensions without checking them; the last argument is not read.
        /// </summary>
        public ExprDenseTril(int dim0, int dim1, Expression expr, int unchecked_)
            : base(expr.GetShape())
        {
            this.Expr = expr;
            Dim0 = dim0;
            Dim1 = dim1;
        }

        /// <summary>
        /// Checks the fields after the chained constructor has set them: the dimensions must
        /// differ, lie inside the shape and have equal sizes, otherwise a DimensionError is thrown.
        /// </summary>
        public ExprDenseTril(int dim0_, int dim1_, Expression expr) : this(dim0_, dim1_, expr,1)
        {
            int[] sh = expr.GetShape();
            if (Dim0 == Dim1 || Dim0 < 0 || Dim0 >= sh.Length || Dim1 < 0 || Dim1 >= sh.Length || sh[Dim0] != sh[Dim1])
            {
                throw new DimensionError("Invalid dimension definitions");
            }
        }
        public override void Eval(WorkStack rs, WorkStack ws, WorkStack xs)
        {
            // The source goes onto ws, with rs passed as its scratch, so the output built on rs
            // below stays apart from it.
            this.Expr.Eval(ws, rs, xs);
            int[] i32 = ws.I32;
            long[] i64 = ws.I64;
            double[] f64 = ws.F64;
            // Either order of Dim0 and Dim1 keeps the same elements. With smallDim=Dim0 the tests
            // below keep i1>=i3, and with smallDim=Dim1 they keep i1<=i3; in both cases the index
            // along Dim0 is not below the index along Dim1.
            int smallDim = Dim0 >= Dim1 ? Dim1 : Dim0;
            int bigDim = Dim0 <= Dim1 ? Dim1 : Dim0;
            bool nonzero_lt_diag = Dim0 < Dim1;
            // Each pop returns the offset of the block it removes, and the source is read through
            // these offsets.
            int src_nd = ws.Popi32();
            int src_shape = ws.Popi32(src_nd);
            int src_ptr = ws.Popi32();
            int src_sp = ws.Popi32();
            bool hassp = !(ws.Popi32() == 0);
            int src_sp_ptr = ws.Popi32(src_ptr + 1);
            // Only a sparse source has an index list; -1 marks its absence.
            int src_sp_idx = !hassp ? -1 : ws.Popi64(src_ptr);
            int src_sp_sub = ws.Popi64(src_sp);
            int src_bfix = ws.Popf64(src_ptr);
            int src_bfix_nz = ws.Popf64(src_sp);
            int dimsrc = 0;
            int ifirst = 0;
            int N = 5;
            int[] tmp = new int[N <= ifirst ? 0 : N - ifirst];
            int ido;
            for (ido = ifirst; ido < N; ido++)
            {
                tmp[dimsrc] = 1;
                dimsrc++;
            }
            int[] dims = tmp;
            // dims holds the five block sizes and mults their row-major strides. E.g. shape
            // [2,3,4,3] with the chosen dimensions 1 and 3 gives dims [2,3,4,3,1] and mults
            // [36,12,3,1,1].
            int[] mults = new int[5];
            for (int i = 0; i < smallDim; ++i)
            {
                dims[0] *= i32[src_shape + i];
            }
            dims[1] = i32[src_shape + smallDim];
            for (int i = smallDim + 1; i < bigDim; ++i)
            {
                dims[2] *= i32[src_shape + i];
            }
            dims[3] = i32[src_shape + bigDim];
            for (int i = bigDim + 1; i < src_nd; ++i)
            {
                dims[4] *= i32[src_shape + i];
            }
            mults[4] = 1;
            for (int i = 1; i < 5; ++i)
            {
                mults[5 - i - 1] = mults[5 - i] * dims[5 - i];
            }
            int nz = 0;
            int trinz = 0;
            // First pass: a sparse source is scanned through its index list, decoding the two
            // chosen coordinates with the strides, and nz sums the term ranges of the elements
            // inside the triangle.
            if (hassp)
            {
                if (nonzero_lt_diag)
                {
                    for (int i = 0; i < src_ptr; ++i)
                    {
                        long i1 = i64[src_sp_idx + i] / mults[1] % dims[1];
                        long i3 = i64[src_sp_idx + i] / mults[3] % dims[3];
                        if (i1 >= i3)
                        {
                            nz += i32[src_sp_ptr + i + 1] - i32[src_sp_ptr + i];
                            trinz++;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < src_ptr; ++i)
                    {
                        long i1 = i64[src_sp_idx + i] / mults[1] % dims[1];
                        long i3 = i64[src_sp_idx + i] / mults[3] % dims[3];
                        if (i1 <= i3)
                        {
                            nz += i32[src_sp_ptr + i + 1] - i32[src_sp_ptr + i];
                            trinz++;
                        }
                    }
                }
            }
            else
            {
                // A dense source holds every element, so the kept positions are enumerated
                // directly and their linear index addresses the offset array.
                trinz = dims[0] * dims[2] * dims[4] * (dims[1] * (dims[1] + 1) / 2);
                if (nonzero_lt_diag)
                {
                    for (int d0 = 0; d0 < dims[0]; ++d0)
                    {
                        for (int id1 = 0; id1 < dims[1]; ++id1)
                        {
                            for (int d2 = 0; d2 < dims[2]; ++d2)
                            {
                                for (int id31 = 0; id31 < id1 + 1; ++id31)
                                {
                                    for (int d4 = 0; d4 < dims[4]; ++d4)
                                    {
                                        int i = ((d0 * mults[0] + id1 * mults[1]) + d2 * mults[2]) + id31 * mults[3] + d4 * mults[4];
                                        nz += i32[src_sp_ptr + i + 1] - i32[src_sp_ptr + i];
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    for (int d0 = 0; d0 < dims[0]; ++d0)
                    {
                        for (int id1 = 0; id1 < dims[1]; ++id1)
                        {
                            for (int d2 = 0; d2 < dims[2]; ++d2)
                            {
                                for (int id31 = id1; id31 < dims[3]; ++id31)
                                {
                                    for (int d4 = 0; d4 < dims[4]; ++d4)
                                    {
                                        int i = ((d0 * mults[0] + id1 * mults[1]) + d2 * mults[2]) + id31 * mults[3] + d4 * mults[4];
                                        nz += i32[src_sp_ptr + i + 1] - i32[src_sp_ptr + i];
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Every triangle position is listed, whether the source has it or not. Since dims[1]
            // equals dims[3], each outer block holds dims[1]*(dims[1]+1)/2 positions, e.g. 6 for
            // size 3.
            int cmpnnz = dims[0] * dims[2] * dims[4] * dims[1] * (dims[1] + 1) / 2;
            int ptr = rs.Alloci32(cmpnnz + 1);
            // The header goes on top of the offset array: sparsity flag 1, term count, position
            // count, the source shape, then nd.
            rs.Pushi32(1);
            rs.Pushi32(nz);
            rs.Pushi32(cmpnnz);
            for (int i = 0; i < src_nd; ++i)
            {
                rs.Pushi32(i32[src_shape + i]);
            }
            rs.Pushi32(src_nd);
            // Per-term arrays are allocated below the per-position arrays, the same order in which
            // a source is popped.
            int sub = rs.Alloci64(nz);
            int cmpsub = rs.Alloci64(cmpnnz);
            int fix = rs.Allocf64(nz);
            int cmpfix = rs.Allocf64(cmpnnz);
            int[] i32W = rs.I32;
            long[] i64W = rs.I64;
            double[] f64W = rs.F64;
            i32W[ptr] = 0;
            // The loops run over the coordinates in block order with ascending inner ranges, so
            // cmpsub is ascending, which the merge below relies on.
            if (nonzero_lt_diag)
            {
                int cmpidx = 0;
                for (int d0 = 0; d0 < dims[0]; ++d0)
                {
                    for (int id1 = 0; id1 < dims[1]; ++id1)
                    {
                        for (int d2 = 0; d2 < dims[2]; ++d2)
                        {
                            for (int d3 = 0; d3 < id1 + 1; ++d3)
                            {
                                for (int d4 = 0; d4 < dims[4]; ++d4)
                                {
                                    i64W[cmpsub + cmpidx] = (d0 * mults[0] + id1 * mults[1]) + d2 * mults[2] + d3 * mults[3] + d4 * mults[4];
                                    cmpidx++;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                int cmpidx = 0;
                for (int d0 = 0; d0 < dims[0]; ++d0)
                {
                    for (int id1 = 0; id1 < dims[1]; ++id1)
                    {
                        for (int d2 = 0; d2 < dims[2]; ++d2)
                        {
                            for (int id31 = id1; id31 < dims[3]; ++id31)
                            {
                                for (int d4 = 0; d4 < dims[4]; ++d4)
                                {
                                    i64W[cmpsub + cmpidx] = (d0 * mults[0] + id1 * mults[1]) + d2 * mults[2] + id31 * mults[3] + d4 * mults[4];
                                    cmpidx++;
                                }
                            }
                        }
                    }
                }
            }
            int inz = 0;
            // Merges the ascending source index list with the triangle positions. A smaller source
            // index lies outside the triangle and is skipped. A smaller position has no source
            // entry and gets a zero constant and an empty term range. A match copies that entry's
            // terms and constant.
            if (hassp)
            {
                int icmp = 0;
                int isp = 0;
                while (isp < src_ptr && icmp < cmpnnz)
                {
                    if (i64[src_sp_idx + isp] < i64W[cmpsub + icmp])
                    {
                        ++isp;
                    }
                    else if (i64[src_sp_idx + isp] > i64W[cmpsub + icmp])
                    {
                        f64W[cmpfix + icmp] = 0.0;
                        i32W[ptr + icmp + 1] = inz;
                        ++icmp;
                    }
                    else
                    {
                        int i1 = i32[src_sp_ptr + isp];
                        int i2 = i32[src_sp_ptr + isp + 1];
                        for (int i = i1; i < i2; ++i)
                        {
                            i64W[sub + inz] = i64[src_sp_sub + i];
                            f64W[fix + inz] = f64[src_bfix_nz + i];
                            ++inz;
                        }
                        f64W[cmpfix + icmp] = f64[src_bfix + isp];
                        i32W[ptr + icmp + 1] = inz;
                        ++isp;
                        ++icmp;
                    }
                }
                // Positions after the last source entry get zero constants and empty term ranges.
                for (; icmp < cmpnnz; ++icmp)
                {
                    i32W[ptr + icmp + 1] = inz;
                    f64W[cmpfix + icmp] = 0.0;
                }
            }
            else
            {
                // For a dense source a position's linear index is also its slot in the source
                // arrays.
                for (int i = 0; i < cmpnnz; ++i)
                {
                    long s = i64W[cmpsub + i];
                    f64W[cmpfix + i] = f64[src_bfix + (int)s];
                    int i1 = i32[src_sp_ptr + (int)s];
                    int i2 = i32[src_sp_ptr + (int)(s + 1)];
                    for (int j = i1; j < i2; ++j)
                    {
                        i64W[sub + inz] = i64[src_sp_sub + j];
                        f64W[fix + inz] = f64[src_bfix_nz + j];
                        ++inz;
                    }
                    i32W[ptr + i + 1] = inz;
                }
            }
        }
    }
}
