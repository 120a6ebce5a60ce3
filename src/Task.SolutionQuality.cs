/*
 * Thin locked wrappers that forward calls on the Task's native handle, covering solution slices,
 * violation queries, solution summaries and norms, string parameters, the task name, variable
 * types and bulk problem input. Every method locks the Task instance, reads Native once, validates
 * its array arguments, calls the matching MSK_XX_ function and passes the returned rescode to
 * handle_res. Array checks compare a required count against the caller's array: the count comes
 * from a first/last range, from the length of an index array, from a native length query, or from
 * the lengths of sibling arrays. String getters make two native calls in a fixed order: they ask
 * for the length, then allocate a byte buffer one larger, fetch into it and decode it as UTF-8.
 */
using System;
using System.Runtime.InteropServices;

namespace evnerel
{
  public partial class Task : IDisposable {

    #pragma warning disable 1591

    /// <summary>
    /// The native call gets first and last unchanged, but this wrapper needs suc to hold at least
    /// last-first elements. For example, first=2 and last=5 need 3 or more; a longer array passes
    /// and its extra entries are ignored by this check. If last is below first, the width is
    /// negative, so the length check cannot fail and the range is left to the native side.
    /// </summary>
    public void putsucslice(soltype whichsol,int first,int last,double[] suc)
    {
      // The lock on this Task serializes these wrappers, so two threads never drive the same
      // native handle through them at the same time.
      lock (this) {
        rescode res_;
        IntPtr task_ = Native;

        int suc_numelt_ = 0;
        int suc_0 = 0;

        // Null is rejected first so that the suc.Length access further down cannot raise a
        // NullReferenceException.
        if (suc == null) throw new NullArrayException(@"Array argument ""suc"" may not be null");
        if (suc == null) throw new ArrayLengthException("putsucslice","suc");
        if (suc != null)
        { {int _tmp_suc = (int) (last-first);
          suc_numelt_ = _tmp_suc;
          suc_0 = suc_numelt_;
          // The check only fails when the array is too short; an array exactly last-first long is
          // accepted.
          if (suc_0 > suc.Length) throw new ArrayLengthException("putsucslice","suc");
        }}
        
        // Nothing is returned, so the method's effect is the native write plus whatever handle_res
        // does with a non-ok code.
        res_ = MSK_XX_putsucslice(task_,whichsol,first,last,suc);
        handle_res(res_);
      }
    }

    /// <summary>
    /// Uses the same range rule as putsucslice: slx is required and must have at least last-first
    /// elements, e.g. first=0 and last=10 need 10.
    /// </summary>
    public void putslxslice(soltype whichsol,int first,int last,double[] slx)
    {
      lock (this) {
        rescode res_;
        IntPtr task_ = Native;

        int slx_numelt_ = 0;
        int slx_0 = 0;

        if (slx == null) throw new NullArrayException(@"Array argument ""slx"" may not be null");
        if (slx == null) throw new ArrayLengthException("putslxslice","slx");
        if (slx != null)
        { {int _tmp_slx = (int) (last-first);
          slx_numelt_ = _tmp_slx;
          slx_0 = slx_numelt_;
          // Subtraction happens in int before the cast, so the width equals last-first exactly for
          // ordinary index values.
          if (slx_0 > slx.Length) throw new ArrayLengthException("putslxslice","slx");
        }}
        
        res_ = MSK_XX_putslxslice(task_,whichsol,first,last,slx);
        handle_res(res_);
      }
    }

    /// <summary>
    /// Same pattern as putsucslice, applied to sux: the array must be non-null and at least
    /// last-first long.
    /// </summary>
    public void putsuxslice(soltype whichsol,int first,int last,double[] sux)
    {
      lock (this) {
        rescode res_;
        IntPtr task_ = Native;

        int sux_numelt_ = 0;
        int sux_0 = 0;

        if (sux == null) throw new NullArrayException(@"Array argument ""sux"" may not be null");
        if (sux == null) throw new ArrayLengthException("putsuxslice","sux");
        if (sux != null)
        { {int _tmp_sux = (int) (last-first);
          sux_numelt_ = _tmp_sux;
          sux_0 = sux_numelt_;
          if (sux_0 > sux.Length) throw new ArrayLengthException("putsuxslice","sux");
        }}
        
        res_ = MSK_XX_putsuxslice(task_,whichsol,first,last,sux);
        handle_res(res_);
      }
    }

    /// <summary>
    /// Same pattern as putsucslice, applied to snx; first and last go to the native call as given,
    /// not as a width.
    /// </summary>
    public void putsnxslice(soltype whichsol,int first,int last,double[] snx)
    {
      lock (this) {
        rescode res_;
        IntPtr task_ = Native;

        int snx_numelt_ = 0;
        int snx_0 = 0;

        if (snx == null) throw new NullArrayException(@"Array argument ""snx"" may not be null");
        if (snx == null) throw new ArrayLengthException("putsnxslice","snx");
        if (snx != null)
        { {int _tmp_snx = (int) (last-first);
          snx_numelt_ = _tmp_snx;
          snx_0 = snx_numelt_;
          if (snx_0 > snx.Length) throw new ArrayLengthException("putsnxslice","snx");
        }}
        
        res_ = MSK_XX_putsnxslice(task_,whichsol,first,last,snx);
        handle_res(res_);
      }
    }

