/*
 * Multiplies a scalar expression by a constant sparse matrix of mdim0 by mdim1, given as sorted
 * triplets. The result is a sparse two-dimensional expression with one record per stored entry,
 * each a scaled copy of the scalar. Validate runs before the protected constructor stores the
 * fields, and Eval evaluates the scalar onto ws and writes the result onto rs.
 */
using System;

namespace evnerel.fusion
{
    public class ExprScalarMul : BaseExpression
    {
        private Expression Expr;
        private Double[] Mval;
        private int[] Msubj;
        private int[] Msubi;
        private int Mdim1;
        private int Mdim0;
        protected internal ExprScalarMul(int mdim0, int mdim1, int[] msubi, int[] msubj, Double[] mval, Expression expr, int validated)
            : base(new int[] { mdim0, mdim1 })
        {
            this.Mdim0 = mdim0;
            this.Mdim1 = mdim1;
            this.Msubi = msubi;
            this.Msubj = msubj;
            this.Mval = mval;
            this.Expr = expr;
        }

        public ExprScalarMul(int mdim0, int mdim1, int[] msubi, int[] msubj, Double[] mval, Expression expr)
            : this(mdim0, mdim1, msubi, msubj, mval, expr, Validate(mdim0, mdim1, msubi, msubj, mval, expr))
        {
        }

        /// <summary>
        /// Requires a zero-dimensional operand, nonnegative dimensions, equal triplet lengths,
        /// in-range entries and strict row-then-column order. Out-of-range data is reported first,
        /// and the returned 1 becomes the validated argument.
        /// </summary>
        private static int Validate(int mdim0, int mdim1, int[] msubi, int[] msubj, Double[] mval, Expression expr)
        {
            int nd = expr.GetND();
            if (nd != 0)
                throw new DimensionError("Invalid operand dimensions");
            if (mdim0 < 0 || mdim1 < 0) throw new DimensionError("Invalid operand dimensions");
            if (msubi.Length != msubj.Length || msubi.Length != mval.Length) throw new LengthError("Invalid matrix data");
            int nelm = msubi.Length;

            bool oor = false;
            bool unsorted = false;
            for (int i = 0, n_ = nelm; i < n_; ++i)
                if (msubi[i] < 0 || msubi[i] >= mdim0 || msubj[i] < 0 || msubj[i] >= mdim1) oor = true;
            for (int i = 0, n_ = nelm - 1; i < n_; ++i)
                if (msubi[i] > msubi[i + 1] || (msubi[i] == msubi[i + 1] && msubj[i] >= msubj[i + 1])) unsorted = true;

            if (oor) throw new LengthError("Invalid matrix data");
            if (unsorted) throw new LengthError("Unsorted matrix data");
            return 1;
        }

        public override void Eval(WorkStack rs, WorkStack ws, WorkStack xs)
        {
            Expr.Eval(ws, rs, xs);

            // Pop_expr exposes the operand's counts and block bases through the ws properties read
            // below.
            ws.Pop_expr();

            int nd = ws.Nd;
            int n = ws.Nelem;
            int nnz = ws.Nnz;
            bool hassp = ws.Hassp;

            int ptr_base = ws.Ptr_base;
            int sp_base = ws.Sp_base;
            int idxs_base = ws.Nidxs_base;
            int fix_base = ws.Bfix_base;
            int cof_base = ws.Cof_base;


            long[] wl = ws.I64;
            double[] wf = ws.F64;

            int mnnz = Mval.Length;

            // The dimension count is checked again on the evaluated operand, since Validate saw it
            // only at construction.
            if (nd != 0)
                throw new DimensionError("Invalid expression shape");

            // An operand with no records gives an empty sparse result that still carries the
            // matrix shape.
            if (n == 0)
            {
                rs.Alloc_expr(2, 0, 0, true);
                rs.I32[rs.Shape_base] = Mdim0;
                rs.I32[rs.Shape_base + 1] = Mdim1;
            }
            else
            {
                // Each of the mnnz entries gets a record holding all nnz operand terms, so the
                // term block is mnnz * nnz long.
                rs.Alloc_expr(2, mnnz, mnnz * nnz, true);

                int ptr_base_ = rs.Ptr_base;
                int idxs_base_ = rs.Nidxs_base;
                int sp_base_ = rs.Sp_base;
                int cof_base_ = rs.Cof_base;
                int fix_base_ = rs.Bfix_base;
                int shape_base_ = rs.Shape_base;
                int[] wi_ = rs.I32;
                long[] wl_ = rs.I64;
                double[] wf_ = rs.F64;

                wi_[shape_base_] = Mdim0;
                wi_[shape_base_ + 1] = Mdim1;

                int idx_pos = 0;
                wi_[ptr_base_] = 0;
                for (int i = 0, len = mnnz; i < len; ++i)
                {
                    for (int j = 0, len2 = nnz; j < len2; ++j)
                    {
                        wl_[idxs_base_ + idx_pos] = wl[idxs_base + j];
                        wf_[cof_base_ + idx_pos] = wf[cof_base + j] * Mval[i];

                        ++idx_pos;
                    }

                    // The key is the row-major index, computed in long: entry (1, 2) with Mdim1 4
                    // gives 6. The constant comes from the operand's first record.
                    wl_[sp_base_ + i] = (long)Msubi[i] * Mdim1 + Msubj[i];
                    wf_[fix_base_ + i] = Mval[i] * wf[fix_base];
                    wi_[ptr_base_ + i + 1] = idx_pos;
                }
            }
        }

        public override string ToString()
        {
            return new evnerel.fusion.Utils.StringBuffer()
                .A("ExprScalarMul(M,").A(Expr.ToString()).A(")")
                .ToString();
        }
    }
} // namespace evnerel.fusion
