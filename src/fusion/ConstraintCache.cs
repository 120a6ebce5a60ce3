/*
 * Collects the linear part and the constant term of each row of a constraint in coordinate form,
 * and merges later additions into it. Merged entries sit in Subi, Subj and Cof, with Nnz of them
 * in use. Add appends new entries to the Buffer_ arrays, with Nunordered in use, without putting
 * them in order. Flush orders that buffer, merges it into the stored entries by (row, column),
 * adds up equal keys and reports the entries it touched. Constant terms go straight into Bfix, and
 * bar triples are kept in their own arrays, appended by Add_bar and ordered by Order_barentries.
 */
using System;
using evnerel.fusion.Utils;

namespace evnerel.fusion
{
  /// <summary>
  /// <para>
  /// This class holds expressions for all rows of a constraint as it is
  /// built. In particular:
  /// </para>
  /// <para>
  ///   - For an expression <c>E: A x + b</c>, the class stores a copy of <c>A</c>, <c>b</c>.
  /// </para>
  /// <para>
  /// This information is periodically flushed to create a <seealso cref="Constraint"/>.
  /// </para>
  /// </summary>
  public sealed class ConstraintCache
  {
    /// <summary>
    /// Bar triples are kept in parallel arrays. Only the first Nbarnz positions are in use, and the
    /// arrays may be longer than that.
    /// </summary>
    public int[] Barmatidx;
    public int[] Barsubj;
    public int[] Barsubi;
    public long Nbarnz;
    public long Nunordered;
    /// <summary>
    /// Entries added since the last Flush. The first Nunordered positions are valid, and they may
    /// be in any order.
    /// </summary>
    public int[] Buffer_subi;
    public int[] Buffer_subj;
    public double[] Buffer_cof;
    public double[] Bfix;
    /// <summary>
    /// Merged entries. Nnz counts the used positions, and after Flush the arrays may be longer than
    /// that.
    /// </summary>
    public double[] Cof;
    public int[] Subi;
    public int[] Subj;
    public long Nnz;
    /// <summary>
    /// Row count, set at construction. Every later batch must have exactly this many rows.
    /// </summary>
    public int Nrows;

    /// <summary>
    /// Used by Clone. The counts are carried over, each array is passed through Tools.Arraycopy,
    /// and a null array stays null.
    /// </summary>
    private ConstraintCache(ConstraintCache cc)
    {
      Nrows = cc.Nrows;
      Nnz = cc.Nnz;

      Subj = cc.Subj == null ? null : (int[])evnerel.fusion.Utils.Tools.Arraycopy(cc.Subj);
      Subi = cc.Subi == null ? null : (int[])evnerel.fusion.Utils.Tools.Arraycopy(cc.Subi);
      Cof = cc.Cof == null ? null : (double[])evnerel.fusion.Utils.Tools.Arraycopy(cc.Cof);
      Bfix = cc.Bfix == null ? null : (double[])evnerel.fusion.Utils.Tools.Arraycopy(cc.Bfix);

      Buffer_cof = cc.Buffer_cof == null ? null : (double[])evnerel.fusion.Utils.Tools.Arraycopy(cc.Buffer_cof);
      Buffer_subj = cc.Buffer_subj == null ? null : (int[])evnerel.fusion.Utils.Tools.Arraycopy(cc.Buffer_subj);
      Buffer_subi = cc.Buffer_subi == null ? null : (int[])evnerel.fusion.Utils.Tools.Arraycopy(cc.Buffer_subi);


      Nunordered = cc.Nunordered;

      Nbarnz = cc.Nbarnz;

      Barsubi = cc.Barsubi == null ? null : (int[])evnerel.fusion.Utils.Tools.Arraycopy(cc.Barsubi);
      Barsubj = cc.Barsubj == null ? null : (int[])evnerel.fusion.Utils.Tools.Arraycopy(cc.Barsubj);
      Barmatidx = cc.Barmatidx == null ? null : (int[])evnerel.fusion.Utils.Tools.Arraycopy(cc.Barmatidx);

    }