    /// <summary>
    /// The required length of barxj is not derived from the caller's arguments but asked of the
    /// native side through MSK_XX_getlenbarvarj for index j. Only after that query succeeds is the
    /// put issued.
    /// </summary>
    public void putbarxj(soltype whichsol,int j,double[] barxj)
    {
      lock (this) {
        rescode res_;
        IntPtr task_ = Native;

        long barxj_size = 0;
        long barxj_1 = 0;

        if (barxj == null) throw new NullArrayException(@"Array argument ""barxj"" may not be null");
        if (barxj == null) throw new ArrayLengthException("putbarxj","barxj");
        if (barxj != null)
        { {rescode res = rescode.ok;

          int _tmp_barxj_dim0 = j;
          
          // The length query and the later put both run inside the same lock, so no other wrapper
          // call on this Task can run between them. If the query fails, handle_res sees it before
          // any write is tried.
          res = MSK_XX_getlenbarvarj(task_,_tmp_barxj_dim0,out barxj_size);
          handle_res(res);
        }
          // barxj_size is a long and is compared against the int Length. If the reported size is
          // 6, an array of 6 or more passes and 5 throws ArrayLengthException.
          barxj_1 = barxj_size;
          if (barxj_1 > barxj.Length) throw new ArrayLengthException("putbarxj","barxj");
        }
        
        res_ = MSK_XX_putbarxj(task_,whichsol,j,barxj);
        handle_res(res_);
      }
    }

    /// <summary>
    /// Same shape as putbarxj: the size reported by MSK_XX_getlenbarvarj for j sets the minimum
    /// length of barsj before MSK_XX_putbarsj is called.
    /// </summary>
    public void putbarsj(soltype whichsol,int j,double[] barsj)
    {
      lock (this) {
        rescode res_;
        IntPtr task_ = Native;

        long barsj_size = 0;
        long barsj_1 = 0;

        if (barsj == null) throw new NullArrayException(@"Array argument ""barsj"" may not be null");
        if (barsj == null) throw new ArrayLengthException("putbarsj","barsj");
        if (barsj != null)
        { {rescode res = rescode.ok;

          int _tmp_barsj_dim0 = j;
          
          res = MSK_XX_getlenbarvarj(task_,_tmp_barsj_dim0,out barsj_size);
          handle_res(res);
        }
          barsj_1 = barsj_size;
          // An array longer than the reported size is accepted; only a shorter one throws.
          if (barsj_1 > barsj.Length) throw new ArrayLengthException("putbarsj","barsj");
        }
        
        res_ = MSK_XX_putbarsj(task_,whichsol,j,barsj);
        handle_res(res_);
      }
    }

    /// <summary>
    /// The count n passed to the native call is sub.Length, and viol is the buffer the call writes
    /// into, one entry per index in sub. For example, sub={0,3,7} gives n=3, so viol needs 3 or
    /// more elements.
    /// </summary>
    public void getpviolcon(soltype whichsol,int[] sub,double[] viol)
    {
      lock (this) {
        rescode res_;
        IntPtr task_ = Native;

        int _tmp_n = 0;
        int _tmp_n_dim0 = 0;
        int _tmp_n_1 = 0;

        // sub is the only array that sets n, so n is taken straight from sub.Length whenever sub
        // is present.
        if (sub != null) { {bool n_ = false;
          if (sub != null)
          {
            if (!n_)
              _tmp_n = sub.Length;
            else if (_tmp_n != sub.Length) throw new ArrayLengthException("getpviolcon","sub");
          }}}
        // After the count is taken, both sub and viol must be non-null; neither may be omitted.
        if (sub == null) throw new NullArrayException(@"Array argument ""sub"" may not be null");
        if (sub == null) throw new ArrayLengthException("getpviolcon","sub");
        if (viol == null) throw new NullArrayException(@"Array argument ""viol"" may not be null");
        if (viol == null) throw new ArrayLengthException("getpviolcon","viol");
        if (viol != null)
        {
          _tmp_n_dim0 = _tmp_n;
          _tmp_n_1 = _tmp_n_dim0;
          // With an empty sub, n is 0 and any non-null viol, even an empty one, passes.
          if (_tmp_n_1 > viol.Length) throw new ArrayLengthException("getpviolcon","viol");
        }
        
        // _tmp_n, not viol.Length, tells the native side how many entries to handle, so spare
        // slots at the end of viol are left alone by this wrapper.
        res_ = MSK_XX_getpviolcon(task_,whichsol,_tmp_n,sub,viol);
        handle_res(res_);
      }
    }

