/*
 * Represents a multi-dimensional model variable as a shape, an array of native model indexes and
 * an optional sparsity array. The sparsity array holds the row-major linear position of each
 * native index. A null sparsity means every position is present, in row-major order. Reshape,
 * Transpose, Pick, Index, Diag, Antidiag and Slice compute new native-index and sparsity arrays
 * and wrap them in a SliceVariable on the same Model. Level, Dual, SetLevel, Values, Set_values
 * and Dual_lu convert between these arrays and dense shape-sized value arrays through Model calls.
 * Eval writes the variable into a WorkStack as an identity expression.
 */
using evnerel.fusion.Utils;

namespace evnerel.fusion
{
  /// <summary>
  /// The explicit Expression members forward to the public Variable-returning methods, so both
  /// interfaces give the same result.
  /// </summary>
  public abstract class BaseVariable : Variable, Expression
  {
    /// <summary>
    /// The arrays are stored by reference, not copied, so whoever built them must not change them
    /// afterwards.
    /// </summary>
    public BaseVariable(Model m, int[] shape, long[] sparsity, long[] nativeidxs)
    {
      Model = m;
      Shape = shape;
      Sparsity = sparsity;
      Nativeidxs = nativeidxs;
    }

    /// <summary>
    /// Prints only the shape: a {2,3} variable gives "Variable((2,3))" and a scalar with an empty
    /// shape gives "Variable(())".
    /// </summary>
    public override string ToString()
    {
      StringBuffer sb = new StringBuffer();
      sb.A("Variable((");
      if (Shape.Length > 0)
      { sb.A(Shape[0]); for (int i = 1; i < Shape.Length; ++i)sb.A(",").A(Shape[i]); };
      sb.A("))");
      return sb.ToString();
    }

    public virtual FlatExpr Eval()
    {
      // Goes through AsExpr, so the flat result is whatever ExprFromVar produces for this
      // variable.
      return AsExpr().Eval();
    }

    /// <summary>
    /// Emits one expression row per native index, each row holding a single term.
    /// </summary>
    public virtual void Eval(WorkStack rs,
                             WorkStack ws,
                             WorkStack xs)
    {
      int varsize = Nativeidxs.Length;
      int num_rows = varsize;
      int num_shape = Shape.Length;
      bool has_sparsity = Sparsity != null;

      // Reserves room for the shape, the rows and the nonzeros, plus a sparsity section only when
      // the variable is sparse.
      rs.Alloc_expr(num_shape, num_rows, varsize, has_sparsity);

      // These are the offsets where each section begins inside the shared I32, I64 and F64 arrays
      // of rs.
      int rptrb = rs.Ptr_base;
      int ridxb = rs.Nidxs_base;
      int rspb = rs.Sp_base;
      int rcofb = rs.Cof_base;
      int rbfixb = rs.Bfix_base;
      int rshapeb = rs.Shape_base;

      int[] rint = rs.I32;
      long[] rl = rs.I64;
      double[] rd = rs.F64;

      for (int i = 0; i < num_shape; ++i)
        rint[rshapeb + i] = Shape[i];

      // Writes varsize+1 row pointers, so row i spans [i, i+1); with varsize 3 the pointers are
      // 0,1,2,3.
      for (int i = 0; i < varsize + 1; ++i)
        rint[rptrb + i] = i;

      for (int i = 0; i < varsize; ++i)
        rl[ridxb + i] = Nativeidxs[i];

      // Only sparse variables write positions; a dense result is read purely by row order.
      if (has_sparsity)
        for (int i = 0; i < varsize; ++i)
          rl[rspb + i] = Sparsity[i];

      // A coefficient of 1 and a constant of 0 make each row equal to its variable entry.
      for (int i = 0; i < varsize; ++i)
        rd[rcofb + i] = 1.0;

      for (int i = 0; i < varsize; ++i)
        rd[rbfixb + i] = 0.0;
    }

    public virtual Variable Reshape(int dim0, int dim1, int dim2)
    {
      return Reshape(new int[] { dim0, dim1, dim2 });
    }

    public virtual Variable Reshape(int dim0, int dim1)
    {
      return Reshape(new int[] { dim0, dim1 });
    }

    public virtual Variable Reshape(int dim0)
    {
      return Reshape(new int[] { dim0 });
    }

