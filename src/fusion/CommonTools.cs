namespace evnerel.fusion
{
   using System;
   using evnerel.fusion.Utils;
   /// <summary>
   /// Provides a number of commonly used algorithms.
   /// </summary>
   public class CommonTools
   {

      // -------------------------------------------------------------------------------
      // Array Resizing functions
      // -------------------------------------------------------------------------------

      /// <summary>
      /// Resize an array, keeping its leading values.
      /// Returns the array itself if the size is unchanged.
      /// </summary>
      public static long[] Resize(long[] values, int newsize)
      {
         // When the size is unchanged, the same array is returned rather than a copy, so callers
         // may end up aliasing it.
         if (newsize == values.Length)
            return values;
         
         long[] tgt = new long[newsize];
         if (newsize > values.Length)
            Tools.Arraycopy(values,0,tgt,0,values.Length);
         else  // newsize <= values.length
            Tools.Arraycopy(values,0,tgt,0,newsize);
         return tgt;
      }
      
      public static int[] Resize(int[] values, int newsize)
      {
         if (newsize == values.Length)
            return values;
      
         int[] tgt = new int[newsize];
         if (newsize > values.Length)
            Tools.Arraycopy(values,0,tgt,0,values.Length);
         else
            Tools.Arraycopy(values,0,tgt,0,newsize);
         return tgt;
      }
      
      public static double[] Resize(double[] values, int newsize)
      {
         if (newsize == values.Length)
            return values;
      
         double[] tgt = new double[newsize];
         if (newsize > values.Length)
            Tools.Arraycopy(values,0,tgt,0,values.Length);
         else
            Tools.Arraycopy(values,0,tgt,0,newsize);
         return tgt;
      }
      
      /// <summary>
      /// values must be sorted ascending and non-empty, because values[0] and values[high-1] are
      /// read before the loop. The result is -1 when the target is absent.
      /// </summary>
      public static int        BinarySearch(int[] values, int target)
      {
         /* search for an exact match */
         int low = 0;
         int high = values.Length;

         /* first check for the limits */
         if (values[low] == target)
            return low;
      
         if (values[high-1] == target)
            return high-1;
      
         while (low < high)
         {
            int middle = (high + low) / 2;               /* compute middle */
            if (target < values[middle])                 /* compare      */
               high = middle;                        /* repeat search in lower half*/
            else if (target > values[middle])
               low = middle + 1;
            else
               return middle;
         }

         /* If we are here, then we didn't find the element. Return error code. */
         return -1;
      }
       
      public static int        BinarySearch(long[] values, long target)
      {

         // BinarySearchL returns the first position whose value is at least target, so only an
         // exact hit there counts.
         int idx = BinarySearchL(values,target);
         if ((idx < values.Length) && (values[idx] == target))
            return idx;
         else
            return -1;
      }

      /// <summary>
      /// Returns the first index whose value is greater than target, or values.Length if there is
      /// none. For [1,3,3,5] and target 3, the result is 3.
      /// </summary>
      public static int        BinarySearchR(long[] values, long target)
      {
         // search for leftmost index on the right side of target
         int low = 0;
         int high = values.Length;

         /* first check for the limits */
         if (values[low] > target)
            return low;
         
         while (low < high-1)
         {
            int middle = (high + low) / 2;               /* compute middle */
            if (target >= values[middle])                 /* compare      */
               low = middle;
         	else
               high = middle;                        /* repeat search in lower half*/
         }
         
         return high;
      }

      /// <summary>
      /// Returns the first index whose value is at least target, or values.Length if there is none.
      /// For [1,3,3,5] and target 3, the result is 1.
      /// </summary>
      public static int        BinarySearchL(long[] values, long target)
      {
         // search for rightmost index on the left side of target
         int low = 0;
         int high = values.Length;
         /* first check for the limits */
         if (target <= values[low])
            return low;
         
         while (low < high-1)
         {
            int middle = (high + low) / 2;               /* compute middle */
            if (values[middle] < target)                 /* compare      */
               low = middle;
         	else
               high = middle;                        /* repeat search in lower half*/
         }
         
         return high;
      }
      
      /// <summary>
      /// Increment a multi-dimensional index, carrying over into the outer dimensions.
      /// </summary>
      public static void       NdIncr      (int[] ndidx, int[] first, int[] last)
      {
         // The last dimension varies fastest. The outermost index is never reset, so the caller
         // detects the end by checking ndidx[0] against last[0].
         int i = ndidx.Length-1;
         ++ndidx[i];
         while (i > 0 && ndidx[i] >= last[i])
         {
            ndidx[i] = first[i];
            ++ndidx[i-1];
            --i;
         }
      }

      /// <summary>
      /// Transpose sparse triplets with known dimensions.
      /// </summary>
      public static void       TransposeTriplets(int[] subi,  int[] subj,  double[] val, 
                                                 long[][] tsubi_, long[][] tsubj_, double[][] tval_, long nelm,
                                                 int dimi, int dimj)
        {
            // Counts are stored at index+2 so that, after the prefix sum, ptr[k+1] is the start of
            // bucket k. Each scatter then advances it to the end of the bucket.
            long[] ptri =new long[dimi+2];
            long[] ptrj =new long[dimj+2];

            for (long i=0; i<nelm;++i)
            { 
                ++ptrj[subj[i]+2];
                ++ptri[subi[i]+2];
            }

            for (int i = 1; i <= dimi; i++) { ptri[i+1] += ptri[i]; }
            for (int i = 1; i < dimj; i++) { ptrj[i+1] += ptrj[i]; }

            long[] ntsubi = new long[nelm], ntsubj = new long[nelm];
            double[] ntval =new double[nelm];
            // Rows are visited in order, and each scatter into a column bucket keeps row order.
            // The output is therefore sorted by column and then by row.
            for (int i = 0, ci = dimi; i < ci; ++i)
            {
                for (long p = ptri[i + 1], pi1 = ptri[i + 2]; p < pi1; ++p)
                {
                    // subj[p] is read in input order, not in row order, so this matches the counts
                    // only if the input is already grouped by ascending row.
                    int  nzj = subj[p];
                    long pos = ptrj[nzj + 1];

                    ntsubi[pos] = i;
                    ntsubj[pos] = nzj;
                    ntval [pos] = val[p];

                    ptrj[nzj + 1] = pos + 1;
                }
            }

            // Row and column arrays are swapped on output, so the result is in the transposed
            // index space.
            tsubi_[0] = ntsubj;
            tsubj_[0] = ntsubi;
            tval_[0] = ntval;
        }

      public static void       TransposeTriplets(int[] subi,  int[] subj,  double[] val, 
                                                 int[][] tsubi_, int[][] tsubj_, double[][] tval_, long nelm,
                                                 int dimi, int dimj)
        {
            long[] ptri = new long[dimi + 2], ptrj = new long[dimj + 2];
            for (long i = 0; i < nelm; ++i)
            {                
                ++ptrj[subj[i] + 2];
                ++ptri[subi[i] + 2];
            }

            for (int i = 1; i <= dimi; i++) { ptri[i+1] += ptri[i]; }
            for (int i = 1; i < dimj; i++) { ptrj[i+1] += ptrj[i]; }

            int[] ntsubi = new int[nelm], ntsubj = new int[nelm];
            double[] ntval = new double[nelm];
            for (int i = 0; i < dimi; ++i)
            {
                for (long p = ptri[i + 1], pi1 = ptri[i + 2]; p < pi1; ++p)
                {
                    int  nzj = subj[p];
                    long pos = ptrj[nzj + 1];

                    ntsubi[pos] = i;
                    ntsubj[pos] = nzj;

                    ntval[pos] = val[p];

                    ptrj[nzj + 1] = pos + 1;
                }
            }
             

            tsubi_[0] = ntsubj; 
            tsubj_[0] = ntsubi;
            tval_[0] = ntval;
        }
      
      
      public static void       TripletSort(int[] subi,  int[] subj,  double[] val, 
                                           int[][] tsubi_, int[][] tsubj_, double[][] tval_, long nelm,
                                           int dimi, int dimj)
        {
            // First pass: a stable counting sort of element numbers by column into buffer.
            int[] buffer = new int[nelm];

            long[] ptrj = new long[dimj+2];
            /* First bucketsort scalar nonzeros by j */
            for (long k = 0, kx = nelm; k < kx; ++k)
            {
                ++ptrj[subj[k]+2];
            }
            for (int k = 1, kx = dimj; k < kx; ++k)
            {
                ptrj[k+1] += ptrj[k];
            }
            for (int k = 0, kx = (int)nelm; k < kx; ++k)
            {
                int p = subj[k];
                buffer[(int)(ptrj[p+1])] = k;
                ptrj[p+1]++;
            }

            /* Bucketsort by i */
            long[] ptri =new long[dimi+2];
            int[] perm = new int[nelm];
            for (int k = 0; k < nelm; ++k)
            {
                ++ptri[subi[k]+2];
            }
            for (int k = 1; k < dimi; ++k)
                ptri[k+1] += ptri[k];
            
            // Second pass: a stable counting sort of buffer by row. This yields row-major order
            // with columns ascending within each row.
            for (int k = 0; k < dimj; ++k)
            {
               for (long p = ptrj[k], pi1 = ptrj[k+1]; p < pi1; ++p)
                {
                    int  i   = subi[buffer[(int)(p)]];
                    perm[(int)(ptri[i+1])] = buffer[(int)(p)];
                    ++ptri[i+1];
                }
            }
            
            /* Sum up any duplicates */
            int nzrows = 1;
            // nelm must be at least 1, because perm[0] is read unconditionally.
            int lasti  = subi[perm[0]];
            int lastj  = subj[perm[0]];
            
            for (int p = 1; p < nelm; ++p)
            {
                int newi = perm[(p)];
                if ((lasti != subi[newi]) || (lastj != subj[newi]))
                {
                    lasti = subi[newi]; lastj = subj[newi];
                    ++nzrows;
                }
            }
            
            int[]    ti = new int[nzrows];
            int[]    tj = new int[nzrows];
            double[] tv = new double[nzrows];
            
            int pi = perm[(0)];
            ti[0] = subi[pi]; tj[0] = subj[pi]; tv[0] = val[pi];
            int nz = 1;
            // Because the sorted order makes equal (i,j) pairs adjacent, duplicates are merged by
            // summing their values.
            for (long k = 1, kx = nelm; k < kx; ++k)
            {
                int pk = perm[((int)(k))];
                if ((ti[nz-1] == subi[pk]) && (tj[nz-1] == subj[pk]))
                    tv[nz-1] += val[pk];
                else
               {
                    ti[nz] = subi[pk];
                    tj[nz] = subj[pk];
                    tv[nz] = val[pk];
                    ++nz;
                }
            }

            tsubi_[0] = ti;
            tsubj_[0] = tj;
            tval_[0] = tv;
        }

      /// <summary>
      /// Sort by mergesort.
      /// Fills idx[first:last) with sorted indices by val[idx[i]]. 
      /// <br>{@code
      ///   Postcondition: vals[idx[i]] <= vals[idx[j]] for i < j.
      /// }
      /// @param idx The index buffer sorted.
      /// @param vals The sort keys.
      /// </summary>
      public static void       ArgMSort    (int[] idx, int[] vals)
        {
            int[] buf = new int[idx.Length];
            
            bool swapped = false;
            

            // Bottom-up merge: the run length doubles each pass, and source and target alternate
            // between idx and buf.
            for (int k = 1; k < idx.Length; k *= 2)
            {
                /* merge sublists of length k */
                /* merge from idx to buf */
                swapped = ! swapped;
            
                int i=0;
               int incr = k*2;
               
               while (i < idx.Length)
                {
                    if (swapped)
                        MergeInto(idx,buf,         vals,i,i+k,i+2*k);
                    else
                        MergeInto(buf,idx,         vals,i,i+k,i+2*k);
                    
                    i += incr;
                }
            }
            
            // After an odd number of passes the result lies in buf and must be copied back.
            if (swapped)
                Tools.Arraycopy(buf,0,                idx,0,idx.Length);
        }
      
      private static void      MergeInto   (int[] src, int[] tgt, int[] vals, int si0, int si1_, int si2_) 
        {
            
            // Bounds are clipped so that the final, shorter runs at the array's end are handled.
            int si2 = Math.Min(si2_,src.Length);
            int si1 = Math.Min(si1_,si2);
            
            // Copy remainder of sequence if there is nothing to merge it with.
            if (si1 == si2)
                Tools.Arraycopy(src,si0,tgt,si0,si1-si0);
            else
            {
                int cs = si0;
                int cx = si1;
                int ct = si0;
                
                while (cs < si1 && cx < si2)
                {
                    // On ties the right run is taken first, so equal keys are not kept in their
                    // input order.
                    if (vals[src[cs]] < vals[src[cx]] )
                    {
                        tgt[ct] = src[cs];
                        ++cs;
                    }
                    else
                    {
                        tgt[ct] = src[cx];
                        ++cx;
                    }
                    
                    ++ct;
                }
                
                while (cs < si1)
                {
                    tgt[ct] = src[cs];
                    ++cs; ++ct;
                }
                
                while (cx < si2)
                {
                    tgt[ct] = src[cx];
                    ++cx; ++ct;
                }
            }
        }

      
      /// <summary>
      /// Sort the buffer utilizing a quicksort algorithm.
      /// Fills idx[first:last) with sorted indices by vals1[idx[i]] as the primary key and vals2[idx[i] ] as secondary key.
      /// The sort method sorts by "vals1" first and if it encounters any duplicates (i.e. multiples of the same value) in vals1
      /// will then sort those using "vals2" (most useful if vals2 is a list of unique values.)
      /// <br>{@code
      ///   Postcondition: vals[idx[i]] < vals[idx[j]] or (vals[idx[i]] == vals[idx[j]] && vals2[idx[i]] < vals2[idx[j]]) for all 0 <= i < j < vals.length.
      /// Prerequisites: (vals[idx[i]] == vals[idx[j]] and vals2[idx[i]] == vals2[idx[j]]) ==> (i==j).
      /// }
      /// <param name="idx">The index buffer sorted.</param>
      /// <param name="vals1">The primary sort keys that must be sorted.</param>
      /// <param name="vals2">The secondary (auxiliary) sort keys. This is optional - pass in null if you
      ///  don't want any auxiliary keys.</param>
      /// </summary>
      public static void       ArgQsort    (long[] idx, long[] vals1, long[] vals2, long first, long last)
      {
          // A null vals2 selects the single-key sort.
          if (vals2 == null)
              Tools.Argsort(idx,vals1,first,last);
          else
              Tools.Argsort(idx,vals1,vals2,first,last);
      }

      public static void       ArgQsort    (long[] idx, int[] vals1, int[] vals2, long first, long last)
      {
         if (vals2 == null)
             Tools.Argsort(idx,vals1,first,last);
         else
             Tools.Argsort(idx,vals1,vals2,first,last);
      }     
   }
}