    /// <summary>
    /// Same contract as getpviolcon: n is sub.Length, and both arrays are required, with viol at
    /// least n long.
    /// </summary>
    public void getpviolvar(soltype whichsol,int[] sub,double[] viol)
    {
      lock (this) {
        rescode res_;
        IntPtr task_ = Native;

        int _tmp_n = 0;
        int _tmp_n_dim0 = 0;
        int _tmp_n_1 = 0;

        if (sub != null) { {bool n_ = false;
          if (sub != null)
          {
            if (!n_)
              _tmp_n = sub.Length;
            else if (_tmp_n != sub.Length) throw new ArrayLengthException("getpviolvar","sub");
          }}}
        if (sub == null) throw new NullArrayException(@"Array argument ""sub"" may not be null");
        if (sub == null) throw new ArrayLengthException("getpviolvar","sub");
        if (viol == null) throw new NullArrayException(@"Array argument ""viol"" may not be null");
        if (viol == null) throw new ArrayLengthException("getpviolvar","viol");
        if (viol != null)
        {
          _tmp_n_dim0 = _tmp_n;
          _tmp_n_1 = _tmp_n_dim0;
          if (_tmp_n_1 > viol.Length) throw new ArrayLengthException("getpviolvar","viol");
        }
        
        // The wrapper passes indices through unchecked; their validity is left to the native call
        // and handle_res.
        res_ = MSK_XX_getpviolvar(task_,whichsol,_tmp_n,sub,viol);
        handle_res(res_);
      }
    }

    /// <summary>
    /// Same contract as getpviolcon: n comes from sub, and viol must be non-null and at least that
    /// long.
    /// </summary>
    public void getpviolbarvar(soltype whichsol,int[] sub,double[] viol)
    {
      lock (this) {
        rescode res_;
        IntPtr task_ = Native;

        int _tmp_n = 0;
        int _tmp_n_dim0 = 0;
        int _tmp_n_1 = 0;

        if (sub != null) { {bool n_ = false;
          if (sub != null)
          {
            if (!n_)
              _tmp_n = sub.Length;
            else if (_tmp_n != sub.Length) throw new ArrayLengthException("getpviolbarvar","sub");
          }}}
        if (sub == null) throw new NullArrayException(@"Array argument ""sub"" may not be null");
        if (sub == null) throw new ArrayLengthException("getpviolbarvar","sub");
        if (viol == null) throw new NullArrayException(@"Array argument ""viol"" may not be null");
        if (viol == null) throw new ArrayLengthException("getpviolbarvar","viol");
        if (viol != null)
        {
          _tmp_n_dim0 = _tmp_n;
          _tmp_n_1 = _tmp_n_dim0;
          if (_tmp_n_1 > viol.Length) throw new ArrayLengthException("getpviolbarvar","viol");
        }
        
        res_ = MSK_XX_getpviolbarvar(task_,whichsol,_tmp_n,sub,viol);
        handle_res(res_);
      }
    }

    /// <summary>
    /// Same contract as getpviolcon for MSK_XX_getpviolcones: sub sets n, and viol needs at least n
    /// slots.
    /// </summary>
    public void getpviolcones(soltype whichsol,int[] sub,double[] viol)
    {
      lock (this) {
        rescode res_;
        IntPtr task_ = Native;

        int _tmp_n = 0;
        int _tmp_n_dim0 = 0;
        int _tmp_n_1 = 0;

        if (sub != null) { {bool n_ = false;
          if (sub != null)
          {
            if (!n_)
              _tmp_n = sub.Length;
            else if (_tmp_n != sub.Length) throw new ArrayLengthException("getpviolcones","sub");
          }}}
        if (sub == null) throw new NullArrayException(@"Array argument ""sub"" may not be null");
        if (sub == null) throw new ArrayLengthException("getpviolcones","sub");
        if (viol == null) throw new NullArrayException(@"Array argument ""viol"" may not be null");
        if (viol == null) throw new ArrayLengthException("getpviolcones","viol");
        if (viol != null)
        {
          _tmp_n_dim0 = _tmp_n;
          _tmp_n_1 = _tmp_n_dim0;
          if (_tmp_n_1 > viol.Length) throw new ArrayLengthException("getpviolcones","viol");
        }
        
        res_ = MSK_XX_getpviolcones(task_,whichsol,_tmp_n,sub,viol);
        handle_res(res_);
      }
    }

