/*
 * Multiplies a two-dimensional affine expression E (dim0 x dim1) from the right by a constant
 * matrix M given as row-major sorted triplets of size Mdim0 x Mdim1, giving a dim0 x Mdim1
 * expression. As in the left product, the public constructor runs Validate before the base
 * constructor computes the shape. Eval evaluates E onto ws and takes one of three paths. When M
 * has fewer than Mdim0*Mdim1 entries, it builds a column index of M on xs and either merges it
 * with E's rows (sparse E) or looks E's elements up directly (dense E). When every entry of M is
 * present, it indexes Mval as a full row-major array. Each path sizes and allocates the result on
 * rs, fills it, and clears xs.
 */
#pragma warning disable 162,109
using System;
using evnerel.fusion;
	using System.Diagnostics;
	using evnerel.fusion.Utils;
		using Stream = System.IO.Stream;
		using StreamReader = System.IO.StreamReader;
		using IOException = System.IO.IOException;
	using System.Diagnostics;
namespace evnerel.fusion
{
	/// <summary>
	/// Result element (r,c) is the sum over k of E[r,k]*M[k,c]: each E element's terms are scaled
	/// by M's value, and its constant is summed the same way.
	/// </summary>
	public  class ExprMulRight : BaseExpression
	{
		private Expression Expr;
		/// <summary>
		/// Parallel triplet arrays for M; Validate requires them sorted by row, then column, with
		/// no repeats.
		/// </summary>
		private double[] Mval;
		private int[] Msubj;
		private int[] Msubi;
		private int Mdim1;
		private int Mdim0;
		/// <summary>
		/// Only Mdim1 and the operand's first dimension enter the shape; validated carries
		/// Validate's result and is otherwise unused.
		/// </summary>
		protected  internal ExprMulRight(int mdim0_, int mdim1_, int[] msubi_, int[] msubj_, double[] mval_, Expression expr_, int validated) : base(Computeshape(mdim1_, expr_.GetShape()))
			{
			    Mdim0 = mdim0_; Mdim1 = mdim1_; Msubi = msubi_; Msubj = msubj_; Mval = mval_; Expr = expr_;
			}

		public ExprMulRight(int mdim0, int mdim1, int[] msubi, int[] msubj, double[] mval, Expression expr) : this(mdim0, mdim1, msubi, msubj, mval, expr, Validate(mdim0, mdim1, msubi, msubj, mval, expr))
			{
			}
		
