/*
 * Argsort routines that reorder an index array idx so that the keys it points at come out
 * ascending within the half-open range [first, last), ordered by vals1 with ties broken by vals2.
 * The short overloads forward to the versions with check set to false, which hand the whole job to
 * Tools.Argsort. With check true and at least 16 elements, Issorted scans the range first and
 * leaves it alone if it is already ordered. Otherwise Getminmax measures the key spread, and a
 * bucket sort is chosen when that spread is small. ArgTransposeSort is a separate single-pass
 * bucket sort over a computed key.
 */
namespace evnerel.fusion
{
   using evnerel.fusion.Utils;

   /// <summary>
   ///
   /// Provides argsort methods.
   ///
   /// <B>Note:</B> the "last" argument is ONE past the last index to be sorted. The semantics for "first" and "last" are akin to
   /// to the C semantics for pointers, i.e. one specifies the range [first, last) by its lower and upper limit.
   ///
   /// When "check" is true and the range is not already sorted, a bucket sort is used if the range of the keys is small.
   /// Pass "false" for the "check" parameter to skip this check.
   /// Sorting is done on "vals1" first and ties are sorted using "vals2" as the secondary sort key.
   ///
   /// </summary>
   public class Sort
   {
      
      ///<summary>
      /// Reorders perm by a single bucket-sort pass on the key
      /// (val[perm[i]] / (n*p)) * p + val[perm[i]] % p.
      /// On return ptrb[k] holds the end of bucket k.
      /// </summary>
      public static void ArgTransposeSort(long[] perm, long[] ptrb, int m, int n, int p, long[] val)
      {
         int j;
         // Clears ptrb[0..m*p]. Counting writes at key+1, so when every key is below m*p the array
         // needs m*p+1 slots.
         for (int i = 0, ii = m*p + 1; i < ii; ++i)
         {
            ptrb[i] = 0;
         }

         for (int i = 0, ii = val.Length; i < ii; ++i)
         {
            // Key example: with n=2 and p=3, value 7 gives (7/6)*3 + 7%3 = 3+1 = 4, which is
            // counted in ptrb[5]. Keys stay below m*p when every value is below m*n*p. Counts sit
            // one slot up so that the running sum below turns ptrb[k] into the start of bucket k.
            ++ptrb[((int)(val[(int)(perm[i])] / (n * p)) * p + (int)(val[(int)(perm[i])] % p)) + 1];
         }
      
         for (j = 0; j < m*p; j += 1)
         {
            // Running sum: if buckets 0, 1 and 2 hold 2, 1 and 3 entries, ptrb goes from [0,2,1,3]
            // to [0,2,3,6], so bucket 1 starts at position 2.
            ptrb[j + 1] = ptrb[j + 1] + ptrb[j];
         }

         // perm is read from this copy while perm itself is overwritten. Walking the copy front to
         // back keeps equal keys in their incoming order.
         long[] perm_ = new long[perm.Length];
         Tools.Arraycopy(perm,0,perm_,0,perm.Length);
      
         for (long i = 0, ii = val.Length; i < ii; i += 1)
         {
            long idx = (val[((int)(perm_[((int)(i))]))] / (n * p)) * p + (val[((int)(perm_[((int)(i))]))] % p);
            perm[(int)(ptrb[(int)(idx)])] = perm_[((int)(i))];
            // Each placement advances its bucket's slot, which is why on return ptrb[k] holds the
            // end of bucket k rather than its start.
            ptrb[(int)(idx)]++;
         }
      }
   
      public static void Argsort(long[] idx, long[] vals1)
      {
         Argsort(idx,vals1,0,idx.Length,false);
      }

      public static void Argsort(long[] idx, int[] vals1)
      {
         Argsort(idx,vals1,0,idx.Length,false);
      }

      public static void Argsort(long[] idx, long[] vals1, long[] vals2)
      {
         Argsort(idx,vals1,vals2,0,idx.Length,false);
      }

      public static void Argsort(long[] idx, int[] vals1, int[] vals2)
      {
         Argsort(idx,vals1,vals2,0,idx.Length,false);
      }

      public static void Argsort(long[] idx, long[] vals1, long first, long last)
      {
         Argsort(idx,vals1,first,last,false);
      }

      public static void Argsort(long[] idx, int[] vals1, long first, long last)
      {
         Argsort(idx,vals1,first,last,false);
      }

      public static void Argsort(long[] idx, long[] vals1, long[] vals2, long first, long last)
      {
         Argsort(idx,vals1,vals2,first,last,false);
      }

