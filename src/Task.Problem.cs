using System;
using System.Runtime.InteropServices;
namespace evnerel
{
  /// <summary>
  /// Task plumbing (construction, disposal, result handling, streams, callbacks) and the plain
  /// wrappers that the modelling layer calls.
  /// </summary>
  public partial class Task : System.IDisposable
  {
    /// <summary>
    /// The environment the task was made from; held so that it is not finalized (and the native
    /// environment deleted) while the native task still points at it.
    /// </summary>
    private Env env_ref;
    /// <summary>
    /// Progress callback set with set_Progress(Progress); kept apart from pgsCB (set through
    /// ProgressCB), so that a user callback and the model's break callback both run.
    /// </summary>
    private Progress userPgsCB;
    /// <summary>
    /// An exception thrown by a managed callback while native code was running on this thread.
    /// It cannot cross the native frames, so it is held here and rethrown by the next handle_res.
    /// </summary>
    [ThreadStatic] private static System.Exception pendingCallbackException;

    #region Construction and disposal
    /// <summary>
    /// Creates a task in env (null means no environment) with room for maxnumcon constraints
    /// and maxnumvar variables.
    /// </summary>
    public Task(Env env, int maxnumcon, int maxnumvar)
    {
      IntPtr env_ = env == null ? IntPtr.Zero : env.Native;
      rescode res_ = MSK_XX_maketask(env_, maxnumcon, maxnumvar, out native_task);
      if (res_ != rescode.ok)
      {
        native_task = IntPtr.Zero;
        throw new Error(res_, "Failed to create the task");
      }
      env_ref = env;
      init_plumbing();
    }

    /// <summary>
    /// Creates an independent copy of task's problem data. Streams and callbacks are not copied.
    /// </summary>
    public Task(Task task)
    {
      if (task == null)
        throw new NullArrayException("Argument \"task\" cannot be null");
      lock (task)
      {
        rescode res_ = MSK_XX_clonetask(task.Native, out native_task);
        if (res_ != rescode.ok)
          native_task = IntPtr.Zero;
        task.handle_res(res_);
        env_ref = task.env_ref;
      }
      init_plumbing();
    }

    private void init_plumbing()
    {
      strmCB = new Stream[4];
      strmHandle = new GCHandle[4];
      dinf_data = new double[num_dinfitem];
      iinf_data = new int[num_iinfitem];
      liinf_data = new long[num_liinfitem];
      // Weak, so an undisposed task can still be collected and finalized; native code only uses
      // the handle while a call on this task (which keeps it alive) is running.
      task_handle = GCHandle.Alloc(this, GCHandleType.Weak);
      callbackHandle = task_handle;
    }

    ~Task()
    {
      release(false);
    }

    /// <summary>
    /// Deletes the native task after unlinking its streams and callback, and frees every handle.
    /// Safe to call more than once.
    /// </summary>
    public void Dispose()
    {
      lock (this)
      {
        release(true);
      }
      GC.SuppressFinalize(this);
    }

    private void release(bool unlink)
    {
      if (native_task != IntPtr.Zero)
      {
        if (unlink)
        {
          for (int i = 0; i < 4; ++i)
            if (strmCB != null && strmCB[i] != null)
            {
              MSK_XX_unlinkfuncfromtaskstream(native_task, (streamtype)i);
              strmCB[i].disconnect();
              strmCB[i] = null;
            }
          MSK_XX_putcallbackfunc(native_task, null, IntPtr.Zero);
        }
        MSK_XX_deletetask(ref native_task);
        native_task = IntPtr.Zero;
      }
      if (strmHandle != null)
        for (int i = 0; i < strmHandle.Length; ++i)
          if (strmHandle[i].IsAllocated) strmHandle[i].Free();
      if (strmFuncHandle.IsAllocated) strmFuncHandle.Free();
      if (callbackFuncHandle.IsAllocated) callbackFuncHandle.Free();
      // callbackHandle is the same handle as task_handle; it is freed once, below.
      callbackHandle = default(GCHandle);
      if (task_handle.IsAllocated) task_handle.Free();
      pgsCB = null; userPgsCB = null; dataCB = null; numcbs = 0;
    }

