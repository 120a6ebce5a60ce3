using System;
namespace evnerel
{
  public partial class Task : System.IDisposable
  {
    /// <summary>Sets one or more semidefinite matrix terms \f${\barC,\barA,\barX}\f$ in their sparse format.</summary>
    /// <param name="subi">Constraint index.</param> 
    /// <param name="subj">Semidefinite variable index.</param> 
    /// <param name="alphaptrb">Start position of the coefficients in the bardata arrays.</param> 
    /// <param name="alphaptre">End position of the coefficients in the bardata arrays.</param> 
    /// <param name="matidx">Matrix index.</param> 
    /// <param name="weights">The weight \f$\alpha\f$ of the matrix term in the bardata arrays.</param> 
    public void putbaraijlist( int[]  subi,
                               int[]  subj,
                               long[]  alphaptrb,
                               long[]  alphaptre,
                               long[]  matidx,
                               double[]  weights)
    {
      // Every call locks on this Task, so calls from several threads on the same task are
      // serialized around the native handle.
      lock(this)
      {
        rescode trm;
        IntPtr handle = Native;
        int num = 0;
        // The first non-null array of subi, subj, alphaptrb and alphaptre sets num and every later
        // one must match it. For example, subi of length 3 with subj of length 4 throws for subj.
        // matidx and weights take no part in this length check.
        if(subi != null || subj != null || alphaptrb != null || alphaptre != null)
        {
          bool numSet = false;
          if (subi != null)
          {
            if (!numSet)
            {
              num = subi.Length;
              numSet = true;
            }
            else if (num != subi.Length)
              throw new ArrayLengthException("putbaraijlist", "subi");
          }
          if (subj != null)
          {
            if (!numSet)
            {
              num = subj.Length;
              numSet = true;
            }
            else if (num != subj.Length)
              throw new ArrayLengthException("putbaraijlist", "subj");
          }
          if (alphaptrb != null)
          {
            if (!numSet)
            {
              num = alphaptrb.Length;
              numSet = true;
            }
            else if (num != alphaptrb.Length)
              throw new ArrayLengthException("putbaraijlist", "alphaptrb");
          }
          if (alphaptre != null)
          {
            if (!numSet)
            {
              num = alphaptre.Length;
              numSet = true;
            }
            else if (num != alphaptre.Length)
              throw new ArrayLengthException("putbaraijlist", "alphaptre");
          }
        }
        // The null checks come after the length comparison, so when one array is null and two
        // others differ in length, the length exception is raised before the null exception.
        if (subi == null) 
          throw new NullArrayException("Array argument \"subi\" may not be null");
        if (subj == null) 
          throw new NullArrayException("Array argument \"subj\" may not be null");
        if (alphaptrb == null) 
          throw new NullArrayException("Array argument \"alphaptrb\" may not be null");
        if (alphaptre == null) 
          throw new NullArrayException("Array argument \"alphaptre\" may not be null");
        if (matidx == null) 
          throw new NullArrayException("Array argument \"matidx\" may not be null");
        if (weights == null) 
          throw new NullArrayException("Array argument \"weights\" may not be null");
        // Sizes are checked on the managed side before the call, so a mismatched array throws here
        // and the native side never reads past its end; matidx and weights are only null-checked,
        // and their lengths are left to the native side.
        trm = MSK_XX_putbaraijlist(handle,num,subi,subj,alphaptrb,alphaptre,matidx,weights);
        handle_res(trm);
      }
    }
    
