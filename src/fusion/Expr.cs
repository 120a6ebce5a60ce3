/*
 * Builds and holds affine tensor expressions in a sparse row form. Each stored element k sits at
 * flat row-major position Inst[k], or at position k when Inst is null. Its linear terms are the
 * Subj/Cof_v pairs between Ptrb[k] and Ptrb[k+1], and Bfix[k] is its constant. Constructors either
 * take these arrays directly, copying and validating them or storing them unchecked, or rebuild
 * them by evaluating another expression onto a work stack and popping the results back in a fixed
 * order. The static helpers turn matrices and arrays into triplets or flat indices and wrap
 * operands in expression node objects; Outer and Add over variables compute the sparse arrays
 * themselves. Operands of unequal rank are aligned by appending trailing dimensions of size 1.
 */
using System;
using System.Collections.Generic;
using evnerel;
using evnerel.fusion;
using evnerel.fusion.Utils;

namespace evnerel.fusion
{
/// <summary>
/// Concrete expression that owns its sparse arrays outright; the shape is also handed to the base
/// class so the base's shape queries see the same dimensions.
/// </summary>
public sealed class Expr : BaseExpression
{
    /// <summary>
    /// Ptrb has one entry more than there are stored elements and is a nondecreasing offset table
    /// into Subj. Inst, when present, holds one flat position per stored element.
    /// </summary>
    private long[] Inst, Subj, Ptrb;
    /// <summary>
    /// Cof_v is aligned index for index with Subj, so both have Ptrb[last] entries. Bfix holds one
    /// constant per stored element and may be null, which Eval() preserves.
    /// </summary>
    private double[] Cof_v, Bfix;
    /** Integer array defining tensor shape of this expression */
    private int[] Shape;

    /// <summary>
    /// Hidden constructor.
    /// 
    /// The semantics is as follows: For k in [0,..,ptrb.Length-2]
    ///   we have an nonzero entry in row inst[k] if ptrp[k] &lt; ptrb[k+1].
    /// The column index, coefficient, and corrrsponding affine expression are
    /// defined at index i in [ptrb[k],..,ptrb[k+1]-1]:
    ///  Subj[i] = subj[i]
    ///  Cof[i]  = cof[i]
    ///  bexpr[i] = Sum_j owner[i]_j*X_j + bfix
    /// Length of vectors:
    ///   subj, cof, owner, bexpr:   n = ptrb[ptr.Length-1]
    ///   ptrb:   inst.Length+1
    ///   inst:   inst.Length
    /// </summary>
    /// <param name="ptrb">(see text)</param>
    /// <param name="subj">(see text)</param>
    /// <param name="cof">(see text)</param>
    /// <param name="bfix">(see text)</param>
    /// <param name="shape">(see text)</param>
    /// <param name="inst">(see text)</param>
    public Expr(long[] ptrb, long[] subj, double[] cof, double[] bfix, int[] shape, long[] inst)
        :
        this(
            Tools.Arraycopy(ptrb),
            Tools.Arraycopy(subj),
            Tools.Arraycopy(cof),
            Tools.Arraycopy(bfix),
            shape == null ? new int[] { ptrb.Length - 1 } : Tools.Arraycopy(shape),
            inst == null ? null : Tools.Arraycopy(inst),
            1
            )
    {
        // The chained constructor has already run at this point, so Shape is set to the copied or
        // defaulted shape before any check below reads it.
        int N = ptrb.Length - 1;

        #region Perform validation of data just to be on the safe side.
        // An empty ptrb gives N = -1; the default shape built in the chained call would then be
        // {-1}, and this check rejects it first.
        if (N < 0)
            throw new ExpressionError("Invalid ptrb");

        // The last offset is the total term count. For example, ptrb {0,2,3} means 3 terms, so
        // subj and cof must each have length 3.
        long nnz = ptrb[N];
        if (nnz < 0 || nnz != cof.Length || nnz != subj.Length)
            throw new ExpressionError("Invalid ptrb construction");

        var ptrbmonotone = true;
        var shape_nonneg = true;
        var inst_valid = true;

        // With no shape given, the shape defaulted to a 1-D vector with one slot per row, so msize
        // then equals N.
        var mydims = Shape;
        var msize = (long)Set.Size(mydims);
        for (int i = 0, len = mydims.Length; i < len; ++i)
            shape_nonneg = shape_nonneg && mydims[i] >= 0;
        for (int i = 0; i < N; ++i)
            ptrbmonotone = ptrbmonotone && ptrb[i] <= ptrb[i + 1];

        // Sparsity rules: positions must be strictly increasing, the first at least 0 and the last
        // below the element count. For shape {2,3} (msize 6), inst {1,4} passes, while {4,1} and
        // {1,6} fail.
        if (inst != null && inst.Length > 0)
        {
            inst_valid = inst[0] >= 0 && inst[N - 1] < msize;
            for (int i = 0; i < N - 1; ++i)
                inst_valid = inst_valid && inst[i] < inst[i + 1];
        }

        // All three checks run before any throw, so the reported error follows this fixed
        // priority: shape, then ptrb, then sparsity pattern.
        if (!shape_nonneg)
            throw new ExpressionError("Invalid shape");
        if (!ptrbmonotone)
            throw new ExpressionError("Invalid ptrb");
        if (!inst_valid)
            throw new ExpressionError("Invalid sparsity pattern");
        #endregion
    }
    /// <summary>
    /// Private constructor for internal use only.
    /// 
    /// The semantics is as follows: For k in [0,..,ptrb.Length-2]
    ///     we have an nonzero entry in row inst[k] if ptrp[k] &lt; ptrb[k+1].
    ///   The column index, coefficient, and corrrsponding affine expression are
    ///     defined at index i in [ptrb[k],..,ptrb[k+1]-1]:
    ///     Subj[i] = subj[i]
    ///     Cof[i]  = cof[i]
    ///     bexpr[i] = Sum_j owner[i]_j*X_j + bfix
    ///   Length of vectors:
    ///     subj, cof, owner, bexpr:   n = ptrb[ptr.Length-1]
    ///     ptrb:   inst.Length+1
    ///     inst:   inst.Length
    /// 
    /// No validation of input is performed, so it is just used by
    /// the library.
    /// </summary>
    /// <param name="ptrb"></param>
    /// <param name="subj"></param>
    /// <param name="cof"></param>
    /// <param name="bfix"></param>
    /// <param name="shp"></param>
    /// <param name="inst"></param>
    /// <param name="unchecked_"></param>
    protected internal Expr(long[] ptrb, long[] subj, double[] cof, double[] bfix, int[] shp, long[] inst, int unchecked_)
        : base(shp)
    {
        // The arrays are stored by reference, not copied, so the new Expr shares them with the
        // caller; callers must not modify them afterwards.
        Shape = shp;
        Ptrb = ptrb;
        Subj = subj;
        Cof_v = cof;
        Bfix = bfix;
        Inst = inst;

        // Shape is the only argument checked here; every other inconsistency passes through
        // unnoticed.
        if (Shape == null)
            throw new UnexpectedError("Internal: NULL shape");
    }

    protected internal Expr(Expression e)
        : base(e.GetShape())
    {
        Expression e_ = e;
        // An existing Expr is taken over by sharing its arrays, not by copying them; this works
        // because nothing in this class writes into them after construction.
        if (e_ is Expr)
        {
            Expr e_dense = (Expr)e_;
            Shape = e_dense.Shape;
            Ptrb = e_dense.Ptrb;
            Subj = e_dense.Subj;
            Cof_v = e_dense.Cof_v;
            Bfix = e_dense.Bfix;
            Inst = e_dense.Inst;
        }
        else
        {
            Expression expr = e_;

            WorkStack ws = new WorkStack();
            WorkStack xs = new WorkStack();
            WorkStack rs = new WorkStack();

            // Other expression kinds are materialized by evaluating into a fresh result stack,
            // which is then read back below.
            expr.Eval(rs, xs, ws);

            // The pops must follow exactly this order: rank, shape, element count, term count,
            // inst flag, ptrb, inst, subj, bfix, cof. Counted pops return a base offset into the
            // stack's backing arrays, while uncounted pops return the value itself.
            int nd = rs.Popi32();
            int shape_base = rs.Popi32(nd);
            int nelem = rs.Popi32();
            int nnz = rs.Popi32();
            var is_inst = rs.Popi32() != 0;
            int ptr_base = rs.Popi32(nelem + 1);
            // inst_base is only meaningful when the flag is set; 0 is a placeholder that the copy
            // loop below never uses.
            int inst_base = is_inst ? rs.Popi64(nelem) : 0;
            int subj_base = rs.Popi64(nnz);
            int bfix_base = rs.Popf64(nelem);
            int cof_base = rs.Popf64(nnz);

            // The backing arrays are read directly through the offsets gathered above, so every
            // value is copied out into arrays owned by this Expr.
            int[] tmpi32a = rs.I32;
            long[] tmpi64a = rs.I64;
            double[] tmpf64a = rs.F64;

            int[] t32 = new int[nd];
            for (int i = 0; i < nd; ++i)
            {
                t32[i] = tmpi32a[shape_base + i];
            }
            Shape = t32;

            // The stack keeps row offsets as 32-bit integers; they are widened to long here to
            // match the Ptrb field.
            long[] tptrb = new long[nelem + 1];
            for (int i = 0; i < nelem + 1; ++i)
            {
                tptrb[i] = tmpi32a[ptr_base + i];
            }
            Ptrb = tptrb;

            long[] tsubj = new long[nnz];
            for (int i = 0; i < nnz; ++i)
            {
                tsubj[i] = tmpi64a[subj_base + i];
            }
            Subj = tsubj;

            double[] tcof = new double[nnz];
            for (int i = 0; i < nnz; ++i)
            {
                tcof[i] = tmpf64a[cof_base + i];
            }
            Cof_v = tcof;

            double[] tbfix = new double[nelem];
            for (int i = 0; i < nelem; ++i)
            {
                tbfix[i] = tmpf64a[bfix_base + i];
            }
            Bfix = tbfix;

            // Without the inst flag the expression is dense, which the class represents by a null
            // Inst.
            if (is_inst)
            {
                long[] tinst = new long[nelem];
                for (int i = 0; i < nelem; ++i)
                {
                    tinst[i] = tmpi64a[inst_base + i];
                }
                Inst = tinst;
            }
            else
            {
                Inst = null;
            }
        }

        if (Shape == null)
            throw new UnexpectedError("Internal: NULL shape");
    }

    /// <summary>
    /// Returns the product of the dimensions; an empty array gives 1, the element count of a
    /// scalar.
    /// </summary>
    private long Prod(int[] vals)
    {
        int v = 1;
        for (int i = 0; i < vals.Length; ++i) v *= vals[i];
        return v;
    }