    /// <summary>
    /// Same contract as getpviolcon, forwarded to MSK_XX_getdviolcon: one viol slot is needed per
    /// entry of sub.
    /// </summary>
    public void getdviolcon(soltype whichsol,int[] sub,double[] viol)
    {
      lock (this) {
        rescode res_;
        IntPtr task_ = Native;

        int _tmp_n = 0;
        int _tmp_n_dim0 = 0;
        int _tmp_n_1 = 0;

        if (sub != null) { {bool n_ = false;
          if (sub != null)
          {
            if (!n_)
              _tmp_n = sub.Length;
            else if (_tmp_n != sub.Length) throw new ArrayLengthException("getdviolcon","sub");
          }}}
        if (sub == null) throw new NullArrayException(@"Array argument ""sub"" may not be null");
        if (sub == null) throw new ArrayLengthException("getdviolcon","sub");
        if (viol == null) throw new NullArrayException(@"Array argument ""viol"" may not be null");
        if (viol == null) throw new ArrayLengthException("getdviolcon","viol");
        if (viol != null)
        {
          _tmp_n_dim0 = _tmp_n;
          _tmp_n_1 = _tmp_n_dim0;
          if (_tmp_n_1 > viol.Length) throw new ArrayLengthException("getdviolcon","viol");
        }
        
        res_ = MSK_XX_getdviolcon(task_,whichsol,_tmp_n,sub,viol);
        handle_res(res_);
      }
    }

    /// <summary>
    /// Same contract as getpviolcon, forwarded to MSK_XX_getdviolvar, with n taken from sub.Length.
    /// </summary>
    public void getdviolvar(soltype whichsol,int[] sub,double[] viol)
    {
      lock (this) {
        rescode res_;
        IntPtr task_ = Native;

        int _tmp_n = 0;
        int _tmp_n_dim0 = 0;
        int _tmp_n_1 = 0;

        if (sub != null) { {bool n_ = false;
          if (sub != null)
          {
            if (!n_)
              _tmp_n = sub.Length;
            else if (_tmp_n != sub.Length) throw new ArrayLengthException("getdviolvar","sub");
          }}}
        if (sub == null) throw new NullArrayException(@"Array argument ""sub"" may not be null");
        if (sub == null) throw new ArrayLengthException("getdviolvar","sub");
        if (viol == null) throw new NullArrayException(@"Array argument ""viol"" may not be null");
        if (viol == null) throw new ArrayLengthException("getdviolvar","viol");
        if (viol != null)
        {
          _tmp_n_dim0 = _tmp_n;
          _tmp_n_1 = _tmp_n_dim0;
          if (_tmp_n_1 > viol.Length) throw new ArrayLengthException("getdviolvar","viol");
        }
        
        res_ = MSK_XX_getdviolvar(task_,whichsol,_tmp_n,sub,viol);
        handle_res(res_);
      }
    }

    /// <summary>
    /// Same contract as getpviolcon, forwarded to MSK_XX_getdviolbarvar: sub and viol are both
    /// required, and viol must hold at least sub.Length entries.
    /// </summary>
    public void getdviolbarvar(soltype whichsol,int[] sub,double[] viol)
    {
      lock (this) {
        rescode res_;
        IntPtr task_ = Native;

        int _tmp_n = 0;
        int _tmp_n_dim0 = 0;
        int _tmp_n_1 = 0;

        if (sub != null) { {bool n_ = false;
          if (sub != null)
          {
            if (!n_)
              _tmp_n = sub.Length;
            else if (_tmp_n != sub.Length) throw new ArrayLengthException("getdviolbarvar","sub");
          }}}
        if (sub == null) throw new NullArrayException(@"Array argument ""sub"" may not be null");
        if (sub == null) throw new ArrayLengthException("getdviolbarvar","sub");
        if (viol == null) throw new NullArrayException(@"Array argument ""viol"" may not be null");
        if (viol == null) throw new ArrayLengthException("getdviolbarvar","viol");
        if (viol != null)
        {
          _tmp_n_dim0 = _tmp_n;
          _tmp_n_1 = _tmp_n_dim0;
          if (_tmp_n_1 > viol.Length) throw new ArrayLengthException("getdviolbarvar","viol");
        }
        
        res_ = MSK_XX_getdviolbarvar(task_,whichsol,_tmp_n,sub,viol);
        handle_res(res_);
      }
    }

    /// <summary>
    /// Same contract as getpviolcon, forwarded to MSK_XX_getdviolcones. Duplicate indices in sub
    /// are passed through as given.
    /// </summary>
    public void getdviolcones(soltype whichsol,int[] sub,double[] viol)
    {
      lock (this) {
        rescode res_;
        IntPtr task_ = Native;

        int _tmp_n = 0;
        int _tmp_n_dim0 = 0;
        int _tmp_n_1 = 0;

        if (sub != null) { {bool n_ = false;
          if (sub != null)
          {
            if (!n_)
              _tmp_n = sub.Length;
            else if (_tmp_n != sub.Length) throw new ArrayLengthException("getdviolcones","sub");
          }}}
        if (sub == null) throw new NullArrayException(@"Array argument ""sub"" may not be null");
        if (sub == null) throw new ArrayLengthException("getdviolcones","sub");
        if (viol == null) throw new NullArrayException(@"Array argument ""viol"" may not be null");
        if (viol == null) throw new ArrayLengthException("getdviolcones","viol");
        if (viol != null)
        {
          _tmp_n_dim0 = _tmp_n;
          _tmp_n_1 = _tmp_n_dim0;
          if (_tmp_n_1 > viol.Length) throw new ArrayLengthException("getdviolcones","viol");
        }
        
        res_ = MSK_XX_getdviolcones(task_,whichsol,_tmp_n,sub,viol);
        handle_res(res_);
      }
    }