    /// <summary>Sets one or more semidefinite matrix terms \f${\barC,\barA,\barX}\f$ by constraint index.</summary>
    /// <param name="subi">Constraint index.</param> 
    /// <param name="ptrb">Start position of the coefficients in the bardata arrays.</param> 
    /// <param name="ptre">End position of the coefficients in the bardata arrays.</param> 
    /// <param name="subj">Semidefinite variable index.</param> 
    /// <param name="nummat">Number of terms in the linear combinations. Notice that zero terms are also counted.</param> 
    /// <param name="matidx">Matrix indexes.</param> 
    /// <param name="weights">The weights \f$\alpha\f$ of the matrix term in the bardata arrays.</param> 
    public void putbararowlist( int[]  subi,
                                long[]  ptrb,
                                long[]  ptre,
                                int[]  subj,
                                long[]  nummat,
                                long[]  matidx,
                                double[]  weights)
    {
      lock(this)
      {
        rescode trm;
        IntPtr handle = Native;
        int num = 0;
        int r_dim_1 = 0;
        int r_num_1 = 0;
        long r_dim_2 = 0;
        long r_num_2 = 0;
        long r_dim_3 = 0;
        long r_num_3 = 0;
        // Only subi, ptrb and ptre must agree in length, and that length becomes num. subj is not
        // compared with them; its own length sets how many entries nummat must hold.
        if(subi != null || ptrb != null || ptre != null)
        {
          bool numSet = false;
          if (subi != null)
          {
            if (!numSet)
            {
              num = subi.Length;
              numSet = true;
            }
            else if (num != subi.Length)
              throw new ArrayLengthException("putbararowlist", "subi");
          }
          if (ptrb != null)
          {
            if (!numSet)
            {
              num = ptrb.Length;
              numSet = true;
            }
            else if (num != ptrb.Length)
              throw new ArrayLengthException("putbararowlist", "ptrb");
          }
          if (ptre != null)
          {
            if (!numSet)
            {
              num = ptre.Length;
              numSet = true;
            }
            else if (num != ptre.Length)
              throw new ArrayLengthException("putbararowlist", "ptre");
          }
        }
        if (subi == null) 
          throw new NullArrayException("Array argument \"subi\" may not be null");
        if (ptrb == null) 
          throw new NullArrayException("Array argument \"ptrb\" may not be null");
        if (ptre == null) 
          throw new NullArrayException("Array argument \"ptre\" may not be null");
        if (subj == null) 
          throw new NullArrayException("Array argument \"subj\" may not be null");
        if (nummat == null) 
          throw new NullArrayException("Array argument \"nummat\" may not be null");
        // nummat must hold at least one entry per element of subj. A longer nummat is accepted,
        // but every entry it holds, even past subj.Length, is summed below.
        if (nummat != null)
        {
          r_dim_1 = (subj).Length;
          r_num_1 = r_dim_1;
          if (r_num_1 > nummat.Length)
              throw new ArrayLengthException("putbararowlist", "nummat");
        }
        if (matidx == null) 
          throw new NullArrayException("Array argument \"matidx\" may not be null");
        // matidx must hold at least the sum of all nummat entries. For example, nummat {2, 0, 3}
        // needs at least 5 matrix indexes. Negative entries lower the sum and so loosen this
        // check.
        if (matidx != null)
        {
          r_dim_2 = 0;
          // The sum is kept in a long, so adding up many large counts does not overflow the way an
          // int sum could.
          foreach (var i1 in nummat)
          {
            r_dim_2 += i1;
          }
          r_num_2 = r_dim_2;
          if (r_num_2 > matidx.Length)
            throw new ArrayLengthException("putbararowlist", "matidx");
        }
        if (weights == null) 
          throw new NullArrayException("Array argument \"weights\" may not be null");
        // weights is checked against the same sum as matidx, so the two arrays must each hold at
        // least sum(nummat) entries.
        if (weights != null)
        {
          r_dim_3 = 0;
          foreach (var i2 in nummat)
          {
            r_dim_3 += i2;
          }
          r_num_3 = r_dim_3;
          if (r_num_3 > weights.Length)
            throw new ArrayLengthException("putbararowlist", "weights");
        }
        trm = MSK_XX_putbararowlist(handle,num,subi,ptrb,ptre,subj,nummat,matidx,weights);
        handle_res(trm);
      }
    }

    /// <summary>Obtains the number of nonzeros in barc.</summary>
    /// <returns>Number of nonzero elements in barc.</returns> 
    public long getnumbarcnz()
    {
      long nz;
      lock(this)
      {
        rescode trm;
        IntPtr handle = Native;
        trm = MSK_XX_getnumbarcnz(handle,out nz);
        handle_res(trm);
      }
      return nz;
    }

    /// <param name="nz">Number of nonzero elements in barc.</param> 
    public void getnumbarcnz(out long nz)
    {
      lock(this)
      {
        rescode trm;
        IntPtr handle = Native;
        trm = MSK_XX_getnumbarcnz(handle,out nz);
        handle_res(trm);
      }
    }
    /// <summary>Obtains the number of nonzero elements in barA.</summary>
    /// <returns>Number of nonzero elements in barA.</returns> 
    public long getnumbaranz()
    {
      long nz;
      lock(this)
      {
        rescode trm;
        IntPtr handle = Native;
        trm = MSK_XX_getnumbaranz(handle,out nz);
        handle_res(trm);
      }
      return nz;
    }