    /// <summary>
    /// Flattens a jagged array row by row into one array. For rows of length 2 and 3 the result
    /// holds 5 variables in row order. The buffer starts at 1024 entries, doubles when full, and is
    /// trimmed to the exact count at the end.
    /// </summary>
    private static Variable[] Varstack(Variable[][] vs)
    {
        int p = 0;
        Variable[] data_ = new Variable[1024];
        for (int row = 0; row < vs.Length; ++row)
            for (int col = 0; col < vs[row].Length; ++col)
            {
                if (p >= data_.Length)
                {
                    Variable[] tmp = new Variable[data_.Length * 2];
                    Array.Copy(data_, 0, tmp, 0, data_.Length);
                    data_ = tmp;
                }
                data_[p] = vs[row][col];
                ++p;
            }
        if (data_.Length > p) { Variable[] data__ = new Variable[p]; Array.Copy(data_, 0, data__, 0, p); data_ = data__; }
        return data_;
    }
    /// <summary>
    /// Concatenates v1 then v2. If either is null the other is returned as is, so two nulls give
    /// null.
    /// </summary>
    private static Variable[] Varstack(Variable[] v1, Variable[] v2)
    {
        if (v1 == null) return v2;
        if (v2 == null) return v1; // Must have at least one of the vars specified.
        Variable[] resVars = new Variable[v1.Length + v2.Length];
        for (int i = 0; i < v1.Length; ++i) resVars[i] = v1[i];
        for (int i = 0; i < v2.Length; ++i) resVars[i + v1.Length] = v2[i];
        return resVars;
    }

    public static Expression Condense(Expression e)
    {
        return new ExprCondense(e);
    }
    /// <summary>
    /// Reshapes to a single dimension whose length is the element count, narrowed to int.
    /// </summary>
    public static Expression Flatten(Expression e)
    {
        if (e == null)
            throw new ArgumentNullException("Arguments for flatten may not be null");
        return Reshape(e, (int)e.GetSize());
    }
    public static Expression Reshape(Expression e, int dimi, int dimj)
    {
        if (e == null)
            throw new ArgumentNullException("Arguments for reshape may not be null");
        return Reshape(e, Set.Make(dimi, dimj));
    }
    public static Expression Reshape(Expression e, int size)
    {
        if (e == null)
            throw new ArgumentNullException("Arguments for reshape may not be null");
        return Reshape(e, Set.Make(size));
    }
    public static Expression Reshape(Expression e, int[] newshape)
    {
        return new ExprReshape(newshape, e);
    }
    /// <summary>
    /// Counts stored elements (rows of Ptrb), which is less than the product of the shape when the
    /// expression is sparse.
    /// </summary>
    public long Size() { return Ptrb.Length - 1; }

    /// <summary>
    /// The returned FlatExpr gets fresh copies of the data arrays and null where Bfix or Inst is
    /// null. The Shape array itself is passed uncopied.
    /// </summary>
    public override FlatExpr Eval()
    {
        return new FlatExpr((Bfix != null) ? Tools.Arraycopy(Bfix) : null,
            Tools.Arraycopy(Ptrb), Tools.Arraycopy(Subj), Tools.Arraycopy(Cof_v), Shape,
            (Inst != null) ? Tools.Arraycopy(Inst) : null);
    }

    public static Expression Zeros(int[] shp)
    {
        return ConstTerm(shp, 0.0);
    }
    public static Expression Zeros(int size)
    {
        return ConstTerm(size, 0.0);
    }

    /// <summary>
    /// A scalar of value 1, with an empty shape.
    /// </summary>
    public static Expression Ones()
    {
        return ConstTerm(1.0);
    }
    public static Expression Ones(int[] shp, int[,] sparsity)
    {
        return ConstTerm(shp, sparsity, 1.0);
    }
    public static Expression Ones(int[] shp)
    {
        return ConstTerm(shp, 1.0);
    }
    public static Expression Ones(int size)
    {
        return ConstTerm(size, 1.0);
    }

    /// <summary>
    /// Passes the array's dimensions, flat positions and values straight through to a constant
    /// node.
    /// </summary>
    public static Expression ConstTerm(NDSparseArray nda)
    {
        return new ExprConst(nda.Dims, nda.Inst, nda.Cof);
    }
    /// <summary>
    /// Sparse matrices become flat row-major positions i*dimj+j. In a 3x4 matrix, entry (1,2) lands
    /// at 1*4+2 = 6. Dense matrices pass a null position array with the full data array.
    /// </summary>
    public static Expression ConstTerm(Matrix m)
    {
        int dimi = m.NumRows();
        int dimj = m.NumColumns();
        int[] shp = Set.Make(dimi, dimj);
        if (m.IsSparse())
        {
            double[] cof = new double[m.NumNonzeros()];
            int[] ssubi = new int[m.NumNonzeros()], ssubj = new int[m.NumNonzeros()];
            m.GetDataAsTriplets(ssubi, ssubj, cof);

            long[] t64 = new long[(int)(ssubj.Length) - (0)];
            int wp64 = 0;
            for (int i = 0; i < ssubj.Length; ++i)
            {
                t64[wp64++] = (long)ssubi[i] * dimj + ssubj[i];
            }
            return new ExprConst(shp, t64, cof);
        }
        else
        {
            return new ExprConst(shp, null, m.GetDataAsArray());
        }
    }
    /// <summary>
    /// An empty shape makes the constant a scalar.
    /// </summary>
    public static Expression ConstTerm(double val)
    {
        return new ExprConst(new int[0], null, val);
    }
    /// <summary>
    /// Each row of sparsity is one coordinate tuple, converted to a flat row-major position. offs
    /// holds the strides: for shape {2,3,4} they are {12,4,1}, so (1,2,3) maps to 12+8+3 = 23. shp
    /// needs at least one dimension, since the stride setup indexes offs[ndim-1].
    /// </summary>
    public static Expression ConstTerm(int[] shp, int[,] sparsity, double val)
    {
        int nnz = sparsity.GetLength(0), ndim = shp.Length;
        long[] ptr = new long[nnz];
        long[] offs = new long[ndim];
        offs[ndim - 1] = 1;
        for (int j = 1; j < ndim; ++j)
            offs[ndim - j - 1] = offs[ndim - j] * shp[ndim - j];

        for (int i = 0; i < nnz; ++i)
            for (int j = 0; j < ndim; ++j)
                ptr[i] += offs[j] * sparsity[i, j];

        return new ExprConst(shp, ptr, val);
    }
    /// <summary>
    /// Same position computation as the single-value overload, but each listed coordinate gets its
    /// own value from val.
    /// </summary>
    public static Expression ConstTerm(int[] shp, int[,] sparsity, double[] val)
    {
        int nnz = sparsity.GetLength(0), ndim = shp.Length;
        long[] ptr = new long[nnz];
        long[] offs = new long[ndim];
        offs[ndim - 1] = 1;
        for (int j = 1; j < ndim; ++j)
            offs[ndim - j - 1] = offs[ndim - j] * shp[ndim - j];

        for (int i = 0; i < nnz; ++i)
            for (int j = 0; j < ndim; ++j)
                ptr[i] += offs[j] * sparsity[i, j];

        return new ExprConst(shp, ptr, val);
    }
    public static Expression ConstTerm(int[] shp, double val)
    {
        return new ExprConst(shp, null, val);
    }
    /// <summary>
    /// Builds a dense 1-D constant of length size with every entry equal to val.
    /// </summary>
    public static Expression ConstTerm(int size, double val)
    {
        double[] td = new double[size - (0)];
        int wpd = 0;
        for (int i = 0; i < size; ++i)
        {
            td[wpd++] = val;
        }
        double[] vals = td;
        return new ExprConst(new int[] { size }, null, vals);
    }
    /// <summary>
    /// Copies the 2-D array into a row-major flat buffer: a 2x3 array gives
    /// [a00,a01,a02,a10,a11,a12]. The buffer starts at 1024 entries, doubles when full, and is
    /// trimmed to the exact count.
    /// </summary>
    public static Expression ConstTerm(double[,] vals2)
    {
        // only allowed 2d matrices for now
        int[] shp = new int[] { vals2.GetLength(0), vals2.GetLength(1) };
        int p = 0;
        double[] data_ = new double[1024];
        for (int i_ = 0; i_ < vals2.GetLength(0); ++i_)
            for (int j_ = 0; j_ < vals2.GetLength(1); ++j_)
            {
                if (p >= data_.Length)
                {
                    double[] tmp = new double[data_.Length * 2];
                    Array.Copy(data_, 0, tmp, 0, data_.Length);
                    data_ = tmp;
                }
                data_[p] = vals2[i_, j_];
                ++p;
            }
        if (data_.Length > p) { double[] data__ = new double[p]; Array.Copy(data_, 0, data__, 0, p); data_ = data__; }
        double[] vals = data_;
        return new ExprConst(shp, null, vals);
    }
    public static Expression ConstTerm(double[] vals1)
    {
        return new ExprConst(new int[] { vals1.Length }, null, vals1);
    }


    /// <summary>
    /// Total number of stored linear terms across all elements, which is the length of Cof_v.
    /// </summary>
    public long NumNonzeros() { return Cof_v.Length; }
    public static Expression Sum(Expression expr, int dim)
    {
        return new ExprSumReduce(dim, expr);
    }
    /// <summary>
    /// Flattening first makes a single reduction along dimension 0 cover every element, whatever
    /// the original rank.
    /// </summary>
    public static Expression Sum(Expression expr)
    {
        return new ExprSumReduce(0, Flatten(expr));
    }

    /// <summary>
    /// Negation is a scalar multiplication by -1.0.
    /// </summary>
    public static Expression Neg(Expression e)
    {
        return new ExprMulScalarConst(-1.0, e);
    }
    /// <summary>
    /// Pulls the matrix out as triplets and picks the left or right diagonal-product node from the
    /// flag. The public Variable overloads reach this after converting the variable with AsExpr.
    /// </summary>
    private static Expression MulDiag(bool left, Matrix mx, Expression expr)
    {
        long nnz = mx.NumNonzeros();
        int dimi = mx.NumRows();
        int dimj = mx.NumColumns();

        double[] cof = new double[nnz];
        int[] subi = new int[nnz], subj = new int[nnz];
        mx.GetDataAsTriplets(subi, subj, cof);
        if (left)
        {
            return new ExprMulDiagLeft(dimi, dimj, subi, subj, cof, expr);
        }
        else
        {
            return new ExprMulDiagRight(dimi, dimj, subi, subj, cof, expr);
        }
    }
    public static Expression MulDiag(Variable v, Matrix mx)
    {
        return MulDiag(false, mx, v.AsExpr());
    }
    public static Expression MulDiag(Matrix mx, Variable v)
    {
        return MulDiag(true, mx, v.AsExpr());
    }

