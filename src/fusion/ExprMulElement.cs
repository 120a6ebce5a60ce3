/*
 * Multiplies an expression elementwise by a constant sparse array, given as sorted linear indices
 * msp with values mcof, and keeps the operand's shape. Eval evaluates the operand onto ws and
 * sizes the result by matching the indices against the operand's records. It then reserves the
 * result arrays on rs, pushes the header, and fills the records in the same matching order.
 */
using System;

namespace evnerel.fusion
{

    public class ExprMulElement : BaseExpression
    {
        private Expression Expr;
        private long[] Msp;
        private double[] Mcof;

        /// <summary>
        /// The chained constructor stores the fields before these checks run: equal lengths, every
        /// index in [0, size of shape), and strictly increasing indices, which rejects duplicates.
        /// Out-of-range indices are reported ahead of unsorted ones.
        /// </summary>
        public ExprMulElement(Double[] mcof, long[] msp, Expression expr)
            : this(mcof,msp,expr,1)
        {
            int[] shape = expr.GetShape();
            if (mcof.Length != msp.Length) throw new LengthError("Invalid matrix specification");
            long sz = Set.Size(shape);
            bool oor = false;
            bool unsorted = false;
            for (int i = 0; i < msp.Length; ++i)
                if (msp[i] < 0 || msp[i] >= sz)
                    oor = true;

            for (int i = 0; i < msp.Length - 1; ++i)
                if (msp[i] >= msp[i + 1])
                    unsorted = true;

            if (oor) throw new IndexError("Invalid matrix data");
            if (unsorted) throw new IndexError("Matrix data not sorted");
        }
        protected internal ExprMulElement(Double[] mcof, long[] msp, Expression expr, int validated)
            : base(expr.GetShape())
        {
            this.Expr = expr;
            this.Mcof = mcof;
            this.Msp = msp;
        }
        public override void Eval(WorkStack rs, WorkStack ws, WorkStack xs)
        {
            Expr.Eval(ws, rs, xs);
            // The header is popped as dimension count, shape, record count, term count and
            // sparsity flag. The record pointers, optional keys, term indices, record constants
            // and term coefficients follow.
            int nd = ws.Popi32();
            int shape_base = ws.Popi32(nd);
            int nnz = ws.Popi32();
            int numnz = ws.Popi32();
            int hassp = ws.Popi32();

            bool hassp_ = hassp != 0;

            int ptr_base = ws.Popi32(nnz + 1);
            int sp_base = !hassp_ ? -1 : ws.Popi64(nnz);
            int idxs_base = ws.Popi64(numnz);
            int fix_base = ws.Popf64(nnz);
            int cof_base = ws.Popf64(numnz);

            int[] wi = ws.I32;
            long[] wl = ws.I64;
            double[] wf = ws.F64;

            int isize = 0;
            int fsize = 0;
            if (!hassp_)
            {
                {
                    // Without keys, element Msp[i] is record Msp[i] itself, so each entry yields
                    // one record even if it has no terms.
                    fsize = Msp.Length;
                    for (int i = 0, len = Msp.Length; i < len; ++i)
                        isize += wi[(int)(ptr_base + Msp[i] + 1)] - wi[(int)(ptr_base + Msp[i])];
                }
            }
            else
            {
                {
                    int nsp = Msp.Length;
                    int ntm = nnz;
                    int i_ = 0;
                    int t_ = 0;
                    // With keys, the two ascending lists are merged and only common indices count:
                    // Msp {1,4,6} against keys {0,4,6,7} matches 4 and 6, giving fsize 2.
                    while (i_ < nsp && t_ < ntm)
                    {
                        if (Msp[i_] < wl[sp_base + t_]) { ++i_; }
                        else if (Msp[i_] > wl[sp_base + t_]) { ++t_; }
                        else
                        {
                            isize += wi[ptr_base + t_ + 1] - wi[ptr_base + t_];
                            ++i_; ++t_; ++fsize;
                        }
                    }
                }
            }

            int resptr_base = rs.Alloci32(fsize + 1);
            int residx_base = rs.Alloci64(isize);
            int ressp_base = rs.Alloci64(fsize);
            int rescof_base = rs.Allocf64(isize);
            int resfix_base = rs.Allocf64(fsize);

            {
                int dimsize = 1;
                for (int i = 0; i < nd; ++i) { dimsize *= wi[shape_base + i]; }
                // The result is sparse when it has fewer records than the shape has elements.
                bool issparse = fsize < dimsize;
                rs.Pushi32(!issparse ? 0 : 1);
                rs.Pushi32(isize);
                rs.Pushi32(fsize);

                int shape_base_ = rs.Alloci32(nd);
                rs.Pushi32(nd);


                int[] wi_ = rs.I32;
                long[] wl_ = rs.I64;
                double[] wf_ = rs.F64;

                int nrec = 0;
                int next_idxs_base = 0;
                wi_[resptr_base] = 0;
                for (int i = 0; i < nd; ++i)
                    wi_[shape_base_ + i] = wi[shape_base + i];

                if (!hassp_)
                {
                    for (int i = 0, len = Msp.Length; i < len; ++i)
                    {
                        int start = wi[(int)(ptr_base + Msp[i])];
                        int end = wi[(int)(ptr_base + Msp[i] + 1)];
                        for (int j = start; j < end; ++j)
                        {
                            wl_[residx_base + next_idxs_base] = wl[idxs_base + j];
                            wf_[rescof_base + next_idxs_base] = wf[cof_base + j] * Mcof[i];
                            ++next_idxs_base;
                        }

                        wi_[resptr_base + i + 1] = next_idxs_base;

                        // Terms and the constant share the scale, so the record equals Mcof[i]
                        // times operand element Msp[i].
                        wf_[resfix_base + i] = wf[(int)(fix_base + Msp[i])] * Mcof[i];
                        wl_[ressp_base + i] = Msp[i];
                    }
                }
                else
                {
                    int nsp = Msp.Length;
                    int ntm = nnz;
                    int i_ = 0;
                    int t_ = 0;
                    while (i_ < nsp && t_ < ntm)
                    {
                        if (Msp[i_] < wl[sp_base + t_]) { ++i_; }
                        else if (Msp[i_] > wl[sp_base + t_]) { ++t_; }
                        else
                        {
                            int start = wi[ptr_base + t_];
                            int end = wi[ptr_base + t_ + 1];
                            for (int j = start; j < end; ++j)
                            {
                                wl_[residx_base + next_idxs_base] = wl[idxs_base + j];
                                wf_[rescof_base + next_idxs_base] = wf[cof_base + j] * Mcof[i_];
                                ++next_idxs_base;
                            }
                            // Records are placed by nrec, the number of matches so far, not by
                            // position in Msp.
                            wi_[resptr_base + nrec + 1] = next_idxs_base;
                            wf_[resfix_base + nrec] = wf[fix_base + t_] * Mcof[i_];
                            wl_[ressp_base + nrec] = Msp[i_];
                            ++nrec;
                            ++i_; ++t_;
                        }
                    }

                }

                // A dense result drops its key array, which is the last int64 block reserved.
                if (!issparse)
                    rs.Popi64(fsize);
            }
        }


        public override string ToString()
        {
            return "ExprMulElement()";
        }

    }
} // namespace evnerel.fusion