    /// <summary>
    /// The new shape must have nonnegative dimensions and the same total size. A {2,3} variable can
    /// become {3,2} or {6}, while {4,2} (8 elements) throws LengthError. Sparsity positions are
    /// row-major linear, so they stay valid unchanged.
    /// </summary>
    public virtual Variable Reshape(int[] shape)
    {
      long calcsize = 1;
      for (int i = 0; i < shape.Length; ++i)
      {
        if (shape[i] < 0) throw new DimensionError("Invalid shape");
        calcsize *= shape[i];
      }
      if (calcsize != GetSize()) throw new LengthError("Shape size does not match variable size");
      // The shape is cloned so later edits to the caller's array cannot alter the view.
      return new SliceVariable(GetModel(), (int[])shape.Clone(), Sparsity, Nativeidxs);
    }

    /// <summary>
    /// A dense variable expects one value per native index. A sparse one expects a full dense
    /// vector of GetSize values, and only the positions listed in Sparsity are passed on. For shape
    /// {4} with sparsity {1,3}, only v[1] and v[3] are used.
    /// </summary>
    public virtual void SetLevel(double[] v)
    {
      // easy part: following values in var.level
      if (Sparsity == null) {
        if (v.Length != Nativeidxs.Length) throw new LengthError("Invalid length of solution values vector");
        Model.SetVariableValues(true, Nativeidxs, v);
      }
      else
      {
        if (v.Length != GetSize()) throw new LengthError("Invalid length of solution values vector");
        // now pick all values from v which are applicable, contract them in array sv and give to the Model
        double[] sv = new double[Nativeidxs.Length - 0];

        int c = 0;
        // c always equals i here, so sv[i] receives the value at the i-th stored position.
        for (int i = 0; i < Nativeidxs.Length; i++) { sv[c] = v[(int)(Sparsity[i])]; c += 1; }

        Model.SetVariableValues(true, Nativeidxs, sv);
      }
    }

    public virtual Model GetModel()
    {
      return Model;
    }

    public virtual int GetND()
    {
      return Shape.Length;
    }

    public virtual int GetDim(int d)
    {
      return Shape[d];
    }

    /// <summary>
    /// Returns a copy so callers cannot change this variable's shape.
    /// </summary>
    public virtual int[] GetShape()
    {
      return (int[])Shape.Clone();
    }

    /// <summary>
    /// An empty shape gives 1, so a scalar has size one.
    /// </summary>
    public virtual long GetSize()
    {
      long s = 1;
      for (int i = 0; i < Shape.Length; ++i)
        s *= Shape[i];

      return s;
    }

    /// <summary>
    /// Reads with the primal flag false. A sparse result is scattered into a dense array whose
    /// absent positions stay 0.0. For shape {4}, sparsity {1,3} and read values {a,b}, the result
    /// is {0,a,0,b}.
    /// </summary>
    public virtual double[] Dual()
    {
      double[] ret = new double[Nativeidxs.Length];
      Model.GetVariableValues(false, Nativeidxs, ret, 0);

      if (Sparsity != null)
      {
        double[] ret2  = new double[GetSize()];
        for (int i = 0; i < Nativeidxs.Length; ++i)
          ret2[Sparsity[i]] = ret[i];

        ret = ret2;
      }

      return ret;
    }

    /// <summary>
    /// Same scatter as Dual but with the primal flag true.
    /// </summary>
    public virtual double[] Level()
    {
      double[] ret = new double[Nativeidxs.Length];

      Model.GetVariableValues(true, Nativeidxs, ret, 0);

      if (Sparsity != null)
      {
        double[] ret2 = new double[GetSize()];
        for (int i = 0; i < Nativeidxs.Length; ++i)
          ret2[Sparsity[i]] = ret[i];

        ret = ret2;
      }

      return ret;
    }

    public virtual void MakeContinuous()
    {
      Make_continuous();
    }

    public virtual void MakeInteger()
    {
      Make_integer();
    }