    /// <param name="nz">Number of nonzero elements in barA.</param> 
    public void getnumbaranz(out long nz)
    {
      lock(this)
      {
        rescode trm;
        IntPtr handle = Native;
        trm = MSK_XX_getnumbaranz(handle,out nz);
        handle_res(trm);
      }
    }
    /// <summary>Obtains the sparsity pattern of semidefinite components of \f$\barC\f$.</summary>
    /// <param name="numnz">Number of nonzero elements in barc.</param> 
    /// <param name="idxj">Sparsity pattern of the semidefinite part of variables.</param> 
    public void getbarcsparsity( out long numnz,
                                 long[]  idxj)
    {
      lock(this)
      {
        rescode trm;
        IntPtr handle = Native;
        long maxnum;
        rescode res;
        { long tmp; res = MSK_XX_getnumbarcnz(handle,out tmp); maxnum = tmp; }
        long r_dim_1 = 0;
        long r_num_1 = 0;
        // The result of the count call is checked only after the locals are declared but before
        // idxj is examined, so a failing count throws before any argument check is made.
        handle_res(res);
        if (idxj == null) 
          throw new NullArrayException("Array argument \"idxj\" may not be null");
        if (idxj != null)
        {
          // idxj must be at least as long as the current nonzero count. Because the count and the
          // fill both run under the same lock, the count cannot change through this Task between
          // the two calls.
          r_dim_1 = maxnum;
          r_num_1 = r_dim_1;
          if (r_num_1 > idxj.Length)
              throw new ArrayLengthException("getbarcsparsity", "idxj");
        }
        
        trm = MSK_XX_getbarcsparsity(handle,maxnum,out numnz,idxj);
        handle_res(trm);
      }
    }

    /// <summary>Obtains the sparsity pattern of the semidefinite part of the coefficient matrix.</summary>
    /// <param name="numnz">Number of nonzeros.</param> 
    /// <param name="idxij">Constraint indexes.</param> 
    public void getbarasparsity( out long numnz,
                                 long[]  idxij)
    {
      lock(this)
      {
        rescode trm;
        IntPtr handle = Native;
        long maxnum;
        rescode res;
        { long tmp; res = MSK_XX_getnumbaranz(handle,out tmp); maxnum = tmp; }
        long r_dim_1 = 0;
        long r_num_1 = 0;
        handle_res(res);
        if (idxij == null) 
          throw new NullArrayException("Array argument \"idxij\" may not be null");
        if (idxij != null)
        {
          r_dim_1 = maxnum;
          r_num_1 = r_dim_1;
          if (r_num_1 > idxij.Length)
              throw new ArrayLengthException("getbarasparsity", "idxij");
        }
        
        trm = MSK_XX_getbarasparsity(handle,maxnum,out numnz,idxij);
        handle_res(trm);
      }
    }
    /// <summary>Obtains information about an element in barc.</summary>
    /// <param name="idx">Input index.</param>
    /// <returns>Number of terms in the weighted sum.</returns> 
    public long getbarcidxinfo(long idx)
    {
      long num;
      lock(this)
      {
        rescode trm;
        IntPtr handle = Native;
        trm = MSK_XX_getbarcidxinfo(handle,idx,out num);
        handle_res(trm);
      }
      return num;
    }
    /// <summary>Obtains information about an element in barc.</summary>
    /// <param name="idx">Input index.</param>
    /// <param name="num">Number of terms in the weighted sum.</param> 
    public void getbarcidxinfo(long idx, out long num)
    {
      lock(this)
      {
        rescode trm;
        IntPtr handle = Native;
        trm = MSK_XX_getbarcidxinfo(handle,idx,out num);
        handle_res(trm);
      }
    }