    /// <summary>
    /// The native task handle; IntPtr.Zero after Dispose.
    /// </summary>
    internal IntPtr Native
    {
      get { return native_task; }
    }
    #endregion

    #region Result handling
    /// <summary>
    /// Does nothing for ok. Otherwise throws Warning (warning class) or Error (anything else)
    /// with the code and the task's last message, when that message belongs to this code. A
    /// pending exception from a managed callback is rethrown first.
    /// </summary>
    private void handle_res(rescode res)
    {
      System.Exception pending = pendingCallbackException;
      if (pending != null)
      {
        pendingCallbackException = null;
        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(pending).Throw();
      }
      if (res == rescode.ok)
        return;
      string msg = null;
      rescode lastcode;
      ulong msglen;
      if (native_task != IntPtr.Zero &&
          MSK_XX_getlasterror64(native_task, out lastcode, 0, out msglen, null) == rescode.ok &&
          lastcode == res)
      {
        byte[] buf = new byte[msglen + 1];
        if (MSK_XX_getlasterror64(native_task, out lastcode, (ulong)buf.Length, out msglen, buf) == rescode.ok)
          msg = System.Text.Encoding.UTF8.GetString(buf, 0, (int)Math.Min(msglen, (ulong)buf.Length - 1));
      }
      rescodetype rc;
      if (MSK_XX_getresponseclass(res, out rc) != rescode.ok)
        rc = rescodetype.unk;
      if (rc == rescodetype.wrn)
        throw new Warning(res, msg);
      throw new Error(res, msg);
    }
    #endregion

    #region Streams
    /// <summary>
    /// Sends the text of whichstream to stream; null unlinks it.
    /// </summary>
    public void set_Stream(streamtype whichstream, Stream stream)
    {
      lock (this)
      {
        int s = (int)whichstream;
        if (s < 0 || s >= strmCB.Length)
          throw new Error(rescode.err_index, "Invalid stream type " + s);
        IntPtr task_ = Native;
        if (strmCB[s] != null)
        {
          int r = MSK_XX_unlinkfuncfromtaskstream(task_, whichstream);
          strmCB[s].disconnect();
          strmCB[s] = null;
          if (strmHandle[s].IsAllocated) strmHandle[s].Free();
          handle_res((rescode)r);
        }
        if (stream == null)
          return;
        unsafe
        {
          if (!strmFuncHandle.IsAllocated)
            strmFuncHandle = GCHandle.Alloc(new StreamCBType(stream_dispatch));
        }
        strmHandle[s] = GCHandle.Alloc(stream);
        strmCB[s] = stream;
        rescode res_ = MSK_XX_linkfunctotaskstream(task_, whichstream, GCHandle.ToIntPtr(strmHandle[s]),
                                                    (StreamCBType)strmFuncHandle.Target);
        if (res_ != rescode.ok)
        {
          strmCB[s] = null;
          strmHandle[s].Free();
        }
        else
          stream.connect(this, whichstream);
        handle_res(res_);
      }
    }

    private static unsafe void stream_dispatch(IntPtr handle, byte* msg)
    {
      try
      {
        Stream s = GCHandle.FromIntPtr(handle).Target as Stream;
        if (s != null)
          s.streamCB(Utils.UTF8_to_String(msg));
      }
      catch (System.Exception e)
      {
        if (pendingCallbackException == null) pendingCallbackException = e;
      }
    }
    #endregion

    #region Progress callbacks
    /// <summary>
    /// The progress callback the model uses (its break callback); null removes it. It runs
    /// alongside those set with set_Progress.
    /// </summary>
    public Progress ProgressCB
    {
      set { lock (this) { pgsCB = value; update_callback(); } }
    }

    /// <summary>
    /// A progress callback called during optimize; a non-zero return stops it. null removes it.
    /// </summary>
    public void set_Progress(Progress callback)
    {
      lock (this) { userPgsCB = callback; update_callback(); }
    }

    /// <summary>
    /// A callback called during optimize with the current information items; a non-zero return
    /// stops it. null removes it.
    /// </summary>
    public void set_Progress(DataCallback callback)
    {
      lock (this) { dataCB = callback; update_callback(); }
    }

