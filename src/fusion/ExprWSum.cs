/*
 * Forms the weighted sum W[0]·Es[0] + W[1]·Es[1] + … of equal-shaped expressions. Eval evaluates
 * all operands onto ws, pops their headers and blocks from the last operand back to the first, and
 * writes one result to rs. If any operand is dense the result is dense, built by counting each
 * element's entries, taking a prefix sum and copying with per-element cursors. If all are sparse,
 * a k-way merge over the sparsity patterns runs twice: once to count the result elements and once
 * to fill them.
 */
namespace evnerel.fusion
{
  public class ExprWSum : BaseExpression
  {
    /// <summary>
    /// Private copy of the weights, one per operand.
    /// </summary>
    private double[] W;
    private Expression[] Es;
    
    /// <summary>
    /// The base shape comes from es[0]. The loop below rejects any operand whose order or extents
    /// differ from it.
    /// </summary>
    public ExprWSum (Expression[] es, double[] w) : base(es[0].GetShape ())
    {
      if (w.Length != es.Length)
      {
        throw new LengthError ("Mismatching weights and expressions array lengths");
      }

      W = Utils.Tools.Arraycopy (w);

      int[] shape0 = es[0].GetShape ();
      int k = shape0.Length;

      for (int e = 1, EE = es.Length; e < EE; e++)
      {
        int[] shapee = es[e].GetShape ();
        if (k != shapee.Length)
        {
          throw new DimensionError ("Mismatching expression shapes");
        }


        for (int i = 0, ii = k; i < ii; i++)
        {
          if (shape0[i] != shapee[i])
          {
            throw new DimensionError ("Mismatching expression shapes");
          }
        }
      }

      // Es gets its own array holding every element of es.
      Expression[] tmp = new Expression[ Utils.Tools.Imax (es.Length - 0, 0) ];

      {
        int ti = 0;
        for (int i = 0, ii = (es.Length - 0); i < ii; i++)
        {
          tmp[ti] = es[0 + i];
          ti++;
        }
      }

      Es = tmp;
    }