    /// <summary>Obtains information about an element in barc.</summary>
    /// <param name="idx">Input index.</param> 
    /// <param name="j">Position of the element in the vectorized lower triangular part.</param> 
    public void getbarcidxj( long idx,
                             out int j)
    {
      lock(this)
      {
        rescode trm;
        IntPtr handle = Native;
        trm = MSK_XX_getbarcidxj(handle,idx,out j);
        handle_res(trm);
      }
    }
    /// <summary>Obtains information about an element in barc.</summary>
    /// <param name="idx">Input index.</param> 
    /// <param name="j">Position of the element in the vectorized lower triangular part.</param> 
    /// <param name="num">Number of terms in the weighted sum.</param> 
    /// <param name="sub">Matrix indexes in the weighted sum.</param> 
    /// <param name="weights">Weights in the weighted sum.</param> 
    public void getbarcidx( long idx,
                            out int j,
                            out long num,
                            long[]  sub,
                            double[]  weights)
    {
      lock(this)
      {
        rescode trm;
        IntPtr handle = Native;
        long maxnum;
        rescode res;
        { { long tmp; res = MSK_XX_getbarcidxinfo(handle,idx,out tmp); maxnum = tmp; } }
        long r_dim_1 = 0;
        long r_num_1 = 0;
        long r_dim_2 = 0;
        long r_num_2 = 0;
        handle_res(res);
        if (sub == null) 
          throw new NullArrayException("Array argument \"sub\" may not be null");
        if (sub != null)
        {
          r_dim_1 = maxnum;
          r_num_1 = r_dim_1;
          if (r_num_1 > sub.Length)
              throw new ArrayLengthException("getbarcidx", "sub");
        }
        if (weights == null) 
          throw new NullArrayException("Array argument \"weights\" may not be null");
        if (weights != null)
        {
          r_dim_2 = maxnum;
          r_num_2 = r_dim_2;
          if (r_num_2 > weights.Length)
              throw new ArrayLengthException("getbarcidx", "weights");
        }
        
        // maxnum is passed as the capacity, and num comes back from the native call rather than
        // from the earlier count.
        trm = MSK_XX_getbarcidx(handle,idx,maxnum,out j,out num,sub,weights);
        handle_res(trm);
      }
    }

    /// <summary>Obtains information about an element in barA.</summary>
    /// <param name="idx">Index of the element for which information should be obtained.</param>
    /// <returns>Number of terms in the weighted sum.</returns> 
    public long getbaraidxinfo(long idx)
    {
      long num;
      lock(this)
      {
        rescode trm;
        IntPtr handle = Native;
        trm = MSK_XX_getbaraidxinfo(handle,idx,out num);
        handle_res(trm);
      }
      return num;
    }