    /// <summary>
    /// One native call assigns all eleven out values for whichsol. With no arrays involved, there
    /// is no validation before the call.
    /// </summary>
    public void getsolutioninfo(soltype whichsol,out double pobj,out double pviolcon,out double pviolvar,out double pviolbarvar,out double pviolcone,out double pviolitg,out double dobj,out double dviolcon,out double dviolvar,out double dviolbarvar,out double dviolcone)
    {
      lock (this) {
        rescode res_;
        IntPtr task_ = Native;

        // The out parameters are bound directly to the native call, so the caller reads them only
        // after handle_res has processed the result code.
        res_ = MSK_XX_getsolutioninfo(task_,whichsol,out pobj,out pviolcon,out pviolvar,out pviolbarvar,out pviolcone,out pviolitg,out dobj,out dviolcon,out dviolvar,out dviolbarvar,out dviolcone);
        handle_res(res_);
      }
    }

    /// <summary>
    /// Reads seven values for whichsol in one native call; as with getsolutioninfo, no argument
    /// checks are needed.
    /// </summary>
    public void getdualsolutionnorms(soltype whichsol,out double nrmy,out double nrmslc,out double nrmsuc,out double nrmslx,out double nrmsux,out double nrmsnx,out double nrmbars)
    {
      lock (this) {
        rescode res_;
        IntPtr task_ = Native;

        res_ = MSK_XX_getdualsolutionnorms(task_,whichsol,out nrmy,out nrmslc,out nrmsuc,out nrmslx,out nrmsux,out nrmsnx,out nrmbars);
        handle_res(res_);
      }
    }

    /// <summary>
    /// Reads three values for whichsol in one native call; they are assigned through the marshalled
    /// out parameters.
    /// </summary>
    public void getprimalsolutionnorms(soltype whichsol,out double nrmxc,out double nrmxx,out double nrmbarx)
    {
      lock (this) {
        rescode res_;
        IntPtr task_ = Native;

        res_ = MSK_XX_getprimalsolutionnorms(task_,whichsol,out nrmxc,out nrmxx,out nrmbarx);
        handle_res(res_);
      }
    }

    /// <summary>
    /// Unlike the put slices, values may be null here: the length check runs only for a non-null
    /// array, and null is handed to the native call as is. With first=0 and last=4, a non-null
    /// values needs at least 4 elements.
    /// </summary>
    public void getsolutionslice(soltype whichsol,solitem solitem,int first,int last,double[] values)
    {
      lock (this) {
        rescode res_;
        IntPtr task_ = Native;

        int values_numelt_ = 0;
        int values_0 = 0;

        // Because of this guard, a null values skips the length check entirely and goes straight
        // to MSK_XX_getsolutionslice together with solitem.
        if (values != null)
        { {int _tmp_values = (int) (last-first);
          values_numelt_ = _tmp_values;
          values_0 = values_numelt_;
          if (values_0 > values.Length) throw new ArrayLengthException("getsolutionslice","values");
        }}
        
        res_ = MSK_XX_getsolutionslice(task_,whichsol,solitem,first,last,values);
        handle_res(res_);
      }
    }

    /// <summary>
    /// Same optional-buffer rule as getsolutionslice: a non-null redcosts needs at least last-first
    /// elements, and null is passed through.
    /// </summary>
    public void getreducedcosts(soltype whichsol,int first,int last,double[] redcosts)
    {
      lock (this) {
        rescode res_;
        IntPtr task_ = Native;

        int redcosts_numelt_ = 0;
        int redcosts_0 = 0;

        if (redcosts != null)
        { {int _tmp_redcosts = (int) (last-first);
          redcosts_numelt_ = _tmp_redcosts;
          redcosts_0 = redcosts_numelt_;
          if (redcosts_0 > redcosts.Length) throw new ArrayLengthException("getreducedcosts","redcosts");
        }}
        
        res_ = MSK_XX_getreducedcosts(task_,whichsol,first,last,redcosts);
        handle_res(res_);
      }
    }