    public override void Eval (WorkStack rs, WorkStack ws, WorkStack xs)
    {
      int k = Es.Length;
      int[] nd = new int[k];
      int[] nelm = new int[k], ptr = new int[k];
      int[] cof = new int[k], bfix = new int[k];
      int[] sp = new int[k], nidxs = new int[k];

      for (int i = 0, ii = k; i < ii; i++)
      {
        Es[i].Eval (ws, rs, xs);
      }

      // Headers are popped in reverse of the push order used at the end of Eval: extent count,
      // extents, then element count (kept in nd[]), entry count (kept in nelm[]) and the sparsity
      // flag. After that come the ptr, sp, nidxs, bfix and cof blocks.
      int shapebase = ws.Popi32 ();
      int[] shape = new int[shapebase];
      ws.Popi32 (shapebase, shape, 0);

      nd[k - 1] = ws.Popi32 ();
      nelm[k - 1] = ws.Popi32 ();
      bool hassp = (ws.Popi32 () != 0);
      ptr[k - 1] = ws.Popi32 (nd[k - 1] + 1);
      // sp is -1 for a dense operand, which later selects the dense paths.
      sp[k - 1] = hassp ? ws.Popi64 (nd[k - 1]) : -1;
      nidxs[k - 1] = ws.Popi64 (nelm[k - 1]);

      bfix[k - 1] = ws.Popf64 (nd[k - 1]);
      cof[k - 1] = ws.Popf64 (nelm[k - 1]);

      for (int i = 1, ii = k; i < ii; i++)
      {
        int tgt = k - i - 1;
        // For the earlier operands the extent count and extents are popped and discarded, since
        // all shapes match.
        ws.Popi32 ();
        ws.Popi32 (shapebase);

        nd[tgt] = ws.Popi32 ();
        nelm[tgt] = ws.Popi32 ();
        hassp = (ws.Popi32 () != 0);
        ptr[tgt] = ws.Popi32 (nd[tgt] + 1);
        sp[tgt] = hassp ? ws.Popi64 (nd[tgt]) : -1;
        nidxs[tgt] = ws.Popi64 (nelm[tgt]);

        bfix[tgt] = ws.Popf64 (nd[tgt]);
        cof[tgt] = ws.Popf64 (nelm[tgt]);
      }

      int[] I32 = ws.I32;
      long[] I64 = ws.I64;
      double[] F64 = ws.F64;

      bool hasdensearg = false;
      for (int i = 0, ii = k; i < ii; i++)
      {
        if (sp[i] < 0)
        {
          hasdensearg = true;
        }
      }


      int allocnelm = 0, allocnnz = 0;

      if (hasdensearg)
      {
        // Any dense operand makes the result dense, with Set.Size(shape) elements. The entry room
        // is the sum of all operands' entry counts.
        allocnelm = (int)Set.Size (shape);
        for (int i = 0, ii = k; i < ii; i++)
        {
          allocnnz += nelm[i];
        }
      }
      else
      {
        bool done = false;
        int[] idx = new int[k];

        for (int i = 0, ii = k; i < ii; i++)
        {
          allocnnz += nelm[i];
        }

        // Each round takes the smallest current sp value among unexhausted operands and advances
        // every operand sitting on it, so allocnelm becomes the size of the union. first = -1
        // marks that all are exhausted, which relies on sp values being nonnegative and
        // increasing. Example: {1,4} and {4,7} give 3.
        while (!done)
        {
          long first = -1;
          for (int i = 0, ii = k; i < ii; i++)
          {
            if (idx[i] < nd[i])
            {
              if (first < 0 || (I64[sp[i] + idx[i]] < first))
              {
                first = I64[sp[i] + idx[i]];
              }
            }
          }

          if (first < 0) { done = true; }
          else
          {
            for (int i = 0, ii = k; i < ii; i++)
            {
              if (idx[i] < nd[i] && (first == I64[sp[i] + idx[i]])) { idx[i]++; }
            }
            allocnelm++;
          }
        }
      }

      int ptr_base = rs.Alloci32 (allocnelm + 1);
      int nidxs_base = rs.Alloci64 (allocnnz);
      int sp_base = hasdensearg ? -1 : rs.Alloci64(allocnelm);
      int cof_base = rs.Allocf64 (allocnnz);
      int bfix_base = rs.Allocf64 (allocnelm);

      // The header is pushed after the blocks, in the order Eval pops it back: sparsity flag,
      // entry count, element count, extents, extent count.
      rs.Pushi32 (hasdensearg ? 0 : 1);
      rs.Pushi32 (allocnnz);
      rs.Pushi32 (allocnelm);
      for (int i = 0, ii = shapebase; i < ii; i++)
      {
        rs.Pushi32 (shape[i]);
      }
      rs.Pushi32 (shapebase);

      int[] I32r = rs.I32;
      long[] I64r = rs.I64;
      double[] F64r = rs.F64;

      I32r[ptr_base] = 0;
      for (int i = 0, ii = allocnelm; i < ii; i++) 
      { 
          F64r[bfix_base + i] = 0; 
      }
      // ptr is zeroed so that lengths can be accumulated at pos + 1.
      for (int i = 0; i < (allocnelm + 1); i++) 
      { 
          I32r[ptr_base + i] = 0; 
      }

      if (hasdensearg)
      {
        for (int i = 0, ii = k; i < ii; i++)
        {
          if (sp[i] >= 0)
          {
            for (int j = 0, jj = nd[i]; j < jj; j++)
            {
              // A sparse operand's element j adds its length at its sp position; a dense operand's
              // element j adds it at position j.
              I32r[(int)(ptr_base + I64[sp[i] + j] + 1)] += I32[ptr[i] + j + 1] - I32[ptr[i] + j];
            }
          }
          else
          {
            for (int j = 0, jj = nd[i]; j < jj; j++)
            {
              I32r[ptr_base + j + 1] += I32[ptr[i] + j + 1] - I32[ptr[i] + j];
            }
          }
        }

        // A prefix sum turns the lengths into start offsets.
        for (int i = 0, ii = allocnelm; i < ii; i++)
        {
          I32r[ptr_base + i + 1] += I32r[ptr_base + i];
        }

        for (int i = 0, ii = k; i < ii; i++)
        {
          if (sp[i] >= 0)
          {
            for (int j = 0, jj = nd[i]; j < jj; j++)
            {
              int beg = I32[ptr[i] + j];
              int end = I32[ptr[i] + j + 1];
              long pos = I64[sp[i] + j];
              // ptr[pos] is the write cursor for element pos and advances by each operand's
              // length, so later operands append after earlier ones. bfix accumulates from its
              // zeroed start.
              int write = I32r[(int)(ptr_base + pos)];

              for (int zi = beg, zii = end; zi < zii; zi++)
              {
                I64r[nidxs_base + write] = I64[nidxs[i] + zi];
                F64r[cof_base + write] = W[i] * F64[cof[i] + zi];
                write++;
              }

              F64r[bfix_base + pos] += W[i] * F64[bfix[i] + j];
              I32r[ptr_base + pos] += end - beg;
            }
          }
          else
          {
            for (int j = 0, jj = nd[i]; j < jj; j++)
            {
              int beg = I32[ptr[i] + j];
              int end = I32[ptr[i] + j + 1];
              int pos = j;
              int write = I32r[ptr_base + pos];

              for (int zi = beg, zii = end; zi < zii; zi++)
              {
                I64r[nidxs_base + write] = I64[nidxs[i] + zi];
                F64r[cof_base + write] = W[i] * F64[cof[i] + zi];
                write++;
              }

              F64r[bfix_base + pos] += W[i] * F64[bfix[i] + j];
              I32r[ptr_base + pos] += end - beg;
            }
          }
        }

        // After copying, each ptr[i] holds the end of element i. Shifting one slot right and
        // resetting ptr[0] restores the start offsets.
        for (int i = 0, ii = allocnelm; i < ii; i++)
        {
          I32r[ptr_base + allocnelm - i] = I32r[ptr_base + allocnelm - i - 1];
        }
        I32r[ptr_base] = 0;
      }
      else
      {
        // Sparse result: the same merge as above, now copying each operand's entries scaled by
        // W[i] and summing the weighted constants of every operand on the chosen position.
        // ptr[pos+1] and sp[pos] are set once per output element.
        bool done = false;
        int[] idx = new int[k];
        int pos = 0;
        int write = 0;

        while (!done)
        {
          long first = -1;
          for (int i = 0, ii = k; i < ii; i++)
          {
            if (idx[i] < nd[i])
            {
              if (first < 0 || (I64[sp[i] + idx[i]] < first))
              {
                first = I64[sp[i] + idx[i]];
              }
            }
          }

          if (first < 0)
          {
            done = true;
          }
          else
          {
            for (int i = 0, ii = k; i < ii; i++)
            {
              if (idx[i] < nd[i] && (first == I64[sp[i] + idx[i]]))
              {

                for (int j = I32[ptr[i] + idx[i]], jj = I32[ptr[i] + idx[i] + 1]; j < jj; j++)
                {
                  I64r[nidxs_base + write] = I64[nidxs[i] + j];
                  F64r[cof_base + write] = W[i] * F64[cof[i] + j];
                  write++;
                }

                F64r[bfix_base + pos] += W[i] * F64[bfix[i] + idx[i]];
                idx[i]++;
              }
            }

            I32r[ptr_base + pos + 1] = write;
            I64r[sp_base + pos] = first;

            pos++;
          }
        }
      }
    }

    public override string ToString ()
    {
      return "ExprWSum()";
    }
  }

}
