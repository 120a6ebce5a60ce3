namespace evnerel
{
namespace fusion
{
    /// <summary>
/// <para>Removes elements that are numerically insignificant.</para>
/// </summary>
public class ExprCompress : BaseExpression
{
  /// <summary>
  /// With no epsilon, only exact zeros are dropped after duplicate indices are merged.
  /// </summary>
  public ExprCompress(Expression expr) : base(expr.GetShape())
  {
    Eps = 0.0;
    this.Expr = expr;
  }

  public ExprCompress(Expression expr, double epsilon) : base(expr.GetShape())
  {
    Eps = epsilon;
    this.Expr = expr;
  }


  private double Eps;
  private Expression Expr;

    public override void Eval(WorkStack rs, WorkStack ws, WorkStack xs)
    {
    // The child is evaluated onto ws, not rs, so the result can be rebuilt on rs from its popped
    // pieces.
    Expr.Eval(ws, rs, xs);
  
    // destroy shape
    ws.Pop_expr();
    // Pop_expr has already moved the stack pointers below this expression, but the data stays in
    // ws arrays and is read through these saved bases.
    int nd = ws.Nd;
    int shape_base = ws.Shape_base;
    int nelem = ws.Nelem;
    int nnz = ws.Nnz;
    bool hassp = ws.Hassp;
    int ptr_base = ws.Ptr_base;
    int sp_base = ws.Sp_base;
    int nidxs_base = ws.Nidxs_base;
    int bfix_base = ws.Bfix_base;
    int cof_base = ws.Cof_base;
    int[]  wi32 = ws.I32;
    long[] wi64 = ws.I64;
    double[] wf64 = ws.F64;
  
    // The shape is copied out because rs may be the same storage region later overwritten by
    // Alloc_expr.
    int[] dims = new int[nd];
    for (int p = 0; p < nd; p++) { dims[p] = wi32[shape_base + p]; }
  
    // An element counts as compressed only if its indices are strictly ascending and contain no
    // zero index; every entry is checked, and each after the first is compared with the one before.
    bool compressed = true;
    for (int i = 0; i < (nelem); i++)
      for (int p = wi32[(ptr_base + i)]; p < wi32[(ptr_base + i) + 1]; p++)
        compressed = compressed && wi64[(nidxs_base + p)] != 0
               && (p == wi32[(ptr_base + i)] || wi64[(nidxs_base + p) - 1] <  wi64[(nidxs_base + p)]);

    // look for negligible numbers
    if (compressed)
      for (int p = 0; p < (nnz); p++)
        compressed = compressed && (wf64[(cof_base + p)] < -Eps || Eps < wf64[(cof_base + p)]);
  
    // The fast path copies everything unchanged when no merging or dropping is needed, so the
    // output nnz equals the input nnz.
    if (compressed)
    {
      // store shape
      rs.Alloc_expr(nd, nelem, nnz, hassp);
  
      int _ptr_base   =rs.Ptr_base;
      int _nidxs_base =rs.Nidxs_base;
      int _sp_base    =rs.Sp_base;
      int _cof_base   =rs.Cof_base;
      int _bfix_base  =rs.Bfix_base;
      int _shape_base =rs.Shape_base;
    
      int[]  _wi32 = rs.I32;
      long[] _wi64 = rs.I64;
      double[] _wf64 = rs.F64;
    
      for (int i = 0; i < (nd); i++)   _wi32[(_shape_base + i)] = dims[i];
      for (int i = 0; i < (nelem+1); i++) _wi32[_ptr_base + i] = wi32[ptr_base + i];
      if (hassp)
        for (int i = 0; i < nelem; i++)   _wi64[(_sp_base + i)] = wi64[(sp_base + i)];
      for (int i = 0; i < nelem; i++)   _wf64[(_bfix_base + i)] = wf64[(bfix_base + i)];
    
      for (int i = 0; i < nnz; i++) _wi64[(_nidxs_base + i)] = wi64[(nidxs_base + i)];
      for (int i = 0; i < nnz; i++) _wf64[(_cof_base + i)] = wf64[(cof_base + i)];
    }
    else
    {
      // Compress it
      int perm = xs.Alloci32(nnz);
      // perm receives, for every nonzero, the position of the entry that sorts into that slot
      // within its element; it lives on xs and is freed by xs.Clear at the end.
      Arg_sort(ws, xs, perm, nelem, nnz, ptr_base, nidxs_base);
      int[] wperm = xs.I32;
    
      // count the significant nonzeros
      int nnzout = 0;
      // First pass only counts the surviving entries so that rs can be sized exactly before any
      // output is written.
      for (int i = 0; i < (nelem); i++)
      {
        int nzl = wi32[(ptr_base + i)];
        int nzu = wi32[(ptr_base + i) + 1];
        if (nzl < nzu)
        {
          int p = nzl;
          while (p < nzu)
          {
            double cofsum = 0.0;
            long index = wi64[nidxs_base+wperm[perm+p]];
            // Index zero is skipped and never emitted, matching the check in the fast path.
            if (index == 0)
            {
              p++;
            }
            else
            {
              // Entries with the same index are adjacent after sorting, so their coefficients are
              // summed in one run; for example coefficients 0.5 and -0.5 on one index sum to 0 and
              // are dropped.
              for (; p < nzu && wi64[(nidxs_base + wperm[(perm + p)])] == index; p++)
                cofsum += wf64[(cof_base + wperm[(perm + p)])];
              if (cofsum < -Eps || Eps < cofsum)
                nnzout++;
            }
          }
        }
      }

      // store shape
      rs.Alloc_expr(nd, nelem, nnzout, hassp);

      int _nnz = 0;
      int _ptr_base   =rs.Ptr_base;
      int _nidxs_base =rs.Nidxs_base;
      int _sp_base    =rs.Sp_base;
      int _cof_base   =rs.Cof_base;
      int _bfix_base  =rs.Bfix_base;
      int _shape_base =rs.Shape_base;
      int[]  _wi32 = rs.I32;
      long[] _wi64 = rs.I64;
      double[] _wf64 = rs.F64;
    
      for (int i = 0; i < (nd); i++)   _wi32[(_shape_base + i)] = dims[i];
      // The cof area is nnzout long, yet this loop writes nelem entries; the second pass then
      // overwrites only the first nnzout of them.
      for (int i = 0; i < nelem; i++)   _wf64[(_cof_base + i)] = 0.0;
      for (int i = 0; i < nelem; i++)   _wf64[(_bfix_base + i)] = wf64[(bfix_base + i)];
      if (hassp)
        for (int i = 0; i < nelem; i++)   _wi64[(_sp_base + i)] = wi64[(sp_base + i)];
      _wi32[(_ptr_base+0)] = 0;
      for (int i = 0; i < (nelem); i++)
      {
        // find lower and upper index pointer for i'th element
        int nzl = wi32[(ptr_base + i)];
        int nzu = wi32[(ptr_base + i) + 1];
        if (nzl < nzu)
        {
          // [nzl,nzu) is an interval of nonzero indexes, that are sorted by subj index
          int p = nzl;
          while (p < nzu)
          {
            double cofsum = 0.0;
            long index = wi64[nidxs_base+wperm[perm+p]];
            if (index == 0)
            {
              // The whole run of zero indices is skipped at once, unlike the first pass, which
              // steps one entry at a time; both give the same count.
              for (;p < nzu && 0 == wi64[(nidxs_base + wperm[(perm + p)])];p++);
            }
            else
            {
              // index nonzero
              while (p < nzu && (wi64[(nidxs_base + wperm[(perm + p)])] == index))
              {
                cofsum += wf64[(cof_base + wperm[(perm + p)])];
                p++;
              }
              if (index != 0)
                if (cofsum < -Eps || Eps < cofsum)
                {
                  _wi64[(_nidxs_base + _nnz)] = index;
                  _wf64[(_cof_base + _nnz)] = cofsum;
                  _nnz++;
                }
            }
          }
        }
        // ptr ends up holding cumulative kept counts, so element i spans [ptr[i], ptr[i+1]) in the
        // output.
        _wi32[(_ptr_base + (i+1))] = _nnz;
      }
    }

  // All temporary space on xs, including perm and the sort buffers, is released here.
  xs.Clear();
}

  /// <summary>
  /// Generate a sorted index-array for all nonzero indexes by cost.
  /// </summary>
  public static void Arg_sort(WorkStack ws, WorkStack xs,
            int perm, int nelem, int nnz,
            int ptr, int nidxs)
  {
    // n is the largest nonzero count of any element; the scratch buffer is sized 2n so the merge
    // sort can swap between two halves.
    int n = 0;
    int[]  wi32 = ws.I32;
    for (int i = 0; i < nelem; i++)
      if (n < wi32[(ptr + i + 1)] - wi32[(ptr + i)])
        n = wi32[(ptr + i + 1)] - wi32[(ptr + i)];
  
    // Elements with at most two entries are sorted inline, so no scratch is taken and the returned
    // base is a sentinel that is never read.
    int tmp = n<=2 ? 99999 : xs.Alloci32(n*2);
  
    int[] wperm = xs.I32;
    wi32 = ws.I32;
    long[] wi64 = ws.I64;
  
    // sort each individual element
    for (int i = 0; i < (nelem); i++)
    {
      int p0 = wi32[(ptr + i)];
      int p1 = wi32[(ptr + i) + 1];
      int num = p1-p0;
      if (num == 0) continue;
      if (num == 1)
      {
        wperm[(perm + p0)]=p0;
      }
      else if (num == 2)
      {
        if ( wi64[(nidxs + p0)] <= wi64[(nidxs + p0) + 1])
        {
          wperm[(perm + p0)]       = p0;
          wperm[(perm + p0) + 1] = p0+1;
        }
        else
        {
          wperm[(perm + p0)]       = p0+1;
          wperm[(perm + p0) + 1] = p0;
        }
      }
      else
      {
        // lj and uj track the smallest and largest index in the element, which decides whether a
        // counting sort fits.
        long lj = wi64[(nidxs + p0)];
        long uj = wi64[(nidxs + p0)];
        bool isup = false;
        for (int p = p0 + 1; p < p1; p++)
        {
          isup = isup && !(wi64[(nidxs + p) - 1] >  wi64[(nidxs + p)]);
          lj = (lj <= wi64[(nidxs + p)] ? lj :  wi64[(nidxs + p)]);
          uj = (uj >=  wi64[(nidxs + p)] ? uj :  wi64[(nidxs + p)]);
        }
  
        // With isup starting false the and-chain keeps it false, so this already-sorted branch is
        // never taken as written.
        if (isup)
        {
          for (int p = p0; p < p1; p++) wperm[(perm + p)]=p;
        }
        else if ((uj - lj) < num)
        {
          // use count sort
          long l = uj-lj+1;
      
          // clean counters
          for (long k = 0; k <= (l); k++) 
            wperm[(int)(tmp + k)] = 0;
      
          // Counts are stored one slot past each value's offset, so after the prefix sum slot k
          // holds the start position of value lj+k.
          for (int p = p0; p < p1; p++)
            wperm[(int)(tmp + wi64[(nidxs + p)]-lj+1)]++;
      
          // prefix sum of counters
          for (long k = 0; k < l; k++)
            wperm[(int)(tmp + k + 1)] += wperm[(int)(tmp + k)];
          
          // sort
          for (int p = p0; p < p1; p++)
          {
            // Positions are written relative to p0 and the counter is then bumped, which keeps
            // equal indices in their input order.
            wperm[(perm + p0 + wperm[(int)(tmp + wi64[(nidxs + p)]-lj)])] = p;
            wperm[(int)(tmp + wi64[(nidxs + p)]-lj)]++;
          }
        }
        else
        {
          // use merge sort
          int tmpin = 1;
          // The merge sort ping-pongs between [tmp, tmp+num) and [tmp+num, tmp+2num); tmpout
          // always holds the latest sorted runs.
          int tmpout = tmp;
          int tmpend = tmp+num;
      
          for (int k = 0; k < num; k++) 
            wperm[(tmpout+k)] = k;
      
          while (tmpin < num)
          {
            int seqlen = tmpin*2;
            int i0max = num / seqlen;
            // One extra merge is counted when a short second run exists past the last full pair.
            if (i0max*seqlen + tmpin < num)
              i0max+=1;
      
            int tmppos = 0;
            for (int i0 = 0; i0 < i0max; ++i0)
            {
              /* merging sequences
               * [i1,i1+tmpin]
               * and
               * [i2,i2+tmpin].
               */
              int i1 = i0*seqlen;
              int i1end  = i1+tmpin;
              int i2 = i1end;
              int i2end = i2+tmpin;
              if (i2end > num) i2end = num;
            
              while (i1 < i1end && i2 < i2end)
              {
                // Using <= takes from the left run on ties, so the sort is stable.
                if ( wi64[nidxs+(wperm[tmpout+i1]+p0)] <= wi64[nidxs+(wperm[(tmpout+i2)]+p0)] )
                {
                  wperm[(tmpend+tmppos)] = wperm[(tmpout+i1)];
                  tmppos++;
                  i1++;
                }
                else
                {
                  wperm[(tmpend+tmppos)] = wperm[(tmpout+i2)];
                  tmppos++;
                  i2++;
                }
              }
              while (i1 < i1end)
              {
                wperm[(tmpend+tmppos)] = wperm[(tmpout+i1)];
                tmppos++;
                i1++;
              }
              while (i2 < i2end)
              {
                wperm[(tmpend+tmppos)] = wperm[(tmpout+i2)];
                tmppos++;
                i2++;
              }
            }
            // Leftover entries with no partner run are copied through unchanged.
            if (i0max*seqlen < num)
            {
              int i0 = i0max*seqlen;
              while (i0 < num)
              {
                wperm[(tmpend+tmppos)] = wperm[(tmpout+i0)];
                i0++;
                tmppos++;
              }
            }
      
            int tmpswitch = tmpout;
            tmpout = tmpend;
            tmpend = tmpswitch;
            tmpin *= 2;
          }
      
          // The scratch holds offsets within the element, so p0 is added back to make absolute
          // positions.
          for (int k = 0; k < num; k++) 
            wperm[(perm+p0+k)] = wperm[(tmpout + k)]+p0;
        }
      }
    }
  }
  /// <summary>
  /// n - common length of the sorted sequences.
  /// wi[nidxs .. + nnz-1] - original indexes.
  /// wi[perm .. perm+nnz-1] - permutation. would be used to sort wi[nidxs..]
  /// Sort the sequences
  /// wi[perm+p .. perm+nnz-1]+p, 
  /// wi[nidxs+nelem .. ] is used as a tmp space therefore wi[ptr..ptr+1]  and wi[nidxs..] must not overlap
  /// </summary>
  public static void Merge_sort(int origperm1, int origperm2, int nelem, int nnz, int ptr_base, int nidxs_base, int[] wi32, long[] wi64)
  {
    // Sorts each element's nonzeros by index through a permutation, alternating between the two
    // buffers at perm1 and perm2; each must hold nnz entries.
    int perm1 = origperm1;
    int perm2 = origperm2;

    // Original position
    for (int i = 0; i < (nnz); i++) wi32[(perm1 + i)] = i;

    for (int e = 0; e < (nelem); e++)
    {
      perm1 = origperm1;
      perm2 = origperm2;

      int end = wi32[(ptr_base + e) + 1];
      int beg = wi32[(ptr_base + e)];

      if ((beg+1) < end)  // Only elements with 2+ nonzeros need sorting
      {

        // compute height of merge tree
        int h = end-beg;
        int logn = 0;
        // logn is the floor of log2 of the element size, for example 5 entries give 2; the loop
        // runs logn+1 passes so the final run always covers the element.
        while (h > 1) { logn+=1; h/=2; }
  
        h = end-beg;
  
        int len = 1; // Length of sorted regions
        for (int iter = 0; iter <= (logn); iter++)
        {
          /* Loop invariant:
           * perm1 points to 'nnz' array of permutations
           * perm2 points to a spare 'nnz' array (that will be reused)
           * The elements  perm1[beg ... end]  ascend when indexed via 'nidxs_base'
           * 'len' is the length of the maximal ascending sequences (a power of 2)
           */
    
          // number of 2-merges
          int twomerges = ((h+len-1) / len) / 2;
  
          // ins starts at beg because the buffers are addressed by absolute nonzero position.
          int ins = beg;  // insertion point in perm2
            
          // Merge two permutations of minimum length 'len' into a permutation with minimum length 'len*2'
          // this ends when there is less than 2*len elements left.
          for (int k = 0; k < twomerges; k++)
          {
  
            int start = k*len*2;
  
            // 'len' is the length of the first and second sequence. The 2nd sequence will start at 'mark'
            int end_bin1 = beg + start + len*2 >= end ? end : (beg+ start + len*2); // non-inclusive
  
            // mark ends the first run; end_bin1 clips the second run at the element end.
            int mark = beg+ start + len;    // non-inclusive
            int i1 = beg+ start + len;      // inclusive
            int i2 = beg+ start;            // inclusive

            while (i2 < mark && i1 < end_bin1)
            {
              if (wi64[(nidxs_base + wi32[(perm1 + i2)])] <= wi64[(nidxs_base + wi32[(perm1 + i1)])])
              {
                wi32[(perm2 + ins)] = wi32[(perm1 + i2)];
                ins++;
                i2++;
              }
              else
              {
                wi32[(perm2 + ins)] = wi32[(perm1 + i1)];
                ins++;
                i1++;
              }
            }
            // if sequence 2 runs out first
            for (; i2 < mark; i2++) { wi32[(perm2 + ins)] = wi32[(perm1 + i2)]; ins++; }
  
            // if sequence 1 runs out first
            for (; i1 < end_bin1; i1++) { wi32[(perm2 + ins)] = wi32[(perm1 + i1)]; ins++; }
          }
  
          // If a 2-merge is not available we just copy the permutation
          for (int i = ins; i < end; i++) 
            wi32[(perm2 + i)] = wi32[(perm1 + i)];
    
          // Swap the input and output permutations
          int swap = perm1;
          perm1 = perm2;
          perm2 = swap;
  
          len*=2;
        }
      }
      
      // After an odd number of swaps the result lies in the spare buffer, so it is always copied
      // back into origperm1.
      for (int i = beg; i < end; i++) 
        wi32[(origperm1 + i)] = wi32[(perm1 + i)];
    }
  }
  public override string ToString()
  {
    return (new evnerel.fusion.Utils.StringBuffer()).A("ExprCompress(")
                    .A(Expr.ToString())
                    .A(")")
                    .ToString();
  }
}
}
}