    /// <summary>
    /// Reading the string takes two native calls. The first gets the value's length; the second
    /// fills a buffer of that length plus one. The native side also reports the written length
    /// through len.
    /// </summary>
    public string getstrparam(sparam param,out int len)
    {
      lock (this) {
        rescode res_;
        IntPtr task_ = Native;

        int parvalue_len_ = 0;
        int _item = 1; int _tmp_parvalue;rescode _res_ = rescode.ok;
        sparam _tmp_param = param;
        // The length query must come first because the buffer below is sized from it. If it fails,
        // handle_res runs before any allocation.
        _res_ = MSK_XX_getstrparamlen(task_,_tmp_param,out _tmp_parvalue);
        handle_res(_res_);
        // _item adds one byte to the reported length, the usual room for a C string terminator. A
        // reported length of 10 gives an 11-byte buffer, and that same 11 is passed as the buffer
        // size.
        _tmp_parvalue = _item + _tmp_parvalue;
        int _tmp_parvalue_numelt_ = (int) (_tmp_parvalue);
        parvalue_len_ = _tmp_parvalue_numelt_; 
        int parvalue_0 = parvalue_len_;
        int parvalue_dim0 = parvalue_0;
        byte[] parvalue_ptr = new byte[parvalue_dim0];
        res_ = MSK_XX_getstrparam(task_,param,_tmp_parvalue,out len,parvalue_ptr);
        handle_res(res_);
        // The returned string comes entirely from decoding the byte buffer, and len is left as the
        // native call set it.
        return Utils.UTF8_to_String(parvalue_ptr);
      }
    }

    /// <summary>
    /// Same two-call sequence as the string-returning overload, but the result goes into the
    /// caller's StringBuilder.
    /// </summary>
    public void getstrparam(sparam param,out int len,[MarshalAs(UnmanagedType.I1)] System.Text.StringBuilder parvalue)
    {
      lock (this) {
        rescode res_;
        IntPtr task_ = Native;

        int parvalue_len_ = 0;
        int _item = 1; int _tmp_parvalue;rescode _res_ = rescode.ok;
        sparam _tmp_param = param;
        _res_ = MSK_XX_getstrparamlen(task_,_tmp_param,out _tmp_parvalue);
        handle_res(_res_);
        _tmp_parvalue = _item + _tmp_parvalue;
        int _tmp_parvalue_numelt_ = (int) (_tmp_parvalue);
        parvalue_len_ = _tmp_parvalue_numelt_; 
        int parvalue_0 = parvalue_len_;
        int parvalue_dim0 = parvalue_0;
        byte[] parvalue_ptr = new byte[parvalue_dim0];
        res_ = MSK_XX_getstrparam(task_,param,_tmp_parvalue,out len,parvalue_ptr);
        handle_res(res_);
        // Setting Length to 0 clears the builder, so it ends up holding only the fetched value,
        // not the old text with the new text added.
        parvalue.Length = 0;
        parvalue.Append(Utils.UTF8_to_String(parvalue_ptr));
      }
    }

    /// <summary>
    /// Returns the length directly; the overload below gives the same value through an out
    /// parameter.
    /// </summary>
    public int getstrparamlen(sparam param)
    {
      lock (this) {
        rescode res_;
        IntPtr task_ = Native;

        int len;
        res_ = MSK_XX_getstrparamlen(task_,param,out len);
        handle_res(res_);
        return len;
      }
    }

    /// <summary>
    /// Same query as the int-returning overload, with the length written straight into the caller's
    /// out variable.
    /// </summary>
    public void getstrparamlen(sparam param,out int len)
    {
      lock (this) {
        rescode res_;
        IntPtr task_ = Native;

        res_ = MSK_XX_getstrparamlen(task_,param,out len);
        handle_res(res_);
      }
    }

    /// <summary>
    /// Returns the name length that gettaskname also uses to size its buffer.
    /// </summary>
    public int gettasknamelen()
    {
      lock (this) {
        rescode res_;
        IntPtr task_ = Native;

        int len;
        res_ = MSK_XX_gettasknamelen(task_,out len);
        handle_res(res_);
        return len;
      }
    }

    /// <summary>
    /// Out-parameter form of gettasknamelen; same native call and result handling.
    /// </summary>
    public void gettasknamelen(out int len)
    {
      lock (this) {
        rescode res_;
        IntPtr task_ = Native;

        res_ = MSK_XX_gettasknamelen(task_,out len);
        handle_res(res_);
      }
    }

    /// <summary>
    /// Follows getstrparam: the name length is queried, one byte is added, and a buffer of that
    /// size is filled by MSK_XX_gettaskname and decoded as UTF-8. A length of 8 gives a 9-byte
    /// buffer.
    /// </summary>
    public string gettaskname()
    {
      lock (this) {
        rescode res_;
        IntPtr task_ = Native;

        int taskname_len_ = 0;
        int _item = 1; int _tmp_maxlen;rescode _res_ = rescode.ok;
        _res_ = MSK_XX_gettasknamelen(task_,out _tmp_maxlen);
        handle_res(_res_);
        // The buffer size passed to the native call is this incremented value, not the raw length.
        _tmp_maxlen = _item + _tmp_maxlen;
        int _tmp_taskname_numelt_ = (int) (_tmp_maxlen);
        taskname_len_ = _tmp_taskname_numelt_; 
        int taskname_0 = taskname_len_;
        int taskname_dim0 = taskname_0;
        byte[] taskname_ptr = new byte[taskname_dim0];
        res_ = MSK_XX_gettaskname(task_,_tmp_maxlen,taskname_ptr);
        handle_res(res_);
        return Utils.UTF8_to_String(taskname_ptr);
      }
    }