    /// <summary>
    /// Registers the native callback while any managed callback is set, and removes it otherwise.
    /// </summary>
    private void update_callback()
    {
      IntPtr task_ = Native;
      numcbs = (pgsCB != null ? 1 : 0) + (userPgsCB != null ? 1 : 0) + (dataCB != null ? 1 : 0);
      int r;
      if (numcbs > 0)
      {
        unsafe
        {
          if (!callbackFuncHandle.IsAllocated)
            callbackFuncHandle = GCHandle.Alloc(new CallbackType(progress_dispatch));
        }
        r = MSK_XX_putcallbackfunc(task_, (CallbackType)callbackFuncHandle.Target, GCHandle.ToIntPtr(callbackHandle));
      }
      else
        r = MSK_XX_putcallbackfunc(task_, null, IntPtr.Zero);
      handle_res((rescode)r);
    }

    /// <summary>
    /// Calls every callback that is set and returns 1 (stop) if any of them returns non-zero or
    /// throws.
    /// </summary>
    private static unsafe int progress_dispatch(IntPtr ignore_task, IntPtr handle, callbackcode caller,
                                                double* dinf, int* iinf, long* liinf)
    {
      try
      {
        Task t = GCHandle.FromIntPtr(handle).Target as Task;
        if (t == null)
          return 0;
        int stop = 0;
        Progress p = t.pgsCB, up = t.userPgsCB;
        DataCallback d = t.dataCB;
        if (p != null && p.progressCB(caller) != 0) stop = 1;
        if (up != null && up.progressCB(caller) != 0) stop = 1;
        if (d != null)
        {
          for (int i = 0; i < t.dinf_data.Length; ++i) t.dinf_data[i] = dinf != null ? dinf[i] : 0.0;
          for (int i = 0; i < t.iinf_data.Length; ++i) t.iinf_data[i] = iinf != null ? iinf[i] : 0;
          for (int i = 0; i < t.liinf_data.Length; ++i) t.liinf_data[i] = liinf != null ? liinf[i] : 0;
          if (d.callback(caller, t.dinf_data, t.iinf_data, t.liinf_data) != 0) stop = 1;
        }
        return stop;
      }
      catch (System.Exception e)
      {
        if (pendingCallbackException == null) pendingCallbackException = e;
        return 1;
      }
    }
    #endregion

    #region Information items and sizes
    public double getdouinf(dinfitem whichdinf)
    {
      lock (this)
      {
        double dvalue;
        rescode res_ = MSK_XX_getdouinf(Native, whichdinf, out dvalue);
        handle_res(res_);
        return dvalue;
      }
    }

    public int getintinf(iinfitem whichiinf)
    {
      lock (this)
      {
        int ivalue;
        rescode res_ = MSK_XX_getintinf(Native, whichiinf, out ivalue);
        handle_res(res_);
        return ivalue;
      }
    }

    public long getlintinf(liinfitem whichliinf)
    {
      lock (this)
      {
        long ivalue;
        rescode res_ = MSK_XX_getlintinf(Native, whichliinf, out ivalue);
        handle_res(res_);
        return ivalue;
      }
    }

    public int getnumvar()
    {
      lock (this)
      {
        int n;
        rescode res_ = MSK_XX_getnumvar(Native, out n);
        handle_res(res_);
        return n;
      }
    }

    public int getnumcon()
    {
      lock (this)
      {
        int n;
        rescode res_ = MSK_XX_getnumcon(Native, out n);
        handle_res(res_);
        return n;
      }
    }

    public int getnumcone()
    {
      lock (this)
      {
        int n;
        rescode res_ = MSK_XX_getnumcone(Native, out n);
        handle_res(res_);
        return n;
      }
    }

    public int getnumbarvar()
    {
      lock (this)
      {
        int n;
        rescode res_ = MSK_XX_getnumbarvar(Native, out n);
        handle_res(res_);
        return n;
      }
    }

    /// <summary>
    /// Dimension of the semidefinite variable j.
    /// </summary>
    public int getdimbarvarj(int j)
    {
      lock (this)
      {
        int dim;
        rescode res_ = MSK_XX_getdimbarvarj(Native, j, out dim);
        handle_res(res_);
        return dim;
      }
    }
    #endregion