    /// <summary>Obtains information about an element in barA.</summary>
    /// <param name="idx">Index of the element for which information should be obtained.</param> 
    /// <param name="num">Number of terms in the weighted sum.</param> 
    public void getbaraidxinfo(long idx, out long num)
    {
      lock(this)
      {
        rescode trm;
        IntPtr handle = Native;
        trm = MSK_XX_getbaraidxinfo(handle,idx,out num);
        handle_res(trm);
      }
    }
    /// <summary>Obtains a single coefficient in barA.</summary>
    /// <param name="idx">Input index.</param> 
    /// <param name="i">Constraint index.</param> 
    /// <param name="j">Symmetric matrix variable index.</param> 
    public void getbaraidxij( long idx,
                              out int i,
                              out int j)
    {
      lock(this)
      {
        rescode trm;
        IntPtr handle = Native;
        trm = MSK_XX_getbaraidxij(handle,idx,out i,out j);
        handle_res(trm);
      }
    }
    /// <summary>Obtains a single coefficient in barA.</summary>
    /// <param name="idx">Input index.</param> 
    /// <param name="i">Constraint index.</param> 
    /// <param name="j">Symmetric matrix variable index.</param> 
    /// <param name="sub">Matrix indexes in the weighted sum.</param> 
    /// <param name="weights">List of weights associated with terms in the weighted sum.</param> 
    /// <returns>Number of terms in the weighted sum that forms the element.</returns>
    public long getbaraidx( long idx,
                            out int i,
                            out int j,
                            long[]  sub,
                            double[]  weights)
    {
      long returnValue;
      lock(this)
      {
        rescode trm;
        IntPtr handle = Native;
        long maxnum;
        rescode res;
        { { long tmp; res = MSK_XX_getbaraidxinfo(handle,idx,out tmp); maxnum = tmp; } }
        long r_dim_1 = 0;
        long r_num_1 = 0;
        long r_dim_2 = 0;
        long r_num_2 = 0;
        handle_res(res);
        if (sub == null) 
          throw new NullArrayException("Array argument \"sub\" may not be null");
        if (sub != null)
        {
          r_dim_1 = maxnum;
          r_num_1 = r_dim_1;
          if (r_num_1 > sub.Length)
              throw new ArrayLengthException("getbaraidx", "sub");
        }
        if (weights == null) 
          throw new NullArrayException("Array argument \"weights\" may not be null");
        if (weights != null)
        {
          r_dim_2 = maxnum;
          r_num_2 = r_dim_2;
          if (r_num_2 > weights.Length)
              throw new ArrayLengthException("getbaraidx", "weights");
        }
        
        // The term count comes back through returnValue and is what this overload returns. The
        // overload below hands back the same value through num.
        trm = MSK_XX_getbaraidx(handle,idx,maxnum,out i,out j,out returnValue,sub,weights);
        handle_res(trm);
      }
      return returnValue;
    }
    /// <summary>Obtains a single coefficient in barA.</summary>
    /// <param name="idx">Input index.</param> 
    /// <param name="i">Constraint index.</param> 
    /// <param name="j">Symmetric matrix variable index.</param> 
    /// <param name="num">Number of terms in the weighted sum that forms the element.</param> 
    /// <param name="sub">Matrix indexes in the weighted sum.</param> 
    /// <param name="weights">List of weights associated with terms in the weighted sum.</param> 
    public void getbaraidx( long idx,
                            out int i,
                            out int j,
                            out long num,
                            long[]  sub,
                            double[]  weights)
    {
      lock(this)
      {
        rescode trm;
        IntPtr handle = Native;
        long maxnum;
        rescode res;
        { { long tmp; res = MSK_XX_getbaraidxinfo(handle,idx,out tmp); maxnum = tmp; } }
        long r_dim_1 = 0;
        long r_num_1 = 0;
        long r_dim_2 = 0;
        long r_num_2 = 0;
        handle_res(res);
        if (sub == null) 
          throw new NullArrayException("Array argument \"sub\" may not be null");
        if (sub != null)
        {
          r_dim_1 = maxnum;
          r_num_1 = r_dim_1;
          if (r_num_1 > sub.Length)
              throw new ArrayLengthException("getbaraidx", "sub");
        }
        if (weights == null) 
          throw new NullArrayException("Array argument \"weights\" may not be null");
        if (weights != null)
        {
          r_dim_2 = maxnum;
          r_num_2 = r_dim_2;
          if (r_num_2 > weights.Length)
              throw new ArrayLengthException("getbaraidx", "weights");
        }
        
        trm = MSK_XX_getbaraidx(handle,idx,maxnum,out i,out j,out num,sub,weights);
        handle_res(trm);
      }
    }
    /// <summary>Obtains the number of nonzero blocks in barc.</summary>
    /// <returns>Number of nonzero blocks in barc.</returns> 
    public long getnumbarcblocktriplets()
    {
      long num;
      lock(this)
      {
        rescode trm;
        IntPtr handle = Native;
        trm = MSK_XX_getnumbarcblocktriplets(handle,out num);
        handle_res(trm);
      }
      return num;
    }

    /// <param name="num">Number of nonzero blocks in barc.</param> 
    public void getnumbarcblocktriplets(out long num)
    {
      lock(this)
      {
        rescode trm;
        IntPtr handle = Native;
        trm = MSK_XX_getnumbarcblocktriplets(handle,out num);
        handle_res(trm);
      }
    }
    /// <summary>Inputs barc in block triplet form.</summary>
    /// <param name="num">Number of blocks that are input.</param> 
    /// <param name="subj">Symmetric matrix variable index.</param>
    /// <param name="subk">Block row index.</param>
    /// <param name="subl">Block column index.</param>
    /// <param name="valjkl">The numerical value associated with each block.</param> 
    public void putbarcblocktriplet( long num,
                                     int[]  subj,
                                     int[]  subk,
                                     int[]  subl,
                                     double[]  valjkl)
    {
      lock(this)
      {
        rescode trm;
        IntPtr handle = Native;
        long r_dim_1 = 0;
        long r_num_1 = 0;
        long r_dim_2 = 0;
        long r_num_2 = 0;
        long r_dim_3 = 0;
        long r_num_3 = 0;
        long r_dim_4 = 0;
        long r_num_4 = 0;
        // The caller gives num, and each of the four arrays must hold at least num entries. Longer
        // arrays are accepted. The length checks only compare, so a zero or negative num passes
        // them all and reaches the native call unchanged.
        if (subj == null) 
          throw new NullArrayException("Array argument \"subj\" may not be null");
        if (subj != null)
        {
          r_dim_1 = num;
          r_num_1 = r_dim_1;
          if (r_num_1 > subj.Length)
              throw new ArrayLengthException("putbarcblocktriplet", "subj");
        }
        if (subk == null) 
          throw new NullArrayException("Array argument \"subk\" may not be null");
        if (subk != null)
        {
          r_dim_2 = num;
          r_num_2 = r_dim_2;
          if (r_num_2 > subk.Length)
              throw new ArrayLengthException("putbarcblocktriplet", "subk");
        }
        if (subl == null) 
          throw new NullArrayException("Array argument \"subl\" may not be null");
        if (subl != null)
        {
          r_dim_3 = num;
          r_num_3 = r_dim_3;
          if (r_num_3 > subl.Length)
              throw new ArrayLengthException("putbarcblocktriplet", "subl");
        }
        if (valjkl == null) 
          throw new NullArrayException("Array argument \"valjkl\" may not be null");
        if (valjkl != null)
        {
          r_dim_4 = num;
          r_num_4 = r_dim_4;
          if (r_num_4 > valjkl.Length)
              throw new ArrayLengthException("putbarcblocktriplet", "valjkl");
        }
        // Only the first num entries of each array are described to the native side as input
        // blocks.
        trm = MSK_XX_putbarcblocktriplet(handle,num,subj,subk,subl,valjkl);
        handle_res(trm);
      }
    }
    