    public static Expression MulDiag(Expression expr, Matrix mx)
    {
        return MulDiag(false, mx, expr);
    }
    public static Expression MulDiag(Matrix mx, Expression expr)
    {
        return MulDiag(true, mx, expr);
    }
    /// <summary>
    /// Converts the dense array into triplets listing every entry, zeros included, in row-major
    /// order, using three separate passes. For a 2x2 array: subi {0,0,1,1}, subj {0,1,0,1}, cof
    /// {a00,a01,a10,a11}. The array is the right-hand operand here.
    /// </summary>
    public static Expression MulDiag(Variable v, double[,] a)
    {
        int dimi = a.GetLength(0), dimj = a.GetLength(1);
        int pi = 0;
        int[] datai = new int[1024];
        for (int i_ = 0; i_ < a.GetLength(0); ++i_)
            for (int j_ = 0; j_ < a.GetLength(1); ++j_)
            {
                if (pi >= datai.Length)
                {
                    int[] tmp = new int[datai.Length * 2];
                    Array.Copy(datai, 0, tmp, 0, datai.Length);
                    datai = tmp;
                }
                datai[pi] = i_;
                ++pi;
            }
        if (datai.Length > pi) { int[] datai_ = new int[pi]; Array.Copy(datai, 0, datai_, 0, pi); datai = datai_; }
        int[] ss = datai;

        int pj = 0;
        int[] dataj = new int[1024];
        for (int i_ = 0; i_ < a.GetLength(0); ++i_)
            for (int j_ = 0; j_ < a.GetLength(1); ++j_)
            {
                if (pj >= dataj.Length)
                {
                    int[] tmp = new int[dataj.Length * 2];
                    Array.Copy(dataj, 0, tmp, 0, dataj.Length);
                    dataj = tmp;
                }
                dataj[pj] = j_;
                ++pj;
            }
        if (dataj.Length > pj) { int[] dataj_ = new int[pj]; Array.Copy(dataj, 0, dataj_, 0, pj); dataj = dataj_; }
        int[] sj = dataj;

        int pc = 0;
        double[] datac = new double[1024];
        for (int i_ = 0; i_ < a.GetLength(0); ++i_)
            for (int j_ = 0; j_ < a.GetLength(1); ++j_)
            {
                if (pc >= datac.Length)
                {
                    double[] tmp = new double[datac.Length * 2];
                    Array.Copy(datac, 0, tmp, 0, datac.Length);
                    datac = tmp;
                }
                datac[pc] = a[i_, j_];
                ++pc;
            }
        if (datac.Length > pc) { double[] datac_ = new double[pc]; Array.Copy(datac, 0, datac_, 0, pc); datac = datac_; }
        double[] cof = datac;

        Expression expr = v.AsExpr();

        return new ExprMulDiagRight(dimi, dimj, ss, sj, cof, expr);
    }
    /// <summary>
    /// Same dense-to-triplet conversion as the Variable overload, applied to a general expression
    /// on the left of the array.
    /// </summary>
    public static Expression MulDiag(Expression expr, double[,] a)
    {
        int dimi = a.GetLength(0), dimj = a.GetLength(1);
        int pi = 0;
        int[] datai = new int[1024];
        for (int i_ = 0; i_ < a.GetLength(0); ++i_)
            for (int j_ = 0; j_ < a.GetLength(1); ++j_)
            {
                if (pi >= datai.Length)
                {
                    int[] tmp = new int[datai.Length * 2];
                    Array.Copy(datai, 0, tmp, 0, datai.Length);
                    datai = tmp;
                }
                datai[pi] = i_;
                ++pi;
            }
        if (datai.Length > pi) { int[] datai_ = new int[pi]; Array.Copy(datai, 0, datai_, 0, pi); datai = datai_; }
        int[] ss = datai;

        int pj = 0;
        int[] dataj = new int[1024];
        for (int i_ = 0; i_ < a.GetLength(0); ++i_)
            for (int j_ = 0; j_ < a.GetLength(1); ++j_)
            {
                if (pj >= dataj.Length)
                {
                    int[] tmp = new int[dataj.Length * 2];
                    Array.Copy(dataj, 0, tmp, 0, dataj.Length);
                    dataj = tmp;
                }
                dataj[pj] = j_;
                ++pj;
            }
        if (dataj.Length > pj) { int[] dataj_ = new int[pj]; Array.Copy(dataj, 0, dataj_, 0, pj); dataj = dataj_; }
        int[] sj = dataj;

        int pc = 0;
        double[] datac = new double[1024];
        for (int i_ = 0; i_ < a.GetLength(0); ++i_)
            for (int j_ = 0; j_ < a.GetLength(1); ++j_)
            {
                if (pc >= datac.Length)
                {
                    double[] tmp = new double[datac.Length * 2];
                    Array.Copy(datac, 0, tmp, 0, datac.Length);
                    datac = tmp;
                }
                datac[pc] = a[i_, j_];
                ++pc;
            }
        if (datac.Length > pc) { double[] datac_ = new double[pc]; Array.Copy(datac, 0, datac_, 0, pc); datac = datac_; }
        double[] cof = datac;

        return new ExprMulDiagRight(dimi, dimj, ss, sj, cof, expr);
    }
    /// <summary>
    /// Same dense-to-triplet conversion, with the array as the left operand, so the left
    /// diagonal-product node is built.
    /// </summary>
    public static Expression MulDiag(double[,] a, Variable v)
    {
        int dimi = a.GetLength(0), dimj = a.GetLength(1);
        int pi = 0;
        int[] datai = new int[1024];
        for (int i_ = 0; i_ < a.GetLength(0); ++i_)
            for (int j_ = 0; j_ < a.GetLength(1); ++j_)
            {
                if (pi >= datai.Length)
                {
                    int[] tmp = new int[datai.Length * 2];
                    Array.Copy(datai, 0, tmp, 0, datai.Length);
                    datai = tmp;
                }
                datai[pi] = i_;
                ++pi;
            }
        if (datai.Length > pi) { int[] datai_ = new int[pi]; Array.Copy(datai, 0, datai_, 0, pi); datai = datai_; }
        int[] ss = datai;

        int pj = 0;
        int[] dataj = new int[1024];
        for (int i_ = 0; i_ < a.GetLength(0); ++i_)
            for (int j_ = 0; j_ < a.GetLength(1); ++j_)
            {
                if (pj >= dataj.Length)
                {
                    int[] tmp = new int[dataj.Length * 2];
                    Array.Copy(dataj, 0, tmp, 0, dataj.Length);
                    dataj = tmp;
                }
                dataj[pj] = j_;
                ++pj;
            }
        if (dataj.Length > pj) { int[] dataj_ = new int[pj]; Array.Copy(dataj, 0, dataj_, 0, pj); dataj = dataj_; }
        int[] sj = dataj;

        int pc = 0;
        double[] datac = new double[1024];
        for (int i_ = 0; i_ < a.GetLength(0); ++i_)
            for (int j_ = 0; j_ < a.GetLength(1); ++j_)
            {
                if (pc >= datac.Length)
                {
                    double[] tmp = new double[datac.Length * 2];
                    Array.Copy(datac, 0, tmp, 0, datac.Length);
                    datac = tmp;
                }
                datac[pc] = a[i_, j_];
                ++pc;
            }
        if (datac.Length > pc) { double[] datac_ = new double[pc]; Array.Copy(datac, 0, datac_, 0, pc); datac = datac_; }
        double[] cof = datac;

        Expression expr = v.AsExpr();

        return new ExprMulDiagLeft(dimi, dimj, ss, sj, cof, expr);
    }
    /// <summary>
    /// Same dense-to-triplet conversion, with the array on the left of a general expression.
    /// </summary>
    public static Expression MulDiag(double[,] a, Expression expr)
    {
        int dimi = a.GetLength(0), dimj = a.GetLength(1);
        int pi = 0;
        int[] datai = new int[1024];
        for (int i_ = 0; i_ < a.GetLength(0); ++i_)
            for (int j_ = 0; j_ < a.GetLength(1); ++j_)
            {
                if (pi >= datai.Length)
                {
                    int[] tmp = new int[datai.Length * 2];
                    Array.Copy(datai, 0, tmp, 0, datai.Length);
                    datai = tmp;
                }
                datai[pi] = i_;
                ++pi;
            }
        if (datai.Length > pi) { int[] datai_ = new int[pi]; Array.Copy(datai, 0, datai_, 0, pi); datai = datai_; }
        int[] ss = datai;

        int pj = 0;
        int[] dataj = new int[1024];
        for (int i_ = 0; i_ < a.GetLength(0); ++i_)
            for (int j_ = 0; j_ < a.GetLength(1); ++j_)
            {
                if (pj >= dataj.Length)
                {
                    int[] tmp = new int[dataj.Length * 2];
                    Array.Copy(dataj, 0, tmp, 0, dataj.Length);
                    dataj = tmp;
                }
                dataj[pj] = j_;
                ++pj;
            }
        if (dataj.Length > pj) { int[] dataj_ = new int[pj]; Array.Copy(dataj, 0, dataj_, 0, pj); dataj = dataj_; }
        int[] sj = dataj;

        int pc = 0;
        double[] datac = new double[1024];
        for (int i_ = 0; i_ < a.GetLength(0); ++i_)
            for (int j_ = 0; j_ < a.GetLength(1); ++j_)
            {
                if (pc >= datac.Length)
                {
                    double[] tmp = new double[datac.Length * 2];
                    Array.Copy(datac, 0, tmp, 0, datac.Length);
                    datac = tmp;
                }
                datac[pc] = a[i_, j_];
                ++pc;
            }
        if (datac.Length > pc) { double[] datac_ = new double[pc]; Array.Copy(datac, 0, datac_, 0, pc); datac = datac_; }
        double[] cof = datac;

        return new ExprMulDiagLeft(dimi, dimj, ss, sj, cof, expr);
    }
    /// <summary>
    /// A 1-D operand of length n is first viewed as an n x 1 column, so a single-column matrix can
    /// multiply a vector element by element. After that, the operand must be 2-D with exactly the
    /// matrix's dimensions.
    /// </summary>
    private static Expression MulElm_(Matrix m, Expression e)
    {
        int[] shp = e.GetShape();
        Expression expr = e;
        if (shp.Length == 1)
        {
            shp = new int[] { shp[0], 1 };
            expr = new ExprReshape(shp, e);
        }
        if (shp.Length != 2 || m.NumRows() != shp[0] || m.NumColumns() != shp[1])
            throw new DimensionError("Dimensions of operands do not match");

        int dimj = m.NumColumns();
        long nnz = m.NumNonzeros();

        int[] subi = new int[nnz];
        int[] subj = new int[nnz];
        double[] cof = new double[nnz];
        m.GetDataAsTriplets(subi, subj, cof);

        // Nonzero positions become flat row-major indices, in the same way as in
        // ConstTerm(Matrix).
        long[] t64 = new long[(int)(nnz) - (0)];
        int wp64 = 0;
        for (long i = 0; i < nnz; ++i)
        {
            t64[wp64++] = (long)subi[i] * dimj + subj[i];
        }

        return new ExprMulElement(cof, t64, expr, 1);
    }
    private static Expression MulElm_(double[] a, Expression expr)
    {
        if (a == null || expr == null) throw new ArgumentNullException("Arguments for mulElm may not be null");
        // A single value against a scalar expression reduces to a plain scalar multiplication.
        if (expr.GetND() == 0 && a.Length == 1)
            return new ExprMulScalarConst(a[0], expr);
        else
        {
            if (expr.GetND() != 1 || expr.GetDim(0) != a.Length)
                throw new DimensionError("Dimensions of operands do not match");

            // Positions 0..n-1 mark every entry of the vector as present, so the product is dense.
            long[] t64 = new long[(int)(a.Length) - (0)];
            int wp64 = 0;
            for (int i = 0; i < a.Length; ++i)
            {
                t64[wp64++] = (int)i;
            }
            long[] subj = t64;

            return new ExprMulElement(a, subj, expr);
        }
    }
    private static Expression MulElm_(NDSparseArray spm, Expression expr)
    {
        if (spm == null || expr == null) throw new ArgumentNullException("Arguments for mulElm may not be null");
        var shp = expr.GetShape();
        // A rank mismatch throws LengthError, while a same-rank size mismatch throws
        // DimensionError.
        if (shp.Length != spm.Dims.Length)
            throw new LengthError("Dimension mismatch");
        for (int i = 0; i < spm.Dims.Length; ++i)
            if (spm.Dims[i] != shp[i])
                throw new DimensionError("Dimensions of operands do not match");
        return new ExprMulElement(spm.Cof, spm.Inst, expr);
    }
    public static Expression Mul(Expression e, double c)
    {
        return new ExprMulScalarConst(c, e);
    }
    public static Expression Mul(double c, Expression e)
    {
        return new ExprMulScalarConst(c, e);
    }
    public static Expression Mul(Expression e, double[] a)
    {
        return Mul(false, a, e);
    }
    public static Expression Mul(double[] a, Expression e)
    {
        return Mul(true, a, e);
    }
    public static Expression Mul(Expression e, double[,] a)
    {
        return Mul(false, a, e);
    }
    public static Expression Mul(double[,] a, Expression e)
    {
        return Mul(true, a, e);
    }

