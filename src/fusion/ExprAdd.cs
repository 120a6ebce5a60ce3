/*
 * Forms the elementwise combination M1·E1 + M2·E2 of two equal-shaped expressions, where each
 * element is a list of (nidxs index, coefficient) entries plus a constant bfix term. The
 * constructor checks the shapes once. Eval evaluates both operands onto the ws stack, pops them,
 * checks their shapes again and writes one result onto rs. Three layouts are handled: both dense
 * (rows concatenated element by element), exactly one sparse (counted, then scattered into a dense
 * result), and both sparse (a merge over the two sparsity patterns).
 */
namespace evnerel.fusion
{
  public class ExprAdd : BaseExpression
  {
    /// <summary>
    /// M1 scales every coefficient and constant taken from E1, and M2 those taken from E2.
    /// </summary>
    private double M2, M1;
    private Expression E2, E1;
    
    /// <summary>
    /// The result takes e1's shape. The checks below reject operands whose order or any extent
    /// differs, so e2's shape is the same.
    /// </summary>
    public ExprAdd (Expression e1, Expression e2, double m1, double m2) : base (e1.GetShape ())
    {
      E1 = e1;
      E2 = e2;
      M1 = m1;
      M2 = m2;

      if (e1.GetND () != e2.GetND ())
      {
        throw new DimensionError ("Mismatching operand shapes");
      }

      for (int d = 0, ND = e1.GetND (); d < ND; d++)
      {
        if (e1.GetDim (d) != e2.GetDim (d))
        {
          throw new DimensionError ("Mismatching operand shapes");
        }
      }
    }

