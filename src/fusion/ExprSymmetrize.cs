/*
 * Replaces an expression by the mean of itself and its transpose over two equal-sized dimensions.
 * An off-diagonal element gets half of its own terms and constant plus half of those of its
 * mirror, whose two chosen coordinates are swapped; a diagonal element is copied unchanged. The
 * shape is folded into five blocks with row-major strides in p_src. A dense source is walked
 * element by element, looking up each mirror directly. A sparse source is sorted by mirrored index
 * and merged with its own index list. The output on rs keeps the source's shape and sparsity flag.
 */
using evnerel.fusion.Utils;
namespace evnerel.fusion
{
    public class ExprSymmetrize : BaseExpression
    {
        private int Dim1;
        private int Dim0;
        private Expression Expr;

        /// <summary>
        /// Orders the dimensions so that Dim0 is the smaller; the last argument is not read.
        /// </summary>
        public ExprSymmetrize(int dim0, int dim1, Expression expr, int unchecked_)
            : base(expr.GetShape())
        {
            this.Expr = expr;
            if (dim0 < dim1)
            {
                Dim0 = dim0;
                Dim1 = dim1;
            }
            else
            {
                Dim0 = dim1;
                Dim1 = dim0;
            }
        }

        /// <summary>
        /// Checked after the fields are ordered: the dimensions must differ, Dim0 must not be
        /// negative, Dim1 must lie inside the shape, and both sizes must match, otherwise a
        /// DimensionError is thrown.
        /// </summary>
        public ExprSymmetrize(int dim0_, int dim1_, Expression expr)
            : this(dim0_, dim1_, expr,1)
        {
            int[] sh = expr.GetShape();
            if (Dim0 < 0 || Dim0 == Dim1 || Dim1 >= sh.Length || sh[Dim0] != sh[Dim1])
            {
                throw new DimensionError("Invalid dimension definitions");
            }
        }