    #region Problem data
    private static void notnull(object a, string name)
    {
      if (a == null)
        throw new NullArrayException("Array argument \"" + name + "\" cannot be null");
    }

    /// <summary>
    /// Replaces the rows sub[i] of A; row sub[i] takes asub/aval[ptrb[i]..ptre[i]).
    /// </summary>
    public void putarowlist(int[] sub, long[] ptrb, long[] ptre, int[] asub, double[] aval)
    {
      lock (this)
      {
        notnull(sub, "sub"); notnull(ptrb, "ptrb"); notnull(ptre, "ptre");
        notnull(asub, "asub"); notnull(aval, "aval");
        int num = sub.Length;
        if (ptrb.Length != num) throw new ArrayLengthException("putarowlist", "ptrb");
        if (ptre.Length != num) throw new ArrayLengthException("putarowlist", "ptre");
        // The native side reads asub and aval up to the largest ptre.
        foreach (long e in ptre)
        {
          if (e > asub.Length) throw new ArrayLengthException("putarowlist", "asub");
          if (e > aval.Length) throw new ArrayLengthException("putarowlist", "aval");
        }
        IntPtr task_ = Native;
        rescode res_ = MSK_XX_putarowlist64(task_, num, sub, ptrb, ptre, asub, aval);
        handle_res(res_);
      }
    }

    /// <summary>
    /// Sets a[subi[k], subj[k]] = valij[k].
    /// </summary>
    public void putaijlist(int[] subi, int[] subj, double[] valij)
    {
      lock (this)
      {
        notnull(subi, "subi"); notnull(subj, "subj"); notnull(valij, "valij");
        long num = subi.Length;
        if (subj.Length != num) throw new ArrayLengthException("putaijlist", "subj");
        if (valij.Length != num) throw new ArrayLengthException("putaijlist", "valij");
        IntPtr task_ = Native;
        rescode res_ = MSK_XX_putaijlist64(task_, num, subi, subj, valij);
        handle_res(res_);
      }
    }

    /// <summary>
    /// Sets c[subj[k]] = val[k].
    /// </summary>
    public void putclist(int[] subj, double[] val)
    {
      lock (this)
      {
        notnull(subj, "subj"); notnull(val, "val");
        int num = subj.Length;
        if (val.Length != num) throw new ArrayLengthException("putclist", "val");
        IntPtr task_ = Native;
        rescode res_ = MSK_XX_putclist(task_, num, subj, val);
        handle_res(res_);
      }
    }

    public void putcfix(double cfix)
    {
      lock (this)
      {
        rescode res_ = MSK_XX_putcfix(Native, cfix);
        handle_res(res_);
      }
    }

    public void putobjsense(objsense sense)
    {
      lock (this)
      {
        rescode res_ = MSK_XX_putobjsense(Native, sense);
        handle_res(res_);
      }
    }

    /// <summary>
    /// Removes the variables in subset; later variables move down.
    /// </summary>
    public void removevars(int[] subset)
    {
      lock (this)
      {
        notnull(subset, "subset");
        rescode res_ = MSK_XX_removevars(Native, subset.Length, subset);
        handle_res(res_);
      }
    }

    public void putvarboundlist(int[] sub, boundkey[] bkx, double[] blx, double[] bux)
    {
      lock (this)
      {
        notnull(sub, "sub"); notnull(bkx, "bkx"); notnull(blx, "blx"); notnull(bux, "bux");
        int num = sub.Length;
        if (bkx.Length != num) throw new ArrayLengthException("putvarboundlist", "bkx");
        if (blx.Length != num) throw new ArrayLengthException("putvarboundlist", "blx");
        if (bux.Length != num) throw new ArrayLengthException("putvarboundlist", "bux");
        rescode res_ = MSK_XX_putvarboundlist(Native, num, sub, bkx, blx, bux);
        handle_res(res_);
      }
    }