    /// <summary>Obtains barc in block triplet form.</summary>
    /// <param name="subj">Symmetric matrix variable index.</param>
    /// <param name="subk">Block row index.</param>
    /// <param name="subl">Block column index.</param>
    /// <param name="valjkl">The numerical value associated with each block.</param> 
    /// <returns>Number of blocks that are put into the buffers. If this number exceeds maxnum then only maxnum blocks are put into the buffers and function returns a warning.</returns>
    public long getbarcblocktriplet( int[]  subj,
                                     int[]  subk,
                                     int[]  subl,
                                     double[]  valjkl)
    {
      long maxnum;
      long returnValue;
      lock(this)
      {
        rescode trm;
        IntPtr handle = Native;
        rescode res;
        { res = MSK_XX_getnumbarcblocktriplets(handle,out maxnum); }
        long r_dim_1 = 0;
        long r_num_1 = 0;
        long r_dim_2 = 0;
        long r_num_2 = 0;
        long r_dim_3 = 0;
        long r_num_3 = 0;
        long r_dim_4 = 0;
        long r_num_4 = 0;
        // A failure in the count call throws here, before any output array is checked.
        handle_res(res);
        if (subj == null) 
          throw new NullArrayException("Array argument \"subj\" may not be null");
        if (subj != null)
        {
          r_dim_1 = maxnum;
          r_num_1 = r_dim_1;
          if (r_num_1 > subj.Length)
              throw new ArrayLengthException("getbarcblocktriplet", "subj");
        }
        if (subk == null) 
          throw new NullArrayException("Array argument \"subk\" may not be null");
        if (subk != null)
        {
          r_dim_2 = maxnum;
          r_num_2 = r_dim_2;
          if (r_num_2 > subk.Length)
              throw new ArrayLengthException("getbarcblocktriplet", "subk");
        }
        if (subl == null) 
          throw new NullArrayException("Array argument \"subl\" may not be null");
        if (subl != null)
        {
          r_dim_3 = maxnum;
          r_num_3 = r_dim_3;
          if (r_num_3 > subl.Length)
              throw new ArrayLengthException("getbarcblocktriplet", "subl");
        }
        if (valjkl == null) 
          throw new NullArrayException("Array argument \"valjkl\" may not be null");
        if (valjkl != null)
        {
          r_dim_4 = maxnum;
          r_num_4 = r_dim_4;
          if (r_num_4 > valjkl.Length)
              throw new ArrayLengthException("getbarcblocktriplet", "valjkl");
        }
        
        // The count of blocks actually written comes back separately from maxnum. Per the return
        // documentation, a count above maxnum means only maxnum blocks were written and a warning
        // is returned.
        trm = MSK_XX_getbarcblocktriplet(handle,maxnum,out returnValue,subj,subk,subl,valjkl);
        handle_res(trm);
      }
      return returnValue;
    }