    /// <summary>
    /// A 1-D {n} variable becomes a {1,n} row with unchanged arrays, because the linear positions
    /// coincide. More than two dimensions throws.
    /// </summary>
    public virtual Variable Transpose()
    {
      if (Shape.Length == 1)
        return new SliceVariable(GetModel(), new int[] { 1, Shape[0] }, Sparsity, Nativeidxs);
      else if (Shape.Length > 2)
        throw new DimensionError("Invalid shape for operation");
      else
      {
        // sp exists only when the source is sparse; a dense transpose stays dense.
        long[] nidxs = new long[Nativeidxs.Length];
        long[] sp = Sparsity != null ? new long[Nativeidxs.Length] : null;
        if (Sparsity == null)
        {
          // Walking the source column by column lists it in row-major order of the transpose. For
          // shape {2,3} the native indexes come from positions 0,3,1,4,2,5.
          int cnt = 0;
          for (int j = 0; j < Shape[1]; ++j)
            for (int i = 0; i < Shape[0]; ++i)
            {
              nidxs[cnt] = Nativeidxs[i * Shape[1] + j];
              ++cnt;
            }
        }
        else
        {
          // contains how many non-zeroes have smaller 1-st coordinates
          int[] cnt = new int[Shape[1] + 1];
          int ncol = Shape[0];
          int nrow = Shape[1];
          // This is a counting sort keyed on the source column Sparsity % nrow, where nrow holds
          // Shape[1].
          int N = Sparsity.Length;

          // count how many per column
          for (int i = 0; i < N; ++i)
            cnt[(int)(Sparsity[i] % nrow) + 1]++;
          // convert to indexes
          for (int i = 0; i < nrow; ++i)
            cnt[i + 1] += cnt[i];

          // distribution sort the data
          for (int k = 0; k < N; ++k)
          {
            // After the prefix sums, cnt[col] is the next free slot for that column. Because the
            // input is ascending, rows stay ascending within each column and the output sparsity
            // is ascending.
            long col = Sparsity[k] % nrow;
            nidxs[cnt[col]] = Nativeidxs[k];
            // Maps source (r,c) to transposed position c*Shape[0]+r. For shape {2,3} with sparsity
            // {1,3,5}, the new sparsity is {1,2,5} and the native indexes are reordered to match.
            sp[cnt[col]] = Sparsity[k] / nrow + (Sparsity[k] % nrow) * ncol;
            ++cnt[col];
          }
        }

        return new SliceVariable(GetModel(),
                                 new int[] { Shape[1], Shape[0] },
                                 sp,
                                 nidxs);
      }
    }

    public virtual Variable Index(int i0, int i1, int i2)
    {
      return Index(new int[] { i0, i1, i2 });
    }

    public virtual Variable Index(int i0, int i1)
    {
      return Index(new int[] { i0, i1 });
    }

    /// <summary>
    /// Picks a single element as a one-row index matrix, then reshapes the {1} result to the empty
    /// shape, giving a scalar view.
    /// </summary>
    public virtual Variable Index(int[] index)
    {
      int[,] idx = new int[1, index.Length];
      for (int i = 0; i < index.Length; ++i) idx[0, i] = index[i];
      return Pick(idx).Reshape(new int[0]);
    }

    Expression Expression.Index(int[] indexes)
    {
      return Index(indexes);
    }

    public virtual Variable Index(int index)
    {
      return Pick(new int[] { index }).Reshape(new int[0]);
    }

    Expression Expression.Index(int i)
    {
      return Index(i);
    }

    /// <summary>
    /// Each i-th entry of the three arrays forms one (i0,i1,i2) element to pick.
    /// </summary>
    public virtual Variable Pick(int[] i0, int[] i1, int[] i2)
    {
      if (Shape.Length != 3)
        throw new IndexError("Invalid index");

      if (i0.Length != i1.Length || i0.Length != i2.Length)
        throw new LengthError("Mismatching argument lengths");

      int[,] idx = new int[i0.Length, 3];
      for (int i = 0; i < i0.Length; ++i)
      {
        idx[i, 0] = i0[i];
        idx[i, 1] = i1[i];
        idx[i, 2] = i2[i];
      }

      return Pick(idx);
    }

    public virtual Variable Pick(int[] i0, int[] i1)
    {
      // A wrong dimension count and mismatched lengths both throw IndexError here.
      if (Shape.Length != 2 || i0.Length != i1.Length)
        throw new IndexError("Invalid index");

      int[,] idx = new int[i0.Length, 2];
      for (int i = 0; i < i0.Length; ++i)
      {
        idx[i, 0] = i0[i];
        idx[i, 1] = i1[i];
      }

      return Pick(idx);
    }

