namespace evnerel.fusion
{
    /// <summary>
    /// Walks a sub-box of a C-layout array, giving the linear offset of each element in turn. Ii[0]
    /// is the innermost position, while Dims and Strides run from outer to inner.
    /// </summary>
    public class IndexCounter
    {
      // External controls.
      private long     Start;

      // Shape description.
      private int[]    Dims;      // Shape description
      private long[]   Strides;   // and strides.

      // Iteration state data.
      private long[]   St;        // Current counter value. One per dimension.
      private int[]    Ii;        // Current counter index. One per dimension.
      private int      N;         // The dimension of the counter.

      /**
       * Create an index counter with the given shape. Strides
       * are from a c-layout.
       * @param The shape/the dimensions of the counter (from outer to inner).
       */
      public IndexCounter (int[] shape) 
      { 
          N  = shape.Length;
          Ii = new int[N];
          St = new long[N];

          Start =  0L; 
          // In this constructor Dims is a copy of shape, so later changes to the caller's array do
          // not affect the counter.
          Strides = Set.Strides(shape);
          
          int rawlen = shape.Length;
          int start  = 0;
          int[] tmp = new int[rawlen <= start ? 0 : rawlen - start];
          for (int i = start; i < rawlen; i++){
                  tmp[i-start] = shape[i];
          }
          Dims = tmp;
      
      }

      /**
       * Create an index counter with the given dimensions and 
       * strides, and a start value.
       * @param The start value of the counter.
       * @param  The dimensions of the counter.
       * @param  The shape of the counter.
       */
      public IndexCounter (long start_, int[] dims_, int[] shape) 
      { 
          N  = dims_.Length;
          Ii = new int[N];
          St = new long[N];
          for (int i = 0, ii = N; i < ii; ++i)
          {
              St[i] = start_;
          }

          Strides  = Set.Strides(shape);
          // The other constructors keep the caller's dims array by reference.
          Dims     =  dims_;
          Start    =  start_;
      }

      /**
       * Create an index counter with the given dimensions and 
       * strides and a start value.
       * @param start_ The start value of the counter.
       * @param dims_  The dimensions of the counter.
       * @param strides_   The strides of the counter.
       */
      public IndexCounter (long start_, int[] dims_, long[] strides_)
      {  
          N  = dims_.Length;
          Ii = new int[N];
          St = new long[N];

          for (int i = 0, ii = N; i < ii; ++i)
            { 
              St[i] = start_; 
            }

          Strides  = strides_;
          Dims     = dims_; 
          Start    =  start_;
      }

      /** test if the counter is at the last index */
      public virtual bool AtEnd () { return (Ii[N-1] >= Dims[0]); }

      /** 
       * Return a reference to the incremetal multi-dimensional index of the counter,
       * i.e. Current, next, next,...
       */
      public virtual int[] GetIndex () { return Ii; }
      /** Return the current linear index and increment the counter. */
      public virtual long Next() { long t = Get(); Inc(); return t; }

      /** Return the current linear index of the counter. */
      public virtual long Get() { return St[0]; }

      /** 
       * Increment the counter state. 
       */
      public virtual void Inc ()
      {
          // The innermost position advances by the innermost stride.
          ++Ii[0];
          St[0] += Strides[N-1];

          int i = 0;
          // A carry spills outward while a position hits its extent. Ii[i] pairs with Dims[N-1-i]
          // because the two arrays run in opposite order.
          for (; (i < N-1) && (Ii[i] == Dims[N-1-i]); ++i)
            {
              Ii[i] = 0; ++Ii[i+1];
              St[i+1] += Strides[N-1-(i+1)];
            }

          // Every inner St is rebased to the offset of the outermost level that changed, so the
          // next inner sweep starts from there.
          for (int j = 0, jj = i; j < jj; ++ j)
            {
              St[j] = St[i];
            }
      }

      /** Reset the counter to its initial state. */ 
      public virtual void Reset () 
      {
          // Reset restores St and clears Ii, so AtEnd and GetIndex start over.
          St = new long[N]; 
          for (int i = 0, ii = N; i < ii; ++i)
            {
              St[i] = Start; 
              Ii[i] = 0;
            }
      }
  }
}
