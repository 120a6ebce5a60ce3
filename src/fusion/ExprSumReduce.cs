/*
 * Sums an expression along dimension Dim, producing a result of one lower order. Each result
 * element collects every entry and constant from the input elements that differ only in their Dim
 * coordinate. Eval evaluates the operand onto ws, pops it and writes the result to rs. Dense input
 * is walked with fixed strides. Sparse input is first stably ordered by its kept coordinates,
 * using counting sorts in scratch space on xs, and then grouped. Entries are concatenated, not
 * merged, so the result holds exactly nnz entries.
 */
namespace evnerel.fusion
{
  public class ExprSumReduce : BaseExpression
  {
    private int Dim;
    private Expression Expr;
        
    /// <summary>
    /// The result shape drops extent Dim from the operand's shape, and Dim must be below the
    /// operand's order.
    /// </summary>
    public ExprSumReduce (int dim, Expression expr) : base (ComputeShape (dim,expr.GetShape ()))
    {
      Expr = expr;
      Dim = dim;

      int[] eshape = expr.GetShape ();
      
      if (eshape.Length <= dim)
          throw new DimensionError ("Invalid summing dimension");
    }

    public override void Eval (WorkStack rs, WorkStack ws, WorkStack xs)
    {
      Expr.Eval (ws, rs, xs);

      ws.Pop_expr ();

      int nd = ws.Nd;
      int shape_base = ws.Shape_base;
      int nelm = ws.Nelem;
      int nnz = ws.Nnz;
      bool hassp = ws.Hassp;
      int ptr_base = ws.Ptr_base;
      int sp_base = ws.Sp_base;
      int nidxs_base = ws.Nidxs_base;
      int bfix_base = ws.Bfix_base;
      int cof_base = ws.Cof_base;

      int[] I32 = ws.I32;
      long[] I64 = ws.I64;
      double[] F64 = ws.F64;

      // These scratch offsets get real values, and are read, only when the input is sparse.
      int hist_base = 99999, start_base = 99999, order_base = 99999;

      if (hassp)
      {
        // hist needs one slot more than the largest extent, because counts are stored one past
        // each coordinate before the prefix sum.
        int maxdim = 0;

        for (int i = 0, ii = nd; i < ii; i++)
        {
          if (maxdim < I32[shape_base + i]) { maxdim = I32[shape_base + i]; }
        }

        /* histogram for each dimension */
        hist_base = xs.Alloci32 (maxdim + 1);
        start_base = xs.Alloci32 (nelm);
        order_base = xs.Alloci32 (nelm);
      }

      int[] I32w = xs.I32;

      if (!hassp)
      {
        // Dense input: EndDim is the product of the extents before Dim, Stride is the extent of
        // Dim, and StartDim is the product after it. Example: shape (2,3,4) with Dim = 1 gives
        // EndDim 2, Stride 3, StartDim 4 and 8 output elements.
        int EndDim = 1;
        for (int i = 0, ii = Dim; i < ii; i++)
        {
          EndDim *= I32[shape_base + i];
        }
        int Stride = I32[shape_base + Dim];
        int StartDim = 1;
        for (int i = Dim + 1, ii = nd; i < ii; i++)
        {
          StartDim *= I32[shape_base + i];
        }
        int DimStride = StartDim * Stride;
        int StrideDim = StartDim;

        int inStrideDim = 1;
        int outStrideDim = EndDim * StartDim;

        // The result is built piece by piece: the ptr, nidxs, cof and bfix blocks first. Then the
        // header is pushed in this order: hassp flag 0, nnz, element count, the nd - 1 extents,
        // and finally nd - 1.
        int ptr = rs.Alloci32 (outStrideDim + 1), ptrw = 0;
        int nidxs = rs.Alloci64 (nnz);
        int cof = rs.Allocf64 (nnz);
        int bfix = rs.Allocf64 (outStrideDim);
        rs.Pushi32 (0);
        rs.Pushi32 (nnz);
        rs.Pushi32 (outStrideDim);
        int shape = rs.Alloci32 (nd - 1);
        rs.Pushi32 (nd - 1);
        int[] I32r = rs.I32;
        long[] I64r = rs.I64;
        double[] F64r = rs.F64;

        for (int i = 0, ii = Dim; i < ii; i++)
        {
          I32r[shape + i] = I32[shape_base + i];
        }
        for (int i = Dim + 1, ii = nd; i < ii; i++)
        {
          I32r[shape + i - 1] = I32[shape_base + i];
        }

        int nzc = 0;
        I32r[ptr] = 0;

        for (int i = 0, ii = EndDim; i < ii; i++)
        {
          for (int j = 0, jj = StartDim; j < jj; j++)
          {
            double fix = 0.0;

            for (int s = 0, ss = Stride; s < ss; s++)
            {
              // This is the input row for coordinates (i, s, j). With the shape above, output
              // element i = 1, j = 2 gathers rows 14, 18 and 22.
              int row = i * DimStride + s * StrideDim + j;

              for (int k = I32[ptr_base + row], kk = I32[ptr_base + row + 1]; k < kk; k++)
              {
                I64r[nidxs + nzc] = I64[nidxs_base + k];
                F64r[cof + nzc] = F64[cof_base + k];
                nzc++;
              }

              fix += F64[bfix_base + row];
            }

            // Output elements follow (i, j) order, so ptrw equals i·StartDim + j.
            I32r[ptr + ptrw + 1] = nzc;
            F64r[bfix + ptrw] = fix;

            ptrw++;
          }
        }
      }
      else
      {
        /* Sort the sparse sub-indices from each column */
        for (int i = 0, ii = nelm; i < ii; i++)
        {
          // start holds the element numbers 0..nelm-1, the order that each counting-sort pass
          // permutes.
          I32w[start_base + i] = i;
        }

        int old = start_base, neww = order_base;
        // When Dim is the last dimension no sort is done. If sp is increasing, elements that
        // differ only in the last coordinate are already adjacent and in kept-coordinate order.
        if (Dim < nd - 1)
        {
          long[] strides = new long[nd];
          // strides[d] is the product of the extents after d, so the coordinate in d of linear
          // position p is (p / strides[d]) % shape[d].
          strides[nd - 1] = 1;
          for (int i = 1, ii = nd; i < ii; i++)
          {
            strides[nd - i - 1] = strides[nd - i] * I32[shape_base + nd - i];
          }

          /* the dimensions to sort by, the summed one excluded, last dimension first */
          int[] sortdims = new int[nd - 1];
          // Example: nd = 3 and Dim = 1 give sortdims {2, 0}, so the last stable pass orders by
          // dimension 0.
          for (int i = 0, ii = Dim; i < ii; i++)
          {
            sortdims[nd - i - 2] = i;
          }
          for (int i = Dim + 1, ii = nd; i < ii; i++)
          {
            sortdims[nd - i - 1] = i;
          }

          for (int si = 0, ssi = nd - 1; si < ssi; si++)
          {
            int d = sortdims[si];
            int dim = I32[shape_base + d];

            for (int didx = 0, ddidx = dim + 1; didx < ddidx; didx++)
            {
              I32w[hist_base + didx] = 0;
            }

            long DimStride = strides[d];

            for (int i = 0, ii = nelm; i < ii; i++)
            {
              // Counts land one slot past each coordinate, so the prefix sum leaves hist[c] as the
              // first output slot for coordinate c.
              I32w[(int)(hist_base + 1 + (I64[sp_base + i] / DimStride) % dim)]++;
            }
            for (int didx = 0, ddidx = dim; didx < ddidx; didx++)
            {
              I32w[hist_base + didx + 1] += I32w[hist_base + didx];
            }
            // This is a stable scatter from old to neww, with hist[row] advancing as a cursor. The
            // swap afterwards leaves the latest order in old, which the grouping below reads.
            for (int i = 0, ii = nelm; i < ii; i++)
            {
              int val = I32w[old + i];
              long row = ((I64[sp_base + val] / DimStride) % dim);
              I32w[neww + I32w[(int)(hist_base + row)]] = val;
              I32w[(int)(hist_base + row)] += 1;
            }

            {
              int tmp = old; old = neww; neww = tmp;
            }
          }
        }

        // layers is the product of the extents before Dim and rowsize the product after it. A
        // linear position p splits into row = (p / layersize) % layers and inc = p % rowsize, and
        // maps to row·rowsize + inc in the result. Example: shape (2,3,4), Dim = 1: p = 17 and p =
        // 21 both give row 1, inc 1, output position 5.
        int layers = 1;
        for (int i = 0, ii = Dim; i < ii; i++)
        {
          layers *= I32[shape_base + i];
        }
        int dim2 = I32[shape_base + Dim];
        int rowsize = 1;
        for (int i = Dim + 1, ii = nd; i < ii; i++)
        {
          rowsize *= I32[shape_base + i];
        }
        int layersize = dim2 * rowsize;
        int stride = rowsize;
        int sprows = 0;
        long last_row = -1;
        long last_inc = -1;

        // sprows counts the runs of equal (row, inc) in sorted order, which is the number of
        // result elements.
        for (int i = 0, ii = nelm; i < ii; i++)
        {
          int entry = I32w[old + i];
          long row = (I64[sp_base + entry] / layersize) % layers;
          long inc = I64[sp_base + entry] % rowsize;
          if ((last_row != row) || (last_inc != inc))
          {
            last_row = row;
            last_inc = inc;
            sprows++;
          }
        }

        /* do the actual summing */

        int cumn = nd - 1;
        // A sparsity section is allocated only when some output position is unoccupied. Otherwise
        // the pattern goes into a scratch block from Alloci64, popped at the end.
        bool dense = sprows < layers * rowsize;
        int ptrb = nnz;

        rs.Alloc_expr (cumn, sprows, ptrb, dense);
        int ptr_basew = rs.Ptr_base;
        int nidxs_basew = rs.Nidxs_base;
        int sp_basew = dense ? rs.Sp_base : rs.Alloci64 (sprows);
        int cof_basew = rs.Cof_base;
        int bfix_basew = rs.Bfix_base;
        int shape_basew = rs.Shape_base;

        int[] I32wd = rs.I32;
        long[] I64wd = rs.I64;
        double[] F64wd = rs.F64;

        for (int i = 0, ii = Dim; i < ii; i++)
        {
          I32wd[shape_basew + i] = I32[shape_base + i];
        }
        for (int i = Dim + 1, ii = nd; i < ii; i++)
        {
          I32wd[shape_basew + i - 1] = I32[shape_base + i];
        }
        I32wd[ptr_basew] = 0;

        int outpos = 0, nzc = 0;
        int start = 0;
        // Each pass extends start over one run of equal (row, inc). It then appends all entries of
        // that run and sums its constants into one output element.
        while (start < nelm)
        {
          int group = start;
          long row = (I64[sp_base + I32w[old + group]] / layersize) % layers;
          long inc = (I64[sp_base + I32w[old + group]] % rowsize);
          start++;
          while ((start < nelm) &&
              (row == ((I64[sp_base + I32w[old + start]] / layersize) % layers)) &&
              (inc == (I64[sp_base + I32w[old + start]] % rowsize))) { start++; }

          double fix = 0.0;
          for (int i = group, ii = start; i < ii; i++)
          {
            int va = I32w[old + i];

            for (int j = I32[ptr_base + va], jj = I32[ptr_base + va + 1]; j < jj; j++)
            {
              I64wd[nidxs_basew + nzc] = I64[nidxs_base + j];
              F64wd[cof_basew + nzc] = F64[cof_base + j];
              nzc++;
            }

            fix += F64[bfix_base + va];
          }

          I64wd[sp_basew + outpos] = row * rowsize + inc;
          I32wd[ptr_basew + outpos + 1] = nzc;
          F64wd[bfix_basew + outpos] = fix;
          outpos++;
        }

        if (!dense) { rs.Popi64(sprows); }
      }

      // Releases hist, start and order from xs. The dense branch allocates nothing there.
      xs.Clear ();
    }

    private static int[] ComputeShape (int dim, int[] shape)
    {
      int[] newshape = new int[shape.Length - 1];
      for (int d = 0; d < dim; d++) 
      { 
          newshape[d] = shape[d]; 
      }
      for (int d = dim + 1, D = shape.Length; d < D; d++) 
      { 
          newshape[d - 1] = shape[d]; 
      }
      return newshape;
    }

    public override string ToString ()
    {
      return "ExprSumReduce()";
    }
  } 

}