    /// <summary>Obtains barc in block triplet form.</summary>
    /// <param name="num">Number of blocks that are put into the buffers. If this number exceeds maxnum then only maxnum blocks are put into the buffers and function returns a warning.</param> 
    /// <param name="subj">Symmetric matrix variable index.</param>
    /// <param name="subk">Block row index.</param>
    /// <param name="subl">Block column index.</param>
    /// <param name="valjkl">The numerical value associated with each block.</param> 
    public void getbarcblocktriplet( out long num,
                                     int[]  subj,
                                     int[]  subk,
                                     int[]  subl,
                                     double[]  valjkl)
    {
      lock(this)
      {
        rescode trm;
        IntPtr handle = Native;
        long maxnum;
        rescode res;
        { long tmp; res = MSK_XX_getnumbarcblocktriplets(handle,out tmp); maxnum = tmp; }
        long r_dim_1 = 0;
        long r_num_1 = 0;
        long r_dim_2 = 0;
        long r_num_2 = 0;
        long r_dim_3 = 0;
        long r_num_3 = 0;
        long r_dim_4 = 0;
        long r_num_4 = 0;
        handle_res(res);
        if (subj == null) 
          throw new NullArrayException("Array argument \"subj\" may not be null");
        if (subj != null)
        {
          r_dim_1 = maxnum;
          r_num_1 = r_dim_1;
          if (r_num_1 > subj.Length)
              throw new ArrayLengthException("getbarcblocktriplet", "subj");
        }
        if (subk == null) 
          throw new NullArrayException("Array argument \"subk\" may not be null");
        if (subk != null)
        {
          r_dim_2 = maxnum;
          r_num_2 = r_dim_2;
          if (r_num_2 > subk.Length)
              throw new ArrayLengthException("getbarcblocktriplet", "subk");
        }
        if (subl == null) 
          throw new NullArrayException("Array argument \"subl\" may not be null");
        if (subl != null)
        {
          r_dim_3 = maxnum;
          r_num_3 = r_dim_3;
          if (r_num_3 > subl.Length)
              throw new ArrayLengthException("getbarcblocktriplet", "subl");
        }
        if (valjkl == null) 
          throw new NullArrayException("Array argument \"valjkl\" may not be null");
        if (valjkl != null)
        {
          r_dim_4 = maxnum;
          r_num_4 = r_dim_4;
          if (r_num_4 > valjkl.Length)
              throw new ArrayLengthException("getbarcblocktriplet", "valjkl");
        }
        
        trm = MSK_XX_getbarcblocktriplet(handle,maxnum,out num,subj,subk,subl,valjkl);
        handle_res(trm);
      }
    }
    /// <summary>Inputs barA in block triplet form.</summary>
    /// <param name="num">Number of blocks that are input.</param> 
    /// <param name="subi">Constraint index.</param>
    /// <param name="subj">Symmetric matrix variable index.</param>
    /// <param name="subk">Block row index.</param>
    /// <param name="subl">Block column index.</param>
    /// <param name="valijkl">The numerical value associated with each block.</param> 
    public void putbarablocktriplet( long num,
                                     int[]  subi,
                                     int[]  subj,
                                     int[]  subk,
                                     int[]  subl,
                                     double[]  valijkl)
    {
      lock(this)
      {
        rescode trm;
        IntPtr handle = Native;
        long r_dim_1 = 0;
        long r_num_1 = 0;
        long r_dim_2 = 0;
        long r_num_2 = 0;
        long r_dim_3 = 0;
        long r_num_3 = 0;
        long r_dim_4 = 0;
        long r_num_4 = 0;
        long r_dim_5 = 0;
        long r_num_5 = 0;
        // Each of the five arrays must hold at least num entries, which makes num the limit on how
        // many blocks are read from the arrays.
        if (subi == null) 
          throw new NullArrayException("Array argument \"subi\" may not be null");
        if (subi != null)
        {
          r_dim_1 = num;
          r_num_1 = r_dim_1;
          if (r_num_1 > subi.Length)
              throw new ArrayLengthException("putbarablocktriplet", "subi");
        }
        if (subj == null) 
          throw new NullArrayException("Array argument \"subj\" may not be null");
        if (subj != null)
        {
          r_dim_2 = num;
          r_num_2 = r_dim_2;
          if (r_num_2 > subj.Length)
              throw new ArrayLengthException("putbarablocktriplet", "subj");
        }
        if (subk == null) 
          throw new NullArrayException("Array argument \"subk\" may not be null");
        if (subk != null)
        {
          r_dim_3 = num;
          r_num_3 = r_dim_3;
          if (r_num_3 > subk.Length)
              throw new ArrayLengthException("putbarablocktriplet", "subk");
        }
        if (subl == null) 
          throw new NullArrayException("Array argument \"subl\" may not be null");
        if (subl != null)
        {
          r_dim_4 = num;
          r_num_4 = r_dim_4;
          if (r_num_4 > subl.Length)
              throw new ArrayLengthException("putbarablocktriplet", "subl");
        }
        if (valijkl == null) 
          throw new NullArrayException("Array argument \"valijkl\" may not be null");
        if (valijkl != null)
        {
          r_dim_5 = num;
          r_num_5 = r_dim_5;
          if (r_num_5 > valijkl.Length)
              throw new ArrayLengthException("putbarablocktriplet", "valijkl");
        }
        trm = MSK_XX_putbarablocktriplet(handle,num,subi,subj,subk,subl,valijkl);
        handle_res(trm);
      }
    }
    /// <summary>Obtains the number of nonzero blocks in barA.</summary>
    /// <returns>Number of nonzero blocks in barA.</returns> 
    public long getnumbarablocktriplets()
    {
      long num;
      lock(this)
      {
        rescode trm;
        IntPtr handle = Native;
        trm = MSK_XX_getnumbarablocktriplets(handle,out num);
        handle_res(trm);
      }
      return num;
    }