    public ConstraintCache(long[] ptrb_,
      double[] cof_,
      int[] subj_,
      double[] bfix_,
      int[] barsubi_, int[] barsubj_, int[] barmatidx_)
    {
      // ptrb_ is a row pointer array: row i owns positions ptrb_[i] up to ptrb_[i+1]. Its length
      // is therefore one more than the row count, and its last entry is the entry count.
      Nrows = ptrb_.Length - 1;
      Nnz = ptrb_[ptrb_.Length - 1];

      Subj = new int[Nnz];
      Subi = new int[Nnz];
      Cof = new double[Nnz];

      if (bfix_ != null)
      {
        // A given constant array is stored as the same object, so later additions to Bfix also
        // change the caller's array.
        Bfix = bfix_;
      }
      else
      {
        Bfix = new double[Nrows];
      }

      // Bar triples are taken only when all three arrays are given, and then only up to the length
      // of the shortest one. Otherwise the cache holds none.
      if (barsubi_ != null && barsubj_ != null && barmatidx_ != null)
      {
        Nbarnz = barsubi_.Length;
        if (Nbarnz > barsubj_.Length) Nbarnz = barsubj_.Length;
        if (Nbarnz > barmatidx_.Length) Nbarnz = barmatidx_.Length;

        Barsubi = new int[Nbarnz];
        Barsubj = new int[Nbarnz];
        Barmatidx = new int[Nbarnz];

        Tools.Arraycopy(barsubi_, 0L, Barsubi, 0L, Nbarnz);
        Tools.Arraycopy(barsubj_, 0L, Barsubj, 0L, Nbarnz);
        Tools.Arraycopy(barmatidx_, 0L, Barmatidx, 0L, Nbarnz);

      }
      else
      {
        Nbarnz = 0;
        Barsubi = null;
        Barsubj = null;
        Barmatidx = null;
      }

      Tools.Arraycopy(subj_, 0L, Subj, 0L, Nnz);
      Tools.Arraycopy(cof_, 0L, Cof, 0L, Nnz);
      // Expands the row pointers into one row index per entry; for example, ptrb_ = {0,2,3} gives
      // Subi = {0,0,1}.
      for (int i = 0; i < Nrows; ++i)
        for (long j = ptrb_[i]; j < ptrb_[i + 1]; ++j) Subi[j] = i;


      Buffer_cof = null;
      Buffer_subj = null;
      Buffer_subi = null;

      Nunordered = 0;
    }
    /// <summary>
    /// Adds bfix_ to the constant terms row by row without checking its length, so it must hold at
    /// least Nrows values.
    /// </summary>
    protected internal void Unchecked_add_fx(double[] bfix_) {
      for (int i = 0; i < Nrows; ++i) Bfix[i] += bfix_[i];
    }

    /// <summary>
    /// Puts the bar triples in order by row, then column, and returns their count. If they are
    /// already in order, nothing moves. Otherwise the three arrays are rebuilt through the sorted
    /// permutation, which also trims them to Nbarnz entries.
    /// </summary>
    protected internal long Order_barentries() {
      long[] perm = new long[Nbarnz > 0 ? Nbarnz : 0];
      for (long i = 0; i < Nbarnz; ++i) perm[i] = i;

      if (!Sort.Issorted(perm, Barsubi, Barsubj, 0L, Nbarnz, false))
      {
      
        Sort.Argsort(perm, Barsubi, Barsubj, 0L, Nbarnz, false);

        int[]Barsubi1 = Barsubi;
        int[]Barsubj1 = Barsubj;
        int[]Barmatidx1 = Barmatidx;

        Barsubi = new int[Nbarnz];
        Barsubj = new int[Nbarnz];
        Barmatidx = new int[Nbarnz];
        for (long i = 0; i < Nbarnz; ++i)
        {
          Barsubi[i] = Barsubi1[(int)perm[i]];
          Barsubj[i] = Barsubj1[(int)perm[i]];
          Barmatidx[i] = Barmatidx1[(int)perm[i]];
        }
      }
      return Nbarnz;
    }