    /// <summary>
    /// StringBuilder form of gettaskname; the builder is cleared and then given the decoded name.
    /// </summary>
    public void gettaskname([MarshalAs(UnmanagedType.I1)] System.Text.StringBuilder taskname)
    {
      lock (this) {
        rescode res_;
        IntPtr task_ = Native;

        int taskname_len_ = 0;
        int _item = 1; int _tmp_maxlen;rescode _res_ = rescode.ok;
        _res_ = MSK_XX_gettasknamelen(task_,out _tmp_maxlen);
        handle_res(_res_);
        _tmp_maxlen = _item + _tmp_maxlen;
        int _tmp_taskname_numelt_ = (int) (_tmp_maxlen);
        taskname_len_ = _tmp_taskname_numelt_; 
        // A null builder is rejected with ArrayLengthException, not NullArrayException. This
        // happens after the length query and before the allocation and fetch, so one native call
        // has already run by then.
        if (taskname == null) throw new ArrayLengthException("gettaskname","taskname");
        int taskname_0 = taskname_len_;
        int taskname_dim0 = taskname_0;
        byte[] taskname_ptr = new byte[taskname_dim0];
        res_ = MSK_XX_gettaskname(task_,_tmp_maxlen,taskname_ptr);
        handle_res(res_);
        // The builder is cleared before the append, so any earlier content is replaced.
        taskname.Length = 0;
        taskname.Append(Utils.UTF8_to_String(taskname_ptr));
      }
    }

    /// <summary>
    /// Returns the type of variable j from a single native call; the index is not checked here.
    /// </summary>
    public variabletype getvartype (int j)
    {
      lock (this) {
        rescode res_;
        IntPtr task_ = Native;

        variabletype vartype;
        res_ = MSK_XX_getvartype(task_,j,out vartype);
        handle_res(res_);
        return vartype;
      }
    }

    /// <summary>
    /// Same native call as the returning overload, with the type written to the out parameter.
    /// </summary>
    public void getvartype (int j, out variabletype vartype)
    {
      lock (this) {
        rescode res_;
        IntPtr task_ = Native;

        res_ = MSK_XX_getvartype(task_,j,out vartype);
        handle_res(res_);
      }
    }

    /// <summary>
    /// The count passed to the native call is subj.Length, and subj must be non-null. vartype is
    /// optional: when present, it needs at least one slot per index, e.g. subj of length 4 needs
    /// vartype of 4 or more. When null, it is passed through unchanged.
    /// </summary>
    public void getvartypelist(int[] subj,variabletype[] vartype)
    {
      lock (this) {
        rescode res_;
        IntPtr task_ = Native;

        int _tmp_num = 0;
        int _tmp_num_dim0 = 0;
        int _tmp_num_1 = 0;

        if (subj != null) { {bool num_ = false;
          if (subj != null)
          {
            if (!num_)
              { _tmp_num = subj.Length; num_ = true; }
            else if (_tmp_num != subj.Length) throw new ArrayLengthException("getvartypelist","subj");
          }}}
        if (subj == null) throw new NullArrayException(@"Array argument ""subj"" may not be null");
        if (subj == null) throw new ArrayLengthException("getvartypelist","subj");
        // This guard means a null vartype skips the length check and reaches MSK_XX_getvartypelist
        // as null.
        if (vartype != null)
        {
          _tmp_num_dim0 = _tmp_num;
          _tmp_num_1 = _tmp_num_dim0;
          if (_tmp_num_1 > vartype.Length) throw new ArrayLengthException("getvartypelist","vartype");
        }
        
        // _tmp_num is already an int, so the cast here does not change its value.
        res_ = MSK_XX_getvartypelist(task_,(int)_tmp_num,subj,vartype);
        handle_res(res_);
      }
    }