    /// <summary>
    /// Each row of midxs is one multi-index, and the result is 1-D with one entry per row. Repeated
    /// rows pick the same element again.
    /// </summary>
    public virtual Variable Pick(int[,] midxs)
    {
      if (Shape.Length != midxs.GetLength(1))
        throw new IndexError("Invalid index");

      // check for out-of-bounds
      bool isoutofbound = false;
      // Every index is validated before anything is built, so the method throws without partial
      // work.
      for (int i = 0; i < midxs.GetLength(0); ++i)
        for (int k = 0; k < midxs.GetLength(1); ++k)
          if (midxs[i, k] < 0 || midxs[i, k] >= Shape[k]) isoutofbound = true;

      if (isoutofbound)
        throw new IndexError("Invalid index");

      // else: all is fine!

      int nd = Shape.Length;
      long[] slice_disp = new long[nd];

      // Row-major strides: shape {2,3,4} gives {12,4,1}, so the index (1,2,3) maps to 12+8+3 = 23.
      slice_disp[nd - 1] = 1;
      for (int i = 1; i < nd; ++i)
        slice_disp[nd - i - 1] = slice_disp[nd - i] * Shape[nd - i];

      int[] outshape = new int[] { midxs.GetLength(0) };
      long[] outvec;
      long[] outsp = null;
      if (Sparsity == null)
      {
        outvec = new long[midxs.GetLength(0)];
         for (int i = 0; i < midxs.GetLength(0); ++i)
        {
          long D = 0;
          for (int k = 0; k < nd; ++k)
            D += slice_disp[k] * midxs[i, k];

          // Dense storage is in row-major order, so the linear position is also the index into
          // Nativeidxs.
          outvec[i] = Nativeidxs[(int)D];
        }
      }
      else
      {
        //  index (as compared to actual sparsity) of the elements being picked
        // first count how many post-search
        int cnt = 0;
        // First pass counts the hits so the output arrays can be sized exactly. A nonnegative
        // search result counts as a hit.
        for (int i = 0; i < midxs.GetLength(0); ++i)
        {
          long D = 0;
          for (int k = 0; k < nd; ++k)
            D += slice_disp[k] * midxs[i, k];
          int j = (int)CommonTools.BinarySearch(Sparsity, D);
          // this element has to be picked
          if (j >= 0) ++cnt;
        }

        // make output vectors
        outvec = new long[cnt];
        outsp = new long[cnt];

        // find the actual picked element (i.e. the picked subset of the REAL sparsity)
        int cx = 0;
        for (int i = 0; i < midxs.GetLength(0); ++i)
        {
          long D = 0;
          for (int k = 0; k < nd; ++k)
            D += slice_disp[k] * midxs[i, k];
          // Second pass repeats the search. A hit's result indexes Nativeidxs, and its output
          // position is the row number i, not the source position.
          int j = (int)CommonTools.BinarySearch(Sparsity, D);
          // there is the picked element, insert at i-th
          if (j >= 0)
          {
            outvec[cx] = Nativeidxs[j];
            outsp[cx] = i;
            ++cx;
          }
        }

        // if out sparsity is full, make it dense
        if (cnt == midxs.GetLength(0)) outsp = null;
      }

      return new SliceVariable(GetModel(), outshape, outsp, outvec);
    }

    Expression Expression.Pick(int[,] indexrows)
    {
      return Pick(indexrows);
    }

    /// <summary>
    /// The 1-D variant: each index is itself the linear position, so no stride computation is
    /// needed.
    /// </summary>
    public virtual Variable Pick(int[] idxs)
    {
      if (Shape.Length != 1)
        throw new IndexError("Invalid index");

      // check for out-of-bounds
      bool isoutofbound = false;
      for (int i = 0; i < idxs.Length; ++i)
        if (idxs[i] < 0 || idxs[i] >= Shape[0])
          isoutofbound = true;

      if (isoutofbound)
        throw new IndexError("Invalid index");

      // else: all is fine!

      long[] outvec;
      long[] outsp = null;

      if (Sparsity == null)
      {
        outvec = new long[idxs.Length];
        for (int i = 0; i < idxs.Length; ++i)
          outvec[i] = Nativeidxs[idxs[i]];
      }
      else
      {
        //  index (as compared to actual sparsity) of the elements being picked
        // first count how many post-search
        int cnt = 0;
        for (int i = 0; i < idxs.Length; ++i)
        {
          // The same two-pass count-then-fill as the multi-index Pick. Indexes missing from the
          // sparsity are dropped from outvec, but the output shape still has idxs.Length entries.
          int j = (int)CommonTools.BinarySearch(Sparsity, (long)idxs[i]);
          // this element has to be picked
          if (j >= 0) ++cnt;
        }

        // make output vectors
        outvec = new long[cnt];
        outsp  = new long[cnt];

        // find the actual picked element (i.e. the picked subset of the REAL sparsity)
        int cx = 0;
        for (int i = 0; i < idxs.Length; ++i)
        {
          int j = (int)CommonTools.BinarySearch(Sparsity, (long)idxs[i]);
          // there is the picked element, insert at i-th
          if (j >= 0)
          {
            outsp[cx] = i;
            outvec[cx] = Nativeidxs[j];
            ++cx;
          }
        }

        // if out sparsity is full, make it dense
        if (cnt == idxs.Length) outsp = null;
      }

      // When every picked index was present, outsp was set to null, so the result is dense.
      return new SliceVariable(GetModel(), new int[] { idxs.Length }, outsp, outvec);
    }