    public static Expression Mul(Expression e, Matrix mx)
    {
        return Mul(false, mx, e);
    }
    public static Expression Mul(Matrix mx, Expression e)
    {
        return Mul(true, mx, e);
    }
    /// <summary>
    /// Treats the vector as a one-row or one-column matrix, depending on side and operand shape. A
    /// scalar operand gives a length-n vector. A 2-D operand must match on the inner dimension, or
    /// have size 1 there, which yields an outer-product-like matrix.
    /// </summary>
    private static Expression Mul(bool left, double[] mx, Expression e)
    {
        int mnnz = mx.Length;
        int mdim = mnnz;
        double[] lcof = Tools.Arraycopy(mx);

        int e_nd = e.GetND();

        // Scalar case: the vector becomes an n x 1 coefficient column scaled by the expression,
        // then flattened to {n}.
        if (e_nd == 0)
        {
            int[] shp = new int[] { mdim };

            int[] lisubi = new int[mdim];
            for (int i = 0; i < mdim; ++i)
            {
                lisubi[i] = i;
            }

            int[] lisubj = new int[mdim];
            for (int i = 0; i < mdim; ++i)
            {
                lisubj[i] = 0;
            }
            ExprScalarMul t = new ExprScalarMul(mdim, 1, lisubi, lisubj, lcof, e, 1);

            return new ExprReshape(shp, t);
        }
        else if (e_nd != 2)
            throw new DimensionError("Invalid operand dimensions");

        // a times E with a as a 1 x n row vector. For E of shape 3x4 and a of length 3, the 1x4
        // product is reshaped to {4}. When n is 1, this branch is taken before the next one.
        if (left && e.GetDim(0) == mx.Length)
        {
            int[] resshp = new int[] { e.GetDim(1) };

            int[] lisubi = new int[mdim];
            for (int i = 0; i < mdim; ++i)
            {
                lisubi[i] = 0;
            }
            int[] lisubj = new int[mdim];
            for (int i = 0; i < mdim; ++i)
            {
                lisubj[i] = i;
            }

            ExprMulLeft t = new ExprMulLeft(1, mdim, lisubi, lisubj, lcof, e);

            return new ExprReshape(resshp, t);
        }
        else if (left && e.GetDim(0) == 1)
        {
            int[] lisubi = new int[mdim];
            for (int i = 0; i < mdim; ++i)
            {
                lisubi[i] = i;
            }

            int[] lisubj = new int[mdim];
            for (int i = 0; i < mdim; ++i)
            {
                lisubj[i] = 0;
            }

            return new ExprMulLeft(mdim, 1, lisubi, lisubj, lcof, e, 1);
        }
        else if (!left && e.GetDim(1) == mdim)
        {
            int[] resshp = new int[] { e.GetDim(0) };

            int[] lisubi = new int[mdim];
            for (int i = 0; i < mdim; ++i)
            {
                lisubi[i] = i;
            }

            int[] lisubj = new int[mdim];
            for (int i = 0; i < mdim; ++i)
            {
                lisubj[i] = 0;
            }

            ExprMulRight t = new ExprMulRight(mdim, 1, lisubi, lisubj, lcof, e);

            return new ExprReshape(resshp, t);
        }
        else if (!left && e.GetDim(1) == 1)
        {
            int[] lisubi = new int[mdim];
            for (int i = 0; i < mdim; ++i)
            {
                lisubi[i] = 0;
            }

            int[] lisubj = new int[mdim];
            for (int i = 0; i < mdim; ++i)
            {
                lisubj[i] = i;
            }

            return new ExprMulRight(1, mdim, lisubi, lisubj, lcof, e, 1);
        }
        else throw new DimensionError("Mismatching operand shapes");
    }
    /// <summary>
    /// Expands the dense array into full row-major triplets, zeros included, and then dispatches on
    /// the operand's rank.
    /// </summary>
    private static Expression Mul(bool left, double[,] mx, Expression e)
    {
        int mdimi = mx.GetLength(0), mdimj = mx.GetLength(1);

        int pi = 0;
        int[] datai = new int[1024];
        for (int i_ = 0; i_ < mdimi; ++i_)
            for (int j_ = 0; j_ < mdimj; ++j_)
            {
                if (pi >= datai.Length)
                {
                    int[] tmp = new int[datai.Length * 2];
                    Array.Copy(datai, 0, tmp, 0, datai.Length);
                    datai = tmp;
                }
                datai[pi] = i_;
                ++pi;
            }
        if (datai.Length > pi) { int[] datai_ = new int[pi]; Array.Copy(datai, 0, datai_, 0, pi); datai = datai_; }
        int[] lisubi = datai;

        int pj = 0;
        int[] dataj = new int[1024];
        for (int i_ = 0; i_ < mdimi; ++i_)
            for (int j_ = 0; j_ < mdimj; ++j_)
            {
                if (pj >= dataj.Length)
                {
                    int[] tmp = new int[dataj.Length * 2];
                    Array.Copy(dataj, 0, tmp, 0, dataj.Length);
                    dataj = tmp;
                }
                dataj[pj] = j_;
                ++pj;
            }
        if (dataj.Length > pj) { int[] dataj_ = new int[pj]; Array.Copy(dataj, 0, dataj_, 0, pj); dataj = dataj_; }
        int[] lisubj = dataj;

        int pc = 0;
        double[] datac = new double[1024];
        for (int i_ = 0; i_ < mdimi; ++i_)
            for (int j_ = 0; j_ < mdimj; ++j_)
            {
                if (pc >= datac.Length)
                {
                    double[] tmp = new double[datac.Length * 2];
                    Array.Copy(datac, 0, tmp, 0, datac.Length);
                    datac = tmp;
                }
                datac[pc] = mx[i_, j_];
                ++pc;
            }
        if (datac.Length > pc) { double[] datac_ = new double[pc]; Array.Copy(datac, 0, datac_, 0, pc); datac = datac_; }
        double[] licof = datac;

        int[] eshp = e.GetShape();
        if (eshp.Length == 0)
        {
            return new ExprScalarMul(mdimi, mdimj, lisubi, lisubj, licof, e, 1);
        }
        else if (left)
        {
            // A vector operand is viewed as a column (n x 1) for a left product, and the result is
            // flattened back to length rows(mx).
            if (eshp.Length == 1)
                return new ExprReshape(new int[] { mx.GetLength(0) },
                    new ExprMulLeft(mdimi, mdimj, lisubi, lisubj, licof,
                    new ExprReshape(new int[] { eshp[0], 1 }, e)));
            else if (eshp.Length == 2)
                return new ExprMulLeft(mdimi, mdimj, lisubi, lisubj, licof, e);
            else throw new DimensionError("Mismatching operand shapes");
        }
        else
        {
            // For a right product, a vector operand is viewed as a row (1 x n), and the result is
            // flattened to length cols(mx).
            if (eshp.Length == 1)
                return new ExprReshape(new int[] { mx.GetLength(1) },
                    new ExprMulRight(mdimi, mdimj, lisubi, lisubj, licof,
                    new ExprReshape(new int[] { 1, eshp[0] }, e)));
            else if (eshp.Length == 2)
                return new ExprMulRight(mdimi, mdimj, lisubi, lisubj, licof, e);
            else throw new DimensionError("Mismatching operand shapes");
        }
    }
    /// <summary>
    /// Same rank dispatch as the dense-array version, but only the matrix's nonzero triplets are
    /// passed on.
    /// </summary>
    private static Expression Mul(bool left, Matrix mx, Expression e)
    {
        long mnnz = mx.NumNonzeros();

        int[] lisubi = new int[mnnz];
        int[] lisubj = new int[mnnz];
        double[] licof = new double[mnnz];

        int mdimi = mx.NumRows(), mdimj = mx.NumColumns();

        mx.GetDataAsTriplets(lisubi, lisubj, licof);

        int e_nd = e.GetND();
        if (e_nd == 0)
        {
            return new ExprScalarMul(mdimi, mdimj, lisubi, lisubj, licof, e);
        }
        else if (e_nd == 1)
        {
            int[] shp = e.GetShape();
            if (left)
                return new ExprReshape(new int[] { mdimi },
                    new ExprMulLeft(mdimi, mdimj, lisubi, lisubj, licof,
                    new ExprReshape(new int[] { shp[0], 1 }, e)));
            else
                return new ExprReshape(new int[] { mdimj },
                    new ExprMulRight(mdimi, mdimj, lisubi, lisubj, licof,
                    new ExprReshape(new int[] { 1, shp[0] }, e)));
        }
        else if (e_nd == 2)
        {
            if (left)
                return new ExprMulLeft(mdimi, mdimj, lisubi, lisubj, licof, e);
            else
                return new ExprMulRight(mdimi, mdimj, lisubi, lisubj, licof, e);
        }
        else throw new DimensionError("Mismatching dimensions for multiplication");
    }
    /// <summary>
    /// Extracts triplets and hands them to the variable-specific product, with the matrix on the
    /// right.
    /// </summary>
    public static Expression Mul(Variable v, Matrix mx)
    {
        int mdimi = mx.NumRows(), mdimj = mx.NumColumns();

        double[] cof = new double[mx.NumNonzeros()];
        int[] subi = new int[mx.NumNonzeros()];
        int[] subj = new int[mx.NumNonzeros()];

        mx.GetDataAsTriplets(subi, subj, cof);

        return Mul(false, mdimi, mdimj, subi, subj, cof, v);
    }
    public static Expression Mul(Matrix mx, Variable v)
    {
        int mdimi = mx.NumRows(), mdimj = mx.NumColumns();

        double[] cof = new double[mx.NumNonzeros()];
        int[] subi = new int[mx.NumNonzeros()];
        int[] subj = new int[mx.NumNonzeros()];

        mx.GetDataAsTriplets(subi, subj, cof);

        return Mul(true, mdimi, mdimj, subi, subj, cof, v);
    }

