namespace evnerel {
  /// <summary>
  /// Contains all EVNEREL data and optimization routines. More information about usage of the Task object is in the Optimizer reference.
  /// </summary>
  public partial class Task : System.IDisposable
  {
    /// <summary>
    /// Appends a general square symmetric matrix to the storage of symmetric matrices.
    /// The matrix is input in sparse form, with the entries subi, subj, valij. The
    /// indices within the triplets need not be unique and may be arbitrarily ordered.
    /// </summary>
    /// <param name="dims">
    /// Dimension of the appended symmetric matrices.
    /// </param>
    /// <param name="nz">
    /// Number of non-zeros in the input matrices.
    /// </param>
    /// <param name="subi">
    /// Row subscripts of the input matrices.
    /// </param>
    /// <param name="subj">
    /// Column subscripts of the input matrices.
    /// </param>
    /// <param name="valij">
    /// Values of the input matrices.
    /// </param>
    /// <param name="idx">
    /// An array of returned indices of the appended matrices.
    /// </param>
    public void appendsparsesymmatlist(int[] dims,long[] nz,int[] subi,int[] subj,double[] valij,long[] idx)
    {
      // Every entry point locks on the task object, so calls that share one native task handle run
      // one at a time and never interleave their native calls.
      lock(this)
      {
        // The native result code starts as ok and is overwritten by the native call; handle_res
        // turns any non-ok code into an exception.
        rescode res_ = rescode.ok;
        
        // Native is the unmanaged task handle that every native call in this class receives as its
        // first argument.
        System.IntPtr task_ = Native;
        // num is the number of matrices handed to the native call, and also the number of entries
        // written into idx.
        int num = 0;
        
        // The matrix count comes from the array lengths. When both dims and nz are given, their
        // lengths must agree.
        if ((dims != null || nz != null))
        {
          bool param_err=false;
          
          if (dims != null)
          {
            if (!param_err)
              { num = dims.Length; param_err = true; }
            else if (num != dims.Length) throw new ArrayLengthException("appendsparsesymmatlist","dims");
          }
          
          if (nz != null)
          {
            if (!param_err)
              { num = nz.Length; param_err = true; }
            else if (num != nz.Length) throw new ArrayLengthException("appendsparsesymmatlist","nz");
          }
          
        }
        // The null checks run after the count is taken, so a null dims or nz is reported here as a
        // NullArrayException.
        if (dims == null) throw new NullArrayException("Array argument \"dims\" may not be null");
        if (dims == null) throw new ArrayLengthException("appendsparsesymmatlist","dims");
        if (nz == null) throw new NullArrayException("Array argument \"nz\" may not be null");
        if (nz == null) throw new ArrayLengthException("appendsparsesymmatlist","nz");
        if (subi == null) throw new NullArrayException("Array argument \"subi\" may not be null");
        if (subi == null) throw new ArrayLengthException("appendsparsesymmatlist","subi");
        // The triplet arrays are shared by all matrices, one after another, so their needed length
        // is the sum of nz over all matrices. For example, nz = {4, 2} needs at least 6 entries in
        // subi, subj and valij. Longer arrays are accepted.
        if (subi != null)
        {
          // The sum is kept in a long so that large per-matrix counts add up without the 32-bit
          // limit that array lengths have.
          long totalnz = 0;
          foreach (long v in nz)
            totalnz += v;
          // Only a shortfall is rejected, and a surplus is allowed. With a total of 6 and
          // subi.Length of 5 this throws, and with 8 it passes.
          if (totalnz > subi.Length)
            throw new ArrayLengthException("appendsparsesymmatlist","subi");
          
        }
        if (subj == null) throw new NullArrayException("Array argument \"subj\" may not be null");
        if (subj == null) throw new ArrayLengthException("appendsparsesymmatlist","subj");
        // subj gets the same summed requirement as subi, recomputed from nz.
        if (subj != null)
        {
          long totalnz = 0;
          foreach (long v in nz)
            totalnz += v;
          if (totalnz > subj.Length)
            throw new ArrayLengthException("appendsparsesymmatlist","subj");
          
        }
        if (valij == null) throw new NullArrayException("Array argument \"valij\" may not be null");
        if (valij == null) throw new ArrayLengthException("appendsparsesymmatlist","valij");
        // valij must hold one value per triplet, so it too needs at least the sum of nz entries.
        if (valij != null)
        {
          long totalnz = 0;
          foreach (long v in nz)
            totalnz += v;
          if (totalnz > valij.Length)
            throw new ArrayLengthException("appendsparsesymmatlist","valij");
          
        }
        if (idx == null) throw new NullArrayException("Array argument \"idx\" may not be null");
        if (idx == null) throw new ArrayLengthException("appendsparsesymmatlist","idx");
        // idx receives one returned storage index per appended matrix, so it needs at least num
        // entries. For two matrices, idx.Length must be 2 or more.
        if (idx != null && num > idx.Length)
          throw new ArrayLengthException("appendsparsesymmatlist","idx");
        
        
        // The native side reads the triplets matrix by matrix, using each nz[k] to split the
        // shared arrays. dims, nz and idx are read or written for num matrices.
        res_ = MSK_XX_appendsparsesymmatlist(task_,num,dims,nz,subi,subj,valij,idx);
        handle_res(res_);
      }}
    /// <summary>
    /// Obtains information about a symmetric matrix appended via <c>Evnerel.Task.append_sparse_sym_mat</c>.
    /// </summary>
    /// <param name="idx">
    /// Index of the matrix of interest
    /// </param>
    /// <param name="dim">
    /// Returns the dimension of the requested matrix.
    /// </param>
    /// <param name="nz">
    /// Returns the number of non-zeros in the lower triangular part of the matrix
    /// </param>
    /// <param name="type">
    /// Returns the type of the requested matrix.
    /// </param>
    public void getsymmatinfo(long idx,out int dim,out long nz,out symmattype type)
    {
      // getsymmatinfo only reads back metadata; the lock keeps the query consistent with
      // concurrent appends on the same task.
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        
        
        // nz is the count of lower-triangular non-zeros, which is also the length that
        // getsparsesymmat needs for its output arrays.
        res_ = MSK_XX_getsymmatinfo(task_,idx,out dim,out nz,out type);
        handle_res(res_);
      }}
    /// <summary>
    /// Obtains the number of symmetric matrices stored.
    /// </summary>
    /// <param name="num">
    /// The number of symmetric matrices
    /// </param>
    public void getnumsymmat(out long num)
    {
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        
        
        // The count covers every matrix appended so far, so valid indices for the other
        // symmetric-matrix calls run from 0 to num - 1.
        res_ = MSK_XX_getnumsymmat(task_,out num);
        handle_res(res_);
      }}
    /// <summary>
    /// Obtains one symmetric matrix from the storage of symmetric matrices.
    /// </summary>
    public void getsparsesymmat(long idx,int[] subi,int[] subj,double[] valij)
    {
      // The output arrays are filled by native code, so their lengths are checked first against
      // the stored non-zero count of matrix idx.
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        long nz = 0L;
        rescode symbcon = rescode.ok;
        
        
        {
          // The stored matrix is queried first so that the buffer sizes below can be checked. An
          // invalid idx fails here through handle_res, before any array is touched.
          int dim_;
          symmattype type_;
          // Only the non-zero count is used here; the dimension and type outputs are discarded.
          symbcon = MSK_XX_getsymmatinfo(task_,idx,out dim_,out nz,out type_);
          
          handle_res(symbcon);
        }
        
        // A null output array skips the length check and is passed to the native call as null.
        if (subi != null)
        {
          // Each output array must hold at least the stored non-zero count. For a matrix with 5
          // lower-triangular entries, subi needs 5 or more slots.
          if (nz > subi.Length)
            throw new ArrayLengthException("getsparsesymmat","subi");
          
        }
        
        if (subj != null)
        {
          if (nz > subj.Length)
            throw new ArrayLengthException("getsparsesymmat","subj");
          
        }
        
        if (valij != null)
        {
          if (nz > valij.Length)
            throw new ArrayLengthException("getsparsesymmat","valij");
          
        }
        
        
        // nz tells the native side how many triplets to write; the checks above make sure
        // every non-null buffer can take that many.
        res_ = MSK_XX_getsparsesymmat(task_,idx,nz,subi,subj,valij);
        handle_res(res_);
      }}
    /// <summary>
    /// Sets the value of a double parameter.
    /// </summary>
    /// <param name="param">
    /// Which parameter.
    /// </param>
    /// <param name="parvalue">
    /// Parameter value.
    /// </param>
    public void putdouparam(dparam param,double parvalue)
    {
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        
        
        // The parameter is identified by enum value, so no name lookup or string conversion is
        // needed.
        res_ = MSK_XX_putdouparam(task_,param,parvalue);
        handle_res(res_);
      }}
    /// <summary>
    /// Sets the value of an integer parameter.
    /// </summary>
    /// <param name="param">
    /// Which parameter.
    /// </param>
    /// <param name="parvalue">
    /// Parameter value.
    /// </param>
    public void putintparam(iparam param,int parvalue)
    {
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        
        
        // handle_res raises an exception when the native side rejects the value for this
        // parameter.
        res_ = MSK_XX_putintparam(task_,param,parvalue);
        handle_res(res_);
      }}
    /// <summary>
    /// Changes the maximum number of constraints that can be used in a task.
    /// </summary>
    /// <param name="maxnumcon">
    /// New maximum number of constraints.
    /// </param>
    public void putmaxnumcon(int maxnumcon)
    {
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        
        
        // This adjusts preallocated capacity for constraints; whether the new value may be smaller
        // than the current number of constraints is left to the native side and reported through
        // handle_res.
        res_ = MSK_XX_putmaxnumcon(task_,maxnumcon);
        handle_res(res_);
      }}
    /// <summary>
    /// Changes the maximum number of cones that can be used for the problem.
    /// </summary>
    /// <param name="maxnumcone">
    /// New maximum number of cones.
    /// </param>
    public void putmaxnumcone(int maxnumcone)
    {
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        
        
        // The cone capacity is passed through unchanged, and the native result decides whether the
        // value is accepted.
        res_ = MSK_XX_putmaxnumcone(task_,maxnumcone);
        handle_res(res_);
      }}
    /// <summary>
    /// Obtains the maximum number of cones allowed.
    /// </summary>
    /// <param name="maxnumcone">
    /// Maximum number of cones allowed.
    /// </param>
    public void getmaxnumcone(out int maxnumcone)
    {
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        
        
        // The out value is written by the native call; if handle_res throws, the caller sees the
        // exception and gets no usable value.
        res_ = MSK_XX_getmaxnumcone(task_,out maxnumcone);
        handle_res(res_);
      }}
    /// <summary>
    /// Changes the maximum number of variables that can be used in a task.
    /// </summary>
    /// <param name="maxnumvar">
    /// New maximum number of variables.
    /// </param>
    public void putmaxnumvar(int maxnumvar)
    {
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        
        
        // The variable capacity is passed through unchanged, and the native side validates it.
        res_ = MSK_XX_putmaxnumvar(task_,maxnumvar);
        handle_res(res_);
      }}
    /// <summary>
    /// Changes the maximum number of symmetric matrices that can be used in a task.
    /// </summary>
    /// <param name="maxnumbarvar">
    /// New maximum number of symmetric matrices.
    /// </param>
    public void putmaxnumbarvar(int maxnumbarvar)
    {
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        
        
        // This covers the capacity for symmetric matrix variables, which are tracked apart from
        // the scalar variable limit set by putmaxnumvar.
        res_ = MSK_XX_putmaxnumbarvar(task_,maxnumbarvar);
        handle_res(res_);
      }}
    /// <summary>
    /// Sets the maximum number of linear non-zeros that can be stored.
    /// </summary>
    /// <param name="maxnumanz">
    /// Maximum number of linear non-zeros.
    /// </param>
    public void putmaxnumanz(long maxnumanz)
    {
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        
        
        // The non-zero capacity is a long, so it can go beyond the 32-bit range of the count
        // limits above.
        res_ = MSK_XX_putmaxnumanz(task_,maxnumanz);
        handle_res(res_);
      }}
    /// <summary>
    /// Sets the number of preallocated non-zeros for quadratic terms in the
    /// constraints.
    /// </summary>
    /// <param name="maxnumqnz">
    /// New size of the preallocated buffer for holding quadratic coefficients.
    /// </param>
    public void putmaxnumqnz(long maxnumqnz)
    {
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        
        
        // This preallocates room for quadratic constraint terms, as loaded by putqcon and
        // putqconk.
        res_ = MSK_XX_putmaxnumqnz(task_,maxnumqnz);
        handle_res(res_);
      }}
    /// <summary>
    /// Obtains the current number of preallocated non-zeros for quadratic terms in
    /// the constraints.
    /// </summary>
    /// <param name="maxnumqnz">
    /// Number of preallocated non-zero quadratic entries in the constraints.
    /// </param>
    public void getmaxnumqnz(out long maxnumqnz)
    {
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        
        
        // The 64-bit native entry point matches the long out parameter, so large capacities are
        // not truncated.
        res_ = MSK_XX_getmaxnumqnz64(task_,out maxnumqnz);
        handle_res(res_);
      }}
    /// <summary>
    /// Modify the value of a real double parameter.
    /// </summary>
    /// <param name="paramname">
    /// Name of a parameter.
    /// </param>
    /// <param name="parvalue">
    /// Parameter value.
    /// </param>
    public void putnadouparam([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] string paramname,double parvalue)
    {
      // Parameters here are named by string. The name is converted to UTF-8 bytes before crossing
      // to native code.
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        byte[] utf8_paramname = null;
        
        
        // A null name is rejected before conversion, so the native call never receives a null name
        // buffer.
        if (paramname == null)
          throw new NullArrayException("Array argument \"paramname\" cannot be null");
        if (paramname != null)
          utf8_paramname = Utils.String_to_UTF8(paramname);
        res_ = MSK_XX_putnadouparam(task_,utf8_paramname,parvalue);
        handle_res(res_);
      }}
    /// <summary>
    /// Modify the value of an integer parameter.
    /// </summary>
    /// <param name="paramname">
    /// Name of a parameter.
    /// </param>
    /// <param name="parvalue">
    /// Parameter value.
    /// </param>
    public void putnaintparam([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] string paramname,int parvalue)
    {
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        byte[] utf8_paramname = null;
        
        
        if (paramname == null)
          throw new NullArrayException("Array argument \"paramname\" cannot be null");
        if (paramname != null)
          utf8_paramname = Utils.String_to_UTF8(paramname);
        // The name is sent as UTF-8 bytes and the value as a plain int; the native side matches
        // the name to a parameter.
        res_ = MSK_XX_putnaintparam(task_,utf8_paramname,parvalue);
        handle_res(res_);
      }}
    /// <summary>
    /// Modify the value of a string parameter.
    /// </summary>
    /// <param name="paramname">
    /// Name of a parameter.
    /// </param>
    /// <param name="parvalue">
    /// Parameter value.
    /// </param>
    public void putnastrparam([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] string paramname,[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] string parvalue)
    {
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        byte[] utf8_paramname = null;
        byte[] utf8_parvalue = null;
        
        
        // Both the name and the value are strings here, so each one is null-checked and converted
        // to UTF-8 on its own.
        if (paramname == null)
          throw new NullArrayException("Array argument \"paramname\" cannot be null");
        if (paramname != null)
          utf8_paramname = Utils.String_to_UTF8(paramname);
        if (parvalue == null)
          throw new NullArrayException("Array argument \"parvalue\" cannot be null");
        if (parvalue != null)
          utf8_parvalue = Utils.String_to_UTF8(parvalue);
        res_ = MSK_XX_putnastrparam(task_,utf8_paramname,utf8_parvalue);
        handle_res(res_);
      }}
    /// <summary>
    /// Assigns a new name to the objective.
    /// </summary>
    /// <param name="objname">
    /// Name of the objective.
    /// </param>
    public void putobjname([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] string objname)
    {
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        byte[] utf8_objname = null;
        
        
        if (objname == null)
          throw new NullArrayException("Array argument \"objname\" cannot be null");
        if (objname != null)
          utf8_objname = Utils.String_to_UTF8(objname);
        // The objective name is sent as UTF-8 bytes.
        res_ = MSK_XX_putobjname(task_,utf8_objname);
        handle_res(res_);
      }}
    /// <summary>
    /// Modifies the value of a parameter given by name.
    /// </summary>
    /// <param name="parname">
    /// Parameter name.
    /// </param>
    /// <param name="parvalue">
    /// Parameter value.
    /// </param>
    public void putparam([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] string parname,[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] string parvalue)
    {
      // Both the parameter name and its value travel as text, so the native side works out the
      // parameter type from the name and parses the value.
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        byte[] utf8_parname = null;
        byte[] utf8_parvalue = null;
        
        
        if (parname == null)
          throw new NullArrayException("Array argument \"parname\" cannot be null");
        if (parname != null)
          utf8_parname = Utils.String_to_UTF8(parname);
        if (parvalue == null)
          throw new NullArrayException("Array argument \"parvalue\" cannot be null");
        if (parvalue != null)
          utf8_parvalue = Utils.String_to_UTF8(parvalue);
        // A value that cannot be parsed for the named parameter is reported through handle_res.
        res_ = MSK_XX_putparam(task_,utf8_parname,utf8_parvalue);
        handle_res(res_);
      }}
    /// <summary>
    /// Replaces all quadratic terms in constraints. It is possible to add
    /// additional quadratic terms by setting multiple elements in <c>qcsubk</c>,
    /// <c>qcsubi</c> and <c>qcsubj</c> to the same value.
    /// </summary>
    /// <param name="qcsubk">
    /// Constraint subscripts for quadratic coefficients.
    /// </param>
    /// <param name="qcsubi">
    /// Row subscripts for quadratic constraint matrix.
    /// </param>
    /// <param name="qcsubj">
    /// Column subscripts for quadratic constraint matrix.
    /// </param>
    /// <param name="qcval">
    /// Quadratic constraint coefficient values.
    /// </param>
    public void putqcon(int[] qcsubk,int[] qcsubi,int[] qcsubj,double[] qcval)
    {
      // The term count is taken from the lengths of qcsubi, qcsubj and qcval; qcsubk does not take
      // part in it, but must hold at least that many entries.
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        int numqcnz = 0;
        
        // When several of these arrays are given, their lengths must agree.
        if ((qcsubi != null || qcsubj != null || qcval != null))
        {
          bool param_err=false;
          
          if (qcsubi != null)
          {
            if (!param_err)
              { numqcnz = qcsubi.Length; param_err = true; }
            else if (numqcnz != qcsubi.Length) throw new ArrayLengthException("putqcon","qcsubi");
          }
          
          if (qcsubj != null)
          {
            if (!param_err)
              { numqcnz = qcsubj.Length; param_err = true; }
            else if (numqcnz != qcsubj.Length) throw new ArrayLengthException("putqcon","qcsubj");
          }
          
          if (qcval != null)
          {
            if (!param_err)
              { numqcnz = qcval.Length; param_err = true; }
            else if (numqcnz != qcval.Length) throw new ArrayLengthException("putqcon","qcval");
          }
          
        }
        // The null checks come after the count is taken, so any null array is reported as a
        // NullArrayException.
        if (qcsubk == null) throw new NullArrayException("Array argument \"qcsubk\" may not be null");
        if (qcsubk == null) throw new ArrayLengthException("putqcon","qcsubk");
        if (qcsubk.Length < numqcnz) throw new ArrayLengthException("putqcon","qcsubk");
        if (qcsubi == null) throw new NullArrayException("Array argument \"qcsubi\" may not be null");
        if (qcsubi == null) throw new ArrayLengthException("putqcon","qcsubi");
        if (qcsubj == null) throw new NullArrayException("Array argument \"qcsubj\" may not be null");
        if (qcsubj == null) throw new ArrayLengthException("putqcon","qcsubj");
        if (qcval == null) throw new NullArrayException("Array argument \"qcval\" may not be null");
        if (qcval == null) throw new ArrayLengthException("putqcon","qcval");
        
        // Every array must hold numqcnz entries for the native side to read. Repeated (k, i, j)
        // triplets are how additional terms are added, as the summary describes.
        res_ = MSK_XX_putqcon(task_,numqcnz,qcsubk,qcsubi,qcsubj,qcval);
        handle_res(res_);
      }}
    /// <summary>
    /// Replaces all quadratic terms in constraints. It is possible to add
    /// additional quadratic terms by setting multiple elements in <c>qcsubk</c>,
    /// <c>qcsubi</c> and <c>qcsubj</c> to the same value.
    /// </summary>
    /// <param name="numqcnz">
    /// Number of quadratic terms.
    /// </param>
    /// <param name="qcsubk">
    /// Constraint subscripts for quadratic coefficients.
    /// </param>
    /// <param name="qcsubi">
    /// Row subscripts for quadratic constraint matrix.
    /// </param>
    /// <param name="qcsubj">
    /// Column subscripts for quadratic constraint matrix.
    /// </param>
    /// <param name="qcval">
    /// Quadratic constraint coefficient values.
    /// </param>
    public void putqcon(int numqcnz,int[] qcsubk,int[] qcsubi,int[] qcsubj,double[] qcval)
    {
      // In this overload the caller gives the count. The arrays may be longer, and only their
      // first numqcnz entries are used.
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        
        // A null array fails this length check first, so null qcsubi, qcsubj or qcval is reported
        // as an ArrayLengthException, not a NullArrayException.
        if (qcsubi == null || qcsubi.Length < numqcnz)
          throw new ArrayLengthException("putqcon","qcsubi");
        if (qcsubj == null || qcsubj.Length < numqcnz)
          throw new ArrayLengthException("putqcon","qcsubj");
        if (qcval == null || qcval.Length < numqcnz)
          throw new ArrayLengthException("putqcon","qcval");
        // qcsubk is checked for null first, then its length is checked against numqcnz.
        if (qcsubk == null) throw new NullArrayException("Array argument \"qcsubk\" may not be null");
        if (qcsubk == null) throw new ArrayLengthException("putqcon","qcsubk");
        if (qcsubk.Length < numqcnz) throw new ArrayLengthException("putqcon","qcsubk");
        if (qcsubi == null) throw new NullArrayException("Array argument \"qcsubi\" may not be null");
        if (qcsubi == null) throw new ArrayLengthException("putqcon","qcsubi");
        if (qcsubj == null) throw new NullArrayException("Array argument \"qcsubj\" may not be null");
        if (qcsubj == null) throw new ArrayLengthException("putqcon","qcsubj");
        if (qcval == null) throw new NullArrayException("Array argument \"qcval\" may not be null");
        if (qcval == null) throw new ArrayLengthException("putqcon","qcval");
        // With numqcnz = 3 and arrays of length 5, only the first three triplets are sent.
        res_ = MSK_XX_putqcon(task_,numqcnz,qcsubk,qcsubi,qcsubj,qcval);
        handle_res(res_);
      }}
    /// <summary>
    /// Replaces all quadratic entries in one constraint of the problem.
    /// </summary>
    /// <param name="k">
    /// The ID of the constraint to be replaced.
    /// </param>
    /// <param name="qcsubi">
    /// Row subscripts for quadratic constraint matrix.
    /// </param>
    /// <param name="qcsubj">
    /// Column subscripts for quadratic constraint matrix.
    /// </param>
    /// <param name="qcval">
    /// Quadratic constraint coefficient values.
    /// </param>
    public void putqconk(int k,int[] qcsubi,int[] qcsubj,double[] qcval)
    {
      // This replaces the terms of constraint k only. The count comes from the lengths of qcsubi,
      // qcsubj and qcval, which must agree.
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        int numqcnz = 0;
        
        if ((qcsubi != null || qcsubj != null || qcval != null))
        {
          bool param_err=false;
          
          if (qcsubi != null)
          {
            if (!param_err)
              { numqcnz = qcsubi.Length; param_err = true; }
            else if (numqcnz != qcsubi.Length) throw new ArrayLengthException("putqconk","qcsubi");
          }
          
          if (qcsubj != null)
          {
            if (!param_err)
              { numqcnz = qcsubj.Length; param_err = true; }
            else if (numqcnz != qcsubj.Length) throw new ArrayLengthException("putqconk","qcsubj");
          }
          
          if (qcval != null)
          {
            if (!param_err)
              { numqcnz = qcval.Length; param_err = true; }
            else if (numqcnz != qcval.Length) throw new ArrayLengthException("putqconk","qcval");
          }
          
        }
        if (qcsubi == null) throw new NullArrayException("Array argument \"qcsubi\" may not be null");
        if (qcsubi == null) throw new ArrayLengthException("putqconk","qcsubi");
        if (qcsubj == null) throw new NullArrayException("Array argument \"qcsubj\" may not be null");
        if (qcsubj == null) throw new ArrayLengthException("putqconk","qcsubj");
        if (qcval == null) throw new NullArrayException("Array argument \"qcval\" may not be null");
        if (qcval == null) throw new ArrayLengthException("putqconk","qcval");
        
        // k is passed through unchanged, and an out-of-range constraint index is reported by the
        // native side.
        res_ = MSK_XX_putqconk(task_,k,numqcnz,qcsubi,qcsubj,qcval);
        handle_res(res_);
      }}
    /// <summary>
    /// Replaces all quadratic terms in a single constraint in the problem.
    /// </summary>
    /// <param name="k">
    /// The ID of the constraint to be replaced.
    /// </param>
    /// <param name="numqcnz">
    /// Number of quadratic terms.
    /// </param>
    /// <param name="qcsubi">
    /// Row subscripts for quadratic constraint matrix.
    /// </param>
    /// <param name="qcsubj">
    /// Column subscripts for quadratic constraint matrix.
    /// </param>
    /// <param name="qcval">
    /// Quadratic constraint coefficient values.
    /// </param>
    public void putqconk(int k,int numqcnz,int[] qcsubi,int[] qcsubj,double[] qcval)
    {
      // The count comes from the caller, and each array must hold at least numqcnz entries.
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        
        // A null array fails here with an ArrayLengthException, before the NullArrayException
        // checks below are reached.
        if (qcsubi == null || qcsubi.Length < numqcnz)
          throw new ArrayLengthException("putqconk","qcsubi");
        if (qcsubj == null || qcsubj.Length < numqcnz)
          throw new ArrayLengthException("putqconk","qcsubj");
        if (qcval == null || qcval.Length < numqcnz)
          throw new ArrayLengthException("putqconk","qcval");
        if (qcsubi == null) throw new NullArrayException("Array argument \"qcsubi\" may not be null");
        if (qcsubi == null) throw new ArrayLengthException("putqconk","qcsubi");
        if (qcsubj == null) throw new NullArrayException("Array argument \"qcsubj\" may not be null");
        if (qcsubj == null) throw new ArrayLengthException("putqconk","qcsubj");
        if (qcval == null) throw new NullArrayException("Array argument \"qcval\" may not be null");
        if (qcval == null) throw new ArrayLengthException("putqconk","qcval");
        // Entries past numqcnz are ignored by the native call.
        res_ = MSK_XX_putqconk(task_,k,numqcnz,qcsubi,qcsubj,qcval);
        handle_res(res_);
      }}
    /// <summary>
    /// Sets the quadratic term of the objective, i.e. replaces all existing
    /// quadratic terms with new values.
    /// </summary>
    /// <param name="qosubi">
    /// Row subscripts for the quadratic objective matrix
    /// </param>
    /// <param name="qosubj">
    /// Column subscripts for the quadratic objective matrix.
    /// </param>
    /// <param name="qoval">
    /// Quadratic objective coefficient values
    /// </param>
    public void putqobj(int[] qosubi,int[] qosubj,double[] qoval)
    {
      // This replaces all objective quadratic terms. The count is taken from the array lengths,
      // which must agree.
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        int numqonz = 0;
        
        if ((qosubi != null || qosubj != null || qoval != null))
        {
          bool param_err=false;
          
          if (qosubi != null)
          {
            if (!param_err)
              { numqonz = qosubi.Length; param_err = true; }
            else if (numqonz != qosubi.Length) throw new ArrayLengthException("putqobj","qosubi");
          }
          
          if (qosubj != null)
          {
            if (!param_err)
              { numqonz = qosubj.Length; param_err = true; }
            else if (numqonz != qosubj.Length) throw new ArrayLengthException("putqobj","qosubj");
          }
          
          if (qoval != null)
          {
            if (!param_err)
              { numqonz = qoval.Length; param_err = true; }
            else if (numqonz != qoval.Length) throw new ArrayLengthException("putqobj","qoval");
          }
          
        }
        // Nulls are checked after the count is set and are reported as a NullArrayException.
        if (qosubi == null) throw new NullArrayException("Array argument \"qosubi\" may not be null");
        if (qosubi == null) throw new ArrayLengthException("putqobj","qosubi");
        if (qosubj == null) throw new NullArrayException("Array argument \"qosubj\" may not be null");
        if (qosubj == null) throw new ArrayLengthException("putqobj","qosubj");
        if (qoval == null) throw new NullArrayException("Array argument \"qoval\" may not be null");
        if (qoval == null) throw new ArrayLengthException("putqobj","qoval");
        
        // Passing three empty arrays gives a count of zero, which asks the native side to replace
        // the quadratic objective with no terms.
        res_ = MSK_XX_putqobj(task_,numqonz,qosubi,qosubj,qoval);
        handle_res(res_);
      }}
    /// <summary>
    /// Sets the quadratic term of the objective, i.e. replaces all existing
    /// quadratic terms with new values.
    /// </summary>
    /// <param name="numqonz">
    /// Number of non-zeros in the quadratic objective matrix.
    /// </param>
    /// <param name="qosubi">
    /// Row subscripts for the quadratic objective matrix
    /// </param>
    /// <param name="qosubj">
    /// Column subscripts for the quadratic objective matrix.
    /// </param>
    /// <param name="qoval">
    /// Quadratic objective coefficient values
    /// </param>
    public void putqobj(int numqonz,int[] qosubi,int[] qosubj,double[] qoval)
    {
      // The caller gives the count. Each array needs at least numqonz entries, and any extra
      // entries are ignored.
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        
        // In this overload a null array shows up as an ArrayLengthException from these checks.
        if (qosubi == null || qosubi.Length < numqonz)
          throw new ArrayLengthException("putqobj","qosubi");
        if (qosubj == null || qosubj.Length < numqonz)
          throw new ArrayLengthException("putqobj","qosubj");
        if (qoval == null || qoval.Length < numqonz)
          throw new ArrayLengthException("putqobj","qoval");
        if (qosubi == null) throw new NullArrayException("Array argument \"qosubi\" may not be null");
        if (qosubi == null) throw new ArrayLengthException("putqobj","qosubi");
        if (qosubj == null) throw new NullArrayException("Array argument \"qosubj\" may not be null");
        if (qosubj == null) throw new ArrayLengthException("putqobj","qosubj");
        if (qoval == null) throw new NullArrayException("Array argument \"qoval\" may not be null");
        if (qoval == null) throw new ArrayLengthException("putqobj","qoval");
        // With numqonz = 0, the arrays must still be non-null, but none of their entries are read.
        res_ = MSK_XX_putqobj(task_,numqonz,qosubi,qosubj,qoval);
        handle_res(res_);
      }}
    /// <summary>
    /// Sets one coefficient in the quadratic term of the objective,
    /// i.e. performs the update
    /// Q[i,j] = qoij.
    /// </summary>
    /// <param name="i">
    /// Row index in Q.
    /// </param>
    /// <param name="j">
    /// Column index in Q.
    /// </param>
    /// <param name="qoij">
    /// New value for Q[i,j].
    /// </param>
    public void putqobjij(int i,int j,double qoij)
    {
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        
        
        // Only a single coefficient changes, and the rest of the quadratic objective stays as it
        // is.
        res_ = MSK_XX_putqobjij(task_,i,j,qoij);
        handle_res(res_);
      }}
    /// <summary>
    /// Sets the primal and/or dual solution.
    /// </summary>
    /// <param name="whichsol">
    /// Selects a solution.
    /// </param>
    /// <param name="skc">
    /// Status keys for the constraints.
    /// </param>
    /// <param name="skx">
    /// Status keys for the variables.
    /// </param>
    /// <param name="skn">
    /// Status keys for the conic constraints.
    /// </param>
    /// <param name="xc">
    /// Primal constraint solution.
    /// </param>
    /// <param name="xx">
    /// Primal variable solution.
    /// </param>
    /// <param name="y">
    /// Dual variable solution.
    /// </param>
    /// <param name="slc">
    /// Dual variable solution for the constraint lower bounds.
    /// </param>
    /// <param name="suc">
    /// Dual variable solution for the constraint upper bounds.
    /// </param>
    /// <param name="slx">
    /// Dual variable solution for the variable lower bounds.
    /// </param>
    /// <param name="sux">
    /// Dual variable solution for the variable upper bounds.
    /// </param>
    /// <param name="snx">
    /// Dual variable solution for the conic constraints.
    /// </param>
    public void putsolution(soltype whichsol,stakey[] skc,stakey[] skx,stakey[] skn,double[] xc,double[] xx,double[] y,double[] slc,double[] suc,double[] slx,double[] sux,double[] snx)
    {
      // No length or null checks are made here; every array is handed directly to the native call,
      // which decides how each one is used.
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        
        
        // whichsol selects which stored solution the arrays are written into.
        res_ = MSK_XX_putsolution(task_,whichsol,skc,skx,skn,xc,xx,y,slc,suc,slx,sux,snx);
        handle_res(res_);
      }}
    /// <summary>
    /// Sets the primal and/or dual solution information for a single constraint.
    /// </summary>
    /// <param name="i">
    /// Index of the constraint.
    /// </param>
    /// <param name="whichsol">
    /// Selects a solution.
    /// </param>
    /// <param name="sk">
    /// Status key of the constraint.
    /// </param>
    /// <param name="x">
    /// Primal solution value of the constraint.
    /// </param>
    /// <param name="sl">
    /// Solution value of the dual variable associated with the lower bound.
    /// </param>
    /// <param name="su">
    /// Solution value of the dual variable associated with the upper bound.
    /// </param>
    public void putconsolutioni(int i,soltype whichsol,stakey sk,double x,double sl,double su)
    {
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        
        
        // This changes one constraint's entry in the chosen solution and leaves the other entries
        // unchanged.
        res_ = MSK_XX_putconsolutioni(task_,i,whichsol,sk,x,sl,su);
        handle_res(res_);
      }}
    /// <summary>
    /// Sets the primal and/or dual solution information for a single variable.
    /// </summary>
    /// <param name="j">
    /// Index of the variable.
    /// </param>
    /// <param name="whichsol">
    /// Selects a solution.
    /// </param>
    /// <param name="sk">
    /// Status key of the variable.
    /// </param>
    /// <param name="x">
    /// Solution value of the primal variable.
    /// </param>
    /// <param name="sl">
    /// Solution value of the dual variable associated with the lower bound.
    /// </param>
    /// <param name="su">
    /// Solution value of the dual variable associated with the upper bound.
    /// </param>
    /// <param name="sn">
    /// Solution value of the dual variable associated with the conic constraint.
    /// </param>
    public void putvarsolutionj(int j,soltype whichsol,stakey sk,double x,double sl,double su,double sn)
    {
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        
        
        // This changes one variable's entry in the chosen solution, including its conic dual value
        // sn.
        res_ = MSK_XX_putvarsolutionj(task_,j,whichsol,sk,x,sl,su,sn);
        handle_res(res_);
      }}
    /// <summary>
    /// Sets the <c>y</c> solution values.
    /// </summary>
    /// <param name="i">
    /// The index of the variable for which to set the y-value.
    /// </param>
    /// <param name="whichsol">
    /// Selects a solution.
    /// </param>
    /// <param name="y">
    /// The new y value (dual value).
    /// </param>
    public void putsolutionyi(int i,soltype whichsol,double y)
    {
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        
        
        // Only the y value of entry i in the selected solution is overwritten.
        res_ = MSK_XX_putsolutionyi(task_,i,whichsol,y);
        handle_res(res_);
      }}
    /// <summary>
    /// Sets the value of a string parameter.
    /// </summary>
    /// <param name="param">
    /// Which parameter.
    /// </param>
    /// <param name="parvalue">
    /// Parameter value.
    /// </param>
    public void putstrparam(sparam param,[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] string parvalue)
    {
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        byte[] utf8_parvalue = null;
        
        
        // The value is null-checked and converted to UTF-8. The parameter itself is chosen by
        // enum, so only the value is text.
        if (parvalue == null)
          throw new NullArrayException("Array argument \"parvalue\" cannot be null");
        if (parvalue != null)
          utf8_parvalue = Utils.String_to_UTF8(parvalue);
        res_ = MSK_XX_putstrparam(task_,param,utf8_parvalue);
        handle_res(res_);
      }}
    /// <summary>
    /// Assigns a new name to the task.
    /// </summary>
    /// <param name="taskname">
    /// Name assigned to the task.
    /// </param>
    public void puttaskname([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] string taskname)
    {
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        byte[] utf8_taskname = null;
        
        
        if (taskname == null)
          throw new NullArrayException("Array argument \"taskname\" cannot be null");
        if (taskname != null)
          utf8_taskname = Utils.String_to_UTF8(taskname);
        // The task name is sent as UTF-8 bytes.
        res_ = MSK_XX_puttaskname(task_,utf8_taskname);
        handle_res(res_);
      }}
    /// <summary>
    /// Sets the variable type of one variable.
    /// </summary>
    /// <param name="j">
    /// Index of the variable.
    /// </param>
    /// <param name="vartype">
    /// The new variable type.
    /// </param>
    public void putvartype(int j,variabletype vartype)
    {
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        
        
        // This sets the type of one variable; an out-of-range j is reported by the native side
        // through handle_res.
        res_ = MSK_XX_putvartype(task_,j,vartype);
        handle_res(res_);
      }}
    /// <summary>
    /// Sets the variable type for one or more variables.
    /// </summary>
    /// <param name="subj">
    /// Index of variables for which the variable type should be changed.
    /// </param>
    /// <param name="vartype">
    /// The new variable type for variable <c>subj[t]</c>.
    /// </param>
    public void putvartypelist(int[] subj,variabletype[] vartype)
    {
      // The pair count is taken from the lengths of subj and vartype; when both are given, their
      // lengths must agree.
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        int num = 0;
        
        if ((subj != null || vartype != null))
        {
          bool param_err=false;
          
          if (subj != null)
          {
            if (!param_err)
              { num = subj.Length; param_err = true; }
            else if (num != subj.Length) throw new ArrayLengthException("putvartypelist","subj");
          }
          
          if (vartype != null)
          {
            if (!param_err)
              { num = vartype.Length; param_err = true; }
            else if (num != vartype.Length) throw new ArrayLengthException("putvartypelist","vartype");
          }
          
        }
        // Null arrays are rejected after the count is set, as a NullArrayException.
        if (subj == null) throw new NullArrayException("Array argument \"subj\" may not be null");
        if (subj == null) throw new ArrayLengthException("putvartypelist","subj");
        if (vartype == null) throw new NullArrayException("Array argument \"vartype\" may not be null");
        if (vartype == null) throw new ArrayLengthException("putvartypelist","vartype");
        
        // Entry t of vartype is applied to the variable subj[t], for t from 0 to num - 1.
        res_ = MSK_XX_putvartypelist(task_,num,subj,vartype);
        handle_res(res_);
      }}
    /// <summary>
    /// Sets the variable type for one or more variables.
    /// </summary>
    /// <param name="num">
    /// Number of integer variables.
    /// </param>
    /// <param name="subj">
    /// Index of variables for which the variable type should be changed.
    /// </param>
    /// <param name="vartype">
    /// The new variable type for variable <c>subj[t]</c>.
    /// </param>
    public void putvartypelist(int num,int[] subj,variabletype[] vartype)
    {
      // The caller gives the count; both arrays need at least num entries, and extra entries are
      // ignored.
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        
        // A null array fails this length check first and is reported as an ArrayLengthException.
        if (subj == null || subj.Length < num)
          throw new ArrayLengthException("putvartypelist","subj");
        if (vartype == null || vartype.Length < num)
          throw new ArrayLengthException("putvartypelist","vartype");
        if (subj == null) throw new NullArrayException("Array argument \"subj\" may not be null");
        if (subj == null) throw new ArrayLengthException("putvartypelist","subj");
        if (vartype == null) throw new NullArrayException("Array argument \"vartype\" may not be null");
        if (vartype == null) throw new ArrayLengthException("putvartypelist","vartype");
        res_ = MSK_XX_putvartypelist(task_,num,subj,vartype);
        handle_res(res_);
      }}
    /// <summary>
    /// Reads problem data in a specific format.
    /// </summary>
    /// <param name="filename">
    /// Name of the input file.
    /// </param>
    /// <param name="format">
    /// File data format.
    /// </param>
    /// <param name="compress">
    /// Compress type.
    /// </param>
    public void readdataformat([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] string filename,int format,int compress)
    {
      // format and compress are plain ints passed straight through; the native side decides which
      // values are valid.
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        byte[] utf8_filename = null;
        
        
        if (filename == null)
          throw new NullArrayException("Array argument \"filename\" cannot be null");
        if (filename != null)
          utf8_filename = Utils.String_to_UTF8(filename);
        // The file name goes to native code as UTF-8 bytes, and any read failure comes back
        // through handle_res.
        res_ = MSK_XX_readdataformat(task_,utf8_filename,format,compress);
        handle_res(res_);
      }}
    /// <summary>
    /// Reads problem data from a file. The problem data will replace other problem
    /// data currently residing with the task.
    /// </summary>
    /// <param name="filename">
    /// Name of the input file.
    /// </param>
    public void readdata([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] string filename)
    {
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        byte[] utf8_filename = null;
        
        
        if (filename == null)
          throw new NullArrayException("Array argument \"filename\" cannot be null");
        if (filename != null)
          utf8_filename = Utils.String_to_UTF8(filename);
        // This uses the automatic-format entry point, so the native side works out the format
        // itself instead of taking it from the caller.
        res_ = MSK_XX_readdataautoformat(task_,utf8_filename);
        handle_res(res_);
      }}
    /// <summary>
    /// Reads a parameter file.
    /// </summary>
    /// <param name="filename">
    /// Name of the parameter file.
    /// </param>
    public void readparamfile([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] string filename)
    {
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        byte[] utf8_filename = null;
        
        
        if (filename == null)
          throw new NullArrayException("Array argument \"filename\" cannot be null");
        if (filename != null)
          utf8_filename = Utils.String_to_UTF8(filename);
        // The parameter file is read on the native side, and errors come back as result codes.
        res_ = MSK_XX_readparamfile(task_,utf8_filename);
        handle_res(res_);
      }}
    /// <summary>
    /// Reads a solution file.
    /// </summary>
    /// <param name="whichsol">
    /// Selects a solution.
    /// </param>
    /// <param name="filename">
    /// Name of the solution file.
    /// </param>
    public void readsolution(soltype whichsol,[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] string filename)
    {
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        byte[] utf8_filename = null;
        
        
        if (filename == null)
          throw new NullArrayException("Array argument \"filename\" cannot be null");
        if (filename != null)
          utf8_filename = Utils.String_to_UTF8(filename);
        // whichsol selects which stored solution the file contents are loaded into.
        res_ = MSK_XX_readsolution(task_,whichsol,utf8_filename);
        handle_res(res_);
      }}
    /// <summary>
    /// Reports a summary of the data read.
    /// </summary>
    /// <param name="whichstream">
    /// Index of the stream.
    /// </param>
    public void readsummary(streamtype whichstream)
    {
      lock(this)
      {
        rescode res_ = rescode.ok;
        
        System.IntPtr task_ = Native;
        
        
        // The summary goes to the chosen stream, and no data is returned to the caller.
        res_ = MSK_XX_readsummary(task_,whichstream);
        handle_res(res_);
      }}
  }
}