    Expression Expression.Pick(int[] indexes)
    {
      return Pick(indexes);
    }

    /// <summary>
    /// index shifts the anti-diagonal: positive values move its start column left, negative values
    /// move its start row down.
    /// </summary>
    public virtual Variable Antidiag(int index)
    {
      if (Shape.Length != 2)
        throw new DimensionError("antidiag() only works on two-dimensional objects");
      // Accepts index only in the range (-Shape[0], Shape[1]).
      if (index >= Shape[1] || -index >= Shape[0])
        throw new IndexError("Diagonal index out of bounds");

      // For shape {3,4} and index 1, the walk starts at (0,2) and covers min(3,3) = 3 elements:
      // (0,2),(1,1),(2,0). For index -1 it starts at (1,3) and covers min(4,2) = 2 elements:
      // (1,3),(2,2).
      if (index >= 0)
        return General_diag(new int[] { 0, Shape[1] - 1 - index }, new int[] { 1, -1 },
                            Shape[0] >= Shape[1] - index ? Shape[1] - index : Shape[0]);
      else
        return General_diag(new int[] { -index, Shape[1] - 1} , new int[] {1, -1},
                            Shape[1] >= Shape[0] + index ? Shape[0] + index : Shape[1]);
      
    }

    public virtual Variable Antidiag()
    {
      if (Shape.Length != 2)
        throw new DimensionError("antidiag() only works on two-dimensional objects");

      // The main anti-diagonal starts at the top-right corner and has min(Shape[0], Shape[1])
      // elements.
      return General_diag(new int[] { 0, Shape[1] - 1},
                         new int[] { 1, -1 },
                         Shape[0] >= Shape[1] ? Shape[1] : Shape[0]);
    }

    /// <summary>
    /// For shape {3,4} and index 2, the walk starts at (0,2) and covers min(3,2) = 2 elements:
    /// (0,2),(1,3). A negative index starts at row -index in column 0.
    /// </summary>
    public virtual Variable Diag(int index)
    {
      if (Shape.Length != 2)
        throw new DimensionError("diag() only works on two-dimensional objects");
      if (index >= Shape[1] || -index >= Shape[0])
        throw new IndexError("Diagonal index out of bounds");

      if (index >= 0)
        return General_diag(new int[] { 0, index }, new int[] { 1, 1 },
                            Shape[0] >= Shape[1] - index ? Shape[1] - index : Shape[0]);
      else
        return General_diag(new int[] { -index, 0 }, new int[] { 1, 1 },
                            Shape[1] >= Shape[0] + index ? Shape[0] + index : Shape[1]);
    }
    public virtual Variable Diag()
    {
      if (Shape.Length != 2)
        throw new DimensionError("diag() only works on two-dimensional objects");
      return General_diag(new int[] { 0, 0 }, new int[] { 1, 1 }, Shape[0] >= Shape[1] ? Shape[1] : Shape[0]);
    }