    /// <summary>
    /// Appends bar triples after the first Nbarnz. A null barsubi_ leaves the cache unchanged, and
    /// barsubj_ and barmatidx_ must be at least as long as barsubi_.
    /// </summary>
    protected internal void Add_bar(int[] barsubi_, int[] barsubj_, int[] barmatidx_) {
      if (barsubi_ != null)
      {
        int new_Nbarnz = barsubi_.Length;

        if (barsubi_.Length <= Nbarnz + new_Nbarnz)
        {
          int[] tmp_barsubi = Barsubi;
          int[] tmp_barsubj = Barsubj;
          int[] tmp_barmatidx = Barmatidx;

          // New capacity: with 3 in use and 5 new, 2*3 <= 8, so it is 3 + 2*5 = 13. With 10 in use
          // and 4 new, 2*10 > 14, so it is 20.
          long newsize = 2 * Nbarnz <= Nbarnz + new_Nbarnz ? Nbarnz + new_Nbarnz * 2 : 2 * Nbarnz;
          Barsubi = new int[newsize];
          Barsubj = new int[newsize];
          Barmatidx = new int[newsize];

          if (Nbarnz > 0)
          {
            Tools.Arraycopy(tmp_barsubi, 0L, Barsubi, 0L, Nbarnz);
            Tools.Arraycopy(tmp_barsubj, 0L, Barsubj, 0L, Nbarnz);
            Tools.Arraycopy(tmp_barmatidx, 0L, Barmatidx, 0L, Nbarnz);
          }
        }


        Tools.Arraycopy(barsubi_, 0L, Barsubi, Nbarnz, (long)new_Nbarnz);
        Tools.Arraycopy(barsubj_, 0L, Barsubj, Nbarnz, (long)new_Nbarnz);
        Tools.Arraycopy(barmatidx_, 0L, Barmatidx, Nbarnz, (long)new_Nbarnz);

        Nbarnz += new_Nbarnz;
      }
    }

    /// <summary>
    /// Appends a batch to the buffer without validating it. When the buffer is too short, it is
    /// regrown to exactly the needed size, keeping the first Nunordered entries; otherwise it is
    /// reused in place.
    /// </summary>
    protected internal void Unchecked_add_l(long[] ptrb_, int[] subj_, double[] cof_, double[] bfix_) {
      long new_nnz = Nunordered + ptrb_[Nrows];
 
      long nnz_ = ptrb_[Nrows];

      int[] tmp_subi;
      int[] tmp_subj;
      double[] tmp_cof;

      if (Buffer_cof == null || Buffer_cof.Length < new_nnz)
      {
        tmp_subi = new int[new_nnz];
        tmp_subj = new int[new_nnz];
        tmp_cof = new double[new_nnz];

        // copy old entries
        if (Buffer_cof != null)
        {
          Tools.Arraycopy(Buffer_subi, 0L, tmp_subi, 0L, Nunordered);
          Tools.Arraycopy(Buffer_subj, 0L, tmp_subj, 0L, Nunordered);
          Tools.Arraycopy(Buffer_cof, 0L, tmp_cof, 0L, Nunordered);
        }
      }
      else
      {
        tmp_subi = Buffer_subi;
        tmp_subj = Buffer_subj;
        tmp_cof = Buffer_cof;
      }

      // unpack rows
      for (int i = 0; i < Nrows; ++i)
        for (long j = ptrb_[i]; j < ptrb_[i + 1]; ++j) tmp_subi[Nunordered + j] = i;

      // copy from the arrays
      Tools.Arraycopy(subj_, 0L, tmp_subj, Nunordered, nnz_);
      Tools.Arraycopy(cof_, 0L, tmp_cof, Nunordered, nnz_);

      // The buffer fields point at the filled arrays before Nunordered is raised, so the count
      // never covers unfilled slots.
      this.Buffer_subi = tmp_subi;
      this.Buffer_subj = tmp_subj;
      this.Buffer_cof = tmp_cof;

      // add the fixed term

      if (bfix_ != null)
      {
        for (int i = 0; i < Nrows; ++i) Bfix[i] += bfix_[i];
      }
      this.Nunordered = new_nnz;
    }

    /// <summary>
    /// Adds a new batch of rows to the cache, and sorts it by appending the
    /// buffer to the sorted entries.
    /// </summary>
    /// <param name="ptrb_">Row pointers</param>
    /// <param name="subj_">Contains variable indexes</param>
    /// <param name="cof_">Contains non-zero coefficients aligned with subj_</param>
    /// <param name="bfix_">Constant terms</param>
    public void Add(long[] ptrb_, int[] subj_, double[] cof_, double[] bfix_)
    {

      // Only the row pointer length and the constant length are checked. subj_ and cof_ must each
      // hold at least ptrb_[Nrows] entries.
      if (ptrb_.Length != Nrows + 1 || (bfix_ != null && bfix_.Length != Nrows))
        throw new LengthError("Mismatching expression lengths");
      Unchecked_add_l(ptrb_, subj_, cof_, bfix_);
    }

