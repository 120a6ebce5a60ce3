/*
 * Multiplies a constant sparse matrix M (Mdim0 x Mdim1, given as triplets Msubi, Msubj, Mval) from
 * the left onto a two-dimensional affine expression E, giving an Mdim0 x exprdim1 expression. The
 * public constructor runs Validate and then Computeshape before the fields are stored, so Eval can
 * assume the triplets are in range, strictly ordered by (row, column) and free of repeats. Eval
 * evaluates E onto ws and walks the data once to count result elements and terms. It then
 * allocates the result on rs and walks the same way again to fill it, using xs for scratch and
 * clearing xs at the end. Each result element concatenates the terms of the E elements it uses,
 * scaled by M's values, and sums their constants the same way.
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
	/// Result element (i,j) is the sum over k of M[i,k]*E[k,j], and only the stored triplets of M
	/// take part.
	/// </summary>
	public  class ExprMulLeft : BaseExpression
	{
		private Expression Expr;
		/// <summary>
		/// Mval, Msubj and Msubi are parallel: entry t of M is Mval[t] at row Msubi[t], column
		/// Msubj[t].
		/// </summary>
		private double[] Mval;
		private int[] Msubj;
		private int[] Msubi;
		private int Mdim1;
		private int Mdim0;
		/// <summary>
		/// The validated argument only carries Validate's result and its value is not used; the
		/// shape comes from Computeshape.
		/// </summary>
		protected  internal ExprMulLeft(int mdim0_, int mdim1_, int[] msubi_, int[] msubj_, double[] mval_, Expression expr_, int validated) : base(Computeshape(mdim0_, mdim1_, expr_.GetShape()))
			{
			    Mdim0 = mdim0_; Mdim1 = mdim1_; Msubi = msubi_; Msubj = msubj_; Mval = mval_; Expr = expr_;
			}

		/// <summary>
		/// Validate runs as an argument to the chained constructor, so bad input is rejected before
		/// Computeshape is reached.
		/// </summary>
		public ExprMulLeft(int mdim0, int mdim1, int[] msubi, int[] msubj, double[] mval, Expression expr) : this(mdim0, mdim1, msubi, msubj, mval, expr, Validate(mdim0, mdim1, msubi, msubj, mval, expr))
			{
			}
		
		/// <summary>
		/// Element layout used throughout: the terms of element e span ptr[e]..ptr[e+1] in nidxs
		/// (variable indices) and cof (coefficients), bfix[e] is its constant, and when hassp is
		/// set sp[e] is its linear position row*dim1+col.
		/// </summary>
		public   override  void  Eval(WorkStack rs, WorkStack ws, WorkStack xs)
			{
			    // The operand is evaluated with ws and rs swapped, so its result lands on ws with
			    // rs as its work stack; the fields below are read after Pop_expr.
			    Expr.Eval(ws, rs, xs);
			    ws.Pop_expr();
			    int nd = ws.Nd;
			    int nnz = ws.Nnz;
			    int numelem = ws.Nelem;
			    bool hassp = ws.Hassp;
			    int shbase = ws.Shape_base;
			    int ptrbase = ws.Ptr_base;
			    int spbase = ws.Sp_base;
			    int nidxsbase = ws.Nidxs_base;
			    int bfixbase = ws.Bfix_base;
			    int cofbase = ws.Cof_base;

			    int[] wsi32 = ws.I32;
			    long[] wsi64 = ws.I64;
			    double[] wsf64 = ws.F64;
			    // Validate checked the declared shape; this checks the evaluated operand.
			    if (nd != 2)
			    {
			        throw new DimensionError("Invalid operator shape for multiplication");
			    }

			    // These scratch offsets are assigned and read only when the operand is sparse
			    // (hassp).
			    int sortibase_ = 9999, sortubase_ = 9999, sorttbase_ = 9999;
			    int exprdim0 = wsi32[shbase];
			    int exprdim1 = wsi32[shbase + (1)];

			    int mnnz = Msubi.Length;
			    // False when M stores all Mdim0*Mdim1 entries; since Validate forbids repeats and
			    // out-of-range entries, every position is then present in row-major order and
			    // M[i,k] is Mval[i*Mdim1+k].
			    bool MisSparse = mnnz < (long) Mdim0 * (long) Mdim1;
			    int newnd_ = 0;
			    long newnnz_ = 0;
			    // Counting sort of the operand's elements by column (sp % exprdim1): sortt gets
			    // column starts and sorti lists element indices column by column. Example with
			    // exprdim1=3 and sp=[1,3,4,8] (columns 1,0,1,2): counts give [0,1,2,1], prefix
			    // sums [0,1,3,4], placement yields sorti=[1,0,2,3] and leaves sortt=[1,3,4,4].
			    if (hassp)
			    {
			        sortibase_ = xs.Alloci32(numelem);
			        sortubase_ = xs.Alloci32(numelem);
			        sorttbase_ = xs.Alloci32(exprdim1 + 1);
			        int[] xsi32 = xs.I32;
			        for (int i = 0, _i = exprdim1 + 1; i < _i; ++i)
			        {
			            xsi32[sorttbase_ + i] = 0;
			        }
			        for (int i = 0, _i = numelem; i < _i; ++i)
			        {
			            xsi32[(int) (sorttbase_ + wsi64[spbase + i] % exprdim1 + 1)]++;
			        }
			        for (int i = 0, _i = exprdim1; i < _i; ++i)
			        {
			            xsi32[sorttbase_ + i + (1)] += xsi32[sorttbase_ + i];
			        }
			        // Placement is stable, so within a column elements keep storage order; with
			        // ascending sp that is ascending row, which the merge loops below depend on.
			        for (int i = 0, _i = numelem; i < _i; ++i)
			        {
			            long key = wsi64[spbase + i] % exprdim1;
			            xsi32[sortibase_ + xsi32[(int) (sorttbase_ + key)]] = i;
			            xsi32[(int) (sorttbase_ + key)]++;
			        }

			        // Placement advanced each start to the next column's start; shifting one slot
			        // right and zeroing slot 0 restores the starts, e.g. [1,3,4,4] becomes
			        // [0,1,3,4].
			        for (int i = 0, _i = exprdim1; i < _i; ++i)
			        {
			            xsi32[sorttbase_ + exprdim1 - i] = xsi32[sorttbase_ + exprdim1 - i - 1];
			        }
			        xsi32[sorttbase_] = 0;

			        if (MisSparse)
			        {
			            // Triplets of one row of M are contiguous and sorted by column;
			            // entrystart..entryend is that run.
			            for (int entrystart = 0; entrystart < mnnz; )
			            {
			                //skip to start of next row i,j
			                int i = Msubi[entrystart];
			                int entryend = entrystart + 1;
			                for (; entryend < mnnz && Msubi[entryend] == Msubi[entrystart]; ++entryend)
			                {
			                }

			                for (int j = 0, _j = exprdim1; j < _j; ++j)
			                {
			                    bool nzinxj = false;
			                    //inner-product of i-th row with j-th column
			                    int mcurrent = entryend;
			                    int ecurrent = entrystart;
			                    int lim_nzptr = xsi32[sorttbase_ + j + (1)];
			                    int nzptr = xsi32[sorttbase_ + j];
			                    // Merge join of M's row i (columns ascending) with E's column j
			                    // (rows ascending, from sp / exprdim1). Example: M columns [0,2],
			                    // E rows [1,2]: 0<1 advances M, 2>1 advances E, and 2==2 matches
			                    // and counts that element's terms.
			                    while (ecurrent < mcurrent && nzptr < lim_nzptr)
			                    {
			                        int nzind = xsi32[sortibase_ + nzptr];
			                        if (Msubj[ecurrent] < wsi64[spbase + nzind] / exprdim1)
			                        {
			                            ecurrent++;
			                        }
			                        else if (Msubj[ecurrent] > wsi64[spbase + nzind] / exprdim1)
			                        {
			                            nzptr++;
			                        }
			                        else
			                        {
			                            nzinxj = true;
			                            // All terms of the matched E element are counted; terms
			                            // from different matches are not combined, so a variable
			                            // may appear more than once in a result element.
			                            newnnz_ += wsi32[ptrbase + nzind + 1] - wsi32[ptrbase + nzind];
			                            nzptr++;
			                            ecurrent++;
			                        }
			                    }
			                    // An element exists only if some k matched; rows of M without
			                    // triplets produce none.
			                    if (nzinxj)
			                        newnd_++;
			                }
			                entrystart = entryend;
			            }
			        }
			        else
			        {
			            // Full M: every (i,j) gets an element and each E element is used once per
			            // row of M, giving nnz*Mdim0 terms.
			            newnd_ = Mdim0 * exprdim1;
			            newnnz_ = (long) nnz * (long) Mdim0;
			        }
			    }
			    else
			    {
			        // Dense operand: element (k,j) is stored at index k*exprdim1+j, so no sort is
			        // needed and every triplet in row i matches for each j.
			        if (MisSparse)
			        {
			            for (int entrystart = 0; entrystart < mnnz; )
			            {
			                int entryend = entrystart + 1;
			                for (; entryend < mnnz && Msubi[entryend] == Msubi[entryend - 1]; ++entryend)
			                {
			                    ;
			                }

			                int i = Msubi[entrystart];
			                for (int j = 0, _j = exprdim1; j < _j; ++j)
			                {
			                    //inner-product of i-th row with j-th column
			                    bool nzinxj = false;
			                    for (int ent = entrystart; ent < entryend; ++ent)
			                    {
			                        int nzoffs = Msubj[ent] * exprdim1 + j;
			                        newnnz_ += wsi32[ptrbase + nzoffs + 1] - wsi32[ptrbase + nzoffs];
			                        nzinxj = true;
			                    }
			                    if (nzinxj)
			                        newnd_ += 1;
			                }
			                entrystart = entryend;
			            }
			        }
			        else
			        {
			            newnnz_ = (long) nnz * (long) Mdim0;
			            newnd_ = Mdim0 * exprdim1;
			        }
			    }
			    // Terms are tallied in a long so an oversized product raises LengthError instead
			    // of wrapping when cast for Alloc_expr.
			    if (newnnz_ > System.Int32.MaxValue)
			    {
			        throw new evnerel.fusion.LengthError("Maximum number of nonzeros exceede in multiplication");
			    }
			    // The result is sparse only when some (i,j) of the Mdim0 x exprdim1 grid gets no
			    // element.
			    bool newsp = newnd_ < Mdim0 * exprdim1;
			    int new_nd = 2;
			    rs.Alloc_expr(new_nd, newnd_, (int) newnnz_, newsp);
			    int ptrbase_ = rs.Ptr_base;
			    int nidxsbase_ = rs.Nidxs_base;
			    // For a dense result the fill loops still write positions, so they go to a
			    // temporary i64 block on rs that is popped after filling; otherwise they go
			    // straight into the result's sp.
			    int sporig_ = !newsp ? rs.Alloci64(newnd_) : rs.Sp_base;
			    int cofbase_ = rs.Cof_base;
			    int bfixbase_ = rs.Bfix_base;
			    int shbase_ = rs.Shape_base;
			    long[] rsi64 = rs.I64;
			    double[] rsf64 = rs.F64;
			    int[] rsi32 = rs.I32;
			    int[] xsi32_ = xs.I32;
			    rsi32[shbase_] = Mdim0;
			    rsi32[shbase_ + (1)] = exprdim1;

			    if (hassp)
			    {
			        // With ptr[0]=0 and each finished element writing ptr[acca+1]=accnz, element
			        // acca's terms span ptr[acca]..ptr[acca+1].
			        rsi32[ptrbase_] = 0;
			        if (MisSparse)
			        {
			            int accnz = 0, acca = 0;
			            // Repeats the counting traversal in the same order, so acca and accnz end
			            // at newnd_ and newnnz_.
			            for (int entrystart = 0; entrystart < mnnz; )
			            {
			                int i = Msubi[entrystart];
			                int entryend = entrystart + 1;
			                for (; entryend < mnnz && Msubi[entryend] == Msubi[entrystart]; ++entryend)
			                {
			                    ;
			                }
			                for (int j = 0, _j = exprdim1; j < _j; ++j)
			                {
			                    bool nzinxj = false;
			                    double accfix = 0.0;
			                    //inner-product of i-th row with j-th column
			                    int mcurrent = entryend;
			                    int ecurrent = entrystart;
			                    int lim_nzptr_in_sp = xsi32_[sorttbase_ + j + (1)];
			                    int nzptr_in_sp = xsi32_[sorttbase_ + j];
			                    while (ecurrent < mcurrent && nzptr_in_sp < lim_nzptr_in_sp)
			                    {
			                        int nzind = xsi32_[sortibase_ + nzptr_in_sp];
			                        if (Msubj[ecurrent] < wsi64[spbase + nzind] / exprdim1)
			                        {
			                            ecurrent++;
			                        }
			                        else if (Msubj[ecurrent] > wsi64[spbase + nzind] / exprdim1)
			                        {
			                            nzptr_in_sp++;
			                        }
			                        else
			                        {
			                            nzinxj = true;
			                            // The constant follows the same product: accfix sums each
			                            // matched element's bfix times M[i,k].
			                            accfix += wsf64[bfixbase + nzind] * Mval[ecurrent];
			                            int nnz_in_nzind = wsi32[ptrbase + nzind + 1] - wsi32[ptrbase + nzind];

			                            for (int k = 0; k < nnz_in_nzind; ++k)
			                            {
			                                rsi64[nidxsbase_ + accnz + k] = wsi64[nidxsbase + wsi32[ptrbase + nzind] + k];
			                            }
			                            for (int k = 0; k < nnz_in_nzind; ++k)
			                            {
			                                rsf64[cofbase_ + accnz + k] = wsf64[cofbase + wsi32[ptrbase + nzind] + k] * Mval[ecurrent];
			                            }
			                            accnz += nnz_in_nzind;
			                            nzptr_in_sp++;
			                            ecurrent++;
			                        }
			                    }
			                    if (nzinxj)
			                    {
			                        rsi32[ptrbase_ + acca + 1] = accnz;
			                        // Positions are emitted with i and then j ascending, so sp
			                        // comes out in ascending order.
			                        rsi64[sporig_ + acca] = i * exprdim1 + j;
			                        rsf64[bfixbase_ + acca] = accfix;
			                        acca++;
			                    }
			                }
			                entrystart = entryend;
			            }
			        }
			        else
			        {
			            //MisSparse = false
			            int accnz = 0, acca = 0;
			            // Full M with sparse operand: every (i,j) gets an element, with no terms
			            // and constant 0 when column j is empty; positions are not written because
			            // this result is dense.
			            for (int i = 0, _i = Mdim0; i < _i; ++i)
			            {
			                for (int j = 0, _j = exprdim1; j < _j; ++j)
			                {
			                    double accfix = 0.0;
			                    int lim_nzptr_in_sp = xsi32_[sorttbase_ + j + (1)];
			                    int nzptr_in_sp = xsi32_[sorttbase_ + j];
			                    for (; nzptr_in_sp < lim_nzptr_in_sp; ++nzptr_in_sp)
			                    {
			                        int nzind = xsi32_[sortibase_ + nzptr_in_sp];
			                        // M's column is the E element's row; with full M, M[i,k] is
			                        // Mval[i*Mdim1+k]. Example: Mdim1=3, exprdim1=2, sp=5 gives
			                        // k=2, and i=1 gives Mval[5].
			                        long Mptr = i * Mdim1 + wsi64[spbase + nzind] / exprdim1;
			                        accfix += wsf64[bfixbase + nzind] * Mval[(int) (Mptr)];
			                        int nnz_in_nzind = wsi32[ptrbase + nzind + 1] - wsi32[ptrbase + nzind];

			                        for (int k = 0; k < nnz_in_nzind; ++k)
			                        {
			                            rsi64[nidxsbase_ + accnz + k] = wsi64[nidxsbase + wsi32[ptrbase + nzind] + k];
			                            rsf64[cofbase_ + accnz + k] = wsf64[cofbase + wsi32[ptrbase + nzind] + k] * Mval[(int) (Mptr)];
			                        }
			                        accnz += nnz_in_nzind;
			                    }
			                    rsi32[ptrbase_ + acca + 1] = accnz;
			                    rsf64[bfixbase_ + acca] = accfix;
			                    acca++;
			                }
			            }
			        }
			    }
			    else
			    {
			        // Dense operand, used for both sparse and full M; for full M each row's run
			        // holds all Mdim1 triplets, so every (i,j) is visited.
			        rsi32[ptrbase_] = 0;
			        int accnz = 0, acca = 0;
			        for (int entrystart = 0; entrystart < mnnz; )
			        {
			            int entryend = entrystart + 1;
			            for (; entryend < mnnz && Msubi[entryend] == Msubi[entryend - 1]; ++entryend)
			            {
			                ;
			            }

			            int i = Msubi[entrystart];
			            for (int j = 0, _j = exprdim1; j < _j; ++j)
			            {
			                double accfix = 0.0;
			                bool nzinij = false;
			                //inner product of i-th row with j-th column
			                for (int entryiter = entrystart; entryiter < entryend; ++entryiter)
			                {
			                    int horzoffs = Msubj[entryiter] * exprdim1 + j;
			                    int nnz_in_iter = wsi32[ptrbase + horzoffs + 1] - wsi32[ptrbase + horzoffs];
			                    for (int k = 0; k < nnz_in_iter; ++k)
			                    {
			                        rsi64[nidxsbase_ + accnz + k] = wsi64[nidxsbase + wsi32[ptrbase + horzoffs] + k];
			                    }
			                    for (int k = 0; k < nnz_in_iter; ++k)
			                    {
			                        rsf64[cofbase_ + accnz + k] = wsf64[cofbase + wsi32[ptrbase + horzoffs] + k] * Mval[entryiter];
			                    }
			                    // Constant of element (i,j) is the sum of M[i,k] times the
			                    // constant of operand element (k,j).
			                    accfix += wsf64[bfixbase + horzoffs] * Mval[entryiter];
			                    nzinij = true;
			                    accnz += nnz_in_iter;
			                }
			                if (nzinij)
			                {
			                    rsi64[sporig_ + acca] = i * exprdim1 + j;
			                    rsf64[bfixbase_ + acca] = accfix;
			                    rsi32[ptrbase_ + acca + 1] = accnz;
			                    acca++;
			                }
			            }
			            entrystart = entryend;
			        }
			    }
			    if (!newsp)
			    {
			        // Releases the temporary position block allocated after the result.
			        rs.Popi64(newnd_);
			    }
			    // Scratch on xs is released; the result stays on rs.
			    xs.Clear();
			} //Eval()
		
		/// <summary>
		/// Returns {d0, ds[1]} and throws DimensionError unless the operand is two-dimensional with
		/// ds[0] equal to M's column count d1. Example: M 3x4 with operand 4x5 gives {3,5}.
		/// </summary>
		private static int[] Computeshape(int d0, int d1, int[] ds)
			{
			    if (ds.Length != 2)
			    {
			        throw new DimensionError("Mismatching dimensions");
			    }
			    if (d1 != ds[0])
			    {
			        throw new DimensionError("Mismatching dimensions");
			    }
			    return new int[]{d0, ds[1]};
			}
		/// <summary>
		/// Requires a matrix operand, non-negative sizes, M's column count equal to the operand's
		/// first dimension, equal-length triplet arrays, every entry in range, and entries strictly
		/// increasing in (row, column) order, which also rules out repeats. Returns 1 only so it
		/// can be used as a constructor argument.
		/// </summary>
		private static int Validate(int mdim0, int mdim1, int[] msubi, int[] msubj, double[] mval, Expression expr)
			{
			    if (expr.GetND() != 2)
			    {
			        throw new DimensionError("Invalid operand dimensions");
			    }
			    int dim0 = expr.GetDim(0);
			    int dim1 = expr.GetDim(0);
			    if (mdim0 < 0 || mdim1 < 0)
			    {
			        throw new DimensionError("Invalid operand dimensions");
			    }
			    if (mdim1 != dim0)
			    {
			        throw new DimensionError("Mismatching operand dimensions");
			    }
			    if (msubi.Length != msubj.Length || msubi.Length != mval.Length)
			    {
			        throw new LengthError("Invalid matrix data");
			    }
			    int mnnz = msubi.Length;
			    bool badboundary = false, badorder = false;
			    for (int i = 0, _i = mnnz; i < _i; ++i)
			    {
			        badboundary = badboundary || msubi[i] < 0 || msubi[i] >= mdim0 || msubj[i] < 0 || msubj[i] >= mdim1;
			    }
			    // Order is checked only when all entries are in range, and a range error is thrown
			    // before an order error.
			    if (!badboundary)
			    {
			        for (int i = 0, _i = mnnz - 1; i < _i; ++i)
			        {
			            badorder = badorder || msubi[i] > msubi[i + 1] || (msubi[i] == msubi[i + 1] && msubj[i] >= msubj[i + 1]);
			        }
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
			    return new evnerel.fusion.Utils.StringBuffer().A("ExprMulLeft(M(").A(Mdim0).A(",").A(Mdim1).A("),").A(Expr.ToString()).A(")").ToString();
			} // ToString()
	} // class ExprMulLeft
	
} // namespace