    /// <summary>
    /// Walks num elements from firstidx, moving by step in every dimension each time. Element i
    /// sits at linear position first_disp + step_disp*i. The caller must choose num so the walk
    /// stays inside the shape, because only the start element is bounds-checked.
    /// </summary>
    Variable General_diag(int[] firstidx, int[] step, int num)
    {
      int ndim = Shape.Length;
      if (ndim != firstidx.Length || ndim != step.Length)
        throw new DimensionError("Invalid start or step definition");

      for (int d = 0; d < ndim; ++d)
        if (firstidx[d] < 0 || firstidx[d] >= Shape[d])
          throw new LengthError("Start element is out of bounds");

      // compute displacements
      long[] disp = new long[ndim];
      disp[ndim - 1] = 1;
      for (int s = 1; s < ndim; ++s)
        disp[ndim - s - 1] = disp[ndim - s] * Shape[ndim - s];

      long first_disp = 0;
      for (int k = 0; k < step.Length; ++k)
        first_disp += firstidx[k]*disp[k];
      long step_disp = 0;
      // The step can be negative per dimension. The anti-diagonal step (1,-1) on shape {3,4} gives
      // 4-1 = 3, so from start 3 the positions are 3, 6, 9.
      for (int k = 0; k < step.Length; ++k)
        step_disp += step[k] * disp[k];

      long[] outidx;
      if (Sparsity == null)
      {
        // full array
        outidx = new long[num];
        for (int i = 0; i < num; ++i)
          outidx[i] = Nativeidxs[(int)(first_disp + step_disp * i)];
        return new SliceVariable(GetModel(), new int[] { num }, null, outidx);
      }
      else
      {
        // have to do a search
        // find which of them will survive
        int cnt = 0;
        // Same count-then-fill as Pick: positions missing from Sparsity are left out. The output
        // shape stays {num}, and the sparsity is kept even when every element is present.
        for (int i = 0; i < num; ++i)
        {
          long didx = first_disp + step_disp * i;
          int b = (int)CommonTools.BinarySearch(Sparsity, didx);
          if (b >= 0) ++cnt;
        }
        // make the output
        long[] outvec = new long[cnt];
        long[] outsp = new long[cnt];

        int c = 0;
        for (int i = 0; i < num; ++i)
        {
          long didx = first_disp + step_disp * i;
          int b = (int)CommonTools.BinarySearch(Sparsity, didx);
          if (b >= 0)
          {
            outsp[c] = i;
            outvec[c] = Nativeidxs[b];
            ++c;
          }
        }
        // done
        return new SliceVariable(GetModel(), new int[] { num }, outsp, outvec);
      }
    }

    /// <summary>
    /// The bounds are half-open: dimension i keeps the indexes first[i] through last[i]-1. An empty
    /// range in any dimension returns a NilVariable.
    /// </summary>
    public virtual Variable Slice(int[] first, int[] last)
    {
      if (first.Length != last.Length)
        throw new SliceError("Invalid slice");
      if (first.Length != Shape.Length)
        throw new DimensionError("Variable shape and slice do not match");
      for (int i = 0; i < Shape.Length; ++i)
      {
        if (first[i] < 0 || last[i] > Shape[i])
          throw new IndexError("Slice is out of bounds");
        if (first[i] > last[i])
          throw new SliceError("Invalid slice");
      }

      int[] subshape = new int[Shape.Length];
      for (int i = 0; i < Shape.Length; ++i)
        subshape[i] = last[i] - first[i];
      int size = 1;
      for (int i = 0; i < Shape.Length; ++i)
        size *= last[i] - first[i];

      if (size == 0)
        return new NilVariable();

      if (Sparsity != null)
      {
        // sparsity case
        int selnnz = 0;
        // Counting pass: each stored position is decoded to a multi-index and tested against the
        // box, so the outputs can be sized exactly.
        int numel = Sparsity.Length;
        int[] subidx = new int[Shape.Length];
        for (int k = 0; k < numel; ++k)
        {
          long didx = Sparsity[k];
          for (int i = Shape.Length - 1; i > 0; --i)
          {
            // Decodes from the last dimension outward. For shape {3,4}, position 7 gives subidx
            // {1,3}.
            subidx[i] = (int)(didx % Shape[i]);
            didx /= Shape[i];
          }
          subidx[0] = (int)(didx);
          int ptr = 0;
          while (ptr < Shape.Length && subidx[ptr] >= first[ptr] && subidx[ptr] < last[ptr]) ++ptr;
          if (ptr == Shape.Length) selnnz++;
        }

        int cp = 0;
        long[] outvec = new long[selnnz];
        long[] outsp = new long[selnnz];
        for (int k = 0; k < numel; ++k)
        {
          long didx = Sparsity[k];
          for (int i = Shape.Length - 1; i > 0; --i)
          {
            subidx[i] = (int)(didx % Shape[i]);
            didx /= Shape[i];
          }
          subidx[0] = (int)(didx);
          int ptr = 0;
          while (ptr < Shape.Length && subidx[ptr] >= first[ptr] && subidx[ptr] < last[ptr]) ++ptr;
          if (ptr == Shape.Length)
          {
            // Re-encodes row-major inside the sub-box. For first {1,1} and subshape {2,3}, the
            // element (1,3) gets position 0*3+2 = 2. Order is preserved, so the output sparsity
            // stays ascending.
            outvec[cp] = Nativeidxs[k];
            int nsp = 0;
            for (int t = 0; t < Shape.Length; ++t)
              nsp = nsp * subshape[t] + (subidx[t] - first[t]);
            outsp[cp] = nsp;
            ++cp;
          }
        }

        return new SliceVariable(GetModel(), subshape, outsp, outvec);
      }
      else
      {
        // full array
        // prevector of indexes (as is) in the subspace
        long[] nidxs = new long[size];

        // Dense case: an odometer walk over the box. psptr holds the current multi-index and
        // pdptr[d] holds the linear offset for level d.
        int[] disp = new int[Shape.Length];
        disp[Shape.Length - 1] = 1;
        for (int i = 1; i < Shape.Length; ++i)
          disp[Shape.Length - i - 1] = disp[Shape.Length - i] * Shape[Shape.Length - i];

        int
          dptr = 0;

        for (int i = 0; i < Shape.Length; ++i)
          dptr += first[i] * disp[i];

        int[] pdptr = new int[Shape.Length];
        for (int i = 0; i < Shape.Length; ++i) pdptr[i] = dptr;
        int[] psptr = first.Clone() as int[];

        for (int i = 0; i < size; ++i)
        {
          // The last level's offset is always the current element's linear position.
          nidxs[i] = Nativeidxs[pdptr[Shape.Length - 1]];

          ++psptr[Shape.Length - 1];
          pdptr[Shape.Length - 1] += disp[Shape.Length - 1];

          if (psptr[Shape.Length - 1] >= last[Shape.Length - 1])
          {
            // Carrying resets each exhausted level to first and advances the level above it.
            // Deeper offsets are then reset to the new offset of level k. For shape {3,4}, first
            // {1,1} and last {3,4}, the walk visits 5,6,7 and then 9,10,11.
            int k = Shape.Length - 1;
            //   propagate the tick to the next level
            while (k > 0 && psptr[k] >= last[k])
            {
              psptr[k] = first[k];
              ++psptr[k - 1];
              pdptr[k - 1] += disp[k - 1];
              --k;
            }

            for (int j = k + 1; j < Shape.Length; ++j) pdptr[j] = pdptr[k];
          }
        }

        return new SliceVariable(GetModel(), subshape, null, nidxs);
      }
    }