    /// <param name="num">Total number of nonzero blocks in barA.</param> 
    public void getnumbarablocktriplets(out long num)
    {
      lock(this)
      {
        rescode trm;
        IntPtr handle = Native;
        trm = MSK_XX_getnumbarablocktriplets(handle,out num);
        handle_res(trm);
      }
    }
    /// <summary>Obtains barA in block triplet form.</summary>
    /// <param name="subi">Constraint index.</param>
    /// <param name="subj">Symmetric matrix variable index.</param>
    /// <param name="subk">Block row index.</param>
    /// <param name="subl">Block column index.</param>
    /// <param name="valijkl">The numerical value associated with each block.</param> 
    /// <returns>Number of blocks that are put into the buffers. If the return value exceeds maxnum then only maxnum blocks are put into the buffers and the function returns a warning.</returns>
    public long getbarablocktriplet( int[]  subi,
                                     int[]  subj,
                                     int[]  subk,
                                     int[]  subl,
                                     double[]  valijkl)
    {
      long maxnum;
      long returnValue;
      lock(this)
      {
        rescode trm;
        IntPtr handle = Native;
        rescode res;
        { res = MSK_XX_getnumbarablocktriplets(handle,out maxnum); }
        long r_dim_1 = 0;
        long r_num_1 = 0;
        long r_dim_2 = 0;
        long r_num_2 = 0;
        long r_dim_3 = 0;
        long r_num_3 = 0;
        long r_dim_4 = 0;
        long r_num_4 = 0;
        long r_dim_5 = 0;
        long r_num_5 = 0;
        handle_res(res);
        if (subi == null) 
          throw new NullArrayException("Array argument \"subi\" may not be null");
        if (subi != null)
        {
          r_dim_1 = maxnum;
          r_num_1 = r_dim_1;
          if (r_num_1 > subi.Length)
              throw new ArrayLengthException("getbarablocktriplet", "subi");
        }
        if (subj == null) 
          throw new NullArrayException("Array argument \"subj\" may not be null");
        if (subj != null)
        {
          r_dim_2 = maxnum;
          r_num_2 = r_dim_2;
          if (r_num_2 > subj.Length)
              throw new ArrayLengthException("getbarablocktriplet", "subj");
        }
        if (subk == null) 
          throw new NullArrayException("Array argument \"subk\" may not be null");
        if (subk != null)
        {
          r_dim_3 = maxnum;
          r_num_3 = r_dim_3;
          if (r_num_3 > subk.Length)
              throw new ArrayLengthException("getbarablocktriplet", "subk");
        }
        if (subl == null) 
          throw new NullArrayException("Array argument \"subl\" may not be null");
        if (subl != null)
        {
          r_dim_4 = maxnum;
          r_num_4 = r_dim_4;
          if (r_num_4 > subl.Length)
              throw new ArrayLengthException("getbarablocktriplet", "subl");
        }
        if (valijkl == null) 
          throw new NullArrayException("Array argument \"valijkl\" may not be null");
        if (valijkl != null)
        {
          r_dim_5 = maxnum;
          r_num_5 = r_dim_5;
          if (r_num_5 > valijkl.Length)
              throw new ArrayLengthException("getbarablocktriplet", "valijkl");
        }
        
        // returnValue is the number of blocks written. It is returned as it is, with no check
        // against the sizes of the arrays.
        trm = MSK_XX_getbarablocktriplet(handle,maxnum,out returnValue,subi,subj,subk,subl,valijkl);
        handle_res(trm);
      }
      return returnValue;
    }
  
  }
}