    /// <summary>
    /// Scalar variables get the scalar-variable node. Vector variables are reshaped to a column
    /// (left product) or a row (right product), and the result is flattened back to one dimension.
    /// Any other rank goes straight to the general variable product.
    /// </summary>
    private static Expression Mul(bool left, int mdimi, int mdimj,
        int[] msubi, int[] msubj, double[] mcof, Variable v)
    {
        if (v.GetND() == 0)
        {
            return new ExprMulScalarVar(mdimi, mdimj, msubi, msubj, mcof, v);
        }
        else if (v.GetND() == 1)
        {
            int[] vshp = v.GetShape();
            return new ExprReshape(
                new int[] { left ? mdimi : mdimj },
                new ExprMulVar(left, mdimi, mdimj, msubi, msubj, mcof,
                Var.Reshape(v, left ? new int[] { vshp[0], 1 } : new int[] { 1, vshp[0] })));
        }
        else return new ExprMulVar(left, mdimi, mdimj, msubi, msubj, mcof, v);
    }

    /// <summary>
    /// Builds an inner product from flat positions and values. In the dense branch, positions
    /// 0..nnz-1 are paired with the matrix's data array in its stored order. In the sparse branch,
    /// each triplet maps to the row-major position i*dimj+j.
    /// </summary>
    public static Expression Dot(Expression e, Matrix m)
    {
        long nnz = m.NumNonzeros();
        if (!(m.IsSparse()))
        {
            long[] t64 = new long[(int)(nnz) - (0)];
            int wp64 = 0;
            for (long i = 0; i < nnz; ++i)
            {
                t64[wp64++] = (int)i;
            }
            long[] inst = t64;
            double[] cof = m.GetDataAsArray();
            return new ExprInner(e, inst, cof);
        }
        else
        {
            int[] subi = new int[nnz];
            int[] subj = new int[nnz];
            double[] cof = new double[nnz];
            int dimj = m.NumColumns();
            m.GetDataAsTriplets(subi, subj, cof);

            long[] t64 = new long[(int)(subi.Length) - (0)];
            int wp64 = 0;
            for (int i = 0; i < subi.Length; ++i)
            {
                t64[wp64++] = (long)subi[i] * dimj + subj[i];
            }
            long[] inst = t64;
            return new ExprInner(e, inst, cof);
        }
    }
    /// <summary>
    /// Every entry of the array takes part: positions run 0..rows*cols-1, and the values are read
    /// in the same row-major order.
    /// </summary>
    public static Expression Dot(Expression e, double[,] c2)
    {

        int wp = 0;

        long[] t64 = new long[(int)(c2.GetLength(0) * c2.GetLength(1)) - (0)];
        int wp64 = 0;
        for (int i_ = 0; i_ < c2.GetLength(0); ++i_)
            for (int j_ = 0; j_ < c2.GetLength(1); ++j_)
            {
                t64[wp64++] = (int)wp;
                ++wp;
            }
        long[] inst = t64;
        int p = 0;
        double[] data_ = new double[1024];
        for (int i_ = 0; i_ < c2.GetLength(0); ++i_)
            for (int j_ = 0; j_ < c2.GetLength(1); ++j_)
            {
                if (p >= data_.Length)
                {
                    double[] tmp = new double[data_.Length * 2];
                    Array.Copy(data_, 0, tmp, 0, data_.Length);
                    data_ = tmp;
                }
                data_[p] = c2[i_, j_];
                ++p;
            }
        if (data_.Length > p) { double[] data__ = new double[p]; Array.Copy(data_, 0, data__, 0, p); data_ = data__; }
        double[] cof = data_;
        return new ExprInner(e, inst, cof);
    }
    public static Expression Dot(Expression e, NDSparseArray nda)
    {
        return new ExprInner(e, nda.Inst, nda.Cof);
    }
    /// <summary>
    /// Rank above 1 with a matching element count is accepted only when at most one dimension
    /// exceeds 1. Shape {1,5,1} with a length-5 vector becomes {5}, while {2,3} with a length-6
    /// vector throws. All other cases go to the inner-product node unchanged.
    /// </summary>
    public static Expression Dot(Expression e, double[] c1)
    {
        int[] shp = e.GetShape();

        // A multi-dimensional expression with a single non-unit dimension is flattened first.
        if (e.GetSize() == c1.Length && shp.Length > 1)
        {
            int nonunit = 0;
            for (int i = 0; i < shp.Length; ++i)
                if (shp[i] > 1) ++nonunit;
            if (nonunit > 1)
                throw new DimensionError("Mismatching operand shapes");
            int[] flatshp = new int[] { (int)e.GetSize() };
            return new ExprInner(new ExprReshape(flatshp, e), c1);
        }
        var res = new ExprInner(e, c1);
        return res;
    }
    public static Expression Dot(Matrix m, Expression e)
    {
        return Dot(e, m);
    }
    public static Expression Dot(NDSparseArray nda, Expression e)
    {
        return Dot(e, nda);
    }
    public static Expression Dot(double[,] c2, Expression e)
    {
        return Dot(e, c2);
    }
    public static Expression Dot(double[] c1, Expression e)
    {
        return Dot(e, c1);
    }
    /// <summary>
    /// e must be 1-D. The result has shape (a.Length, e length), because the transposed layout is
    /// chosen.
    /// </summary>
    public static Expression Outer(double[] a, Expression e)
    {
        // e is fully evaluated to flat arrays here, so the result holds a snapshot of its terms
        // rather than a reference to e.
        int[] eshp = e.GetShape();
        if (eshp.Length != 1)
            throw new DimensionError("Arguments must be one-dimensional");

        FlatExpr fe = e.Eval();

        int ecsp = fe.Shape[0];
        var eptrb = fe.Ptrb; var esubj = fe.Subj; var ecof = fe.Cof; var ebfix = fe.Bfix; var einst = fe.Inst;

        double[] v = a;

        // Identity positions 0..n-1: every entry of a occupies its own index along the new
        // dimension.
        int p = 0;
        int[] data_ = new int[a.Length - (0)];
        for (int i = 0; i < a.Length; ++i)
        {
            data_[p] = i;
            ++p;
        }
        int[] sub = data_;

        int dim = a.Length;

        var transpose = true;

        return Outer_(ecsp, eptrb, esubj, ecof, ebfix, einst,
            v, sub, dim, transpose);
    }
    /// <summary>
    /// Mirror of the overload above with transpose off, giving shape (length of e, a.Length).
    /// </summary>
    public static Expression Outer(Expression e, double[] a)
    {
        if (e.GetND() != 1 || e.GetND() != 1)
            throw new DimensionError("Arguments must be one-dimensional");

        FlatExpr fe = e.Eval();

        int ecsp = fe.Shape[0];
        var eptrb = fe.Ptrb; var esubj = fe.Subj; var ecof = fe.Cof; var ebfix = fe.Bfix; var einst = fe.Inst;

        double[] v = a;

        int p = 0;
        int[] data_ = new int[a.Length - (0)];
        for (int i = 0; i < a.Length; ++i)
        {
            data_[p] = i;
            ++p;
        }
        int[] sub = data_;

        int dim = a.Length;

        var transpose = false;

        return Outer_(ecsp, eptrb, esubj, ecof, ebfix, einst,
            v, sub, dim, transpose);
    }
    /// <summary>
    /// The variable must be 1-D or an n x 1 column, and the matrix must be a single column. Dense
    /// data is used whole, with no position list.
    /// </summary>
    public static Expression Outer(Matrix m, Variable v)
    {
        var shp = v.GetShape();
        if ((shp.Length != 1) && !(shp.Length == 2 && shp[1] == 1))
            throw new DimensionError("Variable argument must be one-dimensional");
        if (m.Dimj != 1)
            throw new DimensionError("Constant matrix must be a column-vector");

        var v1 = m;
        if (v1 is DenseMatrix)
        {
            var m_ = (DenseMatrix)v1;
            return Outer_(v, shp[0], m_.Data, null, m_.Data.Length, true);
        }
        else
        {
            // Since the matrix has one column, every subj is 0 and subi gives each nonzero's
            // position in the vector; dim is the full row count so the positions fit.
            var m_ = v1;
            double[] cof = new double[m_.NumNonzeros()];
            int[] subi = new int[m_.NumNonzeros()], subj = new int[m_.NumNonzeros()];
            m_.GetDataAsTriplets(subi, subj, cof);
            return Outer_(v, shp[0], cof, subi, m_.Dimi, true);
            // subi instead of subj by purpose
        }
    }
    /// <summary>
    /// Same as the Matrix-first overload but untransposed, so the variable's length becomes the row
    /// dimension.
    /// </summary>
    public static Expression Outer(Variable v, Matrix m)
    {
        var shp = v.GetShape();
        if ((v.GetND() != 1) && !(v.GetND() == 2 && shp[1] == 1))
            throw new DimensionError("Variable argument must be one-dimensional");
        if (m.Dimj != 1)
            throw new DimensionError("Constant matrix must be a column-vector");

        var v1 = m;
        if (v1 is DenseMatrix)
        {
            var m_ = (DenseMatrix)v1;
            return Outer_(v, shp[0], m_.Data, null, m_.Data.Length, false);
        }
        else
        {
            Matrix m_ = v1;
            double[] cof = new double[m_.NumNonzeros()];
            int[] subi = new int[m_.NumNonzeros()], subj = new int[m_.NumNonzeros()];
            m_.GetDataAsTriplets(subi, subj, cof);
            return Outer_(v, v.GetShape()[0], cof, subi, m_.Dimi, false);
            // subi instead of subj by purpose
        }
    }
    /// <summary>
    /// Dense vector with no position list, transposed so a's length becomes the row count.
    /// </summary>
    public static Expression Outer(double[] a, Variable v)
    {
        var shp = v.GetShape();
        if ((v.GetND() != 1) && !(v.GetND() == 2 && shp[1] == 1))
            throw new DimensionError("Variable argument must be one-dimensional");

        return Outer_(v, shp[0], a, null, a.Length, true);
    }
    public static Expression Outer(Variable v, double[] a)
    {
        var shp = v.GetShape();
        if ((v.GetND() != 1) && !(v.GetND() == 2 && shp[1] == 1))
            throw new DimensionError("Variable argument must be one-dimensional");

        return Outer_(v, shp[0], a, null, a.Length, false);
    }
    /// <summary>
    /// Forms every product of a row of e with an entry of a, so the result has a.Length times
    /// rows(e) stored elements and a.Length times nnz(e) terms. Rows are emitted in increasing
    /// position order, given increasing einst and sub, which the validating Expr constructor
    /// requires.
    /// </summary>
    private static Expression Outer_(int edim, long[] eptrb, long[] esubj, double[] ecof, double[] ebfix, long[] einst,
        double[] a, int[] sub, int dim, bool transpose)
    {
        int[] shp = transpose ? Set.Make(dim, edim) : Set.Make(edim, dim);
        // A dense e (null inst) is given explicit positions 0..rows-1, so both branches can treat
        // it as sparse.
        if (einst == null) { einst = new long[eptrb.Length - 1]; for (int i = 0; i < einst.Length; ++i) einst[i] = i; }
        int nnz = a.Length * einst.Length;
        int nztot = a.Length * esubj.Length;
        long[] inst = new long[nnz];
        double[] bfix = (ebfix == null) ? null : new double[nnz];
        double[] cof = new double[nztot];
        long[] subj = new long[nztot];
        long[] ptrb = new long[nnz + 1];
        int maxnz = (int)eptrb[eptrb.Length - 1];

        // Untransposed layout, shape (edim, dim): the element for e row i and a entry j goes to
        // einst[i]*dim+sub[j]. With einst {0,2}, dim 3 and sub {0,1,2}, the positions are
        // 0,1,2,6,7,8. Each copy of row i keeps e's indices with coefficients scaled by a[j].
        if (!transpose)
        {
            long p = 0, q = 0;
            for (int i = 0, len = einst.Length; i < len; ++i)
            {
                long nz = eptrb[i + 1] - eptrb[i];
                for (int j = 0, jlen = a.Length; j < jlen; ++j)
                {
                    inst[(int)(p)] = einst[i] * dim + sub[j];
                    ptrb[(int)(p + 1)] = ptrb[(int)(p)] + nz;
                    ++p;

                    for (long ptr = eptrb[i], len_ = eptrb[i + 1]; ptr < len_; ++ptr)
                    {
                        subj[(int)(q)] = esubj[(int)(ptr)];
                        cof[(int)(q)] = ecof[(int)(ptr)] * a[j];
                        ++q;
                    }
                }
            }
            // Constants follow the same i-outer, j-inner order as the rows above, so bfix[k]
            // matches row k.
            if (bfix != null)
            {
                int k = 0;
                for (int i = 0, len = einst.Length; i < len; ++i)
                    for (int j = 0, jlen = a.Length; j < jlen; ++j)
                    {
                        bfix[k] = a[j] * ebfix[i];
                        ++k;
                    }
            }
        }
        else
        { // TRANSPOSE

            // Transposed layout, shape (dim, edim): each a entry i takes a full copy of e's terms
            // scaled by a[i], and the rows land at sub[i]*edim+einst[j]. With edim 4, einst {1,3}
            // and sub {0,2}, the positions are 1,3,9,11.
            long p = 0, q = 0;
            for (int i = 0, len = a.Length; i < len; ++i)
            {
                Tools.Arraycopy(esubj, 0L, subj, q, maxnz);
                for (int j = 0; j < maxnz; ++j) cof[q + j] = ecof[j] * a[i];
                for (int j = 0, lenj = einst.Length; j < lenj; ++j)
                {
                    long nz = eptrb[j + 1] - eptrb[j];
                    inst[(int)(p)] = sub[i] * (long)edim + einst[j];
                    ptrb[(int)(p + 1)] = ptrb[(int)(p)] + nz;
                    ++p;
                }
                // maxnz equals nnz(e), so each block of copies starts exactly where the previous
                // one ended, keeping ptrb consistent with q.
                q += maxnz;
            }
            if (bfix != null)
            {
                int k = 0;
                for (int i = 0, len = a.Length; i < len; ++i)
                {
                    double sca = a[i];
                    for (int j = 0, len2 = einst.Length; j < len2; ++j)
                    {
                        bfix[k] = ebfix[j] * sca;
                        ++k;
                    }

                }
            }

        }
        // Goes through the public constructor, so the assembled arrays are copied and checked for
        // shape, monotone ptrb and increasing positions.
        return new Expr(ptrb, subj, cof, bfix, shp, inst);
    }