    public override void Eval (WorkStack rs, WorkStack ws, WorkStack xs)
    {
      // Operands are evaluated with the stacks rotated, so each result lands on ws while rs serves
      // as their scratch. E2's result ends on top.
      E1.Eval (ws, rs, xs);
      E2.Eval (ws, rs, xs);
      // The first pop exposes E2's result, so the values read next describe operand 1.
      ws.Pop_expr ();

      int nd1n = ws.Nd;
      int shape1_base = ws.Shape_base;
      int nelm1 = ws.Nelem;
      int nnz1 = ws.Nnz;
      bool hassp1 = ws.Hassp;
      int ptr1_base = ws.Ptr_base;
      int sp1_base = ws.Sp_base;
      int nidxs1_base = ws.Nidxs_base;
      int bfix1_base = ws.Bfix_base;
      int cof1_base = ws.Cof_base;

      // The second pop exposes E1's result, operand 0, which M1 scales.
      ws.Pop_expr ();

      int nd0 = ws.Nd;
      int shape0_base = ws.Shape_base;
      int nelm0 = ws.Nelem;
      int nnz0 = ws.Nnz;
      bool hassp0 = ws.Hassp;
      int ptr0_base = ws.Ptr_base;
      int sp0_base = ws.Sp_base;
      int nidxs0_base = ws.Nidxs_base;
      int bfix0_base = ws.Bfix_base;
      int cof0_base = ws.Cof_base;

      int[] I32 = ws.I32;
      long[] I64 = ws.I64;
      double[] F64 = ws.F64;

      // The shapes are checked again, this time on the evaluated data.
      if (nd0 != nd1n)
      {
        throw new DimensionError ("Mismatching operand shapes");
      }

      for (int d = 0, ND = nd0; d < ND; d++)
      {
        if (I32[shape0_base + d] != I32[shape1_base + d])
        {
          throw new DimensionError ("Mismatching operand shapes");
        }
      }

      // Both dense: the result has nelm0 elements and room for all nnz0 + nnz1 entries. Element i
      // gets operand 0's entries scaled by M1, then operand 1's entries scaled by M2, and bfix
      // combines the same way. Example: if element i has 2 entries in operand 0 and 1 in operand
      // 1, then ptr[i+1] = ptr[i] + 3.
      if (!hassp0 && !hassp1)
      {
        int allocnelm = nelm0;
        int allocnnz = nnz0 + nnz1;
        int allocnd = nd0;

        rs.Alloc_expr (allocnd, allocnelm, allocnnz, false);
        int shape_base = rs.Shape_base;
        int ptr_base = rs.Ptr_base;
        int sp_base = rs.Sp_base;
        int nidxs_base = rs.Nidxs_base;
        int bfix_base = rs.Bfix_base;
        int cof_base = rs.Cof_base;

        int[] I32r = rs.I32;
        long[] I64r = rs.I64;
        double[] F64r = rs.F64;

        for (int i = 0, ii = allocnd; i < ii; i++)
        {
          I32r[shape_base + i] = I32[shape0_base + i];
        }

        int inzc = 0;

        // ptr[0] is 0 and each ptr[i+1] is the running entry count inzc, so element i occupies
        // [ptr[i], ptr[i+1]).
        I32r[ptr_base] = 0;
        for (int i = 0, ii = allocnelm; i < ii; i++)
        {
          for (int j = I32[ptr0_base + i], jj = I32[ptr0_base + i + 1]; j < jj; j++)
          {
            I64r[nidxs_base + inzc] = I64[nidxs0_base + j];
            F64r[cof_base + inzc] = F64[cof0_base + j] * M1;
            inzc++;
          }

          for (int j = I32[ptr1_base + i], jj = I32[ptr1_base + i + 1]; j < jj; j++)
          {
            I64r[nidxs_base + inzc] = I64[nidxs1_base + j];
            F64r[cof_base + inzc] = F64[cof1_base + j] * M2;
            inzc++;
          }

          I32r[ptr_base + i + 1] = inzc;

          F64r[bfix_base + i] = F64[bfix0_base + i] * M1 + F64[bfix1_base + i] * M2;
        }
      }
      else if (!hassp0 || !hassp1)
      {
        bool swap;
        // If operand 1 is the dense one, all of its bases and counts are swapped into operand 0's
        // slots. Afterwards operand 0 is dense and operand 1 sparse, and m1/m2 swap the
        // multipliers to match. The shape and order are not swapped, because the checks above made
        // them equal.
        if (!hassp1)
        {
          int tmpi32;

          tmpi32 = nelm0;
          nelm0 = nelm1;
          nelm1 = tmpi32;

          tmpi32 = nnz0;
          nnz0 = nnz1;
          nnz1 = tmpi32;

          tmpi32 = ptr0_base;
          ptr0_base = ptr1_base;
          ptr1_base = tmpi32;

          tmpi32 = sp0_base;
          sp0_base = sp1_base;
          sp1_base = tmpi32;

          tmpi32 = nidxs0_base;
          nidxs0_base = nidxs1_base;
          nidxs1_base = tmpi32;

          tmpi32 = bfix0_base;
          bfix0_base = bfix1_base;
          bfix1_base = tmpi32;

          tmpi32 = cof0_base;
          cof0_base = cof1_base;
          cof1_base = tmpi32;

          swap = true;
        }
        else
        {
          swap = false;
        }

        int shape_base = shape0_base;

        double m1 = swap ? M2 : M1;
        double m2 = swap ? M1 : M2;

        // The result is dense with as many elements as the dense operand. Each sparse element adds
        // its entries to the element that its sp value names.
        int allocnelm = nelm0;
        int allocnnz = nnz0 + nnz1;
        int allorder = nd0;

        rs.Alloc_expr (allorder, allocnelm, allocnnz, false);
        int shape_base0 = rs.Shape_base;
        int ptr_base0 = rs.Ptr_base;
        int sp_base0 = rs.Sp_base;
        int nidxs_base0 = rs.Nidxs_base;
        int bfix_base0 = rs.Bfix_base;
        int cof_base0 = rs.Cof_base;

        int[] I32r = rs.I32;
        long[] I64r = rs.I64;
        double[] F64r = rs.F64;

        int nzc = 0;


        for (int i = 0, ii = allorder; i < ii; i++)
        {
          I32r[shape_base0 + i] = I32[shape_base + i];
        }

        /* First set the row lengths in I32r, ptr will be the offset computed by
           a scan. */
        for (int i = 0, ii = allocnelm + 1; i < ii; i++)
        {
          // ptr has allocnelm + 1 slots, zeroed so that each element's length can be accumulated
          // at position i + 1.
          I32r[ptr_base0 + i] = 0;
        }
        for (int i = 0, ii = nelm0; i < ii; i++)
        {
          I32r[ptr_base0 + i + 1] += I32[ptr0_base + i + 1] - I32[ptr0_base + i];
        }
        for (int i = 0, ii = nelm1; i < ii; i++)
        {
          // kan is the linear position of sparse element i in the dense result. Its length is
          // added to the same slot as the dense row at that position, so kan must be below
          // allocnelm.
          long kan = I64[sp1_base + i];
          I32r[(int)(ptr_base0 + kan + 1)] += I32[ptr1_base + i + 1] - I32[ptr1_base + i];
        }

        // A prefix sum turns the lengths into start offsets. Example: lengths 2, 0, 3 give ptr =
        // 0, 2, 2, 5.
        for (int i = 0, ii = allocnelm; i < ii; i++)
        {
          I32r[ptr_base0 + i + 1] += I32r[ptr_base0 + i];
        }

        /* Make a full entry copy */
        for (int i = 0, ii = nelm0; i < ii; i++)
        {
          // ptr[i] serves as a write cursor. Dense entries fill the start of each row, and the
          // cursor is then advanced by len so that sparse entries land after them.
          int outpos = I32r[ptr_base0 + i];
          int src = I32[ptr0_base + i];
          int len = I32[ptr0_base + i + 1] - I32[ptr0_base + i];

          for (int j = 0, jj = len; j < jj; j++)
          {
            I64r[nidxs_base0 + outpos + j] = I64[nidxs0_base + src + j];
            F64r[cof_base0 + outpos + j] = F64[cof0_base + src + j] * m1;
          }

          I32r[ptr_base0 + i] += len;
          // bfix is assigned here, not accumulated, so this loop must run before the scatter below
          // adds the sparse constants.
          F64r[bfix_base0 + i] = F64[bfix0_base + i] * m1;
        }

        /*scatter the sparse entries */
        for (int i = 0, ii = nelm1; i < ii; i++)
        {
          long kan = I64[sp1_base + i];
          int outpos = I32r[(int)(ptr_base0 + kan)];
          int src = I32[ptr1_base + i];
          int len = I32[ptr1_base + i + 1] - I32[ptr1_base + i];

          for (int j = 0, jj = len; j < jj; j++)
          {
            I64r[nidxs_base0 + outpos + j] = I64[nidxs1_base + src + j];
            F64r[cof_base0 + outpos + j] = F64[cof1_base + src + j] * m2;
          }

          // Advancing the cursor lets a later sparse element with the same kan append after this
          // one.
          I32r[(int)(ptr_base0 + kan)] += len;
          F64r[(int)(bfix_base0 + kan)] += F64[bfix1_base + i] * m2;
        }

        // After the two passes each ptr[i] holds the end of row i. Shifting every slot one place
        // right and resetting ptr[0] restores the start offsets. Example: cursors 2, 2, 5, 5
        // become ptr = 0, 2, 2, 5.
        for (int i = 0, ii = allocnelm; i < ii; i++)
        {
          I32r[ptr_base0 + allocnelm - i] = I32r[ptr_base0 + allocnelm - i - 1];
        }
        I32r[ptr_base0] = 0;
      }
      else
      {
        // Both sparse: entries are never merged, so the result needs exactly nnz0 + nnz1 entry
        // slots.
        int ptrb2 = nnz0 + nnz1;

        int nd = nd0;
        // size is the product of all extents, the number of positions a fully populated result
        // would have.
        long size = 1;
        for (int i = 0, ii = nd; i < ii; i++)
        {
          size *= I32[shape0_base + i];
        }


        int count = 0;

        {
          int i = 0;
          int j = 0;

          // Counts the union of the two sparsity patterns in one merge pass, which relies on each
          // sp array being increasing. A position present in both counts once. Example: sp0 =
          // {1,4} and sp1 = {4,7} give count 3.
          while (i < nelm0 && j < nelm1)
          {
            if (I64[sp0_base + i] < I64[sp1_base + j])
            {
              i++;
              count++;
            }
            else if (I64[sp0_base + i] > I64[sp1_base + j])
            {
              j++;
              count++;
            }
            else
            {
              i++;
              j++;
              count++;
            }
          }

          count += (nelm0 - i) + (nelm1 - j);
        }

        // When the union misses some position (count < size), the result is allocated with a
        // sparsity section at rs.Sp_base. When the union covers every position, Alloc_expr gets
        // false, and the pattern is written into a scratch block from Alloci64 that is popped
        // again at the end.
        bool dense = count < size;
        rs.Alloc_expr(nd, count, ptrb2, dense);
        int shape_base = rs.Shape_base;
        int ptr_base = rs.Ptr_base;
        int sp_base = dense ? rs.Sp_base : rs.Alloci64(count);
        int nidxs_base = rs.Nidxs_base;
        int bfix_base = rs.Bfix_base;
        int cof_base = rs.Cof_base;

        int[] I32r = rs.I32;
        long[] I64r = rs.I64;
        double[] F64r = rs.F64;

        // vold is the next output element and nzc the next output entry. Each branch below appends
        // one element, recording its position in sp and its end in ptr[vold+1].
        int vold = 0;
        int nzc = 0;

        for (int i = 0, ii = nd; i < ii; i++)
        {
          I32r[shape_base + i] = I32[shape0_base + i];
        }
        I32r[ptr_base] = 0;

        {
          int i = 0;
          int j = 0;

          while (i < nelm0 && j < nelm1)
          {
            if (I64[sp0_base + i] < I64[sp1_base + j])
            {
              int inz = I32[ptr0_base + i];
              int cnt = I32[ptr0_base + i + 1] - I32[ptr0_base + i];
              for (int k = 0, kk = cnt; k < kk; k++)
              {
                I64r[nidxs_base + nzc] = I64[nidxs0_base + inz + k];
                F64r[cof_base + nzc] = M1 * F64[cof0_base + inz + k];
                nzc++;
              }

              F64r[bfix_base + vold] = M1 * F64[bfix0_base + i];

              I64r[sp_base + vold] = I64[sp0_base + i];
              I32r[ptr_base + vold + 1] = nzc;
              vold++;
              i++;
            }
            else if (I64[sp1_base + j] < I64[sp0_base + i])
            {
              int inz = I32[ptr1_base + j];
              int cnt = I32[ptr1_base + j + 1] - I32[ptr1_base + j];
              for (int k = 0, kk = cnt; k < kk; k++)
              {
                I64r[nidxs_base + nzc] = I64[nidxs1_base + inz + k];
                F64r[cof_base + nzc] = M2 * F64[cof1_base + inz + k];
                nzc++;
              }

              F64r[bfix_base + vold] = M2 * F64[bfix1_base + j];

              I64r[sp_base + vold] = I64[sp1_base + j];
              I32r[ptr_base + vold + 1] = nzc;
              vold++;
              j++;
            }
            else
            {
              // Same position in both: operand 0's entries, then operand 1's, go into one element,
              // and the constants add as M1·bfix0 + M2·bfix1.
              int inz = I32[ptr0_base + i];
              int cnt = I32[ptr0_base + i + 1] - I32[ptr0_base + i];

              for (int k = 0, kk = cnt; k < kk; k++)
              {
                I64r[nidxs_base + nzc] = I64[nidxs0_base + inz + k];
                F64r[cof_base + nzc] = M1 * F64[cof0_base + inz + k];
                nzc++;
              }

              inz = I32[ptr1_base + j];
              cnt = I32[ptr1_base + j + 1] - I32[ptr1_base + j];

              for (int k = 0, kk = cnt; k < kk; k++)
              {
                I64r[nidxs_base + nzc] = I64[nidxs1_base + inz + k];
                F64r[cof_base + nzc] = M2 * F64[cof1_base + inz + k];
                nzc++;
              }

              F64r[bfix_base + vold] = M1 * F64[bfix0_base + i] + M2 * F64[bfix1_base + j];

              I64r[sp_base + vold] = I64[sp0_base + i];
              I32r[ptr_base + vold + 1] = nzc;
              vold++;
              i++; j++;
            }
          }

          // Once one pattern is exhausted, the remaining elements of the other are copied over,
          // changed only by scaling.
          for (; i < nelm0; i++)
          {
            int inz = I32[ptr0_base + i];
            int cnt = I32[ptr0_base + i + 1] - I32[ptr0_base + i];

            for (int k = 0, kk = cnt; k < kk; k++)
            {
              I64r[nidxs_base + nzc] = I64[nidxs0_base + inz + k];
              F64r[cof_base + nzc] = M1 * F64[cof0_base + inz + k];
              nzc++;
            }

            F64r[bfix_base + vold] = M1 * F64[bfix0_base + i];

            I64r[sp_base + vold] = I64[sp0_base + i];
            I32r[ptr_base + vold + 1] = nzc;
            vold++;
          }

          for (; j < nelm1; j++)
          {
            int inz = I32[ptr1_base + j];
            int cnt = I32[ptr1_base + j + 1] - I32[ptr1_base + j];

            for (int k = 0, kk = cnt; k < kk; k++)
            {
              I64r[nidxs_base + nzc] = I64[nidxs1_base + inz + k];
              F64r[cof_base + nzc] = M2 * F64[cof1_base + inz + k];
              nzc++;
            }

            F64r[bfix_base + vold] = M2 * F64[bfix1_base + j];

            I64r[sp_base + vold] = I64[sp1_base + j];
            I32r[ptr_base + vold + 1] = nzc;
            vold++;
          }
        }

        // Releases the scratch sparsity block taken when the result covers every position.
        if (!dense)
        {
          rs.Popi64(count);
        }
      }
    }

    public override string ToString ()
    {
      return new Utils.StringBuffer ().A ("ExprAdd(")
        .A (E1.ToString ()).A (",")
        .A (E2.ToString ()).A (")").ToString ();
    }
  }
}