        public override void Eval(WorkStack rs, WorkStack ws, WorkStack xs)
        {
            // The source goes onto ws with rs as its scratch, so rs receives only the output.
            this.Expr.Eval(ws, rs, xs);
            int maxdim = 0;
            // Peeks read the header in place: offset 0 from the top is nd, and offset srcnd-i is
            // shape entry i.
            int srcnd = ws.Peeki32();
            // Reads the element count from the header by its offset from the top of the stack,
            // before anything is popped.
            int srcelems = ws.Peeki32(srcnd+1);
            // The counting sort below also runs over the products of the dimensions before Dim0
            // and between Dim0 and Dim1, so those count towards maxdim too.
            int predim = 1, middim = 1;
            for (int i = 0, i_ = srcnd; i < i_; i++)
            {
                // td is the size of dimension i.
                int td = ws.Peeki32(srcnd - i);
                if (i < Dim0) predim *= td;
                else if (i > Dim0 && i < Dim1) middim *= td;
                if (td > maxdim)
                {
                    maxdim = td;
                }
            }
            // maxdim sizes the count array of the sort, which needs one slot per digit value plus
            // one.
            if (predim > maxdim) maxdim = predim;
            if (middim > maxdim) maxdim = middim;
            // The scratch arrays are allocated above the source and popped at once, which puts the
            // source header back on top for the pops below. Their offsets stay in use, since
            // nothing else is allocated on ws in this method.
            int tmp0 = ws.Alloci32(srcelems);
            int tmp1 = ws.Alloci32(srcelems);
            int srcsup = ws.Alloci32(maxdim + 1);
            int tmp3 = ws.Alloci64(srcelems);

            ws.Popi32(2 * srcelems + maxdim+1);
            ws.Popi64(srcelems);
            // Each pop returns the offset of its block, and the source is read through these
            // offsets below.
            int snd = ws.Popi32();
            int sshape = ws.Popi32(snd);
            int sptr = ws.Popi32();
            int sp = ws.Popi32();
            bool hassp = !(ws.Popi32() == 0);
            int ssp_ptr = ws.Popi32(sptr + 1);
            int ssp_idx = !hassp ? -1 : ws.Popi64(sptr);
            int ssp_sub = ws.Popi64(sp);
            int sbfix = ws.Popf64(sptr);
            int sbfix_nz = ws.Popf64(sp);
            
            // Prepare
            int cmpnnz = 0, cmpnz = 0;
            // E.g. a 3x3 matrix over dimensions 0 and 1 gives dim_src [1,3,1,3,1] and p_src
            // [9,3,3,1,1].
            int[] dim_src = new int[] { 1, 1, 1, 1, 1 };
            long[] p_src = new long[5];

            int[] i32W      = ws.I32;
            long[] i64W     = ws.I64;
            double[] f64W   = ws.F64;
            for (int ii=0, ii_= Dim0; ii<ii_; ++ii)
            {
                dim_src[0] *= i32W[sshape + ii];
            }
            dim_src[1] = i32W[sshape + Dim0];
            for (int ii=Dim0 + 1, ii_=Dim1; ii<ii_; ++ii)
            {
                dim_src[2] *= i32W[sshape + ii];
            }
            dim_src[3] = i32W[sshape + Dim1];
            for (int ii=Dim1 + 1, ii_=snd; ii<ii_; ++ii)
            {
                dim_src[4] *= i32W[sshape + ii];
            }
            p_src[4]   = 1;
            for(int k=1; k<5; ++k)
            {
                p_src[5 - k - 1] = p_src[5 - k] * dim_src[5 - k];
            }
            // Key for sorting (eliminating) duplicates
            if (hassp)
            {
                // sortkey starts as the identity permutation of the source entries and ends
                // listing them by ascending mirrored index.
                int sortkey = tmp0;
                for (int ii =0, ii_=sptr; ii<ii_; ii++)
                {
                    i32W[sortkey + ii] = ii;
                }
               
                int srt_tmp = tmp1;
	            int[] perms = new int[]{1,2,3,0};
                // A stable least-significant-digit counting sort over blocks 1, 2, 3, then 0. The
                // final pass on block 0 is the most significant, giving key order (0,3,2,1), the
                // order of the mirrored index. Block 4 needs no pass: entries equal in the other
                // blocks keep their ascending source order, which already orders block 4. Blocks
                // of size 1 have only digit 0 and are skipped.
                for(int ptype=0; ptype<4; ++ptype)
                {
                    long cmpmult = p_src[perms[ptype]];
                    int nextdim = dim_src[perms[ptype]];
                    if (nextdim <= 1) continue;
                    // count
                    for (int ii =0, ii_=nextdim+1; ii<ii_; ii++)
                        i32W[srcsup + ii] = 0;
                    // Counts each digit into slot digit+1, so after the prefix sum slot d holds
                    // the first output position for digit d.
                    for (int ii =0, ii_=sptr; ii<ii_; ii++)
	                    ++ i32W[srcsup+1+(i64W[ssp_idx+i32W[sortkey + ii]]/cmpmult%nextdim)];
                    // cumsum
                    for (int ii =0, ii_=nextdim; ii<ii_; ii++)
	                    i32W[srcsup + ii+1] += i32W[srcsup + ii];
                    // sort
                    for (int ii =0, ii_=sptr; ii<ii_; ii++)
                    {
	                    // Each entry goes to the next free slot of its digit, which keeps equal
	                    // digits in their previous order. The buffers then swap, so sortkey always
	                    // holds the latest order.
	                    int k = i32W[sortkey + ii];
	                    long pos = (i64W[ssp_idx+k] / cmpmult) % nextdim;
	                    i32W[(srt_tmp + i32W[srcsup +pos])] = k;
	                    i32W[srcsup+pos]++;
	                }

                    // swap
                    int tmpp = sortkey;
                    sortkey = srt_tmp;
                    srt_tmp = tmpp;
                }

                // Compute "diagonalized" indexes
                for (int ii =0, ii_=sptr; ii<ii_; ii++)
                {
                    // tmp3 holds each entry's mirrored index, found by multiplying the block 1 and
                    // block 3 coordinates by each other's stride. In the 3x3 example, index 1,
                    // that is (0,1), becomes 3, that is (1,0).
                    i64W[tmp3 + ii] =
                        (i64W[ssp_idx + ii] / p_src[0] % dim_src[0])*p_src[0]+
                        (i64W[ssp_idx + ii] / p_src[1] % dim_src[1])*p_src[3]+
                        (i64W[ssp_idx + ii] / p_src[2] % dim_src[2])*p_src[2]+
                        (i64W[ssp_idx + ii] / p_src[3] % dim_src[3])*p_src[1]+
                        (i64W[ssp_idx + ii] / p_src[4] % dim_src[4])*p_src[4];
                }   

                // The overlapping parts
                int     i1=0, i2=0;
                // Counting pass, merging ascending source indices with entries in ascending
                // mirrored order. A smaller source index is an element whose mirror is absent. A
                // smaller mirrored index is a position covered only by its mirror. Equal values
                // from different entries form an off-diagonal pair that collects both term ranges.
                // Equal values from the same index are a diagonal element with only its own terms.
                while(i1 < sptr && i2 < sptr)
                {
                    int ii_cmp = i32W[sortkey + i2];
                    if (i64W[ssp_idx + i1] < i64W[tmp3 + ii_cmp])
                    {
                        cmpnz += i32W[ssp_ptr + i1+1] - i32W[ssp_ptr + i1];
                        ++cmpnnz;
                        ++i1;
                    }
                    else if (i64W[ssp_idx + i1] > i64W[tmp3 + ii_cmp])
                    {
                        cmpnz += i32W[ssp_ptr + ii_cmp+1] - i32W[ssp_ptr + ii_cmp];
                        ++cmpnnz;
                        ++i2;
                    }
                    else if (i64W[ssp_idx + i1] != i64W[ssp_idx + ii_cmp])
                    {
                        cmpnz += i32W[ssp_ptr + i1+1] - i32W[ssp_ptr + i1];
                        cmpnz += i32W[ssp_ptr + ii_cmp+1] - i32W[ssp_ptr + ii_cmp];
                        ++cmpnnz;
                        ++i2;
                        ++i1;
                    }
                    else
                    {
                        cmpnz += i32W[ssp_ptr + i1+1] - i32W[ssp_ptr + i1];
                        ++cmpnnz;
                        ++i2;
                        ++i1;
                    }
                }
                // Entries left on either side are unpaired elements or mirror-only positions.
                for (; i1 < sptr; ++i1)
                {
                    cmpnz += i32W[ssp_ptr + i1+1] - i32W[ssp_ptr + i1];
                    ++cmpnnz;
                }
                for (; i2 < sptr; ++i2)
                {
                    int k = i32W[sortkey + i2];
                    cmpnz += i32W[ssp_ptr + k+1] - i32W[ssp_ptr + k];
                    ++cmpnnz;
                }
    
                // alloc and write output
                int cmpptr = rs.Alloci32(cmpnnz + 1);
                rs.Pushi32(1);
                rs.Pushi32(cmpnz);
                rs.Pushi32(cmpnnz);
                for (int ii=0, ii_=snd; ii<ii_; ii++)
                {
                    rs.Pushi32(i32W[sshape + ii]);
                }
                rs.Pushi32(snd);
                int cmpsub=rs.Alloci64(cmpnz);
                int cmpfix=rs.Allocf64(cmpnz);
                int cmpsup=rs.Alloci64(cmpnnz);
                int cmpbfix=rs.Allocf64(cmpnnz);
                int[] i32_out = rs.I32;
                long[] i64_out = rs.I64;
                double[] f64_out = rs.F64;
                i32_out[cmpptr   ] = 0;
                int isp = 0, j = 0, isrc = 0, icmp = 0;
                // Writing pass with the same four cases as the count: unpaired and mirror-only
                // positions get half their terms and constant; an off-diagonal element gets half
                // of its own terms, half of its mirror's, and the mean of the two constants; a
                // diagonal element is copied unscaled. E.g. a 2x2 source holding only (0,1)=c
                // writes c/2 at (0,1) and at (1,0).
                while (isrc < sptr && icmp < sptr)
                {
                    int k_cmp = i32W[sortkey + icmp];
                    if (i64W[ssp_idx + isrc] < i64W[tmp3 + k_cmp])
                    {
                        for (int l = i32W[ssp_ptr + isrc], l_ = i32W[ssp_ptr + isrc + 1]; l < l_; ++l, ++isp)
                        {
                            i64_out[cmpsub + isp] = i64W[ssp_sub + l];
                            f64_out[cmpfix + isp] = f64W[sbfix_nz + l] * 0.5;
                        }
                        f64_out[cmpbfix + j] = f64W[sbfix + isrc] * 0.5;
                        // The source index is written here and the mirrored index in the next
                        // case, so output indices stay ascending.
                        i64_out[cmpsup + j] = i64W[ssp_idx + isrc];
                        i32_out[cmpptr + j + 1] = isp;
                        ++j; ++isrc;
                    }
                    else if (i64W[ssp_idx + isrc] > i64W[tmp3 + k_cmp])
                    {
                        for (int l = i32W[ssp_ptr + k_cmp], l_ = i32W[ssp_ptr + k_cmp + 1]; l < l_; ++l, ++isp)
                        {
                            i64_out[cmpsub + isp] = i64W[ssp_sub + l];
                            f64_out[cmpfix + isp] = f64W[sbfix_nz + l] * 0.5;
                        }
                        f64_out[cmpbfix + j] = f64W[sbfix + k_cmp] * 0.5;
                        i64_out[cmpsup + j] = i64W[tmp3 + k_cmp];
                        i32_out[cmpptr + j + 1] = isp;
                        ++j; ++icmp;
                    }
                    else if (i64W[ssp_idx + isrc] != i64W[ssp_idx + k_cmp])
                    {
                        for (int l = i32W[ssp_ptr + isrc], l_ = i32W[ssp_ptr + isrc + 1]; l < l_; ++l, ++isp)
                        {
                            i64_out[cmpsub + isp] = i64W[ssp_sub + l];
                            f64_out[cmpfix + isp] = f64W[sbfix_nz + l] * 0.5;
                        }
                        for (int l = i32W[ssp_ptr + k_cmp], l_ = i32W[ssp_ptr + k_cmp + 1]; l < l_; ++l, ++isp)
                        {
                            i64_out[cmpsub + isp] = i64W[ssp_sub + l];
                            f64_out[cmpfix + isp] = f64W[sbfix_nz + l] * 0.5;
                        }
                        // The constant is the mean of the element's and its mirror's constants.
                        f64_out[cmpbfix + j] = 0.5 * (f64W[sbfix + isrc] + f64W[sbfix + k_cmp]);
                        i64_out[cmpsup + j] = i64W[ssp_idx + isrc];
                        i32_out[cmpptr + j + 1] = isp;
                        ++j; ++icmp; ++isrc;
                    }
                    else
                    {
                        // The mirror is the element itself, so nothing is halved.
                        for (int l = i32W[ssp_ptr + isrc], l_ = i32W[ssp_ptr + isrc + 1]; l < l_; ++l, ++isp)
                        {
                            i64_out[cmpsub + isp] = i64W[ssp_sub + l];
                            f64_out[cmpfix + isp] = f64W[sbfix_nz + l];
                        }
                        f64_out[cmpbfix + j] = f64W[sbfix + isrc];
                        i64_out[cmpsup + j] = i64W[ssp_idx + isrc];
                        i32_out[cmpptr + j + 1] = isp;
                        ++j; ++icmp; ++isrc;
                    }
                }
                // Entries left after the merge are written as in the first two cases.
                for (; isrc < sptr; ++isrc)
                {
                    for (int l = i32W[ssp_ptr + isrc], l_ = i32W[ssp_ptr + isrc + 1]; l < l_; ++l, ++isp)
                    {
                        i64_out[cmpsub + isp] = i64W[ssp_sub + l];
                        f64_out[cmpfix + isp] = f64W[sbfix_nz + l] * 0.5;
                    }
                    f64_out[cmpbfix + j] = f64W[sbfix + isrc] * 0.5;
                    i64_out[cmpsup + j] = i64W[ssp_idx + isrc];
                    i32_out[cmpptr + j + 1] = isp;
                    ++j;
                }
                for (; icmp < sptr; ++icmp)
                {
                    int k_cmp = i32W[sortkey + icmp];
                    for (int l = i32W[ssp_ptr + k_cmp], l_ = i32W[ssp_ptr + k_cmp + 1]; l < l_; ++l, ++isp)
                    {
                        i64_out[cmpsub + isp] = i64W[ssp_sub + l];
                        f64_out[cmpfix + isp] = f64W[sbfix_nz + l] * 0.5;
                    }
                    f64_out[cmpbfix + j] = f64W[sbfix + k_cmp] * 0.5;
                    i64_out[cmpsup + j] = i64W[tmp3 + k_cmp];
                    i32_out[cmpptr + j + 1] = isp;
                    ++j;
                }
            }
            else
            {
                // The output has the same elements as the dense source. Its term count is twice
                // the source's minus the diagonal terms, since each off-diagonal element collects
                // its own and its mirror's terms while a diagonal element collects only its own.
                cmpnnz = sptr;
                cmpnz = sp * 2;
                int j,i;
                for (i = 0; i < dim_src[0]; ++i)
                {
                    for (j = 0; j < dim_src[2]; ++j)
                    {
                        for (int k = 0; k < dim_src[4]; ++k)
                        {
                            for (int ii = 0; ii < dim_src[1]; ++ii)
                            {
                                // A diagonal element uses the same coordinate ii in blocks 1 and
                                // 3.
                                long diag = i*p_src[0]+ii*p_src[1]+j*p_src[2]+ii*p_src[3]+k*p_src[4];
                                cmpnz -= i32W[ssp_ptr+diag+1] - i32W[ssp_ptr+diag];
                            }
                        }
                    }
                }
                int cmpptr = rs.Alloci32(cmpnnz+1);
                // The dense output keeps the sparsity flag at 0 and has no index array.
                rs.Pushi32(0);
                rs.Pushi32(cmpnz);
                rs.Pushi32(cmpnnz);
                for (i =0, j = snd; i<j; i++)
                {
                    rs.Pushi32(i32W[sshape + i]);
                }
                rs.Pushi32(snd);
                int cmpsub=rs.Alloci64(cmpnz);
                int cmpfix=rs.Allocf64(cmpnz);
                int cmpbfix=rs.Allocf64(cmpnnz);
                int[] i32_out = rs.I32;
                long[] i64_out = rs.I64;
                double[] f64_out = rs.F64;

                int cmpnnz_j = 0, isp = 0;
                i32_out[cmpptr] = 0;
                
                int o=0;
                // The loops walk the elements in row-major order, so o is the current element's
                // linear index and the output follows the source order.
                for (int it0 = 0, l0=dim_src[0]; it0<l0; it0++)
                {
                    for (int it1 = 0, l1=dim_src[1]; it1<l1; it1++)
                    {
                        for (int it2 = 0, l2=dim_src[2]; it2<l2; it2++)
                        {
                            for (int it3 = 0, l3=dim_src[3]; it3<l3; it3++)
                            {
                                for (int it4 = 0, l4=dim_src[4]; it4<l4; it4++)
                                {
                                    if (it1 == it3)
                                    {
                                        int ip1 = i32W[ssp_ptr+o];
                                        int ip2 = i32W[ssp_ptr+o+1];
                                        for (int l = ip1; l < ip2; ++l,++isp)
                                        {
                                            i64_out[cmpsub+isp] = i64W[ssp_sub+l];
                                            f64_out[cmpfix+isp] = f64W[sbfix_nz+l];
                                        }
                                        f64_out[cmpbfix+cmpnnz_j] = f64W[sbfix+o];
                                        i32_out[cmpptr+cmpnnz_j+1] = isp;
                                        ++o;
                                    }
                                    else
                                    {
                                        // The mirror's index, with the block 1 and block 3
                                        // coordinates exchanged.
                                        long cmpsup1=it0*p_src[0]+it3*p_src[1]+it2*p_src[2]+it1*p_src[3]+it4*p_src[4];
                                        int ip1 = i32W[ssp_ptr + o];
                                        int ip2 = i32W[ssp_ptr + o+1];
                                        for (int l = ip1; l < ip2; ++l,++isp)
                                        {
                                            i64_out[cmpsub + isp]   = i64W[ssp_sub + l];
                                            f64_out[cmpfix + isp] = f64W[sbfix_nz + l] / 2;
                                        }

                                        ip1 = i32W[ssp_ptr + cmpsup1];
                                        ip2 = i32W[ssp_ptr + cmpsup1+1];
                                        for (int l = ip1; l < ip2; ++l,++isp)
                                        {
                                            i64_out[cmpsub + isp]   = i64W[ssp_sub + l];
                                            f64_out[cmpfix + isp] = f64W[sbfix_nz + l] / 2;
                                        }

                                        // The mean of both constants matches the halved terms
                                        // written above.
                                        f64_out[cmpbfix+cmpnnz_j] = 0.5*(f64W[sbfix+o] + f64W[sbfix + cmpsup1]);
                                        i32_out[cmpptr+cmpnnz_j+1] = isp;
                                        ++o;
                                    }
                                    ++cmpnnz_j;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