    /// <summary>
    /// Each output element is one variable entry times one value of a, so every row holds exactly
    /// one term and ptrb[k+1] = k+1. The constant part is all zeros. nidx receives the indices that
    /// the vdim entries of v refer to.
    /// </summary>
    private static Expression Outer_(Variable v, int vdim, double[] a, int[] sub, int dim, bool transpose)
    {
        int[] shp = transpose ? Set.Make(dim, vdim) : Set.Make(vdim, dim);
        long[] inst = (dim == a.Length) ? null : new long[a.Length * vdim];
        double[] bfix = new double[a.Length * vdim];
        double[] cof = new double[a.Length * vdim];
        long[] subj = new long[a.Length * vdim];
        long[] ptrb = new long[a.Length * vdim + 1];
        long[] nidx = new long[vdim];
        v.Inst(0, nidx);

        // When a covers the whole dimension, every position is filled and the result is dense
        // (inst null). Entry i sits at index i, and sub is not consulted.
        if (dim == a.Length)
        {
            long k = 0;
            // Row-major order for shape (vdim, dim): pair (j, i) is element j*dim+i, so vdim is
            // the outer loop.
            if (!transpose)
                for (int j = 0; j < vdim; ++j)
                    for (int i = 0; i < dim; ++i)
                    {

                        ptrb[(int)(k + 1)] = k + 1;
                        subj[(int)(k)] = nidx[j];
                        cof[(int)(k)] = a[i];
                        ++k;
                    }
            else
                for (int i = 0; i < dim; ++i)
                    for (int j = 0; j < vdim; ++j)
                    {

                        ptrb[(int)(k + 1)] = k + 1;
                        subj[(int)(k)] = nidx[j];
                        cof[(int)(k)] = a[i];
                        ++k;
                    }
        }
        else
        {
            long k = 0;
            // Sparse case: positions i*dim+sub[j] for shape (vdim, dim). With vdim 2, dim 5 and
            // sub {1,3}, the positions are 1,3,6,8.
            if (!transpose)
                for (int i = 0; i < vdim; ++i)
                    for (int j = 0; j < a.Length; ++j)
                    {

                        ptrb[(int)(k + 1)] = k + 1;
                        subj[(int)(k)] = nidx[i];
                        cof[(int)(k)] = a[j];
                        inst[(int)(k)] = (long)i * dim + sub[j];
                        ++k;
                    }
            else
                for (int j = 0; j < a.Length; ++j)
                    for (int i = 0; i < vdim; ++i)
                    {

                        ptrb[(int)(k + 1)] = k + 1;
                        subj[(int)(k)] = nidx[i];
                        cof[(int)(k)] = a[j];
                        inst[(int)(k)] = sub[j] * (long)vdim + i;
                        ++k;
                    }
        }

        return new Expr(ptrb, subj, cof, bfix, shp, inst);
    }
    /// <summary>
    /// Each row of the grid is first stacked along dimension 1 (side by side), then the row results
    /// are stacked along dimension 0. A 2x2 grid of blocks thus forms a block matrix.
    /// </summary>
    public static Expression Stack(Expression[][] exprs)
    {
        if (exprs == null)
            throw new ArgumentNullException("Argument exprs may not be null");
        for (int i = 0, len_ = exprs.Length; i < len_; ++i)
        {
            var row = exprs[i];
            if (row == null)
                throw new ArgumentNullException("Arguments for stack may not be null");
            for (int j = 0, rowlen_ = row.Length; j < rowlen_; ++j)
                if (row[j] == null)
                    throw new ArgumentNullException("Arguments for stack may not be null");
        }
        int p = 0;
        Expression[] v1 = new Expression[exprs.Length - (0)];
        for (int i = 0; i < exprs.Length; ++i)
        {
            v1[p] = Stack_(exprs[i], 1);
            ++p;
        }
        Expression[] v1_ = v1;
        return Stack_(v1_, 0);
    }
    /// <summary>
    /// Plain numbers become scalar constants; the rank promotion in Stack_ lifts them to the
    /// operands' rank before stacking.
    /// </summary>
    public static Expression Vstack(double a1, double a2, double a3)
    {
        return Stack_(new Expression[] { ConstTerm(a1), ConstTerm(a2), ConstTerm(a3) }, 0);
    }
    public static Expression Vstack(double a1, double a2, Expression e3)
    {
        return Stack_(new Expression[] { ConstTerm(a1), ConstTerm(a2), e3 }, 0);
    }
    public static Expression Vstack(double a1, Expression e2, double a3)
    {
        return Stack_(new Expression[] { ConstTerm(a1), e2, ConstTerm(a3) }, 0);
    }
    public static Expression Vstack(double a1, Expression e2, Expression e3)
    {
        return Stack_(new Expression[] { ConstTerm(a1), e2, e3 }, 0);
    }
    public static Expression Vstack(Expression e1, double a2, double a3)
    {
        return Stack_(new Expression[] { e1, ConstTerm(a2), ConstTerm(a3) }, 0);
    }
    public static Expression Vstack(Expression e1, double a2, Expression e3)
    {
        return Stack_(new Expression[] { e1, ConstTerm(a2), e3 }, 0);
    }
    public static Expression Vstack(Expression e1, Expression e2, double a3)
    {
        return Stack_(new Expression[] { e1, e2, ConstTerm(a3) }, 0);
    }
    public static Expression Vstack(Expression e1, Expression e2, Expression e3)
    {
        return Stack_(new Expression[] { e1, e2, e3 }, 0);
    }
    public static Expression Vstack(double a1, Expression e2)
    {
        return Stack_(new Expression[] { ConstTerm(a1), e2 }, 0);
    }
    public static Expression Vstack(Expression e1, double a2)
    {
        return Stack_(new Expression[] { e1, ConstTerm(a2) }, 0);
    }
    public static Expression Vstack(Expression e1, Expression e2)
    {
        return Stack_(new Expression[] { e1, e2 }, 0);
    }
    public static Expression Vstack(Expression[] exprs)
    {
        if (exprs == null)
            throw new ArgumentNullException("Argument exprs may not be null");
        for (int i = 0, len_ = exprs.Length; i < len_; ++i)
        {
            if ((Expression)(exprs[i]) == null)
                throw new ArgumentNullException("Arguments for vstack may not be null");
        }
        return Stack_(exprs, 0);
    }
    /// <summary>
    /// Dimension 1 is the stacking axis for all Hstack overloads.
    /// </summary>
    public static Expression Hstack(Expression e1, Expression e2, Expression e3)
    {
        if (e1 == null || e2 == null || e3 == null)
            throw new ArgumentNullException("Arguments e1, e2 and e3 may not be null");
        return Stack_(new Expression[] { e1, e2, e3 }, 1);
    }
    public static Expression Hstack(Expression e1, Expression e2, double a3)
    {
        return Stack_(new Expression[] { e1, e2, ConstTerm(a3) }, 1);
    }
    public static Expression Hstack(Expression e1, double a2, Expression e3)
    {
        return Stack_(new Expression[] { e1, ConstTerm(a2), e3 }, 1);
    }
    public static Expression Hstack(Expression e1, double a2, double a3)
    {
        return Stack_(new Expression[] { e1, ConstTerm(a2), ConstTerm(a3) }, 1);
    }
    public static Expression Hstack(double a1, Expression e2, Expression e3)
    {
        return Stack_(new Expression[] { ConstTerm(a1), e2, e3 }, 1);
    }
    public static Expression Hstack(double a1, Expression e2, double a3)
    {
        return Stack_(new Expression[] { ConstTerm(a1), e2, ConstTerm(a3) }, 1);
    }
    public static Expression Hstack(double a1, double a2, Expression e3)
    {
        return Stack_(new Expression[] { ConstTerm(a1), ConstTerm(a2), e3 }, 1);
    }
    public static Expression Hstack(double a1, Expression e2)
    {
        return Stack_(new Expression[] { ConstTerm(a1), e2 }, 1);
    }
    public static Expression Hstack(Expression e1, double a2)
    {
        return Stack_(new Expression[] { e1, ConstTerm(a2) }, 1);
    }
    public static Expression Hstack(Expression e1, Expression e2)
    {
        return Stack_(new Expression[] { e1, e2 }, 1);
    }
    public static Expression Hstack(Expression[] exprs)
    {
        if (exprs == null)
            throw new ArgumentNullException("Argument exprs may not be null");
        for (int i = 0, len_ = exprs.Length; i < len_; ++i)
        {
            if ((Expression)(exprs[i]) == null)
                throw new ArgumentNullException("Arguments for hstack may not be null");
        }
        return Stack_(exprs, 1);
    }