    public void putconboundlist(int[] sub, boundkey[] bkc, double[] blc, double[] buc)
    {
      lock (this)
      {
        notnull(sub, "sub"); notnull(bkc, "bkc"); notnull(blc, "blc"); notnull(buc, "buc");
        int num = sub.Length;
        if (bkc.Length != num) throw new ArrayLengthException("putconboundlist", "bkc");
        if (blc.Length != num) throw new ArrayLengthException("putconboundlist", "blc");
        if (buc.Length != num) throw new ArrayLengthException("putconboundlist", "buc");
        rescode res_ = MSK_XX_putconboundlist(Native, num, sub, bkc, blc, buc);
        handle_res(res_);
      }
    }

    public void appendvars(int num)
    {
      lock (this)
      {
        rescode res_ = MSK_XX_appendvars(Native, num);
        handle_res(res_);
      }
    }

    public void appendcons(int num)
    {
      lock (this)
      {
        rescode res_ = MSK_XX_appendcons(Native, num);
        handle_res(res_);
      }
    }

    /// <summary>
    /// Appends one semidefinite variable per entry of dim, of that dimension.
    /// </summary>
    public void appendbarvars(int[] dim)
    {
      lock (this)
      {
        notnull(dim, "dim");
        rescode res_ = MSK_XX_appendbarvars(Native, dim.Length, dim);
        handle_res(res_);
      }
    }

    /// <summary>
    /// Appends a cone whose nummem members are the variables j, j+1, ...
    /// </summary>
    public void appendconeseq(conetype ct, double conepar, int nummem, int j)
    {
      lock (this)
      {
        rescode res_ = MSK_XX_appendconeseq(Native, ct, conepar, nummem, j);
        handle_res(res_);
      }
    }

    /// <summary>
    /// Replaces cone k by a cone of type ct with parameter conepar and members submem.
    /// </summary>
    public void putcone(int k, conetype ct, double conepar, int[] submem)
    {
      lock (this)
      {
        notnull(submem, "submem");
        rescode res_ = MSK_XX_putcone(Native, k, ct, conepar, submem.Length, submem);
        handle_res(res_);
      }
    }
    #endregion

    #region Names
    /// <summary>
    /// Checks and converts the arguments of the generate*names calls; sp may be null, otherwise
    /// it holds one entry per index.
    /// </summary>
    private static byte[] namesargs(string func, int[] sub, string subname, string fmt, int[] dims, long[] sp)
    {
      notnull(sub, subname); notnull(fmt, "fmt"); notnull(dims, "dims");
      if (sp != null && sp.Length < sub.Length)
        throw new ArrayLengthException(func, "sp");
      return Utils.String_to_UTF8(fmt);
    }

    /// <summary>
    /// Names the variables subj from the format fmt and the index shape dims (sp: their linear
    /// positions in that shape, or null for 0, 1, ...).
    /// </summary>
    public void generatevarnames(int[] subj, string fmt, int[] dims, long[] sp)
    {
      lock (this)
      {
        byte[] fmt_ = namesargs("generatevarnames", subj, "subj", fmt, dims, sp);
        rescode res_ = MSK_XX_generatevarnames(Native, subj.Length, subj, fmt_, dims.Length, dims, sp);
        handle_res(res_);
      }
    }

    public void generateconnames(int[] subi, string fmt, int[] dims, long[] sp)
    {
      lock (this)
      {
        byte[] fmt_ = namesargs("generateconnames", subi, "subi", fmt, dims, sp);
        rescode res_ = MSK_XX_generateconnames(Native, subi.Length, subi, fmt_, dims.Length, dims, sp);
        handle_res(res_);
      }
    }

    public void generateconenames(int[] subk, string fmt, int[] dims, long[] sp)
    {
      lock (this)
      {
        byte[] fmt_ = namesargs("generateconenames", subk, "subk", fmt, dims, sp);
        rescode res_ = MSK_XX_generateconenames(Native, subk.Length, subk, fmt_, dims.Length, dims, sp);
        handle_res(res_);
      }
    }

    public void putconname(int i, string name)
    {
      lock (this)
      {
        notnull(name, "name");
        rescode res_ = MSK_XX_putconname(Native, i, Utils.String_to_UTF8(name));
        handle_res(res_);
      }
    }