    Expression Expression.Slice(int[] firsta, int[] lasta)
    {
      return Slice(firsta, lasta);
    }

    /// <summary>
    /// Selecting the full range returns this same object rather than a new view.
    /// </summary>
    public virtual Variable Slice(int first, int last)
    {
      if (Shape.Length != 1)
        throw new DimensionError("Variable shape and slice do not match");
      if (first == 0 && last == Shape[0])
        return this;
      if (first < 0 || last > Shape[0])
        throw new IndexError("Slice is out of bounds");
      if (first > last)
        throw new SliceError("Invalid slice");
      if (first == last)
        return new NilVariable();

      if (Sparsity != null)
      {
        // determine the sparsity range we need to pick
        int N = last - first;
        int[] slice_shape = new int[] { N };

        // sfirst and slast bound the run of Sparsity entries that is copied. Its positions are
        // then shifted down by first so they count from the slice start.
        int sfirst = (int)(CommonTools.BinarySearchL(Sparsity, first));
        int slast =  (int)(CommonTools.BinarySearchL(Sparsity, last));

        Model M = GetModel();
        long[] slice_sp = new long[slast - sfirst];
        Tools.Arraycopy(Sparsity, sfirst, slice_sp, 0, slast - sfirst);
        for (int i = 0; i < slice_sp.Length; ++i)
          slice_sp[i] -= first;

        long[] slicedat = new long[slast - sfirst];
        Tools.Arraycopy(Nativeidxs, sfirst, slicedat, 0, slast - sfirst);

        return new SliceVariable(M, slice_shape, slice_sp, slicedat);
      }
      else
      {
        // Dense slice: a contiguous copy of native indexes from first up to last.
        int selnnz = last - first;
        long[] outvec = new long[selnnz];
        Tools.Arraycopy(Nativeidxs, first, outvec, 0, selnnz);
        return new SliceVariable(GetModel(), new int[] {selnnz}, null, outvec);
      }
    }

    Expression Expression.Slice(int first, int last)
    {
      return Slice(first, last);
    }

    public virtual Expression AsExpr()
    {
      return new ExprFromVar(this);
    }

