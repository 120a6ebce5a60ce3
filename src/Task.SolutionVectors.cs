namespace evnerel
{
    public partial class Task : System.IDisposable
    {
        /// <summary>
        /// Returns the problem status.
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <returns>Problem status.</returns>
        public prosta getprosta(soltype whichsol)
        {
            // Holds the status written by the native call. The method reaches the return only
            // after that call and the check of its result code both complete without throwing.
            prosta prosta_ = default(prosta);
            unsafe
            {
                try
                {
                    // Every method in this file takes the lock on this Task instance, so calls on
                    // one instance run one at a time. Any other code that locks the same Task
                    // object also waits on these calls and blocks them while it holds the lock.
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    // The native handle is read only after the lock is taken, so one handle is
                    // used for every native call in this method.
                    System.IntPtr task_ = Native;
                    res_ = MSK_XX_getprosta(task_,whichsol,out  prosta_);
                    handle_res(res_);
                }
                finally
                {
                    // Runs on every exit path, including when the result check throws, so a failed
                    // native call still releases the lock.
                    System.Threading.Monitor.Exit(this);
                }
            }
            return prosta_;
        }
        /// <summary>
        /// Returns the problem status.
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="prosta">Problem status.</param>
        public void getprosta(soltype whichsol,out  prosta prosta)
        {
            // Works like the overload that returns the status, but writes it straight into the
            // caller's out argument instead of a local.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    res_ = MSK_XX_getprosta(task_,whichsol,out  prosta);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Obtains the status keys for the constraints.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="skc">Status keys for the constraints.</param>
        public void getskc(soltype whichsol,stakey[] skc)
        {
            // Fills skc with one status key per constraint of the model. Only a non-null skc is
            // checked against the model. A null skc skips the size query and goes to the native
            // call as it is.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    int numcon_tmp_ = 0;
                    int numcon_ = 0;
                    if (skc != null)
                    {
                        // The constraint count is read under the same lock as the fill below.
                        // Calls made through this class therefore cannot change the model between
                        // the size check and the copy.
                        res_ = MSK_XX_getnumcon(task_,
                                                out  numcon_tmp_);
                        handle_res(res_);
                        numcon_ = ((System.Int32)((numcon_tmp_)));
                        // Only an array shorter than the model is refused, and longer arrays pass.
                        // With 4 constraints, a 3-element skc throws, while 4 or 10 elements pass.
                        // With 0 constraints, even an empty array passes.
                        if (numcon_ > skc.Length)
                        {
                            throw new evnerel.ArrayLengthException("getskc","skc");
                        }
                    }
                    res_ = MSK_XX_getskc(task_,whichsol,skc);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Obtains the status keys for the scalar variables.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="skx">Status keys for the scalar variables.</param>
        public void getskx(soltype whichsol,stakey[] skx)
        {
            // Fills skx with one status key per scalar variable. As in getskc, a null skx skips
            // the size query and goes to the native call as it is.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    int numvar_tmp_ = 0;
                    int numvar_ = 0;
                    if (skx != null)
                    {
                        // The minimum length here comes from the number of scalar variables, not
                        // from the number of constraints.
                        res_ = MSK_XX_getnumvar(task_,
                                                out  numvar_tmp_);
                        handle_res(res_);
                        numvar_ = ((System.Int32)((numvar_tmp_)));
                        // An array at least as long as the variable count passes. With 6
                        // variables, a 5-element skx throws and a 6-element one passes.
                        if (numvar_ > skx.Length)
                        {
                            throw new evnerel.ArrayLengthException("getskx","skx");
                        }
                    }
                    res_ = MSK_XX_getskx(task_,whichsol,skx);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Obtains the status keys for the conic constraints.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="skn">Status keys for the conic constraints.</param>
        public void getskn(soltype whichsol,stakey[] skn)
        {
            // Fills skn with one status key per cone, and only a non-null skn is checked. The
            // minimum length comes from the cone count.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    int numcone_tmp_ = 0;
                    int numcone_ = 0;
                    if (skn != null)
                    {
                        res_ = MSK_XX_getnumcone(task_,
                                                 out  numcone_tmp_);
                        handle_res(res_);
                        numcone_ = ((System.Int32)((numcone_tmp_)));
                        // With 2 cones, a 1-element skn throws, while 2 or more elements pass.
                        if (numcone_ > skn.Length)
                        {
                            throw new evnerel.ArrayLengthException("getskn","skn");
                        }
                    }
                    res_ = MSK_XX_getskn(task_,whichsol,skn);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Obtains the activity for the constraints.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="xc">Primal constraint solution.</param>
        public void getxc(soltype whichsol,double[] xc)
        {
            // Copies the constraint activities into xc. Unlike the status-key getters above, this
            // method refuses a null array outright.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    int numcon_tmp_ = 0;
                    int numcon_ = 0;
                    // Null is refused with NullArrayException before the size query or any other
                    // native call is made.
                    if (xc == null)
                        throw new evnerel.NullArrayException(@"Array argument ""xc"" may not be null");
                    if (xc == null)
                    {
                        throw new evnerel.ArrayLengthException("getxc","xc");
                    }
                    if (xc != null)
                    {
                        // From here on xc is known to be non-null, so the size query always runs.
                        res_ = MSK_XX_getnumcon(task_,
                                                out  numcon_tmp_);
                        handle_res(res_);
                        numcon_ = ((System.Int32)((numcon_tmp_)));
                        // xc needs at least one entry per constraint. With 4 constraints, a
                        // 3-element xc throws, and with 0 constraints an empty xc passes.
                        if (numcon_ > xc.Length)
                        {
                            throw new evnerel.ArrayLengthException("getxc","xc");
                        }
                    }
                    res_ = MSK_XX_getxc(task_,whichsol,xc);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Obtains the primal solution for the scalar variables.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="xx">Primal variable solution.</param>
        public void getxx(soltype whichsol,double[] xx)
        {
            // Copies the primal values of the scalar variables into xx. A null xx is refused
            // before any native call is made.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    int numvar_tmp_ = 0;
                    int numvar_ = 0;
                    if (xx == null)
                        throw new evnerel.NullArrayException(@"Array argument ""xx"" may not be null");
                    if (xx == null)
                    {
                        throw new evnerel.ArrayLengthException("getxx","xx");
                    }
                    if (xx != null)
                    {
                        // The minimum length comes from the scalar variable count, read under the
                        // same lock as the copy.
                        res_ = MSK_XX_getnumvar(task_,
                                                out  numvar_tmp_);
                        handle_res(res_);
                        numvar_ = ((System.Int32)((numvar_tmp_)));
                        // With 6 variables, xx needs at least 6 entries. Extra entries do not trip
                        // this check.
                        if (numvar_ > xx.Length)
                        {
                            throw new evnerel.ArrayLengthException("getxx","xx");
                        }
                    }
                    res_ = MSK_XX_getxx(task_,whichsol,xx);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Obtains the dual solution for constraints.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="y">Vector of dual variables corresponding to the constraints.</param>
        public void gety(soltype whichsol,double[] y)
        {
            // Copies the constraint duals into y. Null is refused, and y needs at least one entry
            // per constraint.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    int numcon_tmp_ = 0;
                    int numcon_ = 0;
                    if (y == null)
                        throw new evnerel.NullArrayException(@"Array argument ""y"" may not be null");
                    if (y == null)
                    {
                        throw new evnerel.ArrayLengthException("gety","y");
                    }
                    if (y != null)
                    {
                        res_ = MSK_XX_getnumcon(task_,
                                                out  numcon_tmp_);
                        handle_res(res_);
                        numcon_ = ((System.Int32)((numcon_tmp_)));
                        // With 4 constraints, a 3-element y throws and a 4-element one passes.
                        if (numcon_ > y.Length)
                        {
                            throw new evnerel.ArrayLengthException("gety","y");
                        }
                    }
                    res_ = MSK_XX_gety(task_,whichsol,y);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Obtains the dual solution for the lower bounds on constraints.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="slc">Dual variables corresponding to the lower bounds on the constraints.</param>
        public void getslc(soltype whichsol,double[] slc)
        {
            // Copies the lower-bound duals of the constraints into slc. Null is refused, and the
            // length is checked against the constraint count.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    int numcon_tmp_ = 0;
                    int numcon_ = 0;
                    if (slc == null)
                        throw new evnerel.NullArrayException(@"Array argument ""slc"" may not be null");
                    if (slc == null)
                    {
                        throw new evnerel.ArrayLengthException("getslc","slc");
                    }
                    if (slc != null)
                    {
                        res_ = MSK_XX_getnumcon(task_,
                                                out  numcon_tmp_);
                        handle_res(res_);
                        numcon_ = ((System.Int32)((numcon_tmp_)));
                        if (numcon_ > slc.Length)
                        {
                            throw new evnerel.ArrayLengthException("getslc","slc");
                        }
                    }
                    res_ = MSK_XX_getslc(task_,whichsol,slc);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Obtains the dual solution for the upper bounds on constraints.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="suc">Dual variables corresponding to the upper bounds on the constraints.</param>
        public void getsuc(soltype whichsol,double[] suc)
        {
            // Copies the upper-bound duals of the constraints into suc. Null is refused, and the
            // length is checked against the constraint count.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    int numcon_tmp_ = 0;
                    int numcon_ = 0;
                    if (suc == null)
                        throw new evnerel.NullArrayException(@"Array argument ""suc"" may not be null");
                    if (suc == null)
                    {
                        throw new evnerel.ArrayLengthException("getsuc","suc");
                    }
                    if (suc != null)
                    {
                        res_ = MSK_XX_getnumcon(task_,
                                                out  numcon_tmp_);
                        handle_res(res_);
                        numcon_ = ((System.Int32)((numcon_tmp_)));
                        if (numcon_ > suc.Length)
                        {
                            throw new evnerel.ArrayLengthException("getsuc","suc");
                        }
                    }
                    res_ = MSK_XX_getsuc(task_,whichsol,suc);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Obtains the dual solution for the lower bounds on variables.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="slx">Dual variables corresponding to the lower bounds on the variables.</param>
        public void getslx(soltype whichsol,double[] slx)
        {
            // Copies the lower-bound duals of the scalar variables into slx. Null is refused, and
            // the length is checked against the variable count.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    int numvar_tmp_ = 0;
                    int numvar_ = 0;
                    if (slx == null)
                        throw new evnerel.NullArrayException(@"Array argument ""slx"" may not be null");
                    if (slx == null)
                    {
                        throw new evnerel.ArrayLengthException("getslx","slx");
                    }
                    if (slx != null)
                    {
                        res_ = MSK_XX_getnumvar(task_,
                                                out  numvar_tmp_);
                        handle_res(res_);
                        numvar_ = ((System.Int32)((numvar_tmp_)));
                        if (numvar_ > slx.Length)
                        {
                            throw new evnerel.ArrayLengthException("getslx","slx");
                        }
                    }
                    res_ = MSK_XX_getslx(task_,whichsol,slx);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Obtains the dual solution for the upper bounds on variables.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="sux">Dual variables corresponding to the upper bounds on the variables.</param>
        public void getsux(soltype whichsol,double[] sux)
        {
            // Copies the upper-bound duals of the scalar variables into sux. Null is refused, and
            // the length is checked against the variable count.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    int numvar_tmp_ = 0;
                    int numvar_ = 0;
                    if (sux == null)
                        throw new evnerel.NullArrayException(@"Array argument ""sux"" may not be null");
                    if (sux == null)
                    {
                        throw new evnerel.ArrayLengthException("getsux","sux");
                    }
                    if (sux != null)
                    {
                        res_ = MSK_XX_getnumvar(task_,
                                                out  numvar_tmp_);
                        handle_res(res_);
                        numvar_ = ((System.Int32)((numvar_tmp_)));
                        if (numvar_ > sux.Length)
                        {
                            throw new evnerel.ArrayLengthException("getsux","sux");
                        }
                    }
                    res_ = MSK_XX_getsux(task_,whichsol,sux);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Obtains the dual solution for the conic constraints on variables.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="snx">Dual variables corresponding to the conic constraints on the variables.</param>
        public void getsnx(soltype whichsol,double[] snx)
        {
            // Copies the conic duals into snx, one entry per scalar variable. Null is refused.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    int numvar_tmp_ = 0;
                    int numvar_ = 0;
                    if (snx == null)
                        throw new evnerel.NullArrayException(@"Array argument ""snx"" may not be null");
                    if (snx == null)
                    {
                        throw new evnerel.ArrayLengthException("getsnx","snx");
                    }
                    if (snx != null)
                    {
                        // snx is sized by the scalar variable count from getnumvar, not by the
                        // cone count.
                        res_ = MSK_XX_getnumvar(task_,
                                                out  numvar_tmp_);
                        handle_res(res_);
                        numvar_ = ((System.Int32)((numvar_tmp_)));
                        if (numvar_ > snx.Length)
                        {
                            throw new evnerel.ArrayLengthException("getsnx","snx");
                        }
                    }
                    res_ = MSK_XX_getsnx(task_,whichsol,snx);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Obtains the status keys for a slice of the constraints.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="first">First index in the sequence.</param>
        /// <param name="last">Last index plus 1 in the sequence.</param>
        /// <param name="skc">Status keys for the constraints.</param>
        public void getskcslice(soltype whichsol,int first,int last,stakey[] skc)
        {
            // Reads status keys for the constraint range from first up to but not including last.
            // The model is not queried here, so the bounds of first and last are checked only by
            // the native call.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    // The required length is last minus first. For first 3 and last 8 this is 5,
                    // so skc needs at least 5 entries. When last equals first the count is 0 and
                    // any array passes. When last is below first the count is negative and the
                    // check below never throws.
                    int numi_tmp_ = last - first;
                    int numi_ = numi_tmp_;
                    // A null skc skips the length check and goes to the native call as it is.
                    if (skc != null)
                    {
                        if (numi_ > skc.Length)
                        {
                            throw new evnerel.ArrayLengthException("getskcslice","skc");
                        }
                    }
                    res_ = MSK_XX_getskcslice(task_,whichsol,first,last,skc);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Obtains the status keys for a slice of the variables.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="first">First index in the sequence.</param>
        /// <param name="last">Last index plus 1 in the sequence.</param>
        /// <param name="skx">Status keys for the scalar variables.</param>
        public void getskxslice(soltype whichsol,int first,int last,stakey[] skx)
        {
            // Reads status keys for the variable range from first up to but not including last. A
            // null skx passes through unchecked, as in getskcslice.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    // For first 0 and last 10, skx needs at least 10 entries.
                    int numj_tmp_ = last - first;
                    int numj_ = numj_tmp_;
                    if (skx != null)
                    {
                        if (numj_ > skx.Length)
                        {
                            throw new evnerel.ArrayLengthException("getskxslice","skx");
                        }
                    }
                    res_ = MSK_XX_getskxslice(task_,whichsol,first,last,skx);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Obtains a slice of the activity for the constraints.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="first">First index in the sequence.</param>
        /// <param name="last">Last index plus 1 in the sequence.</param>
        /// <param name="xc">Primal constraint solution.</param>
        public void getxcslice(soltype whichsol,int first,int last,double[] xc)
        {
            // Reads constraint activities for the range from first up to but not including last.
            // Here a null xc is passed on without a length check, unlike getxc, which refuses
            // null.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    // For first 2 and last 7, xc needs at least 5 entries. A negative count, when
                    // last is below first, passes this check.
                    int numi_tmp_ = last - first;
                    int numi_ = numi_tmp_;
                    if (xc != null)
                    {
                        if (numi_ > xc.Length)
                        {
                            throw new evnerel.ArrayLengthException("getxcslice","xc");
                        }
                    }
                    res_ = MSK_XX_getxcslice(task_,whichsol,first,last,xc);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Obtains a slice of the primal solution for the scalar variables.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="first">First index in the sequence.</param>
        /// <param name="last">Last index plus 1 in the sequence.</param>
        /// <param name="xx">Primal variable solution.</param>
        public void getxxslice(soltype whichsol,int first,int last,double[] xx)
        {
            // Reads primal values for the variable range from first up to but not including last.
            // A null xx skips the length check.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    // For first 4 and last 6, xx needs at least 2 entries.
                    int numj_tmp_ = last - first;
                    int numj_ = numj_tmp_;
                    if (xx != null)
                    {
                        if (numj_ > xx.Length)
                        {
                            throw new evnerel.ArrayLengthException("getxxslice","xx");
                        }
                    }
                    res_ = MSK_XX_getxxslice(task_,whichsol,first,last,xx);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Obtains a slice of the dual solution for constraints.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="first">First index in the sequence.</param>
        /// <param name="last">Last index plus 1 in the sequence.</param>
        /// <param name="y">Vector of dual variables corresponding to the constraints.</param>
        public void getyslice(soltype whichsol,int first,int last,double[] y)
        {
            // Reads constraint duals for the range from first up to but not including last. A null
            // y skips the length check.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    // The minimum length is the size of the range, not the constraint count. For
                    // first 1 and last 4, y needs 3 entries.
                    int numi_tmp_ = last - first;
                    int numi_ = numi_tmp_;
                    if (y != null)
                    {
                        if (numi_ > y.Length)
                        {
                            throw new evnerel.ArrayLengthException("getyslice","y");
                        }
                    }
                    res_ = MSK_XX_getyslice(task_,whichsol,first,last,y);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Obtains a slice of the dual solution for the lower bounds on constraints.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="first">First index in the sequence.</param>
        /// <param name="last">Last index plus 1 in the sequence.</param>
        /// <param name="slc">Dual variables corresponding to the lower bounds on the constraints.</param>
        public void getslcslice(soltype whichsol,int first,int last,double[] slc)
        {
            // Reads lower-bound constraint duals for the range from first up to but not including
            // last. A null slc skips the length check.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    int numi_tmp_ = last - first;
                    int numi_ = numi_tmp_;
                    if (slc != null)
                    {
                        if (numi_ > slc.Length)
                        {
                            throw new evnerel.ArrayLengthException("getslcslice","slc");
                        }
                    }
                    res_ = MSK_XX_getslcslice(task_,whichsol,first,last,slc);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Obtains a slice of the dual solution for the upper bounds on constraints.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="first">First index in the sequence.</param>
        /// <param name="last">Last index plus 1 in the sequence.</param>
        /// <param name="suc">Dual variables corresponding to the upper bounds on the constraints.</param>
        public void getsucslice(soltype whichsol,int first,int last,double[] suc)
        {
            // Reads upper-bound constraint duals for the range from first up to but not including
            // last. A null suc skips the length check.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    int numi_tmp_ = last - first;
                    int numi_ = numi_tmp_;
                    if (suc != null)
                    {
                        if (numi_ > suc.Length)
                        {
                            throw new evnerel.ArrayLengthException("getsucslice","suc");
                        }
                    }
                    res_ = MSK_XX_getsucslice(task_,whichsol,first,last,suc);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Obtains a slice of the dual solution for the lower bounds on variables.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="first">First index in the sequence.</param>
        /// <param name="last">Last index plus 1 in the sequence.</param>
        /// <param name="slx">Dual variables corresponding to the lower bounds on the variables.</param>
        public void getslxslice(soltype whichsol,int first,int last,double[] slx)
        {
            // Reads lower-bound variable duals for the range from first up to but not including
            // last. A null slx skips the length check.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    int numj_tmp_ = last - first;
                    int numj_ = numj_tmp_;
                    if (slx != null)
                    {
                        if (numj_ > slx.Length)
                        {
                            throw new evnerel.ArrayLengthException("getslxslice","slx");
                        }
                    }
                    res_ = MSK_XX_getslxslice(task_,whichsol,first,last,slx);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Obtains a slice of the dual solution for the upper bounds on variables.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="first">First index in the sequence.</param>
        /// <param name="last">Last index plus 1 in the sequence.</param>
        /// <param name="sux">Dual variables corresponding to the upper bounds on the variables.</param>
        public void getsuxslice(soltype whichsol,int first,int last,double[] sux)
        {
            // Reads upper-bound variable duals for the range from first up to but not including
            // last. A null sux skips the length check.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    int numj_tmp_ = last - first;
                    int numj_ = numj_tmp_;
                    if (sux != null)
                    {
                        if (numj_ > sux.Length)
                        {
                            throw new evnerel.ArrayLengthException("getsuxslice","sux");
                        }
                    }
                    res_ = MSK_XX_getsuxslice(task_,whichsol,first,last,sux);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Obtains a slice of the dual solution for the conic constraints on variables.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="first">First index in the sequence.</param>
        /// <param name="last">Last index plus 1 in the sequence.</param>
        /// <param name="snx">Dual variables corresponding to the conic constraints on the variables.</param>
        public void getsnxslice(soltype whichsol,int first,int last,double[] snx)
        {
            // Reads conic variable duals for the range from first up to but not including last. A
            // null snx skips the length check.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    int numj_tmp_ = last - first;
                    int numj_ = numj_tmp_;
                    if (snx != null)
                    {
                        if (numj_ > snx.Length)
                        {
                            throw new evnerel.ArrayLengthException("getsnxslice","snx");
                        }
                    }
                    res_ = MSK_XX_getsnxslice(task_,whichsol,first,last,snx);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Obtains the primal or dual solution for a semidefinite variable.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="j">Index of the semidefinite variable.</param>
        /// <param name="barxj">Value of the j'th variable of barx.</param>
        public void getbarxj(soltype whichsol,int j,double[] barxj)
        {
            // Copies the value of semidefinite variable j into barxj. The required length is
            // queried for that j, not taken from the caller.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    // The length is held as a long because the native length query reports a long.
                    long lenbarvarj_tmp_ = 0L;
                    long lenbarvarj_ = 0L;
                    // Null is refused before the length query, so no native call is made for a
                    // null barxj.
                    if (barxj == null)
                        throw new evnerel.NullArrayException(@"Array argument ""barxj"" may not be null");
                    if (barxj == null)
                    {
                        throw new evnerel.ArrayLengthException("getbarxj","barxj");
                    }
                    if (barxj != null)
                    {
                        evnerel.rescode res_len_ = evnerel.rescode.ok;
                        // The length query uses its own result variable, and that result is
                        // handled before the value call below is made.
                        res_len_ = MSK_XX_getlenbarvarj(task_,j,out  lenbarvarj_tmp_);
                        handle_res(res_len_);
                        lenbarvarj_ = ((System.Int64)((lenbarvarj_tmp_)));
                        // barxj.Length is widened to long for this comparison. Any reported length
                        // above the largest array size therefore always throws. A reported length
                        // of 10 refuses a 9-element barxj and accepts 10 or more entries.
                        if (lenbarvarj_ > barxj.Length)
                        {
                            throw new evnerel.ArrayLengthException("getbarxj","barxj");
                        }
                    }
                    res_ = MSK_XX_getbarxj(task_,whichsol,j,barxj);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Obtains the primal or dual solution of a semidefinite variable slice. </para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="first">First semidefinite variable in the slice.</param>
        /// <param name="last">Last semidefinite variable in the slice plus one.</param>
        /// <param name="barxslice">Value of the semidefinite variables in the slice of barx defined by the slice.</param>
        public void getbarxslice(soltype whichsol,int first,int last,long slicesize,double[] barxslice)
        {
            // Copies the semidefinite variables from first up to but not including last into
            // barxslice. The caller states the total size in slicesize, and the model is not asked
            // for it here.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    long numx_ = 0L;
                    long len_ = 0L;
                    // Null is refused before slicesize is looked at.
                    if (barxslice == null)
                        throw new evnerel.NullArrayException(@"Array argument ""barxslice"" may not be null");
                    if (barxslice == null)
                    {
                        throw new evnerel.ArrayLengthException("getbarxslice","barxslice");
                    }
                    if (barxslice != null)
                    {
                        // The required length is the caller's slicesize as given, with no relation
                        // to first and last checked here. Whether slicesize fits the range is left
                        // to the native call, which also receives it.
                        numx_ = slicesize;
                        len_ = ((System.Int64)(numx_));
                        // For slicesize 12, a 10-element barxslice throws and a 12-element one
                        // passes. A slicesize of 0 or less never throws here.
                        if (len_ > barxslice.Length)
                        {
                            throw new evnerel.ArrayLengthException("getbarxslice","barxslice");
                        }
                    }
                    res_ = MSK_XX_getbarxslice(task_,whichsol,first,last,slicesize,barxslice);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Obtains the primal or dual solution for a semidefinite variable.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="j">Index of the semidefinite variable.</param>
        /// <param name="barsj">Value of the j'th variable of barx.</param>
        public void getbarsj(soltype whichsol,int j,double[] barsj)
        {
            // Copies the value of semidefinite variable j for the chosen solution into barsj. The
            // required length is queried for that j, as in getbarxj.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    long lenbarvarj_tmp_ = 0L;
                    long lenbarvarj_ = 0L;
                    if (barsj == null)
                        throw new evnerel.NullArrayException(@"Array argument ""barsj"" may not be null");
                    if (barsj == null)
                    {
                        throw new evnerel.ArrayLengthException("getbarsj","barsj");
                    }
                    if (barsj != null)
                    {
                        evnerel.rescode res_len_ = evnerel.rescode.ok;
                        // This length query for j is handled before the value call, using its own
                        // result variable.
                        res_len_ = MSK_XX_getlenbarvarj(task_,j,out  lenbarvarj_tmp_);
                        handle_res(res_len_);
                        lenbarvarj_ = ((System.Int64)((lenbarvarj_tmp_)));
                        // The long length is compared with the widened int Length. A reported
                        // length of 6 refuses a 5-element barsj.
                        if (lenbarvarj_ > barsj.Length)
                        {
                            throw new evnerel.ArrayLengthException("getbarsj","barsj");
                        }
                    }
                    res_ = MSK_XX_getbarsj(task_,whichsol,j,barsj);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Obtains the primal or dual solution of a semidefinite variable slice.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="first">First semidefinite variable in the slice.</param>
        /// <param name="last">Last semidefinite variable in the slice plus one.</param>
        /// <param name="barsslice">Value of the semidefinite variables in the slice of barx defined by the slice.</param>
        public void getbarsslice(soltype whichsol,int first,int last,long slicesize,double[] barsslice)
        {
            // Copies the semidefinite variables from first up to but not including last into
            // barsslice. The caller's slicesize is the only length checked, and it is also passed
            // to the native call.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    long numx_ = 0L;
                    long len_ = 0L;
                    if (barsslice == null)
                        throw new evnerel.NullArrayException(@"Array argument ""barsslice"" may not be null");
                    if (barsslice == null)
                    {
                        throw new evnerel.ArrayLengthException("getbarsslice","barsslice");
                    }
                    if (barsslice != null)
                    {
                        numx_ = slicesize;
                        len_ = ((System.Int64)(numx_));
                        // For slicesize 21, barsslice needs at least 21 entries. A non-positive
                        // slicesize always passes.
                        if (len_ > barsslice.Length)
                        {
                            throw new evnerel.ArrayLengthException("getbarsslice","barsslice");
                        }
                    }
                    res_ = MSK_XX_getbarsslice(task_,whichsol,first,last,slicesize,barsslice);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Sets the status keys for the constraints.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="skc">Status keys for the constraints.</param>
        public void putskc(soltype whichsol,stakey[] skc)
        {
            // Writes one status key per constraint from skc into the chosen solution. Unlike
            // getskc, a null skc is refused here.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    int numcon_tmp_ = 0;
                    int numcon_ = 0;
                    if (skc == null)
                        throw new evnerel.NullArrayException(@"Array argument ""skc"" may not be null");
                    if (skc == null)
                    {
                        throw new evnerel.ArrayLengthException("putskc","skc");
                    }
                    if (skc != null)
                    {
                        // The constraint count is read under the lock, so the write below uses a
                        // count that no other call through this class can change in between.
                        res_ = MSK_XX_getnumcon(task_,
                                                out  numcon_tmp_);
                        handle_res(res_);
                        numcon_ = ((System.Int32)((numcon_tmp_)));
                        // skc must cover every constraint. With 4 constraints, a 3-element skc
                        // throws before anything is written.
                        if (numcon_ > skc.Length)
                        {
                            throw new evnerel.ArrayLengthException("putskc","skc");
                        }
                    }
                    res_ = MSK_XX_putskc(task_,whichsol,skc);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Sets the status keys for the scalar variables.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="skx">Status keys for the scalar variables.</param>
        public void putskx(soltype whichsol,stakey[] skx)
        {
            // Writes one status key per scalar variable from skx. Null is refused, and the length
            // must reach the variable count.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    int numvar_tmp_ = 0;
                    int numvar_ = 0;
                    if (skx == null)
                        throw new evnerel.NullArrayException(@"Array argument ""skx"" may not be null");
                    if (skx == null)
                    {
                        throw new evnerel.ArrayLengthException("putskx","skx");
                    }
                    if (skx != null)
                    {
                        res_ = MSK_XX_getnumvar(task_,
                                                out  numvar_tmp_);
                        handle_res(res_);
                        numvar_ = ((System.Int32)((numvar_tmp_)));
                        // With 6 variables, a 5-element skx throws before the native write is
                        // made.
                        if (numvar_ > skx.Length)
                        {
                            throw new evnerel.ArrayLengthException("putskx","skx");
                        }
                    }
                    res_ = MSK_XX_putskx(task_,whichsol,skx);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Sets the activity for the constraints.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="xc">Primal constraint solution.</param>
        public void putxc(soltype whichsol,double[] xc)
        {
            // Writes the constraint activities from xc. Null is refused, and xc needs at least one
            // entry per constraint.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    int numcon_tmp_ = 0;
                    int numcon_ = 0;
                    if (xc == null)
                        throw new evnerel.NullArrayException(@"Array argument ""xc"" may not be null");
                    if (xc == null)
                    {
                        throw new evnerel.ArrayLengthException("putxc","xc");
                    }
                    if (xc != null)
                    {
                        res_ = MSK_XX_getnumcon(task_,
                                                out  numcon_tmp_);
                        handle_res(res_);
                        numcon_ = ((System.Int32)((numcon_tmp_)));
                        // A short xc throws before the native write, so a length failure leaves
                        // the solution unchanged by this call.
                        if (numcon_ > xc.Length)
                        {
                            throw new evnerel.ArrayLengthException("putxc","xc");
                        }
                    }
                    res_ = MSK_XX_putxc(task_,whichsol,xc);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Sets the primal solution for the scalar variables.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="xx">Primal variable solution.</param>
        public void putxx(soltype whichsol,double[] xx)
        {
            // Writes the primal values of the scalar variables from xx. Null is refused, and xx
            // needs at least one entry per variable.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    int numvar_tmp_ = 0;
                    int numvar_ = 0;
                    if (xx == null)
                        throw new evnerel.NullArrayException(@"Array argument ""xx"" may not be null");
                    if (xx == null)
                    {
                        throw new evnerel.ArrayLengthException("putxx","xx");
                    }
                    if (xx != null)
                    {
                        res_ = MSK_XX_getnumvar(task_,
                                                out  numvar_tmp_);
                        handle_res(res_);
                        numvar_ = ((System.Int32)((numvar_tmp_)));
                        if (numvar_ > xx.Length)
                        {
                            throw new evnerel.ArrayLengthException("putxx","xx");
                        }
                    }
                    res_ = MSK_XX_putxx(task_,whichsol,xx);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Sets the dual solution for constraints.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="y">Vector of dual variables corresponding to the constraints.</param>
        public void puty(soltype whichsol,double[] y)
        {
            // Writes the constraint duals from y. Null is refused, and the length must reach the
            // constraint count.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    int numcon_tmp_ = 0;
                    int numcon_ = 0;
                    if (y == null)
                        throw new evnerel.NullArrayException(@"Array argument ""y"" may not be null");
                    if (y == null)
                    {
                        throw new evnerel.ArrayLengthException("puty","y");
                    }
                    if (y != null)
                    {
                        res_ = MSK_XX_getnumcon(task_,
                                                out  numcon_tmp_);
                        handle_res(res_);
                        numcon_ = ((System.Int32)((numcon_tmp_)));
                        if (numcon_ > y.Length)
                        {
                            throw new evnerel.ArrayLengthException("puty","y");
                        }
                    }
                    res_ = MSK_XX_puty(task_,whichsol,y);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Sets the dual solution for the lower bounds on constraints.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="slc">Dual variables corresponding to the lower bounds on the constraints.</param>
        public void putslc(soltype whichsol,double[] slc)
        {
            // Writes the lower-bound constraint duals from slc. Null is refused, and the length
            // must reach the constraint count.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    int numcon_tmp_ = 0;
                    int numcon_ = 0;
                    if (slc == null)
                        throw new evnerel.NullArrayException(@"Array argument ""slc"" may not be null");
                    if (slc == null)
                    {
                        throw new evnerel.ArrayLengthException("putslc","slc");
                    }
                    if (slc != null)
                    {
                        res_ = MSK_XX_getnumcon(task_,
                                                out  numcon_tmp_);
                        handle_res(res_);
                        numcon_ = ((System.Int32)((numcon_tmp_)));
                        if (numcon_ > slc.Length)
                        {
                            throw new evnerel.ArrayLengthException("putslc","slc");
                        }
                    }
                    res_ = MSK_XX_putslc(task_,whichsol,slc);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Sets the dual solution for the upper bounds on constraints.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="suc">Dual variables corresponding to the upper bounds on the constraints.</param>
        public void putsuc(soltype whichsol,double[] suc)
        {
            // Writes the upper-bound constraint duals from suc. Null is refused, and the length
            // must reach the constraint count.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    int numcon_tmp_ = 0;
                    int numcon_ = 0;
                    if (suc == null)
                        throw new evnerel.NullArrayException(@"Array argument ""suc"" may not be null");
                    if (suc == null)
                    {
                        throw new evnerel.ArrayLengthException("putsuc","suc");
                    }
                    if (suc != null)
                    {
                        res_ = MSK_XX_getnumcon(task_,
                                                out  numcon_tmp_);
                        handle_res(res_);
                        numcon_ = ((System.Int32)((numcon_tmp_)));
                        if (numcon_ > suc.Length)
                        {
                            throw new evnerel.ArrayLengthException("putsuc","suc");
                        }
                    }
                    res_ = MSK_XX_putsuc(task_,whichsol,suc);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Sets the dual solution for the lower bounds on variables.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="slx">Dual variables corresponding to the lower bounds on the variables.</param>
        public void putslx(soltype whichsol,double[] slx)
        {
            // Writes the lower-bound variable duals from slx. Null is refused, and the length must
            // reach the variable count.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    int numvar_tmp_ = 0;
                    int numvar_ = 0;
                    if (slx == null)
                        throw new evnerel.NullArrayException(@"Array argument ""slx"" may not be null");
                    if (slx == null)
                    {
                        throw new evnerel.ArrayLengthException("putslx","slx");
                    }
                    if (slx != null)
                    {
                        res_ = MSK_XX_getnumvar(task_,
                                                out  numvar_tmp_);
                        handle_res(res_);
                        numvar_ = ((System.Int32)((numvar_tmp_)));
                        if (numvar_ > slx.Length)
                        {
                            throw new evnerel.ArrayLengthException("putslx","slx");
                        }
                    }
                    res_ = MSK_XX_putslx(task_,whichsol,slx);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Sets the dual solution for the upper bounds on variables.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="sux">Dual variables corresponding to the upper bounds on the variables.</param>
        public void putsux(soltype whichsol,double[] sux)
        {
            // Writes the upper-bound variable duals from sux. Null is refused, and the length must
            // reach the variable count.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    int numvar_tmp_ = 0;
                    int numvar_ = 0;
                    if (sux == null)
                        throw new evnerel.NullArrayException(@"Array argument ""sux"" may not be null");
                    if (sux == null)
                    {
                        throw new evnerel.ArrayLengthException("putsux","sux");
                    }
                    if (sux != null)
                    {
                        res_ = MSK_XX_getnumvar(task_,
                                                out  numvar_tmp_);
                        handle_res(res_);
                        numvar_ = ((System.Int32)((numvar_tmp_)));
                        if (numvar_ > sux.Length)
                        {
                            throw new evnerel.ArrayLengthException("putsux","sux");
                        }
                    }
                    res_ = MSK_XX_putsux(task_,whichsol,sux);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Sets the dual solution for the conic constraints on variables.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="sux">Dual variables corresponding to the conic constraints on the variables.</param>
        public void putsnx(soltype whichsol,double[] sux)
        {
            // Writes the conic variable duals, taken from the argument named sux, through putsnx.
            // The array is sized by the scalar variable count, and error messages name it "sux".
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    int numvar_tmp_ = 0;
                    int numvar_ = 0;
                    if (sux == null)
                        throw new evnerel.NullArrayException(@"Array argument ""sux"" may not be null");
                    if (sux == null)
                    {
                        throw new evnerel.ArrayLengthException("putsnx","sux");
                    }
                    if (sux != null)
                    {
                        res_ = MSK_XX_getnumvar(task_,
                                                out  numvar_tmp_);
                        handle_res(res_);
                        numvar_ = ((System.Int32)((numvar_tmp_)));
                        // With 6 variables, sux needs at least 6 entries before the conic duals
                        // are written.
                        if (numvar_ > sux.Length)
                        {
                            throw new evnerel.ArrayLengthException("putsnx","sux");
                        }
                    }
                    res_ = MSK_XX_putsnx(task_,whichsol,sux);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Sets the status keys for the constraints.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="first">First index in the sequence.</param>
        /// <param name="last">Last index plus 1 in the sequence.</param>
        /// <param name="skc">Status keys for the constraints.</param>
        public void putskcslice(soltype whichsol,int first,int last,stakey[] skc)
        {
            // Writes status keys for the constraint range from first up to but not including last.
            // A null skc skips the length check here, while putskxslice and the other put slices
            // below refuse null.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    // For first 3 and last 8, skc must hold at least 5 keys. When last is at or
                    // below first, any array passes this check.
                    int numi_tmp_ = last - first;
                    int numi_ = numi_tmp_;
                    if (skc != null)
                    {
                        if (numi_ > skc.Length)
                        {
                            throw new evnerel.ArrayLengthException("putskcslice","skc");
                        }
                    }
                    res_ = MSK_XX_putskcslice(task_,whichsol,first,last,skc);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Sets the status keys for the variables.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="first">First index in the sequence.</param>
        /// <param name="last">Last index plus 1 in the sequence.</param>
        /// <param name="skx">Status keys for the scalar variables.</param>
        public void putskxslice(soltype whichsol,int first,int last,stakey[] skx)
        {
            // Writes status keys for the variable range from first up to but not including last.
            // Unlike putskcslice, this method refuses a null skx.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    // For first 0 and last 4, skx must hold at least 4 keys.
                    int numj_tmp_ = last - first;
                    int numj_ = numj_tmp_;
                    // Null is refused before the native write, so no partial write happens for a
                    // null array.
                    if (skx == null)
                        throw new evnerel.NullArrayException(@"Array argument ""skx"" may not be null");
                    if (skx == null)
                    {
                        throw new evnerel.ArrayLengthException("putskxslice","skx");
                    }
                    if (skx != null)
                    {
                        if (numj_ > skx.Length)
                        {
                            throw new evnerel.ArrayLengthException("putskxslice","skx");
                        }
                    }
                    res_ = MSK_XX_putskxslice(task_,whichsol,first,last,skx);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Sets a slice of the activity for the constraints.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="first">First index in the sequence.</param>
        /// <param name="last">Last index plus 1 in the sequence.</param>
        /// <param name="xc">Primal constraint solution.</param>
        public void putxcslice(soltype whichsol,int first,int last,double[] xc)
        {
            // Writes constraint activities for the range from first up to but not including last.
            // A null xc is refused, and the length must reach last minus first.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    // For first 2 and last 7, xc needs at least 5 entries. Entries beyond that do
                    // not trip the check.
                    int numi_tmp_ = last - first;
                    int numi_ = numi_tmp_;
                    if (xc == null)
                        throw new evnerel.NullArrayException(@"Array argument ""xc"" may not be null");
                    if (xc == null)
                    {
                        throw new evnerel.ArrayLengthException("putxcslice","xc");
                    }
                    if (xc != null)
                    {
                        if (numi_ > xc.Length)
                        {
                            throw new evnerel.ArrayLengthException("putxcslice","xc");
                        }
                    }
                    res_ = MSK_XX_putxcslice(task_,whichsol,first,last,xc);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Sets a slice of the primal solution for the scalar variables.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="first">First index in the sequence.</param>
        /// <param name="last">Last index plus 1 in the sequence.</param>
        /// <param name="xx">Primal variable solution.</param>
        public void putxxslice(soltype whichsol,int first,int last,double[] xx)
        {
            // Writes primal variable values for the range from first up to but not including last.
            // A null xx is refused, and the length must reach last minus first.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    int numj_tmp_ = last - first;
                    int numj_ = numj_tmp_;
                    if (xx == null)
                        throw new evnerel.NullArrayException(@"Array argument ""xx"" may not be null");
                    if (xx == null)
                    {
                        throw new evnerel.ArrayLengthException("putxxslice","xx");
                    }
                    if (xx != null)
                    {
                        if (numj_ > xx.Length)
                        {
                            throw new evnerel.ArrayLengthException("putxxslice","xx");
                        }
                    }
                    res_ = MSK_XX_putxxslice(task_,whichsol,first,last,xx);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Sets a slice of the dual variables for constraints.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="first">First index in the sequence.</param>
        /// <param name="last">Last index plus 1 in the sequence.</param>
        /// <param name="y">Vector of dual variables corresponding to the constraints.</param>
        public void putyslice(soltype whichsol,int first,int last,double[] y)
        {
            // Writes constraint duals for the range from first up to but not including last. A
            // null y is refused, and the length must reach last minus first.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    // The minimum length is the size of the range, not the constraint count. For
                    // first 1 and last 4, y needs 3 entries.
                    int numi_tmp_ = last - first;
                    int numi_ = numi_tmp_;
                    if (y == null)
                        throw new evnerel.NullArrayException(@"Array argument ""y"" may not be null");
                    if (y == null)
                    {
                        throw new evnerel.ArrayLengthException("putyslice","y");
                    }
                    if (y != null)
                    {
                        if (numi_ > y.Length)
                        {
                            throw new evnerel.ArrayLengthException("putyslice","y");
                        }
                    }
                    res_ = MSK_XX_putyslice(task_,whichsol,first,last,y);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// <para>Sets a slice of the dual variables corresponding to the lower bounds on the constraints.</para>
        /// </summary>
        /// <param name="whichsol">Selects a solution.</param>
        /// <param name="first">First index in the sequence.</param>
        /// <param name="last">Last index plus 1 in the sequence.</param>
        /// <param name="slc">Dual variables corresponding to the lower bounds on the constraints.</param>
        public void putslcslice(soltype whichsol,int first,int last,double[] slc)
        {
            // Writes lower-bound constraint duals for the range from first up to but not including
            // last. A null slc is refused, and the length must reach last minus first.
            unsafe
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    rescode res_ = rescode.ok;
                    System.IntPtr task_ = Native;
                    // For first 5 and last 5 the count is 0, so any non-null slc passes.
                    int numi_tmp_ = last - first;
                    int numi_ = numi_tmp_;
                    if (slc == null)
                        throw new evnerel.NullArrayException(@"Array argument ""slc"" may not be null");
                    if (slc == null)
                    {
                        throw new evnerel.ArrayLengthException("putslcslice","slc");
                    }
                    if (slc != null)
                    {
                        if (numi_ > slc.Length)
                        {
                            throw new evnerel.ArrayLengthException("putslcslice","slc");
                        }
                    }
                    res_ = MSK_XX_putslcslice(task_,whichsol,first,last,slc);
                    handle_res(res_);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
    }
}