    public static Expression Stack(int dim, Expression e1, Expression e2, Expression e3)
    {
        return Stack_(new Expression[] { e1, e2, e3 }, dim);
    }
    public static Expression Stack(int dim, Expression e1, Expression e2, double a3)
    {
        return Stack_(new Expression[] { e1, e2, ConstTerm(a3) }, dim);
    }
    public static Expression Stack(int dim, Expression e1, double a2, Expression e3)
    {
        return Stack_(new Expression[] { e1, ConstTerm(a2), e3 }, dim);
    }
    public static Expression Stack(int dim, Expression e1, double a2, double a3)
    {
        return Stack_(new Expression[] { e1, ConstTerm(a2), ConstTerm(a3) }, dim);
    }
    public static Expression Stack(int dim, double a1, Expression e2, Expression e3)
    {
        return Stack_(new Expression[] { ConstTerm(a1), e2, e3 }, dim);
    }
    public static Expression Stack(int dim, double a1, Expression e2, double a3)
    {
        return Stack_(new Expression[] { ConstTerm(a1), e2, ConstTerm(a3) }, dim);
    }
    public static Expression Stack(int dim, double a1, double a2, Expression e1)
    {
        return Stack_(new Expression[] { ConstTerm(a1), ConstTerm(a2), e1 }, dim);
    }
    public static Expression Stack(int dim, double a1, Expression e2)
    {
        return Stack_(new Expression[] { ConstTerm(a1), e2 }, dim);
    }
    public static Expression Stack(int dim, Expression e1, double a2)
    {
        return Stack_(new Expression[] { e1, ConstTerm(a2) }, dim);
    }
    public static Expression Stack(int dim, Expression e1, Expression e2)
    {
        return Stack_(new Expression[] { e1, e2 }, dim);
    }
    public static Expression Stack(int dim, Expression[] exprs)
    {
        return Stack_(exprs, dim);
    }

    /// <summary>
    /// A single operand is returned itself, with no stack node and no promotion.
    /// </summary>
    private static Expression Stack_(Expression[] exprs, int dim)
    {
        if (exprs.Length == 1) return exprs[0];
        else return new ExprStack(Promote(exprs, dim), dim);
    }

    /// <summary>
    /// Pads lower-rank operands with trailing 1s up to the highest rank, raised to dim when dim is
    /// larger. Stacking a scalar on a vector of shape {3} turns the scalar into shape {1}. When no
    /// padding is needed, the input array itself is returned.
    /// </summary>
    private static Expression[] Promote(Expression[] exprs, int dim)
    {
        int nterm = exprs.Length;

        int p = 0;
        int[] data_ = new int[nterm - (0)];
        for (int i = 0; i < nterm; ++i)
        {
            data_[p] = exprs[i].GetND();
            ++p;
        }
        int[] ndims = data_;
        int maxndim = ndims[0], minndim = ndims[0];
        for (int i = 1; i < nterm; ++i)
        {
            if (ndims[i] < minndim) minndim = ndims[i];
            if (ndims[i] > maxndim) maxndim = ndims[i];
        }
        if (maxndim < dim) maxndim = dim;

        if (minndim < maxndim)
        {
            Expression[] ret = new Expression[nterm];
            int[] shp = new int[maxndim];

            for (int i = 0; i < nterm; ++i)
            {
                if (exprs[i].GetND() == maxndim)
                    ret[i] = exprs[i];
                else
                {
                    // shp keeps its length maxndim across iterations and is fully rewritten for
                    // each operand that needs padding.
                    var oldshape = exprs[i].GetShape();
                    for (int j = 0; j < oldshape.Length; ++j) shp[j] = oldshape[j];
                    for (int j = oldshape.Length; j < maxndim; ++j) shp[j] = 1;

                    ret[i] = new ExprReshape(shp, exprs[i]);
                }
            }
            return ret;
        }
        else return exprs;
    }

    /// <summary>
    /// Stacks n references to the same expression along d. n = 1 returns e itself via Stack_.
    /// </summary>
    public static Expression Repeat(Expression e, int n, int d)
    {
        if (n <= 0)
            throw new DimensionError("Cannot repeat Expression 0 or less times");

        int p = 0;
        Expression[] data_ = new Expression[n - (0)];
        for (int i = 0; i < n; ++i)
        {
            data_[p] = e;
            ++p;
        }
        Expression[] exprs = data_;
        var dd = d;
        return Stack_(exprs, dd);
    }

    /// <summary>
    /// Unweighted sum: a weighted sum with every weight equal to 1.0.
    /// </summary>
    public static Expression Add(Expression[] exps)
    {

        int p = 0;
        double[] data_ = new double[exps.Length - (0)];
        for (int i = 0; i < exps.Length; ++i)
        {
            data_[p] = 1.0;
            ++p;
        }
        double[] mulv = data_;
        return new ExprWSum(exps, mulv);
    }
    public static Expression Add(Variable[] vs)
    {
        if (vs == null)
            throw new ArgumentNullException("Argument vs may not be null");
        // No variables gives an empty expression: shape {0}, offsets {0}, and no terms or
        // positions.
        if (vs.Length == 0)
            return new Expr(new long[1], new long[0],
                new double[0], null, Set.Make(0), new long[0], 1);
        if (vs.Length > 0 && vs[0] == null)
            throw new ArgumentNullException("Argument vs may contain null");

        // Shapes are padded with trailing 1s to the highest rank, and then must agree in every
        // dimension.
        int maxndim = vs[0].GetND();

        for (int i = 1, len_ = vs.Length; i < len_; ++i)
        {
            if (maxndim < vs[i].GetND()) maxndim = vs[i].GetND();
        }

        int[,] shp_ = new int[vs.Length, maxndim];
        for (int i_ = 0, len_ = vs.Length; i_ < len_; ++i_)
        {
            int[] vshp = vs[i_].GetShape();

            for (int j_ = 0, shplen_ = vshp.Length; j_ < shplen_; ++j_)
            {
                shp_[i_, j_] = (int)vshp[j_];
            }
            for (int j_ = vshp.Length, shplen_ = maxndim; j_ < shplen_; ++j_)
            {
                shp_[i_, j_] = 1;
            }
        }
        int[,] shp = shp_;

        for (int i = 1, len_ = vs.Length; i < len_; ++i)
            for (int j = 0; j < maxndim; ++j)
            {
                if (shp[0, j] != shp[i, j])
                    throw new DimensionError("Mismatching operand dimensions");
            }

        int pshp = 0;
        int[] datashp = new int[maxndim - (0)];
        for (int i = 0; i < maxndim; ++i)
        {
            datashp[pshp] = shp[0, i];
            ++pshp;
        }
        int[] jshp = datashp;

        int size = 1;
        for (int i = 0; i < maxndim; ++i) size *= jshp[i];

        // maxappnz sizes the scratch buffers to the largest single variable, so each Inst call
        // fits.
        int nnz = 0, maxappnz = 0;
        for (int i = 0, len = vs.Length; i < len; ++i)
        {
            int appnz = vs[i].NumInst();
            nnz += appnz;
            maxappnz = (maxappnz <= appnz) ? appnz : maxappnz;
        }

        long[] ptrb = new long[size + 1];


        // to be filled in
        long[] insts = new long[nnz];

        int pcof = 0;
        double[] datacof = new double[nnz - (0)];
        for (int i = 0; i < nnz; ++i)
        {
            datacof[pcof] = 1.0;
            ++pcof;
        }
        double[] mtmpx = datacof;

        long[] tmpi1 = new long[maxappnz];
        long[] tmpi2 = new long[maxappnz];

        // Counting pass of a bucket sort: tmpi1 holds the target positions within the shape, and
        // each occurrence adds one to the slot after its position.
        for (int i = 0, len = vs.Length; i < len; ++i)
        {
            int appnz = vs[i].Inst(0, tmpi1, 0, tmpi2);
            for (int j = 0; j < appnz; ++j) ++ptrb[(int)(tmpi1[j] + 1)];
        }

        // Prefix sum turns the counts into start offsets for each position.
        for (int i = 0, len = size; i < len; ++i) ptrb[i + 1] += ptrb[i];

        // Scatter pass: ptrb[pos] serves as a write cursor and advances after each placement, so
        // terms at the same position stay in variable order.
        for (int i = 0, len = vs.Length; i < len; ++i)
        {
            int appnz = vs[i].Inst(0, tmpi1, 0, tmpi2);
            for (int j = 0; j < appnz; ++j) { insts[(int)(ptrb[(int)(tmpi1[j])])] = tmpi2[j]; ++ptrb[(int)(tmpi1[j])]; }
        }

        // After the scatter each ptrb[pos] has moved to the start of the next position, so
        // shifting right by one and resetting ptrb[0] restores the starts. For two variables both
        // present at positions 0 and 2 of size 3: counts {0,2,0,2}, prefix {0,2,2,4}, after
        // scatter {2,2,4,4}, shifted {0,2,2,4}.
        for (int i = 0, len = size; i < len; ++i) ptrb[size - i] = ptrb[size - i - 1];
        ptrb[0] = 0;

        int pfix = 0;
        double[] datafix = new double[size - (0)];
        for (int i = 0; i < size; ++i)
        {
            datafix[pfix] = 0.0;
            ++pfix;
        }
        double[] bfix = datafix;

        // Every position gets a row (dense, inst null), each term has coefficient 1 and the
        // constant is zero. The unchecked constructor stores these arrays as they are.
        return new Expr(ptrb, insts, mtmpx, bfix, jshp, null, 1);
    }
    /// <summary>
    /// Combines the operands with weights m1 and m2; the Sub overloads pass -1.0 as the second
    /// weight. When ranks differ, the lower-rank operand is padded with trailing 1s, so {3} plus
    /// {3,1} reshapes the first operand to {3,1}.
    /// </summary>
    private static Expression Add_(Expression e1, double m1, Expression e2, double m2)
    {
        int e1nd = e1.GetND(), e2nd = e2.GetND();

        if (e1nd == e2nd)
            return new ExprAdd(e1, e2, m1, m2);

        int maxnd = (e1nd <= e2nd) ? e2nd : e1nd;

        int[] shp = new int[maxnd];

        if (e1nd < e2nd)
        {
            var eshp = e1.GetShape();
            for (int i = 0; i < e1nd; ++i)
            {
                shp[i] = eshp[i];
            }
            for (int i = e1nd; i < maxnd; ++i)
            {
                shp[i] = 1;
            }
            return new ExprAdd(new ExprReshape(shp, e1), e2, m1, m2);
        }
        else
        { // e2nd < e1nd

            var eshp = e2.GetShape();
            for (int i = 0; i < e2nd; ++i)
            {
                shp[i] = eshp[i];
            }
            for (int i = e2nd; i < maxnd; ++i)
            {
                shp[i] = 1;
            }
            return new ExprAdd(e1, new ExprReshape(shp, e2), m1, m2);
        }
    }
    /// <summary>
    /// Scalars are returned unchanged, and a vector of length n becomes a 1 x n row. Only 2-D
    /// operands get a real transpose node.
    /// </summary>
    public static Expression Transpose(Expression e)
    {
        if (e.GetND() == 0)
        {
            return e;
        }
        else if (e.GetND() == 1)
        {
            return new ExprReshape(new int[] { 1, e.GetDim(0) }, e);
        }
        else if (e.GetND() == 2)
        {
            return new ExprTranspose(e);
        }
        else
            throw new DimensionError("Incorrect number of dimensions for transpose");
    }