		public   override  void  Eval(WorkStack rs, WorkStack ws, WorkStack xs)
			{
			    // The operand is evaluated with ws and rs swapped so its result lands on ws; hassp
			    // and the first shape entry are read after Peek_expr, and each branch pops the
			    // operand later.
			    Expr.Eval(ws, rs, xs); ws.Peek_expr();
			    int nd = ws.Nd;
			    bool hassp = ws.Hassp;
			    int mnnz = Mval.Length;
			    // True when M has fewer entries than Mdim0*Mdim1. That branch indexes M by column
			    // through xs; the other branch relies on every position of M being present, so
			    // that M[k,c] is Mval[k*Mdim1+c].
			    bool dense = (mnnz < (long) Mdim0 * (long) Mdim1);
			    // First shape entry of the operand, its row count; it sizes the per-row buckets in
			    // sorti and acc.
			    int exprdim1 = ws.I32[ws.Shape_base];
			    if (dense)
			    {
			        // Counting sort of M's triplets by column: Mptr gets Mdim1+1 column starts and
			        // Mord lists triplet indices column by column, with rows ascending because
			        // triplets are row-major and placement is stable. Example: Mdim1=2,
			        // Msubj=[1,0,1]: counts [0,1,2], starts [0,1,3], Mord=[1,0,2].
			        int Mptr = xs.Alloci32(Mdim1 + 1);
			        int Mord = xs.Alloci32(mnnz);
			        int sorti = xs.Alloci32(exprdim1 + 1);
			        int[] xsi32 = xs.I32;
			        for (int i = 0, _i = Mdim1 + 1; i < _i; ++i)
			        {
			            xsi32[Mptr + i] = 0;
			        }
			        for (int i = 0, _i = mnnz; i < _i; ++i)
			        {
			            xsi32[Mptr + Msubj[i] + 1]++;
			        }
			        for (int j = 0, _j = Mdim1; j < _j; ++j)
			        {
			            xsi32[Mptr + j + 1] += xsi32[Mptr + j];
			        }
			        for (int i = 0, _i = mnnz; i < _i; ++i)
			        {
			            xsi32[Mord + xsi32[Mptr + Msubj[i]]] = i;
			            xsi32[Mptr + Msubj[i]]++;
			        }

			        // Placement advanced each start to the next column's start; shifting right and
			        // zeroing slot 0 restores them.
			        for (int j = 0, _j = Mdim1; j < _j; ++j)
			        {
			            xsi32[Mptr + Mdim1 - j] = xsi32[Mptr + Mdim1 - j - 1];
			        }
			        xsi32[Mptr] = 0;

			        // sorti is zeroed here and filled with per-row counts only when the operand is
			        // sparse.
			        for (int i = 0, _i = exprdim1 + 1; i < _i; ++i)
			        {
			            xsi32[sorti + i] = 0;
			        }

			        ws.Pop_expr();
			        int[] wsi32 = ws.I32;
			        long[] wsi64 = ws.I64;
			        double[] wsf64 = ws.F64;
			        int nd1 = ws.Nd;
			        if (nd1 != 2)
			        {
			            throw new DimensionError("Invalid operator shape for multiplication");
			        }

			        int dim0 = ws.I32[ws.Shape_base];
			        int dim1 = ws.I32[ws.Shape_base + (1)];
			        int numelem = ws.Nelem;
			        int nnz = ws.Nnz;
			        int ptrbase = ws.Ptr_base;
			        int spbase = ws.Sp_base;
			        int nidxsbase = ws.Nidxs_base;
			        int bfixbase = ws.Bfix_base;
			        int cofbase = ws.Cof_base;

			        if (hassp)
			        {
			            // Buckets operand elements by row (sp / dim1) and turns the counts into
			            // row starts. No permutation is built: elements are used in storage order,
			            // which assumes ascending sp so that each row's elements are contiguous
			            // and ordered by column.
			            for (int i = 0, _i = numelem; i < _i; ++i)
			            {
			                xsi32[sorti + (wsi64[spbase + i] / dim1) + 1]++;
			            }
			            for (int i = 0, _i = dim0; i < _i; ++i)
			            {
			                xsi32[sorti + i + 1] += xsi32[sorti + i];
			            }
			            int numacc = 0;
			            long nnzacc = 0;

			            // First pass: for each (row,col), merge the row's elements (columns from
			            // sp % dim1) with M's column col (rows from Msubi), counting result
			            // elements and terms.
			            for (int row = 0, _row = dim0; row < _row; ++row)
			            {
			                for (int col = 0, _col = Mdim1; col < _col; ++col)
			                {
			                    bool havenz = false;
			                    int lim_nzptr = xsi32[sorti + row + 1];
			                    int nzptr = xsi32[sorti + row];
			                    int lim_mptr = xsi32[Mptr + col + (1)];
			                    int mptr = xsi32[Mptr + col];
			                    while (nzptr < lim_nzptr && mptr < lim_mptr)
			                    {
			                        int ord = xsi32[Mord + mptr];
			                        // Example: row elements at columns [0,2], M column entries at
			                        // rows [2]: 0<2 advances the element, then 2==2 matches.
			                        if (wsi64[spbase + nzptr] % dim1 < Msubi[ord])
			                        {
			                            nzptr++;
			                        }
			                        else if (wsi64[spbase + nzptr] % dim1 > Msubi[ord])
			                        {
			                            mptr++;
			                        }
			                        else
			                        {
			                            nnzacc += wsi32[ptrbase + nzptr + 1] - wsi32[ptrbase + nzptr];
			                            nzptr++;
			                            mptr++;
			                            havenz = true;
			                        }
			                    }
			                    if (havenz)
			                    {
			                        numacc++;
			                    }
			                }
			            }

			            // Sparse only if some (row,col) found no match.
			            bool newsp = numacc < dim0 * Mdim1;
			            
			            // The second pass repeats the same merges, so it writes exactly numacc
			            // elements and nnzacc terms into this allocation.
			            rs.Alloc_expr(2, numacc, (int) nnzacc, newsp);
			            int ptrbase_ = rs.Ptr_base;
			            int nidxsbase_ = rs.Nidxs_base;

			            // For a dense result, positions go to a temporary i64 block that is popped
			            // after filling.
			            int sporig_ = !newsp ? rs.Alloci64(numacc) : rs.Sp_base;
			            int cofbase_ = rs.Cof_base;
			            int bfixbase_ = rs.Bfix_base;
			            int shbase_ = rs.Shape_base;

			            int[] rsi32 = rs.I32;
			            long[] rsi64 = rs.I64;
			            double[] rsf64 = rs.F64;
			            rsi32[shbase_] = dim0;
			            rsi32[shbase_ + (1)] = Mdim1;
			            int accnz = 0, acca = 0;
			            rsi32[ptrbase_] = 0;
			            for (int row = 0, _row = dim0; row < _row; ++row)
			            {
			                for (int col = 0, _col = Mdim1; col < _col; ++col)
			                {
			                    double fixacc = 0.0;
			                    int numaz = 0;
			                    bool havenz = false;
			                    int lim_nzptr = xsi32[sorti + row + 1];
			                    int nzptr = xsi32[sorti + row];
			                    int lim_mptr = xsi32[Mptr + col + (1)];
			                    int mptr = xsi32[Mptr + col];
			                    while (nzptr < lim_nzptr && mptr < lim_mptr)
			                    {
			                        int ord = xsi32[Mord + mptr];
			                        if (wsi64[spbase + nzptr] % dim1 < Msubi[ord])
			                        {
			                            nzptr++;
			                        }
			                        else if (wsi64[spbase + nzptr] % dim1 > Msubi[ord])
			                        {
			                            mptr++;
			                        }
			                        else
			                        {
			                            // A match appends the element's terms scaled by M[k,col]
			                            // and adds its constant times the same value; terms from
			                            // different matches are not combined.
			                            int nnz_in_nz = wsi32[ptrbase + nzptr + 1] - wsi32[ptrbase + nzptr];
			                            fixacc += Mval[ord] * wsf64[bfixbase + nzptr];
			                            for (int k = 0; k < nnz_in_nz; ++k)
			                            {
			                                rsi64[nidxsbase_ + accnz + numaz + k] = wsi64[nidxsbase + wsi32[ptrbase + nzptr] + k];
			                            }
			                            for (int k = 0; k < nnz_in_nz; ++k)
			                            {
			                                rsf64[cofbase_ + accnz + numaz + k] = wsf64[cofbase + wsi32[ptrbase + nzptr] + k] * Mval[ord];
			                            }
			                            numaz += nnz_in_nz;
			                            havenz = true;
			                            nzptr++;
			                            mptr++;
			                        }
			                    }
			                    if (havenz)
			                    {
			                        // accnz advances only for kept elements, and positions
			                        // row*Mdim1+col are emitted in ascending order.
			                        accnz += numaz;
			                        rsi32[ptrbase_ + acca + 1] = accnz;
			                        rsf64[bfixbase_ + acca] = fixacc;
			                        rsi64[sporig_ + acca] = row * Mdim1 + col;
			                        acca++;
			                    }
			                }
			            }
			            if (!newsp)
			            {
			                // Releases the temporary position block.
			                rs.Popi64(numacc);
			            }
			            // END SPARSE RIGHT
			        }
			        else
			        {
			            // DENSE RIGHT
			            int total_numacc = dim0 * Mdim1;
			            // Dense operand: every (row,col) becomes an element, even when column col
			            // of M is empty, so newsp below is false and positions go to the temporary
			            // block.
			            int total_nnz = 0;
			            for (int row = 0, _row = dim0; row < _row; ++row)
			            {
			                for (int col = 0, _col = Mdim1; col < _col; ++col)
			                {
			                    for (int k = xsi32[Mptr + col], _k = xsi32[Mptr + col + (1)]; k < _k; ++k)
			                    {
			                        int ord = xsi32[Mord + k];
			                        // Dense operand element (row,k) sits at index row*dim1+k,
			                        // where k is the triplet's row Msubi.
			                        int nzptr = row * dim1 + Msubi[ord];
			                        total_nnz += wsi32[ptrbase + nzptr + 1] - wsi32[ptrbase + nzptr];
			                    }
			                }
			            }
			            bool newsp = total_numacc < dim0 * Mdim1;
			            if (total_nnz > System.Int32.MaxValue)
			            {
			                throw new evnerel.fusion.LengthError("Maximum number of nonzeros exceede in multiplication");
			            }

			            rs.Alloc_expr(2, total_numacc, (int) total_nnz, newsp);
			            int ptrbase_ = rs.Ptr_base;
			            int nidxsbase_ = rs.Nidxs_base;

			            int sporig_ = !newsp ? rs.Alloci64(total_numacc) : rs.Sp_base;
			            int cofbase_ = rs.Cof_base;
			            int bfixbase_ = rs.Bfix_base;
			            int shbase_ = rs.Shape_base;

			            int[] rsi32 = rs.I32;
			            long[] rsi64 = rs.I64;
			            double[] rsf64 = rs.F64;
			            rsi32[shbase_] = dim0;
			            rsi32[shbase_ + (1)] = Mdim1;

			            int accnz = 0;
			            int acca = 0;
			            rsi32[ptrbase_] = 0;
			            for (int row = 0, _row = dim0; row < _row; ++row)
			            {
			                for (int col = 0, _col = Mdim1; col < _col; ++col)
			                {
			                    int inptr = row * dim1;
			                    double fixacc = 0.0;
			                    for (int k = xsi32[Mptr + col], _k = xsi32[Mptr + col + (1)]; k < _k; ++k)
			                    {
			                        int ord = xsi32[Mord + k];
			                        int nzptr = inptr + Msubi[ord];
			                        int p0 = wsi32[ptrbase + nzptr];
			                        int nnz_in_nz = wsi32[ptrbase + nzptr + 1] - wsi32[ptrbase + nzptr];
			                        for (int i = 0, _i = nnz_in_nz; i < _i; ++i)
			                        {
			                            rsi64[nidxsbase_ + accnz + i] = wsi64[nidxsbase + p0 + i];
			                        }
			                        for (int i = 0, _i = nnz_in_nz; i < _i; ++i)
			                        {
			                            rsf64[cofbase_ + accnz + i] = wsf64[cofbase + p0 + i] * Mval[ord];
			                        }
			                        // Constant of the result element sums each used element's
			                        // constant times M[k,col].
			                        fixacc += wsf64[bfixbase+nzptr] * Mval[ord];
			                        accnz += nnz_in_nz;
			                    }
			                    rsi32[ptrbase_ + acca + 1] = accnz;
			                    rsf64[bfixbase_ + acca] = fixacc;
			                    rsi64[sporig_ + acca] = row * Mdim1 + col;
			                    acca++;
			                }
			            }
			            if (!newsp)
			            {
			                // Releases the temporary position block.
			                rs.Popi64(total_numacc);
			            }
			            // END DENSE RIGHT
			        }
			        // Scratch built from M's column index is released.
			        xs.Clear();
			    }
			    else
			    {
			        // Full M: acc gets one bucket per operand row plus one and is zeroed before
			        // the operand is popped.
			        int acc = xs.Alloci32(exprdim1 + 1);
			        int[] xsi32 = xs.I32;

			        for (int i = 0, _i = exprdim1 + 1; i < _i; ++i)
			        {
			            xsi32[acc + i] = 0;
			        }
			        
			        ws.Pop_expr();

			        int[] wsi32 = ws.I32;
			        long[] wsi64 = ws.I64;
			        double[] wsf64 = ws.F64;
			        int nd1 = ws.Nd;
			        int numelem = ws.Nelem;
			        int nnz = ws.Nnz;
			        bool hassp1 = ws.Hassp;
			        int nnzast = nnz;
			        int ptr = numelem;

			        int shbase = ws.Shape_base;
			        int ptrbase = ws.Ptr_base;
			        int spbase = ws.Sp_base;
			        int nidxsbase = ws.Nidxs_base;
			        int bfixbase = ws.Bfix_base;
			        int cofbase = ws.Cof_base;

			        int m0 = wsi32[shbase + (0)];
			        int n1 = wsi32[shbase + (1)];
			        if (nd1 != 2)
			        {
			            throw new DimensionError("Invalid operator shape for multiplication");
			        }

			        int[] xinti32_ = ws.I32;
			        long[] xint64_ = ws.I64;
			        double[] xintf64_ = ws.F64;

			        // Every E element contributes to all Mdim1 elements of its row, so the result
			        // is dense with m0*Mdim1 elements and nnz*Mdim1 terms, counted in a long and
			        // checked against Int32.MaxValue. Example: 10 terms with Mdim1=3 give 30.
			        int nacc = m0 * Mdim1;
			        long presum_num = (long) nnz * (long) Mdim1;
			        bool newsp = false;
			        int new_nd = 2;
			        if (presum_num > System.Int32.MaxValue)
			        {
			            throw new evnerel.fusion.LengthError("Maximum number of nonzeros exceede in multiplication");
			        }

			        rs.Alloc_expr(new_nd, nacc, (int) presum_num, newsp);
			        int[] rsi32 = rs.I32;
			        long[] rsi64 = rs.I64;
			        double[] rsf64 = rs.F64;
			        int shape_base = rs.Shape_base;
			        int ptr_base = rs.Ptr_base;
			        int nidxs_base = rs.Nidxs_base;
			        int sp_base = rs.Sp_base;
			        int cof_base = rs.Cof_base;
			        int bfix_base = rs.Bfix_base;

			        rsi32[shape_base] = m0;
			        rsi32[shape_base + (1)] = Mdim1;

			        int cur = 0;
			        int acca = 0;
			        rsi32[ptr_base] = 0;
			        if (hassp1)
			        {
			            // Row starts for the sparse operand, built as for sorti; elements of a row
			            // are read in storage order.
			            for (int i = 0, _i = numelem; i < _i; ++i)
			            {
			                xsi32[(int) (acc + xint64_[spbase + i] / n1 + 1)]++;
			            }
			            for (int i = 0, _i = m0; i < _i; ++i)
			            {
			                xsi32[acc + i + 1] += xsi32[acc + i];
			            }
			            for (int row = 0, _row = m0; row < _row; ++row)
			            {
			                for (int col = 0, _col = Mdim1; col < _col; ++col)
			                {
			                    double fixacc = 0.0;
			                    int numz = 0;
			                    for (int nzptr = xsi32[acc + row], _nzptr = xsi32[acc + row + (1)]; nzptr < _nzptr; ++nzptr)
			                    {
			                        // The element's column k=sp % n1 is M's row, so M[k,col] is
			                        // Mval[k*Mdim1+col]. Example: n1=4, Mdim1=3, sp=6 and col=1
			                        // give k=2 and Mval[7].
			                        long Mptr = col + xint64_[spbase + nzptr] % n1 * Mdim1;
			                        fixacc += xintf64_[bfixbase + nzptr] * Mval[(int) (Mptr)];
			                        for (int z = xinti32_[ptrbase + nzptr], _z = xinti32_[ptrbase + nzptr + (1)]; z < _z; ++z)
			                        {
			                            rsi64[nidxs_base + cur + numz] = xint64_[nidxsbase + z];
			                            rsf64[cof_base + cur + numz] = xintf64_[cofbase + z] * Mval[(int) (Mptr)];
			                            numz++;
			                        }
			                    }
			                    cur += numz;
			                    // Every (row,col) gets an element, possibly with no terms and
			                    // constant 0, since the result is allocated dense.
			                    rsi32[ptr_base + acca + 1] = cur;
			                    rsf64[bfix_base + acca] = fixacc;
			                    acca++;
			                }
			            }
			            
			        }
			        else
			        {
			            for (int row = 0, _row = m0; row < _row; ++row)
			            {
			                for (int col = 0, _col = Mdim1; col < _col; ++col)
			                {
			                    double fixacc = 0.0;
			                    int numz = 0;
			                    for (int i = 0, _i = n1; i < _i; ++i)
			                    {
			                        // Dense operand: element (row,i) is row*n1+i and M[i,col] is
			                        // Mval[col+i*Mdim1].
			                        int nzptr = row * n1 + i;
			                        long Mptr = col + i * Mdim1;
			                        fixacc += wsf64[bfixbase + nzptr] * Mval[(int) (Mptr)];
			                        for (int z = wsi32[ptrbase + nzptr], _z = wsi32[ptrbase + nzptr + (1)]; z < _z; ++z)
			                        {
			                            rsi64[nidxs_base + cur + numz] = wsi64[nidxsbase + z];
			                            rsf64[cof_base + cur + numz] = wsf64[cofbase + z] * Mval[(int) (Mptr)];
			                            numz++;
			                        }
			                    }
			                    cur += numz;
			                    rsi32[ptr_base + acca + 1] = cur;
			                    rsf64[bfix_base + acca] = fixacc;
			                    acca++;
			                }
			            }
			        }
			        // Scratch on xs is released; the result stays on rs.
			        xs.Clear();
			    }
			}
		