      public static void Argsort(long[] idx, int[] vals1, int[] vals2, long first, long last)
      {
         Argsort(idx,vals1,vals2,first,last,false);
      }

      public static void Argsort(long[] idx, long[] vals1, long first, long last, bool check)
      {
         // Without check, or with fewer than 16 elements, the sortedness scan and the min/max pass
         // are skipped and Tools.Argsort does the work. A range that is already sorted falls
         // through both branches and is left untouched.
         if ((!check) || last - first < 16)
         {
            Tools.Argsort(idx,vals1,first,last);
         }
         else if (!Sort.Issorted(idx,vals1,first,last,check))
         {
            long[] data = new long[4];
            int z = 2;
            Getminmax(idx,vals1,null,first,last,data);
         
            // data[0] and data[1] hold the minimum and maximum key. A bucket sort is chosen when
            // the key spread is below twice the element count: for example, 100 elements with keys
            // from 5 to 150 give 145 < 200.
            if (data[1]-data[0] < z*(last-first))
               Argbucketsort(idx,vals1,                first,last,data[0],data[1]);
            else
               Tools.Argsort(idx,vals1,                first,last);
         }
      }
      
      public static void Argsort(long[] idx, int[] vals1, long first, long last, bool check)
      {
         if ((!check) || last - first < 16)
         {
            Tools.Argsort(idx,vals1,first,last);
         }
         else if (!Sort.Issorted(idx,vals1,first,last,check))
         {
            int[] data = new int[4];
            int z = 2;
            Sort.Getminmax(idx,vals1,null,first,last,data);
         
            // Same rule as the long[] overload, applied to int keys and int bounds.
            if (data[1]-data[0] < z*(last-first))
               Sort.Argbucketsort(idx,vals1,                first,last,data[0],data[1]);
            else
               Tools.Argsort(idx,vals1,                first,last);
         }
      }

      public static void Argsort(long[] idx, long[] vals1, long[] vals2, long first, long last, bool check)
      {
         if ((!check) || last - first < 16)
         {
            Tools.Argsort(idx,vals1,vals2,first,last);
         }
         else if (!Sort.Issorted(idx,vals1,vals2,first,last,check))
         {
            long[] data = new long[4];
            int z = 2;
            Sort.Getminmax(idx,vals1,vals2,first,last,data);
         
            // Both the vals1 and the vals2 spreads must be small for the bucket path to be taken.
            // Otherwise Tools.Argsort handles both keys together.
            if (data[1]-data[0] < z*(last-first) && data[3]-data[2] < z*(last-first))
            {
               // vals2 is bucketed before vals1 so that the vals1 pass sets the final order. Ties
               // on vals1 end up in vals2 order only if that pass keeps equal keys in their
               // incoming order.
               Sort.Argbucketsort(idx,vals2,first,last,data[2],data[3]);
               Sort.Argbucketsort(idx,vals1,first,last,data[0],data[1]);
            }
            else
               Tools.Argsort(idx,vals1,vals2,first,last);
         }
      }
      
      public static void Argsort(long[] idx, int[] vals1, int[] vals2, long first, long last, bool check)
      {
         if ((!check) || last - first < 16)
         {
            Tools.Argsort(idx,vals1,vals2,first,last);
         }
         else if (!Sort.Issorted(idx,vals1,vals2,first,last,check))
         {
            int[] data = new int[4];
            int z = 2;
            Sort.Getminmax(idx,vals1,vals2,first,last,data);
         
            if (data[1]-data[0] < z*(last-first) && data[3]-data[2] < z*(last-first))
            {
               // Same two-pass order as the long[] overload: the secondary key first, then the
               // primary key.
               Sort.Argbucketsort(idx,vals2,first,last,data[2],data[3]);
               Sort.Argbucketsort(idx,vals1,first,last,data[0],data[1]);
            }
            else
               Tools.Argsort(idx,vals1,vals2,first,last);
         }
      }
      
      public static void Argbucketsort(long[] idx, long[] vals, long first, long last, long minv, long maxv)
      {
         // Forwards to Tools.Bucketsort with minv and maxv as key bounds. Callers pass the values
         // Getminmax found, so every key in the range lies within them.
         Tools.Bucketsort(idx,first,last,vals,minv,maxv);
      }
      public static void Argbucketsort(long[] idx, int[] vals, long first, long last, int minv, int maxv)
      {
         Tools.Bucketsort(idx,first,last,vals,minv,maxv);
      }
      