    /// <summary>
    /// Operand order does not matter for element-wise products; both orders reach the same helper,
    /// and 2-D arrays are wrapped as dense matrices first.
    /// </summary>
    public static Expression MulElm(Matrix m, Expression expr) { return MulElm_(m, expr); }
    public static Expression MulElm(NDSparseArray spm, Expression expr) { return MulElm_(spm, expr); }
    public static Expression MulElm(double[,] a2, Expression expr) { return MulElm_(Matrix.Dense(a2), expr); }
    public static Expression MulElm(double[] a1, Expression expr) { return MulElm_(a1, expr); }
    public static Expression MulElm(Expression expr, Matrix m) { return MulElm_(m, expr); }
    public static Expression MulElm(Expression expr, double[,] a2) { return MulElm_(Matrix.Dense(a2), expr); }
    public static Expression MulElm(Expression expr, double[] a1) { return MulElm_(a1, expr); }
    public static Expression MulElm(Expression expr, NDSparseArray spm) { return MulElm_(spm, expr); }

    public static Expression Sub(NDSparseArray n, Expression e2) { return Add_(ConstTerm(n), 1.0, e2, -1.0); }
    public static Expression Sub(Expression e1, NDSparseArray n) { return Add_(e1, 1.0, ConstTerm(n), -1.0); }

    public static Expression Sub(Matrix m, Expression e2) { return Add_(ConstTerm(m), 1.0, e2, -1.0); }
    public static Expression Sub(Expression e1, Matrix m) { return Add_(e1, 1.0, ConstTerm(m), -1.0); }

    /// <summary>
    /// The scalar is expanded to a constant with the other operand's full shape, so the two ranks
    /// match.
    /// </summary>
    public static Expression Sub(double c, Expression e2) { return Add_(ConstTerm(e2.GetShape(), c), 1.0, e2, -1.0); }
    public static Expression Sub(Expression e1, double c) { return Add_(e1, 1.0, ConstTerm(e1.GetShape(), c), -1.0); }

    public static Expression Sub(double[,] a2, Expression e2) { return Add_(ConstTerm(a2), 1.0, e2, -1.0); }
    public static Expression Sub(double[] a1, Expression e2) { return Add_(ConstTerm(a1), 1.0, e2, -1.0); }
    public static Expression Sub(Expression e1, double[,] a2) { return Add_(e1, 1.0, ConstTerm(a2), -1.0); }
    public static Expression Sub(Expression e1, double[] a1) { return Add_(e1, 1.0, ConstTerm(a1), -1.0); }

    public static Expression Sub(Expression e1, Expression e2) { return Add_(e1, 1.0, e2, -1.0); }

    /// <summary>
    /// Constants are placed second; order does not change a sum with both weights 1.0.
    /// </summary>
    public static Expression Add(NDSparseArray n, Expression e2) { return Add_(e2, 1.0, ConstTerm(n), 1.0); }
    public static Expression Add(Expression e1, NDSparseArray n) { return Add_(e1, 1.0, ConstTerm(n), 1.0); }

    public static Expression Add(Matrix m, Expression e2) { return Add_(e2, 1.0, ConstTerm(m), 1.0); }
    public static Expression Add(Expression e1, Matrix m) { return Add_(e1, 1.0, ConstTerm(m), 1.0); }

    public static Expression Add(double c, Expression e2) { return Add_(e2, 1.0, ConstTerm(e2.GetShape(), c), 1.0); }
    public static Expression Add(Expression e1, double c) { return Add_(e1, 1.0, ConstTerm(e1.GetShape(), c), 1.0); }

    public static Expression Add(double[,] a2, Expression e2) { return Add_(e2, 1.0, ConstTerm(a2), 1.0); }
    public static Expression Add(double[] a1, Expression e2) { return Add_(e2, 1.0, ConstTerm(a1), 1.0); }
    public static Expression Add(Expression e1, double[,] a2) { return Add_(e1, 1.0, ConstTerm(a2), 1.0); }
    public static Expression Add(Expression e1, double[] a1) { return Add_(e1, 1.0, ConstTerm(a1), 1.0); }

    public static Expression Add(Expression e1, Expression e2) { return Add_(e1, 1.0, e2, 1.0); }

    public override int GetND() { return Shape.Length; }
    /// <summary>
    /// Returns a copy, so callers cannot change this expression's stored shape.
    /// </summary>
    public override int[] GetShape() { return Tools.Arraycopy(Shape); }

    public override void Eval(WorkStack rs, WorkStack ws, WorkStack xs)
    {
        WorkStack resstack = rs;

        int[] shp = Shape;

        // Row offsets are narrowed to int for the work stack, which stores offsets as 32-bit
        // values, as the stack-reading constructor also expects.
        var t64 = new int[Ptrb.Length - (0)];
        int wp64 = 0;
        for (int i = 0, len = Ptrb.Length; i < len; ++i)
        {
            t64[wp64++] = (int)Ptrb[i];
        }
        int[] ptr = t64;


        long[] inst = Inst;
        long[] subj = Subj;
        double[] cof = Cof_v;
        double[] bfix = Bfix;
        // The stored arrays are passed on without copying.
        Storeexpr(resstack, shp, ptr, inst, subj, cof, bfix);
    }
    /// <summary>
    /// States the full structural rules for the sparse form: subj and cof hold ptrb[last] entries,
    /// bfix is non-null with one entry per row, and ptrb starts at 0 and never decreases. A sparse
    /// inst needs one position per row, each in [0, size) and strictly increasing; otherwise the
    /// row count must equal the full element count.
    /// </summary>
    private static void ValidateData(long[] ptrb, long[] subj, double[] cof, double[] bfix, int[] shape, long[] inst)
    {
        if (shape == null)
            throw new ExpressionError("Array 'shape' in expression is null");
        int NROW = ptrb.Length - 1;
        long maxnz = ptrb[ptrb.Length - 1];
        int ND = shape.Length;

        long size = 1;
        for (int i = 0; i < ND; ++i)
            size *= shape[i];

        if (ptrb.Length < 1)
            throw new ExpressionError("Array 'ptrb' in expression has wrong size");
        if (maxnz != subj.Length)
            throw new ExpressionError("Array 'subj' in expression has wrong size");
        if (maxnz != cof.Length)
            throw new ExpressionError("Array 'cof' in expression has wrong size");
        if (bfix == null || NROW != bfix.Length)
            throw new ExpressionError("Array 'bfix' in expression has wrong length");

        // An inst at least as long as the element count is not checked as a sparse pattern; it
        // falls through to the dense row-count rule.
        if (inst != null && inst.Length < size)
        {
            if (inst.Length != ptrb.Length - 1)
                throw new ExpressionError("Array 'inst' in expression has wrong length");
            if (inst.Length > 0)
            {
                if (inst[0] < 0 || inst[0] >= size)
                    throw new ExpressionError("Array 'inst' contains an invalid index");

                bool valid = true;
                long s = size;
                for (int i = 1, len = inst.Length; i < len; ++i)
                {
                    valid = valid && (inst[i] >= 0 && inst[i] < s && inst[i] > inst[i - 1]);
                }

                if (!valid)
                    throw new ExpressionError("Invalid array 'inst'");
            }
        }
        else if (size != ptrb.Length - 1)
            throw new ExpressionError("Array 'ptrb' in expression has wrong length");

        if (ptrb[0] != 0L)
            throw new ExpressionError("Invalid 'ptrb' argument in expression");

        var ptrbmonotone = true;
        for (int i = 0; i < NROW; ++i) ptrbmonotone = ptrbmonotone && (ptrb[i] <= ptrb[i + 1]);
        if (!ptrbmonotone)
            throw new ExpressionError("Invalid 'ptrb' argument in expression");
    }

    /// <summary>
    /// Returns the model of the first variable, or null for a null or empty array.
    /// </summary>
    private static Model ExtractModel(Variable[] v)
    {
        return (v == null || v.Length == 0) ? null : v[0].GetModel();
    }

}

}
