/*
 * Computes the diagonal of the product of a constant sparse matrix M (mdim0 by mdim1, given as
 * row, column, value triplets) with a two-dimensional expression E of shape mdim1 by mdim0. The
 * result is a one-dimensional expression of length mdim0 whose entry i sums M[i,j] times E[j,i].
 * The public constructor runs Validate before the protected one stores the fields, so rejected
 * input never yields an instance. Eval evaluates E onto ws and builds M's row pointers in ws
 * scratch space. It then takes one of two paths, depending on whether E's records carry sparsity
 * keys, and writes the result onto rs.
 */
using System;

namespace evnerel.fusion
{
    public class ExprMulDiagLeft : BaseExpression
    {
        private Expression Expr;
        private Double[] Mval;
        private int[] Msubj;
        private int[] Msubi;
        private int Mdim1;
        private int Mdim0;
        protected internal ExprMulDiagLeft(int mdim0, int mdim1, int[] msubi, int[] msubj, Double[] mval, Expression expr, int validated)
            : base(new int[] { mdim0 })
        {
            this.Mdim0 = mdim0;
            this.Mdim1 = mdim1;
            this.Msubi = msubi;
            this.Msubj = msubj;
            this.Mval = mval;
            this.Expr = expr;
        }

        public ExprMulDiagLeft(int mdim0, int mdim1, int[] msubi, int[] msubj, Double[] mval, Expression expr)
            : this(mdim0, mdim1, msubi, msubj, mval, expr, Validate(mdim0, mdim1, msubi, msubj, mval, expr))
        { }
        /// <summary>
        /// Requires E to be two-dimensional with shape (mdim1, mdim0) and the triplet arrays to
        /// have equal lengths. Every entry must lie inside the matrix, and entries must be strictly
        /// increasing by row and then column, which also rules out duplicates. An empty triplet
        /// list passes. Both flags are collected before any throw, so out-of-range data is reported
        /// ahead of unsorted data. The returned 1 is passed on as the validated argument.
        /// </summary>
        private static int Validate(int mdim0, int mdim1, int[] msubi, int[] msubj, Double[] mval, Expression expr)
        {
            int[] shape = expr.GetShape();
            if (shape.Length != 2)
                throw new DimensionError("Invalid operand dimensions");
            int n = shape[0];
            int m = shape[1];

            if (mdim0 < 0 || mdim1 < 0) throw new DimensionError("Invalid operand dimensions");
            if (mdim1 != n || mdim0 != m) throw new DimensionError("Mismatching operand dimensions");
            if (msubi.Length != msubj.Length || msubi.Length != mval.Length) throw new LengthError("Invalid matrix data");
            int nelm = msubi.Length;

            bool oor = false;
            bool unsorted = false;
            for (int i = 0, n_ = nelm; i < n_; ++i)
            { if (msubi[i] < 0 || msubi[i] >= mdim0 || msubj[i] < 0 || msubj[i] >= mdim1) oor = true; }
            for (int i = 0, n_ = nelm - 1; i < n_; ++i)
            { if (msubi[i] > msubi[i + 1] || msubi[i] == msubi[i + 1] && msubj[i] >= msubj[i + 1]) unsorted = true; }

            if (oor) throw new LengthError("Invalid matrix data");
            if (unsorted) throw new LengthError("Unsorted matrix data");
            return 1;
        }
        public override void Eval(WorkStack rs, WorkStack ws, WorkStack xs)
        {
            // E is evaluated into ws with rs as its scratch, and its header then starts with E's
            // dimension count, which must be 2.
            Expr.Eval(ws, rs, xs);
            if (ws.Peeki32() != 2)
            { throw new DimensionError("Invalid operator shape for multiplication"); }

            int mdim = Msubi.Length;


            int rowrow__ptr_base = 9999;
            int rownz_base = 9999;
            int temp_size = 0;

            // The word at offset 5 of E's header is later popped as iscodefixed, so the bucket
            // arrays reserved here exist exactly when the bucket path runs and replace the 9999
            // placeholders it reads. Their sizes come from the words at offsets 1 and 3, which are
            // later popped as rowrow_base and rownomc_base.
            int ptr_hassp = ws.Peeki32(5);

            // space for buckets
            if (ptr_hassp != 0)
            {
                int expr_nd = ws.Peeki32(1);
                int expr_numnz = ws.Peeki32(3);
                rowrow__ptr_base = ws.Alloci32(expr_nd + 1);
                rownz_base = ws.Alloci32(expr_numnz);
                temp_size += expr_numnz + expr_nd + 1;
            }

            // this is where we gather stuff in rows
            int resptr_base = ws.Alloci32(Mdim0 + 1);
            temp_size += Mdim0 + 1;
            // temp_size counts every int reserved above, so this pop puts E's header back on top
            // for the pops below, while the computed bases still index ws.I32.
            ws.Popi32(temp_size);

            int[] wi = ws.I32;
            long[] wl = ws.I64;
            double[] wf = ws.F64;

            // buckets are embedded together

            // count elements in each row of the matrix
            for (int i = 0, len = Mdim0 + 1; i < len; ++i)
                wi[resptr_base + i] = 0;
            // Counting sort of M's rows into start offsets: each entry bumps slot row+1, then the
            // running sum turns counts into starts. For Msubi {0,0,2} and Mdim0 3, counts
            // [0,2,0,1] become [0,2,2,3], so row 0 owns entries 0 and 1, row 1 owns none, and row
            // 2 owns entry 2.
            for (int i = 0, len = mdim; i < len; ++i)
                wi[resptr_base + Msubi[i] + 1]++;
            for (int i = 0, len = Mdim0; i < len; ++i)
                wi[resptr_base + i + 1] += wi[resptr_base + i];


            int rowsp_base = ws.Popi32();
            int rowrow_base = ws.Popi32();
            int rowcof_base = ws.Popi32();
            int rownomc_base = ws.Popi32();
            int expr_ptr_base = ws.Popi32();

            int iscodefixed = ws.Popi32();
            bool isCodeFixed = iscodefixed != 0;

            // E's arrays are popped in this order: per-record term pointers, int64 keys only when
            // present, int64 term indices, one float per record used as the constant, and one
            // float per term used as the coefficient.
            int expr_nidx = ws.Popi32(rownomc_base + 1);
            int expr_sp = !isCodeFixed ? 9999 : ws.Popi64(rownomc_base);
            int expr_fix = ws.Popi64(expr_ptr_base);
            int expr_cof = ws.Popf64(rownomc_base);
            int expr_bfix = ws.Popf64(expr_ptr_base);

            { // the result always has mdim0 rows
                // Without keys every element of E has a record, addressed as j * rowrow_base + i
                // for element (j, i).
                if (!isCodeFixed)
                {
                    // The first pass only sizes the result; nrecord counts the nonempty rows of M,
                    // and each such row yields a record even if its E records have no terms.
                    int numnz = 0;
                    for (int jj = 0, len = Msubi.Length; jj < len; ++jj)
                    {
                        int E_idx = Msubj[jj] * rowrow_base + Msubi[jj];
                        numnz += wi[expr_nidx + E_idx + 1] - wi[expr_nidx + E_idx];
                    }

                    int nrecord = 0;
                    for (int i = 0, len = Mdim0; i < len; ++i)
                        if (wi[resptr_base + i] < wi[resptr_base + i + 1])
                            ++nrecord;

                    bool isSparse = nrecord < Mdim0;
                    rs.Alloc_expr(1, nrecord, numnz, isSparse);

                    int resptr_base_ = rs.Ptr_base;
                    int residxs_base_ = rs.Nidxs_base;
                    // A dense result has no key array, so a scratch int64 block takes the row
                    // writes below and is popped again at the end.
                    int ressp_base_ = !isSparse ? rs.Alloci64(nrecord) : rs.Sp_base;
                    int rescof_base_ = rs.Cof_base;
                    int resfix_base_ = rs.Bfix_base;
                    rs.I32[rs.Shape_base] = Mdim0;

                    int[] wi_ = rs.I32;
                    long[] wl_ = rs.I64;
                    double[] wf_ = rs.F64;

                    wi_[resptr_base_] = 0;

                    int rec = 0;
                    int nzc = 0;
                    // For M[i,j] = 2 and an E record 3x + 1, this emits x with coefficient 6 and
                    // adds 2 to fix.
                    for (int i = 0, len = Mdim0; i < len; ++i)
                    {
                        if (wi[resptr_base + i] < wi[resptr_base + i + 1])
                        {
                            double fix = 0.0;
                            for (int jj = wi[resptr_base + i], jj1 = wi[resptr_base + i + 1]; jj < jj1; ++jj)
                            {
                                int j = Msubj[jj];
                                int E_idx = j * rowrow_base + i;
                                // add terms in column E_idx
                                for (int kk = wi[expr_nidx + E_idx], kk1 = wi[expr_nidx + E_idx + 1]; kk < kk1; ++kk)
                                {
                                    wl_[residxs_base_ + nzc] = wl[expr_fix + kk];
                                    wf_[rescof_base_ + nzc] = wf[expr_bfix + kk] * Mval[jj];
                                    ++nzc;
                                }
                                fix += wf[expr_cof + E_idx] * Mval[jj];
                            }
                            wf_[resfix_base_ + rec] = fix;
                            wl_[ressp_base_ + rec] = i;
                            wi_[resptr_base_ + rec + 1] = nzc;
                            ++rec;
                        }
                    }
                    if (!isSparse)
                        rs.Popi64(nrecord);
                }
                else
                {
                    // acquire expr records accesible by col
                    for (int i = 0, len = rowrow_base + 1; i < len; ++i) { wi[rowrow__ptr_base + i] = 0; }
                    // Records are bucketed by key modulo rowrow_base, so each bucket lists, in
                    // stored order, the records of one column.
                    for (int i = 0, len = rownomc_base; i < len; ++i) { wi[(int)(rowrow__ptr_base + wl[expr_sp + i] % rowrow_base + 1)]++; }
                    for (int i = 0, len = rowrow_base; i < len; ++i) { wi[rowrow__ptr_base + i + 1] += wi[rowrow__ptr_base + i]; }
                    for (int i = 0, len = rownomc_base; i < len; ++i)
                    {
                        long ij = wl[expr_sp + i] % rowrow_base;
                        wi[rownz_base + wi[(int)(rowrow__ptr_base + ij)]] = i;
                        wi[(int)(rowrow__ptr_base + ij)]++;
                    }
                    // The fill advanced each bucket start to the next one's start, so shifting
                    // every pointer up a slot restores them: counts [2,1] give [0,2,3], the fill
                    // leaves [2,3,3], and the shift returns [0,2,3].
                    for (int i = 0, len = rowrow_base; i < len; ++i) { wi[rowrow__ptr_base + rowrow_base - i] = wi[rowrow__ptr_base + rowrow_base - i - 1]; }
                    wi[rowrow__ptr_base + 0] = 0;

                    int resptr_size = 0;
                    int residx_size = 0;
                    {
                        int mrecord = 0;
                        int nnz = 0;
                        // Row i's column indices are merged with bucket i, comparing Msubj against
                        // key divided by rowrow_base and advancing the smaller side; every match
                        // is found only when both sequences ascend.
                        for (int i = 0, len = Mdim0; i < len; ++i)
                        {
                            int ki = wi[rowrow__ptr_base + i + 1]; int k = wi[rowrow__ptr_base + i];
                            int ji = wi[resptr_base + i + 1]; int j = wi[resptr_base + i];
                            bool found = false;
                            while (j < ji && k < ki)
                            {
                                int jj = wi[rownz_base + k]; long ll = wl[expr_sp + jj] / rowrow_base;
                                if (Msubj[j] < ll) { ++j; }
                                else if (Msubj[j] > ll) { ++k; }
                                else
                                {
                                    found = true;
                                    nnz += wi[expr_nidx + jj + 1] - wi[expr_nidx + jj]; ++j; ++k;
                                }
                            }

                            // Unlike the dense path, a row yields a record only when a stored M
                            // entry meets a stored E record.
                            if (found) { ++mrecord; }
                        }
                        resptr_size = mrecord;
                        residx_size = nnz;
                    }

                    int nrecord = resptr_size;
                    int nnz_ = residx_size;

                    bool isSparse = nrecord < Mdim0;

                    int resptr_base_ = rs.Alloci32(nrecord + 1);
                    int residx_base_ = rs.Alloci64(nnz_);
                    int resrow_base_ = rs.Alloci64(nrecord);
                    int rescof_base_ = rs.Allocf64(nnz_);
                    int resfix_base_ = rs.Allocf64(nrecord);

                    // The header is pushed as sparse flag, term count, record count, shape, then
                    // dimension count on top.
                    rs.Pushi32(!isSparse ? 0 : 1);
                    rs.Pushi32(nnz_);
                    rs.Pushi32(nrecord);
                    rs.Pushi32(Mdim0);
                    rs.Pushi32(1);

                    int[] wi_ = rs.I32;
                    long[] wl_ = rs.I64;
                    double[] wf_ = rs.F64;

                    wi_[resptr_base_] = 0;

                    int rec = 0;
                    int nzc = 0;
                    // The second pass repeats the same merge, copying the matched records' terms
                    // scaled by M's value and summing their constants.
                    for (int i = 0, len = Mdim0; i < len; ++i)
                    {
                        int ki = wi[rowrow__ptr_base + i + 1]; int k = wi[rowrow__ptr_base + i];
                        int ji = wi[resptr_base + i + 1]; int j = wi[resptr_base + i];
                        bool recf = false;
                        double fix = 0;
                        while (j < ji && k < ki)
                        {
                            int jj = wi[rownz_base + k]; long ll = wl[expr_sp + jj] / rowrow_base;

                            if (Msubj[j] < ll) { ++j; }
                            else if (Msubj[j] > ll) { ++k; }
                            else
                            {
                                recf = true;
                                for (int kk = wi[expr_nidx + jj], kk1 = wi[expr_nidx + jj + 1]; kk < kk1; ++kk)
                                {
                                    wl_[residx_base_ + nzc] = wl[expr_fix + kk];
                                    wf_[rescof_base_ + nzc] = wf[expr_bfix + kk] * Mval[j];
                                    ++nzc;
                                }
                                fix += wf[expr_cof + jj] * Mval[j];
                                ++j; ++k;
                            }
                        }

                        if (recf)
                        {
                            wl_[resrow_base_ + rec] = i;
                            wf_[resfix_base_ + rec] = fix;
                            wi_[resptr_base_ + rec + 1] = nzc;
                            ++rec;
                        }
                    }

                    if (!isSparse)
                        rs.Popi64(nrecord);
                }
            }
        }

        public override string ToString()
        {
            return "ExprMulDiagLeft()";
        }
    }
} // namespace evnerel.fusion