      public static void Getminmax(long[] idx, long[] vals1, long[] vals2, long first, long last, long[] res)
      {
         // idx[first] is read before the loop, so the range must be non-empty; the Argsort callers
         // only get here with at least 16 elements. res must have four slots when vals2 is given
         // and two otherwise.
         res[0] = vals1[(int)( idx[(int)( first)])];
         res[1] = vals1[(int)( idx[(int)( first)])];
         for (long i = first + 1, ii = last; i < ii; ++i) {
            if (res[0] > vals1[(int)( idx[(int)( i)])] ) { res[0] = vals1[(int)( idx[(int)( i)])] ; }
            if (res[1] < vals1[(int)( idx[(int)( i)])] ) { res[1] = vals1[(int)( idx[(int)( i)])] ; }
         }
         // When vals2 is null, res[2] and res[3] are left as they were.
         if (vals2 != null)
         {
            res[2] = vals2[(int)( idx[(int)( first)])];
            res[3] = vals2[(int)( idx[(int)( first)])];
            for (long i = first + 1, ii = last; i < ii; ++i) {
               if (res[2] > vals2[(int)( idx[(int)( i)])] ) { res[2] = vals2[(int)( idx[(int)( i)])] ; }
               if (res[3] < vals2[(int)( idx[(int)( i)])] ) { res[3] = vals2[(int)( idx[(int)( i)])] ; }
            }
         }
      }

      public static void Getminmax(long[] idx, int[] vals1, int[] vals2, long first, long last, int[] res)
      {
         res[0] = vals1[(int)( idx[(int)( first)])];
         res[1] = vals1[(int)( idx[(int)( first)])];
         for (long i = first + 1, ii = last; i < ii; ++i) {
            if (res[0] > vals1[(int)( idx[(int)( i)])] ) { res[0] = vals1[(int)( idx[(int)( i)])] ; }
            if (res[1] < vals1[(int)( idx[(int)( i)])] ) { res[1] = vals1[(int)( idx[(int)( i)])] ; }
         }
         // As in the long[] overload, the vals2 bounds are filled only when a secondary key array
         // is given.
         if (vals2 != null)
         {
            res[2] = vals2[(int)( idx[(int)( first)])];
            res[3] = vals2[(int)( idx[(int)( first)])];
            for (long i = first + 1, ii = last; i < ii; ++i) {
               if (res[2] > vals2[(int)( idx[(int)( i)])] ) { res[2] = vals2[(int)( idx[(int)( i)])] ; }
               if (res[3] < vals2[(int)( idx[(int)( i)])] ) { res[3] = vals2[(int)( idx[(int)( i)])] ; }
            }
         }
      }

      public static bool Issorted(long[] idx, long[] vals1, long first, long last, bool check)
      {
         // Checks that neighbouring keys never decrease; equal neighbours are accepted. An empty
         // or one-element range returns true because the loop never runs.
         for (long i = first, ii = last-1; i < ii; ++i)
         {
            if (vals1[(int)(idx[(int)(i)])] > vals1[(int)(idx[(int)(i+1)])])
               return false;
         }
         
         return true;
      }

      public static bool Issorted(long[] idx, int[] vals1, long first, long last, bool check)
      {
         for (long i = first, ii = last-1; i < ii; ++i)
         {
            if (vals1[(int)(idx[(int)(i)])] > vals1[(int)(idx[(int)(i+1)])])
               return false;
         }
         
         return true;
      }

      public static bool Issorted(long[] idx, long[] vals1, long[] vals2, long first, long last, bool check)
      {
         for (long i = first, ii = last-1; i < ii; ++i)
         {
            // Two-key order: a pair is out of order if vals1 drops, or if vals1 ties and vals2
            // drops. For example, (3,5) followed by (3,4) fails.
            if (vals1[(int)(idx[(int)(i)])] > vals1[(int)(idx[(int)(i+1)])] ||
                (vals1[(int)(idx[(int)(i+1)])] == vals1[(int)(idx[(int)(i)])] && vals2[(int)(idx[(int)(i)])] > vals2[(int)(idx[(int)(i+1)])]))
               return false;
         }
         
         return true;
      }

      public static bool Issorted(long[] idx, int[] vals1, int[] vals2, long first, long last, bool check)
      {
         for (long i = first, ii = last-1; i < ii; ++i)
         {
            // Same neighbour test as the long[] overload, on int keys.
            if (vals1[(int)(idx[(int)(i)])] > vals1[(int)(idx[(int)(i+1)])] ||
                (vals1[(int)(idx[(int)(i+1)])] == vals1[(int)(idx[(int)(i)])] && vals2[(int)(idx[(int)(i)])] > vals2[(int)(idx[(int)(i+1)])]))
               return false;
         }
         
         return true;
      }
   }
}