    public void putvarname(int j, string name)
    {
      lock (this)
      {
        notnull(name, "name");
        rescode res_ = MSK_XX_putvarname(Native, j, Utils.String_to_UTF8(name));
        handle_res(res_);
      }
    }

    public void putconename(int j, string name)
    {
      lock (this)
      {
        notnull(name, "name");
        rescode res_ = MSK_XX_putconename(Native, j, Utils.String_to_UTF8(name));
        handle_res(res_);
      }
    }

    public void putbarvarname(int j, string name)
    {
      lock (this)
      {
        notnull(name, "name");
        rescode res_ = MSK_XX_putbarvarname(Native, j, Utils.String_to_UTF8(name));
        handle_res(res_);
      }
    }
    #endregion

    #region Optimization and solutions
    /// <summary>
    /// Solves the problem and returns the termination code (ok, or the reason it stopped early).
    /// </summary>
    public rescode optimize()
    {
      lock (this)
      {
        rescode trmcode;
        rescode res_ = MSK_XX_optimizetrm(Native, out trmcode);
        handle_res(res_);
        return trmcode;
      }
    }

    public void solutionsummary(streamtype whichstream)
    {
      lock (this)
      {
        rescode res_ = MSK_XX_solutionsummary(Native, whichstream);
        handle_res(res_);
      }
    }

    /// <summary>
    /// isdef is non-zero when solution whichsol is defined.
    /// </summary>
    public void solutiondef(soltype whichsol, out int isdef)
    {
      lock (this)
      {
        rescode res_ = MSK_XX_solutiondef(Native, whichsol, out isdef);
        handle_res(res_);
      }
    }

    private static void minlen(System.Array a, int n, string name)
    {
      if (a != null && a.Length < n)
        throw new ArrayLengthException("getsolution", name);
    }

    /// <summary>
    /// Reads solution whichsol. Any array may be null (not read); a non-null one must hold one
    /// entry per constraint (skc, xc, y, slc, suc), variable (skx, xx, slx, sux, snx) or cone (skn).
    /// </summary>
    public void getsolution(soltype whichsol, out prosta prosta, out solsta solsta,
                            stakey[] skc, stakey[] skx, stakey[] skn,
                            double[] xc, double[] xx, double[] y, double[] slc, double[] suc,
                            double[] slx, double[] sux, double[] snx)
    {
      lock (this)
      {
        IntPtr task_ = Native;
        rescode res_;
        int numcon = 0, numvar = 0, numcone = 0;
        res_ = MSK_XX_getnumcon(task_, out numcon); handle_res(res_);
        res_ = MSK_XX_getnumvar(task_, out numvar); handle_res(res_);
        res_ = MSK_XX_getnumcone(task_, out numcone); handle_res(res_);
        minlen(skc, numcon, "skc"); minlen(xc, numcon, "xc"); minlen(y, numcon, "y");
        minlen(slc, numcon, "slc"); minlen(suc, numcon, "suc");
        minlen(skx, numvar, "skx"); minlen(xx, numvar, "xx"); minlen(slx, numvar, "slx");
        minlen(sux, numvar, "sux"); minlen(snx, numvar, "snx");
        minlen(skn, numcone, "skn");
        res_ = MSK_XX_getsolution(task_, whichsol, out prosta, out solsta, skc, skx, skn,
                                  xc, xx, y, slc, suc, slx, sux, snx);
        handle_res(res_);
      }
    }

    public void getprimalobj(soltype whichsol, out double primalobj)
    {
      lock (this)
      {
        rescode res_ = MSK_XX_getprimalobj(Native, whichsol, out primalobj);
        handle_res(res_);
      }
    }

    public void getdualobj(soltype whichsol, out double dualobj)
    {
      lock (this)
      {
        rescode res_ = MSK_XX_getdualobj(Native, whichsol, out dualobj);
        handle_res(res_);
      }
    }

    /// <summary>
    /// Writes the problem to filename; the extension selects the format.
    /// </summary>
    public void writedata(string filename)
    {
      lock (this)
      {
        notnull(filename, "filename");
        rescode res_ = MSK_XX_writedata(Native, Utils.String_to_UTF8(filename));
        handle_res(res_);
      }
    }
    #endregion
  }
}