		/// <summary>
		/// Returns {ds[0], d0} for a matrix operand and {1, d0} for a one-dimensional one, where d0
		/// is M's column count; no check is done here.
		/// </summary>
		private static int[] Computeshape(int d0, int[] ds)
			{
			    if (ds.Length == 1)
			    {
			        return new int[]{1, d0};
			    }
			    else
			    {
			        return new int[]{ds[0], d0};
			    }
			}
		/// <summary>
		/// Requires a matrix operand with non-negative sizes whose column count equals M's row
		/// count, equal-length triplet arrays, every entry in range, and entries strictly
		/// increasing in (row, column) order. The order scan runs even after a range error, but the
		/// range error is thrown first. Returns 1 so it can serve as a constructor argument.
		/// </summary>
		private static int Validate(int mdim0, int mdim1, int[] msubi, int[] msubj, double[] mval, Expression expr)
			{
			    int[] shape = expr.GetShape();
			    if (shape.Length != 2)
			    {
			        throw new DimensionError("Invalid operand dimensions");
			    }
			    int dim0 = shape[0];
			    int dim1 = shape[1];
			    if (mdim0 < 0 || mdim1 < 0 || dim0 < 0 || dim1 < 0)
			    {
			        throw new DimensionError("Invalid operand dimensions");
			    }
			    if (mdim0 != dim1)
			    {
			        throw new DimensionError("Mismatching operand dimensions");
			    }
			    if (msubi.Length != msubj.Length || msubi.Length != mval.Length)
			    {
			        throw new LengthError("Invalid matrix data");
			    }
			    int mnnz = msubi.Length;
			    bool badorder = false, badboundary = false;
			    for (int i = 0, _i = mnnz; i < _i; ++i)
			    {
			        badboundary = badboundary || msubi[i] < 0 || msubi[i] >= mdim0 || msubj[i] < 0 || msubj[i] >= mdim1;
			    }
			    for (int i = 0, _i = mnnz - 1; i < _i; ++i)
			    {
			        badorder = badorder || msubi[i] > msubi[i + 1] || (msubi[i] == msubi[i + 1] && msubj[i] >= msubj[i + 1]);
			    }
			    if (badboundary)
			    {
			        throw new LengthError("Invalid matrix data");
			    }
			    if (badorder)
			    {
			        throw new LengthError("Unsorted matrix data");
			    }
			    return 1;
			}
		public override string ToString()
			{
			    return new evnerel.fusion.Utils.StringBuffer().A("ExprMulRight(M,").A(Expr.ToString()).A(")").ToString();
			} // ToString()
	} // class ExprMulRight
	
} // namespace