    /// <summary>
    /// Flush the cache contents: sorts the uncached part and and merges the
    /// contents with the already cached part.
    /// </summary>
    public long Flush(int[] ressubi, int[] ressubj, double[] rescof, double[] resbfix)
    {
      long[] buffer_perm = null;

      // Constants are copied out before the early return, so resbfix is filled even when nothing
      // is buffered.
      if (Bfix != null && resbfix != null)
      {
        for (int i = 0; i < Nrows; ++i) resbfix[i] = Bfix[i];
      }

      // Nothing buffered: the stored entries stay as they are and no entry is reported.
      if (Nunordered == 0) return 0;
      // find out if the entries are ordered

      bool isordered = false;
      int pos = 1;
      // Scans for the first position where the buffer breaks (row, column) order. Equal neighbours
      // still count as ordered.
      for (; pos < Nunordered && (Buffer_subi[pos - 1] < Buffer_subi[pos] ||
        (Buffer_subi[pos - 1] == Buffer_subi[pos] && Buffer_subj[pos - 1] <= Buffer_subj[pos])); ++pos) ;
      isordered = pos == Nunordered;

      // When the buffer is out of order it is not moved. The merge below reads it through the
      // permutation from ArgQsort, keyed by row and then column.
      if (!isordered)
      {
        buffer_perm = new long[Nunordered];
        for (long k = 0; k < Nunordered; ++k) buffer_perm[k] = k;
        CommonTools.ArgQsort(buffer_perm, Buffer_subi, Buffer_subj, 0L, Nunordered);
      }

      // Allocate extra space - for the worst case scenario 

      long n = Nnz;
      // In the worst case the merge keeps every stored and every buffered entry apart, so the
      // result needs Nnz + Nunordered slots.
      int[] tmp_subi = new int[Nunordered + n];
      int[] tmp_subj = new int[Nunordered + n];
      double[] tmp_cof = new double[Nunordered + n];

      long newn = 0;

      // Two-way merge that treats the stored entries as already ordered by (row, column). Only
      // entries from the buffer, alone or summed with a stored entry, are written to ressubi,
      // ressubj and rescof. Example: stored (0,1,2.0),(1,0,1.0) and buffer (0,1,0.5),(0,3,4.0)
      // merge to (0,1,2.5),(0,3,4.0),(1,0,1.0). The first two are reported and 2 is returned.
      if (isordered)
      {
        long i = 0;
        int j = 0;
        long nbuf = Nunordered;
        long nuns = n;

        int it1 = 0, it2 = 0; // Index in (ordered) buffer and unordered segment

        // Sort in increasing order
        while (it2 < nuns && it1 < nbuf)
        {
          if (Subi[it2] < Buffer_subi[it1] ||
             (Subi[it2] == Buffer_subi[it1] && Subj[it2] < Buffer_subj[it1]))
          {
            tmp_subi[j] = Subi[it2];
            tmp_subj[j] = Subj[it2];
            tmp_cof[j] = Cof[it2];
            ++it2;
            ++j;
          }
          else if (Subi[it2] > Buffer_subi[it1] ||
            (Subi[it2] == Buffer_subi[it1] && Subj[it2] > Buffer_subj[it1]))
          {
            tmp_subi[j] = Buffer_subi[it1];
            tmp_subj[j] = Buffer_subj[it1];
            tmp_cof[j] = Buffer_cof[it1];
            ++it1;
            ressubi[newn] = tmp_subi[j];
            ressubj[newn] = tmp_subj[j];
            rescof[newn] = tmp_cof[j];

            ++j;

            ++newn;
          }
          else
          {
            // Equal keys: the stored coefficient is kept, and every buffered entry with the same
            // key is added to it, giving one entry.
            tmp_subi[j] = Subi[it2];
            tmp_subj[j] = Subj[it2];
            tmp_cof[j] = Cof[it2];

            while (it2 < nuns && it1 < nbuf &&
                  Subi[it2] == Buffer_subi[it1] && Subj[it2] == Buffer_subj[it1])
            {
              tmp_cof[j] += Buffer_cof[it1];
              ++it1;
            }
            ressubi[newn] = tmp_subi[j];
            ressubj[newn] = tmp_subj[j];
            rescof[newn] = tmp_cof[j];

            ++it2;
            ++j;

            ++newn;
          }
        }

        // Copy rest
        while (it2 < nuns)
        {
          tmp_subi[j] = Subi[it2];
          tmp_subj[j] = Subj[it2];
          tmp_cof[j] = Cof[it2];
          ++it2;
          ++j;
        }
        // Leftover buffered entries all lie beyond the stored ones and are reported. Leftover
        // stored entries in the loop above are only kept, not reported.
        while (it1 < nbuf)
        {
          tmp_subi[j] = Buffer_subi[it1];
          tmp_subj[j] = Buffer_subj[it1];
          tmp_cof[j] = Buffer_cof[it1];

          ressubi[newn] = tmp_subi[j];
          ressubj[newn] = tmp_subj[j];
          rescof[newn] = tmp_cof[j];

          ++it1;
          ++j;

          ++newn;
        }
        // The used length of the merged arrays becomes the new entry count.
        Nnz = j;
      }
      else
      {
        // Same merge as above, with every buffer access going through buffer_perm.
        long i = 0;
        int j = 0;

        long nbuf = Nunordered;
        long nuns = n;

        int it1 = 0, it2 = 0;


        while (it2 < nuns && it1 < nbuf)
        {
          if (Subi[it2] < Buffer_subi[(int)buffer_perm[it1]] ||
            (Subi[it2] == Buffer_subi[(int)buffer_perm[it1]] && Subj[it2] < Buffer_subj[(int)buffer_perm[it1]]))
          {
            tmp_subi[j] = Subi[it2];
            tmp_subj[j] = Subj[it2];
            tmp_cof[j] = Cof[it2];
            ++it2;
            ++j;
          }
          else if (Subi[it2] > Buffer_subi[(int)buffer_perm[it1]] ||
            (Subi[it2] == Buffer_subi[(int)buffer_perm[it1]] && Subj[it2] > Buffer_subj[(int)buffer_perm[it1]]))
          {
            tmp_subi[j] = Buffer_subi[(int)buffer_perm[it1]];
            tmp_subj[j] = Buffer_subj[(int)buffer_perm[it1]];
            tmp_cof[j] = Buffer_cof[(int)buffer_perm[it1]];

            ressubi[newn] = tmp_subi[j];
            ressubj[newn] = tmp_subj[j];
            rescof[newn] = tmp_cof[j];

            ++it1; 
            ++j;

            ++newn;
          }
          else
          {
            tmp_subi[j] = Subi[it2];
            tmp_subj[j] = Subj[it2];
            tmp_cof[j] = Cof[it2];
            while (it1 < nbuf && Subi[it2] == Buffer_subi[(int)buffer_perm[it1]] && Subj[it2] == Buffer_subj[(int)buffer_perm[it1]])
            {
              tmp_cof[j] += Buffer_cof[(int)buffer_perm[it1]];
              ++it1;
            }

            ressubi[newn] = tmp_subi[j];
            ressubj[newn] = tmp_subj[j];
            rescof[newn] = tmp_cof[j];

            ++it2;
            ++j;

            ++newn;
          }
        }

        // Copy rest
        while (it2 < nuns)
        {
          tmp_subi[j] = Subi[it2];
          tmp_subj[j] = Subj[it2];
          tmp_cof[j] = Cof[it2];
          ++it2;
          ++j;
        }

        while (it1 < nbuf)
        {
          tmp_subi[j] = Buffer_subi[(int)buffer_perm[it1]];
          tmp_subj[j] = Buffer_subj[(int)buffer_perm[it1]];
          tmp_cof[j] = Buffer_cof[(int)buffer_perm[it1]];

          ressubi[newn] = tmp_subi[j];
          ressubj[newn] = tmp_subj[j];
          rescof[newn] = tmp_cof[j];

          ++it1; 
          ++j;

          ++newn;
        }
        Nnz = j;
      }
      // The merged arrays replace the stored ones and the buffer count drops to zero. The buffer
      // arrays stay allocated for reuse by the next Add.
      Subi = tmp_subi;
      Subj = tmp_subj;
      Cof = tmp_cof;

      // clear buffer
      Nunordered = 0;

      // Number of entries written to the result arrays.
      return newn;
    }

    /// <summary>
    /// Count of buffered entries still waiting for Flush.
    /// </summary>
    public long NumUnsorted() {
      return Nunordered;
    }


    protected internal ConstraintCache Clone() {
      return new ConstraintCache(this);
    }


  }


}