    /// <summary>
    /// Writes this variable's positions and native indexes at the given offsets and returns how
    /// many were written. A dense variable writes positions 0..n-1.
    /// </summary>
    public virtual int Inst(int spoffset,
                            long[] sparsity,
                            int nioffset,
                            long[] nativeidxs)
    {
      long[] nidxs = this.Nativeidxs;
      long[] sp = this.Sparsity;
      if (sp == null)
      {
        for (int i = 0; i < nidxs.Length; ++i)
        {
          sparsity[i + spoffset] = i;
          nativeidxs[i + nioffset] = nidxs[i];
        }
      }
      else
      {
        for (int i = 0; i < Sparsity.Length; ++i)
        {
          sparsity[spoffset + i] = sp[i];
          nativeidxs[i + nioffset] = nidxs[i];
        }
      }
      return Nativeidxs.Length;
    }

    /// <summary>
    /// The count matches what the four-argument Inst writes.
    /// </summary>
    public virtual int NumInst()
    {
      return Nativeidxs.Length;
    }

    /// <summary>
    /// Writes a dense, shape-sized index array starting at offset. Positions absent from Sparsity
    /// are written as 0.
    /// </summary>
    public virtual void Inst(int offset, long[] nindex)
    {
      if (Sparsity == null)
      {
        for (int i = 0; i < Nativeidxs.Length; ++i) nindex[offset + i] = Nativeidxs[i];
      }
      else
      {
        int[] dims = this.GetShape();
        int totsz = 1;
        for (int i = 0; i < dims.Length; ++i)
          totsz *= dims[i];
        for (int i = 0; i < totsz; ++i)
          nindex[offset + i] = 0;
        for (int i = 0; i < Sparsity.Length; ++i)
          nindex[offset + Sparsity[i]] = Nativeidxs[i];
      }
    }

    /// <summary>
    /// A sparse variable is expanded to a dense, shape-sized index array first. values then lines
    /// up with the full shape, one entry per position.
    /// </summary>
    public virtual void Set_values(double[] values, bool primal)
    {
      if (Sparsity == null)
        GetModel().SetVariableValues(primal, Nativeidxs, values);
      else
      {
        int size = 1;
        for (int i = 0; i < Shape.Length; ++i)
          size *= Shape[i];
        long[] nidx = new long[size];
        for (int i = 0; i < Nativeidxs.Length; ++i)
          nidx[Sparsity[i]] = Nativeidxs[i];
        GetModel().SetVariableValues(primal, nidx, values);
      }
    }

    /// <summary>
    /// lower is passed straight to GetVariableDuals. Sparse variables are expanded to dense
    /// positions as in Values, so target receives GetSize entries starting at offset.
    /// </summary>
    protected internal virtual void Dual_lu(int offset, double[] target, bool lower)
    {
      if (Sparsity == null)
        Model.GetVariableDuals(lower, Nativeidxs, target, offset);
      else
      {
        long[] nidx = new long[GetSize()];
        for (int i = 0; i < Sparsity.Length; ++i)
          nidx[Sparsity[i]] = Nativeidxs[i];

        Model.GetVariableDuals(lower, nidx, target, offset);
      }
    }

    /// <summary>
    /// Reads primal or dual values into target starting at offset. Sparse variables are expanded
    /// first, so the write covers the full shape.
    /// </summary>
    public virtual void Values(int offset, double[] target, bool primal)
    {
      if (Sparsity == null)
        Model.GetVariableValues(primal, Nativeidxs, target, offset);
      else
      {
        long[] nidx = new long[GetSize()];
        for (int i = 0; i < Sparsity.Length; ++i)
          nidx[Sparsity[i]] = Nativeidxs[i];

        Model.GetVariableValues(primal, nidx, target, offset);
      }
    }

    /// <summary>
    /// Applies to every native index of this view only, not to the rest of the model variable.
    /// </summary>
    public virtual void Make_continuous()
    {
      GetModel().Make_continuous(Nativeidxs);
    }

    public virtual void Make_integer()
    { GetModel().Make_integer(Nativeidxs); }

    /// <summary>
    /// Holds ascending row-major positions parallel to Nativeidxs; null means dense. Pick, Diag and
    /// Slice binary-search it, which needs the ascending order.
    /// </summary>
    private long[] Sparsity;
    private long[] Nativeidxs;
    private Model Model;

    /// <summary>
    /// Shares v's arrays without copying and binds them to m, which may differ from v's model.
    /// </summary>
    protected internal BaseVariable(BaseVariable v, Model m)
    {
      Model = m;
      Shape = v.Shape;
      Sparsity = v.Sparsity;
      Nativeidxs = v.Nativeidxs;
    }
    private int[] Shape;
  }
}