    /// <summary>
    /// The constraint and variable counts are derived from the array lengths instead of being
    /// passed in, so they always agree with the arrays. maxnumcon and maxnumvar go to the native
    /// call unchanged.
    /// </summary>
    public void inputdata(int maxnumcon,int maxnumvar,double[] c,double cfix,int[] aptrb,int[] aptre,int[] asub,double[] aval,boundkey[] bkc,double[] blc,double[] buc,boundkey[] bkx,double[] blx,double[] bux)
    {
      lock (this) {
        rescode res_;
        IntPtr task_ = Native;

        int _tmp_numcon = 0;
        int _tmp_numvar = 0;

        // numcon is the length of the first non-null array among buc, blc and bkc, in that order.
        // Each later non-null one must match exactly. For example, buc of 3, blc of 3 and bkc of 2
        // throws for bkc.
        if (buc != null  || blc != null  || bkc != null ) { {bool numcon_ = false;
          if (buc != null)
          {
            if (!numcon_)
              { _tmp_numcon = buc.Length; numcon_ = true; }
            else if (_tmp_numcon != buc.Length) throw new ArrayLengthException("inputdata","buc");
          }
          if (blc != null)
          {
            if (!numcon_)
              { _tmp_numcon = blc.Length; numcon_ = true; }
            else if (_tmp_numcon != blc.Length) throw new ArrayLengthException("inputdata","blc");
          }
          if (bkc != null)
          {
            if (!numcon_)
              { _tmp_numcon = bkc.Length; numcon_ = true; }
            else if (_tmp_numcon != bkc.Length) throw new ArrayLengthException("inputdata","bkc");
          }}}
        // numvar is taken the same way, from the first non-null array among c, bux, blx, bkx,
        // aptrb and aptre. c counts toward numvar but is never required, so with c null the count
        // comes from bux.
        if (c != null  || bux != null  || blx != null  || bkx != null  || aptrb != null  || aptre != null ) { {bool numvar_ = false;
          if (c != null)
          {
            if (!numvar_)
              { _tmp_numvar = c.Length; numvar_ = true; }
            else if (_tmp_numvar != c.Length) throw new ArrayLengthException("inputdata","c");
          }
          if (bux != null)
          {
            if (!numvar_)
              { _tmp_numvar = bux.Length; numvar_ = true; }
            else if (_tmp_numvar != bux.Length) throw new ArrayLengthException("inputdata","bux");
          }
          if (blx != null)
          {
            if (!numvar_)
              { _tmp_numvar = blx.Length; numvar_ = true; }
            else if (_tmp_numvar != blx.Length) throw new ArrayLengthException("inputdata","blx");
          }
          if (bkx != null)
          {
            if (!numvar_)
              { _tmp_numvar = bkx.Length; numvar_ = true; }
            else if (_tmp_numvar != bkx.Length) throw new ArrayLengthException("inputdata","bkx");
          }
          if (aptrb != null)
          {
            if (!numvar_)
              { _tmp_numvar = aptrb.Length; numvar_ = true; }
            else if (_tmp_numvar != aptrb.Length) throw new ArrayLengthException("inputdata","aptrb");
          }
          if (aptre != null)
          {
            if (!numvar_)
              { _tmp_numvar = aptre.Length; numvar_ = true; }
            else if (_tmp_numvar != aptre.Length) throw new ArrayLengthException("inputdata","aptre");
          }}}
        // The null checks run after both length groups. A length mismatch among present arrays is
        // therefore reported before a missing array, and a null array that was skipped during
        // grouping is rejected here.
        if (aptrb == null) throw new NullArrayException(@"Array argument ""aptrb"" may not be null");
        if (aptrb == null) throw new ArrayLengthException("inputdata","aptrb");
        if (aptre == null) throw new NullArrayException(@"Array argument ""aptre"" may not be null");
        if (aptre == null) throw new ArrayLengthException("inputdata","aptre");
        // asub and aval must be non-null, but their lengths are not checked in this method; their
        // consistency with aptrb and aptre is left to the native call.
        if (asub == null) throw new NullArrayException(@"Array argument ""asub"" may not be null");
        if (asub == null) throw new ArrayLengthException("inputdata","asub");
        if (aval == null) throw new NullArrayException(@"Array argument ""aval"" may not be null");
        if (aval == null) throw new ArrayLengthException("inputdata","aval");
        if (bkc == null) throw new NullArrayException(@"Array argument ""bkc"" may not be null");
        if (bkc == null) throw new ArrayLengthException("inputdata","bkc");
        if (blc == null) throw new NullArrayException(@"Array argument ""blc"" may not be null");
        if (blc == null) throw new ArrayLengthException("inputdata","blc");
        if (buc == null) throw new NullArrayException(@"Array argument ""buc"" may not be null");
        if (buc == null) throw new ArrayLengthException("inputdata","buc");
        if (bkx == null) throw new NullArrayException(@"Array argument ""bkx"" may not be null");
        if (bkx == null) throw new ArrayLengthException("inputdata","bkx");
        if (blx == null) throw new NullArrayException(@"Array argument ""blx"" may not be null");
        if (blx == null) throw new ArrayLengthException("inputdata","blx");
        if (bux == null) throw new NullArrayException(@"Array argument ""bux"" may not be null");
        if (bux == null) throw new ArrayLengthException("inputdata","bux");
        
        // Only the derived _tmp_numcon and _tmp_numvar describe the array sizes to the native
        // side. cfix is forwarded as given, and c may be null at this point.
        res_ = MSK_XX_inputdata(task_,maxnumcon,maxnumvar,_tmp_numcon,_tmp_numvar,c,cfix,aptrb,aptre,asub,aval,bkc,blc,buc,bkx,blx,bux);
        handle_res(res_);
      }
    }


    #pragma warning restore 1591
    
  }
}
