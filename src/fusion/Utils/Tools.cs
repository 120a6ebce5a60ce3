//
//  File :      Tools.cs
//
//  Purpose:    Various utility functions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace evnerel.fusion.Utils
{
  /// <summary>
  /// Static helpers for copying arrays, building integer ranges and vectors, simple vector
  /// arithmetic, joining, parsing and index sorting. The only shared state is the seeded random
  /// generator used by RandInt.
  /// </summary>
  public class Tools {

    public Tools() {}

    /// <summary>
    /// Equality that tolerates null: two nulls are equal, a null and a non-null are not, and two
    /// non-null strings are compared by content.
    /// </summary>
    public static bool Equals(string a, string b) {
      return a == b || (a != null && a.Equals(b));
    }

    public static int Imax(int a, int b) {
      return a > b ? a : b;
    }

    /// <summary>
    /// Copies size elements in place into the caller's tgt and returns that same array, not a new
    /// one. Array.Copy throws if either range runs past its array's end.
    /// </summary>
    public static int[] Arraycopy(int[] src, int srcoffset, int[] tgt, int tgtoffset, int size) {
      System.Array.Copy(src,srcoffset,tgt,tgtoffset,size);
      return tgt;
    }

    public static long[] Arraycopy(long[] src, int srcoffset, long[] tgt, int tgtoffset, int size) {
      System.Array.Copy(src,srcoffset,tgt,tgtoffset,size);
      return tgt;
    }

    public static double[] Arraycopy(double[] src, int srcoffset, double[] tgt, int tgtoffset, int size) {
      System.Array.Copy(src,srcoffset,tgt,tgtoffset,size);
      return tgt;
    }

    /// <summary>
    /// The long offsets and size are narrowed to int, so they must fit in the int range for the
    /// copy to address the intended elements.
    /// </summary>
    public static int[] Arraycopy(int[] src, long srcoffset, int[] tgt, long tgtoffset, long size) {
      System.Array.Copy(src,(int)srcoffset,tgt,(int)tgtoffset,(int)size);
      return tgt;
    }

    public static long[] Arraycopy(long[] src, long srcoffset, long[] tgt, long tgtoffset, long size) {
      System.Array.Copy(src,(int)srcoffset,tgt,(int)tgtoffset,(int)size);
      return tgt;
    }

    public static double[] Arraycopy(double[] src, long srcoffset, double[] tgt, long tgtoffset, long size) {
      System.Array.Copy(src,(int)srcoffset,tgt,(int)tgtoffset,(int)size);
      return tgt;
    }

    /// <summary>
    /// Returns a fresh array of equal length holding the same elements; a null argument fails on
    /// a.Length.
    /// </summary>
    public static double[] Arraycopy(double[] a) {
      double[] b = new double[a.Length];
      System.Array.Copy(a,b,a.Length);
      return b;
    }

    public static int[] Arraycopy(int[] a) {
      int[] b = new int[a.Length];
      System.Array.Copy(a,b,a.Length);
      return b;
    }

    public static long[] Arraycopy(long[] a) {
      long[] b = new long[a.Length];
      System.Array.Copy(a,b,a.Length);
      return b;
    }

    public static string[] Arraycopy(string[] a) {
      string[] b = new string[a.Length];
      System.Array.Copy(a,b,a.Length);
      return b;
    }

    /// <summary>
    /// Width is read from row 0 only, so the jagged array is assumed to be rectangular and
    /// non-empty; an empty outer array throws IndexOutOfRangeException.
    /// </summary>
    public static int Matrixwidth(/* in */ double[][] m) { return m[0].Length; }
    public static int Matrixheight(/* in */ double[][] m) { return m.Length; }
    public static int Matrixwidth(/* in */ Matrix[][] m) { return m[0].Length; }
    public static int Matrixheight(/* in */ Matrix[][] m) { return m.Length; }

    /// <summary>
    /// Yields 0..last-1, for example Range(3) gives [0,1,2]. A zero gives an empty array, and a
    /// negative size makes the allocation throw OverflowException.
    /// </summary>
    public static int[] Range(/* in */ int last) {
      int[] a = new int[last];
      for (int j = 0; j < last; j++)
        a[j] = j;
      return a;
    }

    /// <summary>
    /// Half-open range that counts down when from exceeds to: Range(2,5) gives [2,3,4], Range(5,2)
    /// gives [5,4,3], and from == to gives an empty array.
    /// </summary>
    public static int[] Range(int from, int to) {
      if (from <= to) {
        int[] a = new int[to-from];
        for (int i = from, j = 0; i < to; i++, j++)
          a[j] = i;
        return a;
      }
      else {
        int[] a = new int[from-to];
        for (int i = from, j = 0; i > to; i--, j++)
          a[j] = i;
        return a;
      }
    }

    /// <summary>
    /// The step's sign must match the direction of the range. When from equals to, the result is
    /// empty for any step; every other mismatch, including a zero step, throws UnexpectedError.
    /// </summary>
    public static int[] Range(int from, int to, int step) {
      if (from < to && step > 0) {
        // The length is the ceiling of (to-from)/step. For 0 to 10 with step 3 it is (10-0-1)/3+1
        // = 4, giving [0,3,6,9].
        int[] a = new int[(to-from-1)/step + 1];
        for (int i = from, j = 0; i < to; i+=step, j++)
          a[j] = i;
        return a;
      }
      else if (from > to && step < 0) {
        // Descending case with the negated step: 10 to 0 with step -4 gives (10-0-1)/4+1 = 3
        // elements, [10,6,2].
        int[] a = new int[(from-to-1)/(-step) + 1];
        for (int i = from, j = 0; i > to; i+=step, j++)
          a[j] = i;
        return a;
      }
      else if (from == to) {
        return new int[0];
      }
      else
        throw new UnexpectedError("invalid integer range specified");
    }

    /// <summary>
    /// Same as the int version, with long elements and a long length.
    /// </summary>
    public static long[] Range(/* in */ long last) {
      long[] a = new long[last];
      for (int j = 0; j < last; j++)
        a[j] = j;
      return a;
    }

    /// <summary>
    /// Same rules as the int overload: half-open, descending when from &gt; to.
    /// </summary>
    public static long[] Range(long from, long to) {
      if (from <= to) {
        long[] a = new long[to-from];
        for (long i = from, j = 0; i < to; i++, j++)
          a[j] = i;
        return a;
      }
      else {
        long[] a = new long[from-to];
        for (long i = from, j = 0; i > to; i--, j++)
          a[j] = i;
        return a;
      }
    }
    /// <summary>
    /// Same sign rules and length formula as the int overload, including the UnexpectedError for
    /// mismatched directions.
    /// </summary>
    public static long[] Range(long from, long to, long step) {
      if (from < to && step > 0) {
        long[] a = new long[(to-from-1)/step + 1];
        for (long i = from, j = 0; i < to; i+=step, j++)
          a[j] = i;
        return a;
      }
      else if (from > to && step < 0) {
        long[] a = new long[(from-to-1)/(-step) + 1];
        for (long i = from, j = 0; i > to; i+=step, j++)
          a[j] = i;
        return a;
      }
      else if (from == to) {
        return new long[0];
      }
      else
        throw new UnexpectedError("invalid integer range specified");
    }

    /// <summary>
    /// A new double array is already filled with 0.0, so nothing more is needed.
    /// </summary>
    public static double[] Zeros(int num) {
      double[] a = new double[num];
      return a;
    }

    public static double[][] Zeros(int dimi, int dimj) {
      double[][] a = null;
      return a;
    }

    /// <summary>
    /// Passes 1.0, a double literal, so the double overload of Makevector is chosen.
    /// </summary>
    public static double[] Ones(int num) {
      return Makevector(1.0,num);
    }

    /// <summary>
    /// Fills num slots with val. The overload follows val's static type, so Makevector(1, n) yields
    /// int[] and Makevector(1.0, n) yields double[].
    /// </summary>
    public static double[] Makevector(double val, int num) {
      double[] v = new double[num];
      for (int i = 0; i < num; i++)
        v[i] = val;
      return v;
    }

    public static int[] Makevector(int val, int num) {
      int[] v = new int[num];
      for (int i = 0; i < num; i++)
        v[i] = val;
      return v;
    }

    public static long[] Makevector(long val, int num) {
      long[] v = new long[num];
      for (int i = 0; i < num; i++)
        v[i] = val;
      return v;
    }

    /** Repeatable range: first, ..., last-1, first, ..., last-1 : x
      */
    public static int[] Repeatrange(int first, int last, int num) {
      // Example: Repeatrange(2,5,2) gives rng 3 and a length of 6, namely [2,3,4,2,3,4]. If last <
      // first and num > 0, the negative size throws when the array is allocated.
      int rng = last-first;
      int[] r = new int[rng*num];
      for (int i = 0, offset = 0; i < num; ++i)
        for (int j = 0; j < rng; ++j, ++offset)
          r[offset] = j+first;
      return r;
    }

    /** Repeatable range: first, ..., last-1, first, ..., last-1 : x
      */
    public static long[] Repeatrange(long first, long last, long num) {
      // Long counterpart with the same layout: offset walks the output while j restarts from 0 on
      // each repetition.
      long rng = last-first;
      long[] r = new long[rng*num];
      for (long i = 0, offset = 0; i < num; ++i)
        for (long j = 0; j < rng; ++j, ++offset)
          r[offset] = j+first;
      return r;
    }

    /// <summary>
    /// The result length comes from lhs. rhs must be at least as long or indexing throws, and any
    /// extra rhs elements are ignored. Vectorsub and Dot follow the same rule.
    /// </summary>
    public static double[] Vectoradd(/* in */ double[] lhs, /* in */ double[] rhs) {
      double[] z = new double[lhs.Length];
      for (int i = 0; i < lhs.Length; i++) z[i] = lhs[i] + rhs[i];
      return z;
    }

    public static double[] Vectorsub(/* in */ double[] lhs, /* in */ double[] rhs) {
      double[] z = new double[lhs.Length];
      for (int i = 0; i < lhs.Length; i++) z[i] = lhs[i] - rhs[i];
      return z;
    }

    /// <summary>
    /// Returns a new array; the input is not modified.
    /// </summary>
    public static double[] Vectorneg(/* in */ double[] rhs) {
      double[] z = new double[rhs.Length];
      for (int i = 0; i < rhs.Length; i++) z[i] = -rhs[i];
      return z;
    }

    /// <summary>
    /// Sums lhs[i]*rhs[i] over lhs's length. An empty lhs gives 0.0.
    /// </summary>
    public static double Dot(/* in */ double[] lhs, /* in */ double[] rhs) {
      double a = 0.0;
      for (int i = 0; i < lhs.Length; i++) a += lhs[i]*rhs[i];
      return a;
    }

    /// <summary>
    /// An empty array sums to 0.0.
    /// </summary>
    public static double Sum(/* in */ double[] rhs) {
      double a = 0.0;
      for (int i = 0; i < rhs.Length; i++) a += rhs[i];
      return a;
    }

    public static string Stringvalue(int val) {
      return val.ToString();
    }

    public static string Stringvalue(long val) {
      return val.ToString();
    }
    
    /// <summary>
    /// Produces comma-separated text without brackets, for example [1,2,3] gives "1,2,3". vals[0]
    /// is read unconditionally, so an empty array throws IndexOutOfRangeException.
    /// </summary>
    public static String Joinvals(int[] vals) {
      System.Text.StringBuilder b = new System.Text.StringBuilder();
      b.Append(vals[0]);
      for (int i = 1; i < vals.Length; ++i) {
        b.Append(',');
        b.Append(vals[i]);
      }
      return b.ToString();
    }
      
      
    /// <summary>
    /// Same layout for strings. A null element appends nothing, so ["a",null,"b"] gives "a,,b".
    /// </summary>
    public static String Joinvals(string[] vals) {
      System.Text.StringBuilder b = new System.Text.StringBuilder();
      b.Append(vals[0]);
      for (int i = 1; i < vals.Length; ++i) {
        b.Append(',');
        b.Append(vals[i]);
      }
      return b.ToString();
    }

    private static int qsortCmp(int v1_0,int v1_1,int v2_0,int v2_1) {
      if (v1_0 < v2_0) return -1; else if (v1_0 > v2_0) return 1;
      if (v1_1 < v2_1) return -1; else if (v1_1 > v2_1) return 1;
      return 0;
    }

    private static void qsortSwap(long[] idx, int i, int j) {
      long s = idx[i]; idx[i] = idx[j]; idx[j] = s;
    }

    private static int qsortPartiotion(/*inout*/long[] idx, int[] vals1, int[] vals2, /* in */ int first, /* in */ int last, /* in */ int pivotIndex) {
      int pv1, pv2;
      int i;

      pv1 = vals1[idx[pivotIndex]]; pv2 = vals2[idx[pivotIndex]];
      qsortSwap(idx,pivotIndex,last-1);

      i = first;
      for (int j = first; j < last-1; ++j) {
        if (qsortCmp(vals1[idx[j]], vals2[idx[j]], pv1, pv2) <= 0) { 
          qsortSwap(idx,j,i);
          ++i;
        }
      }
      qsortSwap(idx,i,last-1);
      return i;
    }
    private static void arg_qsort(/*inout*/ long[] idx, /* in */ int[] vals1, /* in */ int[] vals2, /* in */ int first, /* in */ int last) {
      if (last > first) {
        int pi  = first + (last-first)/2;
        int pi_ = qsortPartiotion(idx,vals1,vals2,first,last,pi);
        arg_qsort(idx,vals1,vals2, first, pi_-1);
        arg_qsort(idx,vals1,vals2, pi_+1, last);
      }
    }                                                                           
    private static void arg_qsort2(/* inout*/ long[] idx, /* in */ int[] vals1, /* in */ int[] vals2, /* in */ int first, /* in */ int last) {
      if (first < last-1) {
        long idx_pivot = idx[first];
        int val1_pivot = vals1[idx_pivot];
        int val2_pivot = vals2[idx_pivot];
        int i;
        int j;
        i = first; j = last-1;
        while (i < j) {
          while (vals1[idx[j]] > val1_pivot || (vals1[idx[j]] == val1_pivot && vals2[idx[j]] > val2_pivot))
            --j;
          while (vals1[idx[i]] < val1_pivot || (vals1[idx[i]] == val1_pivot && vals2[idx[i]] < val2_pivot))
            ++i;
          if (i < j) {
            long tmp = idx[i]; idx[i] = idx[j]; idx[j] = tmp;
          }
        }
        arg_qsort(idx,vals1,vals2, first, j+1);
        arg_qsort(idx,vals1,vals2, j+1, last);
      }
    }

    /** In-place sort of range [first,last) */
    public static void Sort(/* inout */ int[] vals, /* in */ int first, /* in */ int last) {
      // Array.Sort takes a start and a length, so last-first is converted. first == last does
      // nothing, and last < first throws ArgumentOutOfRangeException.
      Array.Sort(vals,first,last-first);
    }

    /** In-place sort of range [first,last) */
    public static void Sort(/* inout */ long[] vals, /* in */ int first, /* in */ int last) {
      // Long counterpart with the same half-open range and the same argument rules.
      Array.Sort(vals,first,last-first);
    }
    
    /// <summary>
    /// The fixed seed makes RandInt return the same sequence on every run under the same runtime,
    /// and all callers share this one generator.
    /// </summary>
    private static readonly Random randIntGen = new Random(12);

    /// <summary>
    /// Returns a value in 0..max-1. A max of 0 returns 0, and a negative max throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static int RandInt(int max) {
      Random r = randIntGen;
      int i = r.Next(0,max);
      return i;
    }
        
    /// <summary>
    /// Only format and overflow failures become ValueConversionError, keeping the parser's message.
    /// A null argument's ArgumentNullException passes through unchanged.
    /// </summary>
    public static int ToInt(string v) {
      try { return Int32.Parse(v); }
      catch (System.Exception e) when (e is FormatException || e is OverflowException) { throw new ValueConversionError(e.Message); }
    }

    /// <summary>
    /// Double.Parse uses the current culture, so the accepted decimal separator depends on the
    /// thread's culture settings.
    /// </summary>
    public static double ToDouble(string v) {
      try { return Double.Parse(v); }
      catch (System.Exception e) when (e is FormatException || e is OverflowException) { throw new ValueConversionError(e.Message); }
    }
    
    /// <summary>
    /// A negative input yields NaN rather than an exception.
    /// </summary>
    public static double Sqrt(double v) {
      return Math.Sqrt(v);
    }
    private class cmpints1 : IComparer<long> {
       int[] a;
       public cmpints1(int[] a_) { a = a_; }
       
        public int Compare(long i, long j) {
            return a[i]>= a[j] ? (a[i] <= a[j] ? 0 : 1) : -1; 
        }     

    }
    private class cmpints2 : IComparer<long> {
       int[] a;
       int[] b;
       public cmpints2(int[] a_, int[] b_) { a = a_; b = b_; }
       
        public int Compare(long i, long j) {
            return a[i] != a[j] ? (a[i] >= a[j] ? 1 : -1) : (b[i]>= b[j] ? (b[i] <= b[j] ? 0 : 1) : -1); 
        }     

    }
    private class cmplongs1 : IComparer<long> {
       long[] a;
       public cmplongs1(long[] a_) { a = a_; }
       
        public int Compare(long i, long j) {
            return a[i]>= a[j] ? (a[i] <= a[j] ? 0 : 1) : -1; 
        }     

    }
    private class cmplongs2 : IComparer<long> {
       long[] a;
       long[] b;
       public cmplongs2(long[] a_, long[] b_) { a = a_; b = b_; }
       
        public int Compare(long i, long j) {
            return a[i] != a[j] ? (a[i] >= a[j] ? 1 : -1) : (b[i]>= b[j] ? (b[i] <= b[j] ? 0 : 1) : -1); 
        }     

    }

    /** Sorts the sequence perm[first],... perm[last-1] so that
     *   v[perm[first]] <= ... <= v[perm[last-1]]
     */
    public static void Argsort<T>(/* inout */long[] perm,T[] v, /* in */ long first, /* in */ long last) {
      // Ranges of 0 or 1 elements are left untouched. Example: perm [0,1,2] with v [30,10,20]
      // becomes [1,2,0].
      if (last-first > 1) {
        // OrderBy is a stable sort, so indices with equal keys keep their previous relative order
        // within perm. Only the slice [first,last) is reordered and written back.
        var sorted = perm.Skip((int)first).Take((int)(last-first)).OrderBy(i => v[i]).ToArray();
        for (int i = 0; i < sorted.Length; ++i)
          perm[i + first] = sorted[i];
      }
    }

    /** Sorts the sequence perm[first],... perm[last-1] so that
     *   (v0[perm[first]], v1[perm[first]]) <= ... <= (v0[perm[last-1]], v1[perm[last-1]]) 
     */
    public static void Argsort<T>(/* inout */long[] perm, /*in*/ T[] v0, T[] v1, /* in */ long first, /* in */ long last) {
      if (last-first > 1) {
        // Sorts by v0, then breaks ties by v1, for example pairs (1,5),(1,2),(0,9) at indices
        // 0,1,2 order as [2,1,0]. Indices with equal pairs keep their prior order.
        var sorted = perm.Skip((int)first).Take((int)(last-first)).OrderBy(i => v0[(int)i]).ThenBy(i => v1[(int)i]).ToArray();
        for (int i = 0; i < sorted.Length; ++i)
          perm[i + first] = sorted[i];
      }
    }

    /** Sorting using bucketsort, does not require LINQ.
     * 
     * Sorts the sequence perm[first],... perm[last-1] so that v[perm[first]] <= ... <= v[perm[last-1]].
     * 
     * All values in v must be between minval and maxval inclusive.
     */
    public static void Bucketsort(/* inout */long[] perm, /* in */ long first, /* in */ long last, /* in */ int[] v, /* in */ int minval, /* in */ int maxval) {
      /* The range of the v values defines the number of
       * buckets, which is of size (maxval-minval+1).
       * We count the number of elements in each bucket,
       * let:
       *    cnt[i] = number of elements equal to (minval+i-1)
       * Now we create a prefix sum:
       *   sum_cnt[i+1] = cnt[0] + ... + cnt[i]
       * Using this prefix sum we can place elements
       * from perm into an independent array dest in an
       * order that respects the order of v:
       *     dest[ sum_cnt[v[perm[k+first]]]++ ] = perm[k+first]
       * After this the sorted permutation is simply copied back
       * into perm.
       */
      int sz = (maxval-minval+1);
      // This is a counting sort: it runs in O(n + range) time and uses an extra buffer of n
      // entries plus range+1 counters.
      long n = last-first;
      int[] cnt = new int[sz+1];   /* Count occurences of each value in v. */
      long[] dest = new long[last-first];  /* destination of sorted perm */

      for (int k = 0; k < n; ++k) {
        // Bucket b = v-minval is counted in slot b+1, leaving slot 0 at zero. A value outside
        // [minval,maxval] indexes past cnt and throws.
        cnt[v[perm[k+first]] - minval + 1] += 1;
      }
      // After this pass, cnt[b] holds how many elements fall in buckets below b, which is the
      // first output slot for bucket b. cnt[sz] is never needed as a start and stays unsummed.
      for (int k = 2; k < sz; ++k) {
        cnt[k] += cnt[k-1];
      }
      for (int k = 0; k < n; ++k) {
        // Example: minval 0, maxval 2, perm [0,1,2,3], v [2,0,2,1]. The counts give cnt [0,1,1,2],
        // and the prefix pass gives [0,1,2,2]. Placement then yields dest [1,3,0,2]; elements with
        // equal values keep their input order, so the sort is stable.
        dest[cnt[v[perm[k+first]]-minval]++] = perm[k+first];
      }
      // Only the [first,last) slice of perm is overwritten; the elements outside it are left
      // unchanged.
      Array.Copy(dest,0,perm,first,last-first);
    }
    /** Sorting using bucketsort, does not require LINQ.
     * 
     * Sorts the sequence perm[first],... perm[last-1] so that v[perm[first]] <= ... <= v[perm[last-1]].
     * 
     * All values in v must be between minval and maxval inclusive.
     */
    public static void Bucketsort(/* inout */long[] perm, long first, long last, long[] v, /* in */ long minval, /* in */ long maxval) {
      /* The range of the v values defines the number of
       * buckets, which is of size (maxval-minval+1).
       * We count the number of elements in each bucket,
       * let:
       *    cnt[i] = number of elements equal to (minval+i-1)
       * Now we create a prefix sum:
       *   sum_cnt[i+1] = cnt[0] + ... + cnt[i]
       * Using this prefix sum we can place elements
       * from perm into an independent array dest in an
       * order that respects the order of v:
       *     dest[ sum_cnt[v[perm[k+first]]]++ ] = perm[k+first]
       * After this the sorted permutation is simply copied back
       * into perm.
       */
      long sz = (maxval-minval+1);
      // Long counterpart: the same counting, prefix and placement steps, with the same requirement
      // that every value lies in [minval,maxval].
      long n = last-first;
      int[] cnt = new int[sz+1];   /* Count occurences of each value in v. */
      long[] dest = new long[last-first];  /* destination of sorted perm */

      // Counts are stored as int even though the range is given as long.
      for (int k = 0; k < n; ++k) {
        cnt[v[perm[k+first]] - minval + 1] += 1;
      }
      for (int k = 2; k < sz; ++k) {
        cnt[k] += cnt[k-1];
      }
      for (int k = 0; k < n; ++k) {
        // Each element goes to its bucket's next free slot, which preserves input order among
        // equal values.
        dest[cnt[v[perm[k+first]]-minval]++] = perm[k+first];
      }
      Array.Copy(dest,0,perm,first,last-first);
    }
  }


  public class FusionException : System.Exception {
    public FusionException(string msg) : base(msg) { }

    public override string ToString() { return base.ToString(); }
  }

  /// <summary>
  /// Fluent string builder: each A appends one value and returns this buffer, so calls can be
  /// chained.
  /// </summary>
  public class StringBuffer
  {
    private System.Text.StringBuilder sb;
    public StringBuffer()
    {
      sb = new System.Text.StringBuilder();
    }

    /// <summary>
    /// Resets the length to 0 so the same buffer can be refilled.
    /// </summary>
    public StringBuffer Clear()
    {
      sb.Length = 0;
      return this;
    }
        
    public StringBuffer A(uint value)
    {
      sb.Append(value);
      return this;
    }

    public StringBuffer A(int value)
    {
      sb.Append(value);
      return this;
    }

    public StringBuffer A(double value)
    {
      sb.Append(value);
      return this;
    }

    public StringBuffer A(string value)
    {
      sb.Append(value);
      return this;
    }
    public StringBuffer A(bool value)
    {
      sb.Append(value);
      return this;
    }

    /// <summary>
    /// Arrays are written as [a,b,c], an empty array as [], and a null reference as &lt;null&gt;.
    /// The int[], long[] and double[] overloads below use the same format.
    /// </summary>
    public StringBuffer A(string[] value)
    {
      if (value == null)
        sb.Append("<null>");
      else if (value.Length > 0)
      {
        sb.Append('[');
        sb.Append(value[0]);
        for (int i = 1; i < value.Length; ++i)
        {
          sb.Append(',');
          sb.Append(value[i]);
        }
        sb.Append(']');
      }
      else
        sb.Append("[]");
      return this;
    }
    public StringBuffer A(int[] value)
    {
      if (value == null)
        sb.Append("<null>");
      else if (value.Length > 0)
      {
        sb.Append('[');
        sb.Append(value[0]);
        for (int i = 1; i < value.Length; ++i)
        {
          sb.Append(',');
          sb.Append(value[i]);
        }
        sb.Append(']');
      }
      else
        sb.Append("[]");
      return this;
    }
    public StringBuffer A(long[] value)
    {
      if (value == null)
        sb.Append("<null>");
      else if (value.Length > 0)
      {
        sb.Append('[');
        sb.Append(value[0]);
        for (int i = 1; i < value.Length; ++i)
        {
          sb.Append(',');
          sb.Append(value[i]);
        }
        sb.Append(']');
      }
      else
        sb.Append("[]");
      return this;
    }
    public StringBuffer A(double[] value)
    {
      if (value == null)
        sb.Append("<null>");
      else if (value.Length > 0)
      {
        sb.Append('[');
        sb.Append(value[0]);
        for (int i = 1; i < value.Length; ++i)
        {
          sb.Append(',');
          sb.Append(value[i]);
        }
        sb.Append(']');
      }
      else
        sb.Append("[]");
      return this;
    }

    /// <summary>
    /// Always appends "\n", whatever Environment.NewLine is on the platform.
    /// </summary>
    public StringBuffer Lf()
    {
      sb.Append("\n");
      return this;
    }
        
    public override string ToString()
    {
      return sb.ToString();
    }

    /// <summary>
    /// Prints the current text and then empties the buffer, so repeated calls print only what was
    /// added since the previous print.
    /// </summary>
    public StringBuffer ConsolePrint()
    {
      Console.WriteLine(sb.ToString());
      Clear();
      return this;
    }
  }

  /// <summary>
  /// Thin wrapper over a long-to-int Dictionary.
  /// </summary>
  public class IntMap {
    private Dictionary<long,int> map;

    /// <summary>
    /// Keeps the caller's dictionary rather than copying it, so later SetItem calls also change
    /// that dictionary.
    /// </summary>
    public IntMap(Dictionary<long,int> d) { map = d; }
    public IntMap() { map = new Dictionary<long,int>(); }

    public bool HasItem(long key) { return map.ContainsKey(key); }
    /// <summary>
    /// A missing key throws KeyNotFoundException; call HasItem first when the key may be absent.
    /// SetItem adds a key or overwrites its value.
    /// </summary>
    public int  GetItem(long key) { return map[key]; }
    public void SetItem(long key, int val) { map[key] = val;  }
    
    /// <summary>
    /// Dictionary enumeration order is unspecified, but Values and Keys follow the same order.
    /// Entry i of each array therefore belongs together as long as the map is not changed between
    /// the two calls.
    /// </summary>
    public int[] Values() {
      int[] vals = new int[map.Count];
      int i = 0;
      foreach (int v in map.Values)
        vals[i++] = v;
      return vals;
    }

    public long[] Keys() {
      long[] keys = new long[map.Count];
      int i = 0;
      foreach (long v in map.Keys)
        keys[i++] = v;
      return keys;
    }

    /// <summary>
    /// Builds a new dictionary entry by entry, so the clone is independent of the original.
    /// </summary>
    public IntMap Clone() {
      Dictionary<long,int> dmap = new Dictionary<long,int>();
      foreach (KeyValuePair<long,int> kv in map) {
        dmap[kv.Key] = kv.Value;
      }
      return new IntMap(dmap);
    }
  }

  /// <summary>
  /// String-keyed counterpart of IntMap, with the same sharing, lookup and ordering rules.
  /// </summary>
  public class StringIntMap {
    private Dictionary<string,int> map;

    public StringIntMap(Dictionary<string,int> d) { map = d; }
    public StringIntMap() { map = new Dictionary<string,int>(); }

    /// <summary>
    /// Dictionary methods throw ArgumentNullException for a null key.
    /// </summary>
    public bool HasItem(string key) { return map.ContainsKey(key); }
    public int  GetItem(string key) { return map[key]; }
    public void SetItem(string key, int val) { map[key] = val;  }
    
    public int[] Values() {
      int[] vals = new int[map.Count];
      int i = 0;
      foreach (int v in map.Values)
        vals[i++] = v;
      return vals;
    }

    public string[] Keys() {
      string[] keys = new string[map.Count];
      int i = 0;
      foreach (string v in map.Keys)
        keys[i++] = v;
      return keys;
    }

    public StringIntMap Clone() {
      Dictionary<string,int> dmap = new Dictionary<string,int>();
      foreach (KeyValuePair<string,int> kv in map) {
        dmap[kv.Key] = kv.Value;
      }
      return new StringIntMap(dmap);
    }
  }
  /// <summary>
  /// Binary writer over a file, using BinaryWriter's little-endian layout. Each Write returns this
  /// stream so calls can be chained.
  /// </summary>
  public class BinaryOutputStream
  {
    private System.IO.BinaryWriter sw;
    public BinaryOutputStream(string filename)
    {
      // FileMode.Create makes a new file or truncates an existing one.
      sw = new System.IO.BinaryWriter(new System.IO.FileStream(filename,System.IO.FileMode.Create));
    }

    public BinaryOutputStream Write(string v)
    {
      /* UTF-8 Encoding */
      System.Text.UTF8Encoding utf8 = new System.Text.UTF8Encoding();
      byte[] bytes = utf8.GetBytes(v);
      // The prefix is a 4-byte int giving the UTF-8 byte count, for example "é" writes 2 and then
      // its 2 bytes. This differs from BinaryWriter.Write(string), which uses a 7-bit encoded
      // length.
      sw.Write(bytes.Length);
      sw.Write(bytes);
      return this;
    }

    public BinaryOutputStream Write(bool v)
    {
      sw.Write(v);
      return this;
    }
    public BinaryOutputStream Write(int v)
    {
      sw.Write(v);
      return this;
    }
    public BinaryOutputStream Write(long v)
    {
      sw.Write(v);
      return this;
    }
    public BinaryOutputStream Write(double v)
    {
      sw.Write(v);
      return this;
    }

    /// <summary>
    /// Array elements are written back to back with no count, so a reader must learn the length
    /// some other way; a bool takes one byte each. The int[], long[] and double[] overloads below
    /// work the same way.
    /// </summary>
    public BinaryOutputStream Write(bool[] v) { 
      for (int i = 0; i < v.Length; ++i)
        sw.Write(v[i]);
      return this;
    }
    public BinaryOutputStream Write(int[] v) { 
      for (int i = 0; i < v.Length; ++i)
        sw.Write(v[i]);
      return this;
    }
    public BinaryOutputStream Write(long[] v) { 
      for (int i = 0; i < v.Length; ++i)
        sw.Write(v[i]);
      return this;
    }
    public BinaryOutputStream Write(double[] v) { 
      for (int i = 0; i < v.Length; ++i)
        sw.Write(v[i]);
      return this;
    }

    /// <summary>
    /// Closing flushes the buffered data and releases the file; data may not reach the file until
    /// this is called.
    /// </summary>
    public void close()
    {
      sw.Close();
    }
  }
}
