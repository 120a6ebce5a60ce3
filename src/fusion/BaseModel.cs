/*
 * Wraps one solver task in a model object that builds the problem, solves it and keeps the
 * results. Every instance shares a single process-wide environment, created lazily by globalEnv,
 * which also serves the static license and version helpers. Building calls add variables,
 * constraints, cones and semidefinite terms, set bounds and objective data, and clear Synched on
 * the way. Task_solve runs the optimizer and copies each defined solution (interior, basic,
 * integer) into Sol_itr, Sol_bas and Sol_itg. It sets Synched only when every step succeeds. Most
 * wrappers rethrow solver exceptions as UnexpectedError, and Dispose releases the task.
 */
using System;
using System.IO;
using evnerel.fusion;
using evnerel.fusion.Utils;
using Int32 = System.Int32;
using Int64 = System.Int64;

namespace evnerel.fusion
{

    public class BaseModel : IDisposable
    {
        /// <summary>
        /// Created on first use by globalEnv and then reused by every instance and static helper,
        /// so all tasks run in one environment.
        /// </summary>
        private static Env _global_env = null;
        /// <summary>
        /// Raised by one on each globalEnv call, including the license helpers, and lowered by one
        /// in Dispose for each task released; nothing else in the class reads it.
        /// </summary>
        private static int env_counter = 0;
        /// <summary>
        /// Underlying solver task that every Task_* method works on; Dispose sets it to null, and
        /// so does a constructor that fails before finishing setup.
        /// </summary>
        private Task task = null;
        private string modelname = null;

        // Solutions accessible from the user
        protected internal SolutionStruct Sol_itr = null;
        /// <summary>
        /// Basic solution from the last solve, or null when the solver defined none or the solve
        /// failed.
        /// </summary>
        protected internal SolutionStruct Sol_bas = null;
        /// <summary>
        /// Integer solution from the last solve; it carries no dual values or dual objective,
        /// because Task_solve does not read them for this type.
        /// </summary>
        protected internal SolutionStruct Sol_itg = null;

        // Callback handle
        private DataCallback user_callback = null;
        /// <summary>
        /// Kept together with user_callback; both setters hand their callback to the same
        /// task.set_Progress method, so the later call replaces the earlier one on the task.
        /// </summary>
        private Progress user_progress = null;
        /// <summary>
        /// Target for WriteStream; while it is null, log messages are dropped.
        /// </summary>
        private TextWriter logwriter = null;
        /// <summary>
        /// False after any call that changes the objective, the constraint matrix or bounds, and at
        /// the start of a solve; true only after Task_solve has read back every defined solution
        /// without error.
        /// </summary>
        protected internal bool Synched = false;

        private long cumtime = 0;
        /// <summary>
        /// Installed as the task's progress callback in both constructors; Task_break_solve raises
        /// its flag to ask a running solve to stop, and Task_solve clears the flag before each
        /// optimize.
        /// </summary>
        private BreakCallback breaksolve = new BreakCallback();

        #region Constructors/destructors

        /// <summary>
        /// Builds a fresh task in the shared environment and sets expanded logging off and removal
        /// of unused solutions on. If any setup step throws, the finally block disposes the
        /// half-built task and sets it to null before the exception propagates; success is set only
        /// as the last step of the try. The licpath argument is not used here.
        /// </summary>
        protected internal BaseModel(string name, string licpath)
        {
            this.modelname = name;

            this.task = new Task(BaseModel.globalEnv(), 0, 0);
            bool success = false;
            try
            {
                // Parameters are set before the name and log stream so that a failure in any step
                // leaves no partly configured task behind.
                task.putintparam(iparam.log_expand, 0);
                task.putintparam(iparam.remove_unused_solutions, 1);

                // With a null name the task keeps whatever default name it gets.
                if (name != null) task.puttaskname(name);
                this.logwriter = null;
                // Routes the task's log stream through a LogWr bound to this model; WriteStream
                // then sends text on to whatever handler Task_setLogHandler installed, which
                // starts out null.
                task.set_Stream(streamtype.log, new LogWr(this));
                this.task.ProgressCB = breaksolve;
                success = true;
            }
            finally
            {
                // Only reached with success false when a step above threw, so the exception is
                // still on its way to the caller after this cleanup.
                if (!success)
                {
                    // clean up
                    if (task != null) this.task.Dispose();
                    task = null;
                }
            }
        }

        /// <summary>
        /// Copies another model: its task is duplicated through Task's copy constructor and each
        /// non-null solution is cloned, so later changes to either model's solution objects do not
        /// reach the other. The log handler and callbacks are not copied. The new task gets the
        /// same parameters, its own log stream and this instance's break callback.
        /// </summary>
        protected internal BaseModel(BaseModel that)
        {
            this.modelname = that.modelname;
            this.task = new Task(that.task);
            bool success = false;
            // The clones are made before the try block, so an exception while cloning leaves the
            // finally block unrun.
            this.Sol_itr = that.Sol_itr != null ? that.Sol_itr.Clone() : null;
            this.Sol_bas = that.Sol_bas != null ? that.Sol_bas.Clone() : null;
            this.Sol_itg = that.Sol_itg != null ? that.Sol_itg.Clone() : null;

            try
            {
                task.putintparam(iparam.log_expand, 0);
                task.putintparam(iparam.remove_unused_solutions, 1);
                this.logwriter = null;
                task.set_Stream(streamtype.log, new LogWr(this));
                this.task.ProgressCB = breaksolve;
                success = true;
            }
            finally
            {
                if (!success)
                {
                    // clean up
                    if (task != null) this.task.Dispose();
                    task = null;
                }
            }
        }

        #endregion

        #region Shared environment
        /// <summary>
        /// Writes a message and flushes at once, so log text appears as soon as it is written;
        /// without a handler the message is dropped.
        /// </summary>
        protected internal void WriteStream(string msg)
        {
            if (logwriter != null)
            {
                logwriter.Write(msg);
                logwriter.Flush();
            }
        }
        /// <summary>
        /// Creates the shared environment on the first call and returns the same object on later
        /// calls. Each call raises env_counter, even when the environment already exists. A solver
        /// exception during creation is rethrown as UnexpectedError carrying the original text.
        /// </summary>
        protected internal static Env globalEnv()
        {
            try
            {
                if (_global_env == null)
                {
                    _global_env = new Env();
                }
                env_counter++;
                return _global_env;
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }

        /// <summary>
        /// These license helpers go through globalEnv, so calling any of them creates the shared
        /// environment if needed and counts as one more use.
        /// </summary>
        protected internal static void Env_putlicensecode(Int32[] code)
        {
            globalEnv().putlicensecode(code);
        }

        protected internal static void Env_putlicensepath(string licfile)
        {
            globalEnv().putlicensepath(licfile);
        }

        protected internal static void Env_putlicensewait(bool wait)
        {
            // The solver takes an integer flag here, so true becomes 1 and false becomes 0.
            globalEnv().putlicensewait(wait ? 1 : 0);
        }
        /// <summary>
        /// Reads the solver library version as three integers and joins them with dots, for example
        /// 10, 1 and 28 give "10.1.28".
        /// </summary>
        protected internal static String Env_getversion()
        {
            Int32 major, minor, revision;
            Env.getversion(out major, out minor, out revision);
            return String.Format("{0}.{1}.{2}", major, minor, revision);
        }
        #endregion

        #region Task-level querying

        /// <summary>
        /// Turns a user-facing name into a typed info key through SolverInfo and reads that item
        /// from the task. An unknown name throws NameError before the task is touched. The integer
        /// and long-integer readers below follow the same pattern.
        /// </summary>
        protected internal double Task_get_dinf(string name)
        {
            dinfitem key;
            if (!SolverInfo.getdouinf(name, out key)) throw new NameError("Invalid double info name");
            return task.getdouinf(key);
        }

        protected internal Int32 Task_get_iinf(string name)
        {
            iinfitem key;
            if (!SolverInfo.getintinf(name, out key)) throw new NameError("Invalid integer info name");
            return task.getintinf(key);
        }

        protected internal Int64 Task_get_liinf(string name)
        {
            liinfitem key;
            if (!SolverInfo.getlintinf(name, out key)) throw new NameError("Invalid long integer info name");
            return task.getlintinf(key);
        }
        #endregion

        #region Task-level parameter setting

        /// <summary>
        /// The three overloads forward by parameter name, so the name is checked by the task and
        /// the overload picks the string, double or integer setter from the type of the value.
        /// </summary>
        protected internal void Task_put_param(string name, string value)
        {
            task.putnastrparam(name, value);
        }
        protected internal void Task_put_param(string name, double value)
        {
            task.putnadouparam(name, value);
        }
        protected internal void Task_put_param(string name, Int32 value)
        {
            task.putnaintparam(name, value);
        }
        #endregion

        #region Direct task-level functions

        /// <summary>
        /// Only stores the writer; the task's log stream was already pointed at this model in the
        /// constructor, so no task call is needed.
        /// </summary>
        protected internal void Task_setLogHandler(TextWriter h)
        {
            this.logwriter = h;
        }
        /// <summary>
        /// Stores the callback and installs it on the task; Task_setCallbackHandler uses the same
        /// task method, so whichever of the two runs last is the active one on the task.
        /// </summary>
        protected void Task_setDataCallbackHandler(DataCallback callback)
        {
            this.user_callback = callback;
            task.set_Progress(callback);
        }
        protected void Task_setCallbackHandler(Progress callback)
        {
            this.user_progress = callback;
            task.set_Progress(callback);
        }

        /// <summary>
        /// Replaces whole rows of the constraint matrix, given in compressed-row form: row idxs[i]
        /// takes entries subj and cof from ptr[i] up to, but not including, ptr[i+1]. So ptr needs
        /// idxs.Length + 1 entries. For example, idxs {4,7} with ptr {0,2,5} gives row 4 positions
        /// 0–1 and row 7 positions 2–4. The loop splits ptr into the separate begin and end arrays
        /// the task expects.
        /// </summary>
        protected internal void Task_putarowlist(Int32[] idxs, Int64[] ptr, Int32[] subj, double[] cof)
        {
            this.Synched = false;
            try
            {
                int nidx = idxs.Length;
                long[] ptrb = new long[nidx];
                long[] ptre = new long[nidx];
                for (int i = 0; i < nidx; ++i)
                {
                    ptrb[i] = ptr[i];
                    ptre[i] = ptr[i + 1];
                }
                task.putarowlist(idxs, ptrb, ptre, subj, cof);
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }
        /// <summary>
        /// Sets single matrix entries from triplets, where only the first num elements of each
        /// input array are used. An array longer than num is copied to a new array of exactly num
        /// elements; an array of exactly num is passed as it is. Array.Copy throws
        /// ArgumentException if an array is shorter than num. The cast to int assumes num fits in
        /// an int.
        /// </summary>
        protected internal void Task_putaijlist(Int32[] subi_, Int32[] subj_, Double[] cof_, Int64 num)
        {
            this.Synched = false;
            int[] subi;
            if (subi_.Length != num)
            {
                subi = new Int32[num];
                Array.Copy(subi_, 0, subi, 0, (int)num);
            }
            else
            {
                subi = subi_;
            }


            int[] subj;
            if (subj_.Length != num)
            {
                subj = new Int32[num];
                Array.Copy(subj_, 0, subj, 0, (int)num);
            }
            else
            {
                subj = subj_;
            }

            double[] cof;
            if (cof_.Length != num)
            {
                cof = new Double[num];
                Array.Copy(cof_, 0, cof, 0, (int)num);
            }
            else
            {
                cof = cof_;
            }

            try
            {
                task.putaijlist(subi, subj, cof);
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }

        /// <summary>
        /// Appends symmetric sparse matrices in one call: dim and nz give each matrix's order and
        /// nonzero count, and subk, subl and val hold all the entries back to back. The returned
        /// array has one slot per matrix and is passed to the task to receive the index assigned to
        /// each new matrix.
        /// </summary>
        protected internal Int64[] Task_appendsymmatlist(Int32[] dim, Int64[] nz, Int32[] subk, Int32[] subl, Double[] val)
        {
            Int64[] ret = new Int64[dim.Length];
            task.appendsparsesymmatlist(dim, nz, subk, subl, val, ret);
            return ret;
        }

        /// <summary>
        /// Writes barA entries where each (subi[i], subj[i]) pair refers to exactly one stored
        /// matrix, matidx[i], with weight 1. The block-list form wants begin and end offsets into
        /// matidx, so entry i gets the range i to i+1. For example, three entries give begins
        /// {0,1,2}, ends {1,2,3} and alpha {1,1,1}.
        /// </summary>
        protected internal void Task_putbaraijlist(Int32[] subi, Int32[] subj, Int64[] matidx)
        {
            Int64[] tmpbegin = new Int64[subi.Length];
            Int64[] tmpend = new Int64[subi.Length];
            double[] alpha = new Double[subi.Length];

            for (int i = 0; i < subi.Length; i++)
            {
                tmpbegin[i] = i;
                tmpend[i] = i + 1;
                alpha[i] = 1;
            }

            // substitute into the block triplet format

            task.putbaraijlist(subi, subj, tmpbegin, tmpend, matidx, alpha);
        }
        /// <summary>
        /// Writes rows of barA in compressed-row form: row subi[i] covers positions ptr[i] up to
        /// ptr[i+1] of subj and matidx, so ptr needs subi.Length + 1 entries. The loop below splits
        /// ptr into begin and end arrays. The loop after it builds one weight-pointer value and one
        /// weight of 1.0 for each entry of subj.
        /// </summary>
        protected internal void Task_putbararowlist(Int32[] subi, Int64[] ptr, Int32[] subj, Int64[] matidx)
        {
            long[] ptrb = new long[subi.Length];
            long[] ptre = new long[subi.Length];
            for (int i = 0; i < subi.Length; ++i)
            {
                ptrb[i] = ptr[i];
                ptre[i] = ptr[i + 1];
            }

            // We have N nonzero values and N weights where all weights
            // are just 1.
            long[] weightptrb = new long[subj.Length];
            double[] weightcof = new double[subj.Length];
            for (int i = 0; i < subj.Length; ++i)
            {
                weightptrb[i] = 1;
                weightcof[i] = 1.0;
            }
            task.putbararowlist(subi, ptrb, ptre, subj, weightptrb, matidx, weightcof);
        }

        /// <summary>
        /// Passes barC in block-triplet form: entry i puts val[i] at position (subk[i], subl[i]) of
        /// the semidefinite variable subj[i]. The count comes from subj, so subk, subl and val need
        /// at least as many elements.
        /// </summary>
        protected internal void Task_putbarc(Int32[] subj, Int32[] subk, Int32[] subl, double[] val)
        {
            task.putbarcblocktriplet((int)subj.Length, subj, subk, subl, val);
        }

        /// <summary>
        /// Null becomes the empty string, because the task call is given a string in both cases.
        /// </summary>
        protected internal void Task_putobjectivename(string name)
        {
            try
            {
                if (name != null) task.putobjname(name);
                else task.putobjname(String.Empty);
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }

        /// <summary>
        /// Sets the whole linear objective at once. Every variable first gets coefficient zero, and
        /// the pairs in subj and cof are then added in, so a variable not listed loses its old
        /// coefficient and a repeated index sums its values. For example, with 3 variables, subj
        /// {0,2,0} and cof {1,2,3}, the vector written is {4,0,2}. The constant term and the
        /// direction are then set.
        /// </summary>
        protected internal void Task_putobjective(bool maximize,
                                              Int32[] subj,
                                              double[] cof,
                                              double cfix)
        {
            this.Synched = false;
            try
            {
                // Ensure that the linear part of the objective function is 
                // all stored in the task.
                double[] tmpx = new double[task.getnumvar()];
                // Index list for the putclist call, one entry per variable, built by Tools.Range
                // from the variable count.
                int[] tmpub = Tools.Range(tmpx.Length);
                for (int i = 0; i < subj.Length; i++)
                {
                    tmpx[subj[i]] += cof[i];
                }
                task.putclist(tmpub, tmpx);

                task.putcfix(cfix);
                task.putobjsense(maximize ? objsense.maximize : objsense.minimize);
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }

        /// <summary>
        /// Sets coefficients only for the listed variables and leaves every other coefficient as it
        /// was, unlike Task_putobjective and Task_putc.
        /// </summary>
        protected void Task_putclist(Int32[] subj, double[] cof)
        {
            this.Synched = false;
            try
            {
                task.putclist(subj, cof);
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }

        /// <summary>
        /// Only shrinks: when the task holds more than num variables, the indices Tools.Range gives
        /// for num up to the current count are removed, and with nv at or below num nothing
        /// happens. Synched is not cleared here.
        /// </summary>
        protected void Task_setnumvar(Int32 num)
        {
            try
            {
                int nv = task.getnumvar();
                if (nv > num)
                {
                    int[] I = Tools.Range(num, nv);
                    task.removevars(I);
                }
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }


        /// <summary>
        /// Turns on writing solutions into the output file and skipping items the chosen format
        /// cannot hold, then writes the task. Both parameters stay on for later writes.
        /// </summary>
        protected internal void Task_write(string filename)
        {
            try
            {
                task.putintparam(iparam.opf_write_solutions, (int)onoffkey.on);
                // set this parameter write the solutions into the file.
                task.putintparam(iparam.write_ignore_incompatible_items, (int)onoffkey.on);
                task.writedata(filename);
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }
        #endregion

        #region access to internals
        protected internal Task Task_get() { return this.task; }
        #endregion

        #region Helpers
        /// <summary>
        /// Translates the solver's solution status into separate primal and dual statuses and its
        /// problem status into ProblemStatus. For example, integer_optimal gives primal Optimal and
        /// dual Unknown, because an integer solution has no dual part. A primal infeasibility
        /// certificate shows up as a dual Certificate. Any value not listed maps to Unknown on both
        /// sides, and the soltype argument is not used.
        /// </summary>
        void convertSolutionStatus(soltype soltype, SolutionStruct sol, solsta status, prosta prostatus)
        {
            switch (status)
            {
                case solsta.optimal:
                    sol.Pstatus = SolutionStatus.Optimal;
                    sol.Dstatus = SolutionStatus.Optimal;
                    break;
                case solsta.integer_optimal:
                    sol.Pstatus = SolutionStatus.Optimal;
                    sol.Dstatus = SolutionStatus.Unknown;
                    break;
                case solsta.prim_and_dual_feas:
                    sol.Pstatus = SolutionStatus.Feasible;
                    sol.Dstatus = SolutionStatus.Feasible;
                    break;
                case solsta.prim_feas:
                    sol.Pstatus = SolutionStatus.Feasible;
                    sol.Dstatus = SolutionStatus.Unknown;
                    break;
                case solsta.dual_feas:
                    sol.Pstatus = SolutionStatus.Unknown;
                    sol.Dstatus = SolutionStatus.Feasible;
                    break;
                case solsta.prim_infeas_cer:
                    sol.Pstatus = SolutionStatus.Unknown;
                    sol.Dstatus = SolutionStatus.Certificate;
                    break;
                case solsta.dual_infeas_cer:
                    sol.Pstatus = SolutionStatus.Certificate;
                    sol.Dstatus = SolutionStatus.Unknown;
                    break;
                case solsta.prim_illposed_cer:
                    sol.Pstatus = SolutionStatus.Unknown;
                    sol.Dstatus = SolutionStatus.IllposedCert;
                    break;
                case solsta.dual_illposed_cer:
                    sol.Pstatus = SolutionStatus.IllposedCert;
                    sol.Dstatus = SolutionStatus.Unknown;
                    break;
                default:
                    sol.Pstatus = SolutionStatus.Unknown;
                    sol.Dstatus = SolutionStatus.Unknown;
                    break;
            }
            switch (prostatus)
            {
                case prosta.unknown : sol.Probstatus = ProblemStatus.Unknown; break;
                case prosta.prim_and_dual_feas : sol.Probstatus = ProblemStatus.PrimalAndDualFeasible; break;
                case prosta.prim_feas : sol.Probstatus = ProblemStatus.PrimalFeasible; break;
                case prosta.dual_feas: sol.Probstatus = ProblemStatus.DualFeasible; break;
                case prosta.prim_infeas: sol.Probstatus = ProblemStatus.PrimalInfeasible; break;
                case prosta.dual_infeas: sol.Probstatus = ProblemStatus.DualInfeasible; break;
                case prosta.prim_and_dual_infeas: sol.Probstatus = ProblemStatus.PrimalAndDualInfeasible; break;
                case prosta.ill_posed : sol.Probstatus = ProblemStatus.IllPosed; break;
                case prosta.prim_infeas_or_unbounded: sol.Probstatus = ProblemStatus.PrimalInfeasibleOrUnbounded; break;
                default: sol.Probstatus = ProblemStatus.Unknown; break;
            }
        }
        #endregion

        #region Solve the problem
        /// <summary>
        /// Only raises the flag on breaksolve and does not wait for the solve to stop; the flag is
        /// cleared again at the start of the next Task_solve.
        /// </summary>
        protected internal void Task_break_solve()
        {
            breaksolve.BreakFlag(true);
        }
        /// <summary>
        /// Runs the optimizer, writes a solution summary to the log stream, and then rebuilds the
        /// cached solutions. Solver Errors become OptimizeError, and Warnings are ignored so the
        /// results are still read. Solutions are cleared first, so a solution type the solver did
        /// not define stays null. The finally block clears all three solutions if anything fails,
        /// so callers never see a partly filled set. Synched becomes true only on success.
        /// </summary>
        protected internal void Task_solve()
        {
            bool success = false;
            this.Synched = false;

            try
            {
                rescode trm = rescode.ok;
                try
                {
                    // Cleared before optimizing so that a break requested during an earlier solve
                    // does not stop this one at once.
                    breaksolve.BreakFlag(false);
                    trm = task.optimize();
                    // Print a summary containing information
                    // about the solution for debugging purposes

                    task.solutionsummary(streamtype.log);
                }
                catch (Error e)
                {
                    throw new OptimizeError(e.ToString());
                }
                catch (Warning) { }

                // Get status information about the solution



                Int32 numcon = task.getnumcon();
                // These sizes decide the length of every array in SolutionStruct and must be read
                // after the solve, because they describe the task as it was solved.
                Int32 numvar = task.getnumvar();
                Int32 numcone = task.getnumcone();
                Int32 barvarcount = task.getnumbarvar();
                Int32 barvarsize = 0;
                Int32 d;
                for (int i = 0; i < barvarcount; ++i)
                {
                    d = task.getdimbarvarj(i);
                    // Each semidefinite variable of order d is stored as its lower triangle,
                    // d(d+1)/2 values. For example, orders 2 and 3 give 3 + 6 = 9 values in total.
                    barvarsize += d * (1 + d) / 2;
                }

                Int32 defined_bas;
                task.solutiondef(soltype.bas, out defined_bas);
                Int32 defined_itr;
                task.solutiondef(soltype.itr, out defined_itr);
                Int32 defined_itg;
                task.solutiondef(soltype.itg, out defined_itg);

                bool defbas = defined_bas != 0;
                bool defitr = defined_itr != 0;
                bool defitg = defined_itg != 0;

                // Cleared before reading so that results from an earlier solve never stay next to
                // new ones.
                this.Sol_itr = null;
                this.Sol_bas = null;
                this.Sol_itg = null;

                if (defitr)
                {
                    // Get primal and dual solution
                    Sol_itr = new SolutionStruct(numvar, numcon, numcone, barvarsize);
                    prosta prosta;
                    solsta solsta;

                    // The three nulls skip the constraint, variable and cone status keys; the
                    // remaining arrays of the freshly sized SolutionStruct are filled directly.
                    task.getsolution(
                            soltype.itr,       // Solution type
                            out prosta,
                            out solsta,
                            null, null, null,
                            Sol_itr.Xc,  // Solution
                            Sol_itr.Xx,
                            Sol_itr.Y,
                            Sol_itr.Slc,
                            Sol_itr.Suc,
                            Sol_itr.Slx,
                            Sol_itr.Sux,
                            Sol_itr.Snx);

                    // The reduced cost of each variable is the lower-bound dual minus the
                    // upper-bound dual, plus the conic dual when Snx exists. For example, Slx 2,
                    // Sux 0.5 and Snx 0.25 give Yx 1.75.
                    if (Sol_itr.Snx != null)
                        for (int i = 0; i < numvar; i++)
                            Sol_itr.Yx[i] = Sol_itr.Slx[i] - Sol_itr.Sux[i] + Sol_itr.Snx[i];
                    else
                        for (int i = 0; i < numvar; i++)
                            Sol_itr.Yx[i] = Sol_itr.Slx[i] - Sol_itr.Sux[i];

                    if (barvarcount > 0)
                    {
                        // Which indexes to retrieve
                        task.getbarxslice(soltype.itr, 0, barvarcount, barvarsize, Sol_itr.Barx);
                        task.getbarsslice(soltype.itr, 0, barvarcount, barvarsize, Sol_itr.Bars);
                    }

                    task.getprimalobj(soltype.itr, out Sol_itr.Pobj);
                    task.getdualobj(soltype.itr, out Sol_itr.Dobj);
                    // Status is converted last, after every array and objective value has been
                    // read.
                    convertSolutionStatus(soltype.itr, Sol_itr, solsta, prosta);
                }
                if (defbas)
                {
                    // Get primal and dual solution
                    Sol_bas = new SolutionStruct(numvar, numcon, numcone, barvarsize);
                    prosta prosta;
                    solsta solsta;

                    task.getsolution(
                            soltype.bas,       // Solution type
                            out prosta,
                            out solsta,
                            null, null, null,
                            Sol_bas.Xc,  // Solution
                            Sol_bas.Xx,
                            Sol_bas.Y,
                            Sol_bas.Slc,
                            Sol_bas.Suc,
                            Sol_bas.Slx,
                            Sol_bas.Sux,
                            Sol_bas.Snx);

                    // The basic solution fills Yx without the conic dual term used for the
                    // interior solution.
                    for (int i = 0; i < numvar; i++)
                        Sol_bas.Yx[i] = Sol_bas.Slx[i] - Sol_bas.Sux[i];

                    if (barvarcount > 0)
                    {
                        // Which indexes to retrieve
                        task.getbarxslice(soltype.bas, 0, barvarcount, barvarsize, Sol_bas.Barx);
                        task.getbarsslice(soltype.bas, 0, barvarcount, barvarsize, Sol_bas.Bars);
                    }

                    task.getprimalobj(soltype.bas, out Sol_bas.Pobj);
                    task.getdualobj(soltype.bas, out Sol_bas.Dobj);
                    convertSolutionStatus(soltype.bas, Sol_bas, solsta, prosta);
                }

                if (defitg)
                {
                    // Get integer solution
                    Sol_itg = new SolutionStruct(numvar, numcon, numcone, barvarsize);
                    prosta prosta;
                    solsta solsta;

                    // Only primal values are read for the integer solution; the null arguments
                    // skip every dual part, so those arrays in Sol_itg are left as allocated and
                    // Dobj is never set.
                    task.getsolution(
                            soltype.itg,       // Solution type
                            out prosta,
                            out solsta,
                            null, null, null,
                            Sol_itg.Xc,
                            Sol_itg.Xx,
                            null, null, null, null, null, null);



                    if (barvarcount > 0)
                    {
                        // Which indexes to retrieve
                        task.getbarxslice(soltype.itg, 0, barvarcount, barvarsize, Sol_itg.Barx);
                        task.getbarsslice(soltype.itg, 0, barvarcount, barvarsize, Sol_itg.Bars);
                    }

                    task.getprimalobj(soltype.itg, out Sol_itg.Pobj);
                    convertSolutionStatus(soltype.itg, Sol_itg, solsta, prosta);
                }

                success = true;
                Synched = true;
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
            finally
            {
                // A failure at any point after the clearing step leaves all three solutions null
                // rather than only some of them.
                if (!success)
                {
                    Sol_itr = null;
                    Sol_bas = null;
                    Sol_itg = null;
                }
            }
        }
        #endregion

        #region Task parameters


        /// <summary>
        /// Unlike the counters below, this call is not wrapped, so a solver exception reaches the
        /// caller unchanged.
        /// </summary>
        protected internal Int32 Task_barvardim(Int32 index)
        {
            return task.getdimbarvarj(index);
        }
        protected internal Int32 Task_numbarvar()
        {
            try
            {
                return task.getnumbarvar();
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }
        protected internal Int32 Task_numcon()
        {
            try
            {
                return task.getnumcon();
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }
        protected internal Int32 Task_numvar()
        {
            try
            {
                return task.getnumvar();
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }
        protected internal Int32 Task_numcone()
        {
            try
            {
                return task.getnumcone();
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }

        /// <summary>
        /// Hands name generation to the task: format is a name pattern applied over a shape given
        /// by dims, and subj and sp list the items and their positions. The con and cone versions
        /// below work the same way.
        /// </summary>
        protected internal void Task_format_var_names(Int32[] subj, string format, Int32[] dims, Int64[] sp)
        {
            try
            {
                task.generatevarnames(subj, format, dims, sp);
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }
        protected internal void Task_format_con_names(Int32[] subj, string format, Int32[] dims, Int64[] sp)
        {
            try
            {
                task.generateconnames(subj, format, dims, sp);
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }
        protected internal void Task_format_cone_names(Int32[] subj, string format, Int32[] dims, Int64[] sp)
        {
            try
            {
                task.generateconenames(subj, format, dims, sp);
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }
        protected internal void Task_con_name(Int32 idx, string name)
        {
            try
            {
                task.putconname(idx, name);
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }
        protected internal void Task_var_name(Int32 idx, string name)
        {
            try
            {
                task.putvarname(idx, name);
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }
        protected internal void Task_cone_name(Int32 idx, string name)
        {
            try
            {
                task.putconename(idx, name);
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }
        protected internal void Task_barvar_name(Int32 idx, string name)
        {
            try
            {
                task.putbarvarname(idx, name);
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }
        #endregion

        #region Variable and constraint bounds modification

        /// <summary>
        /// Rewrites the full linear objective and the constant term. Every variable starts at zero,
        /// and listed indices then get their values, so a repeated index keeps the last value. For
        /// example, subj {1,1} with cof {3,5} gives 5. The objective direction is not changed.
        /// </summary>
        protected internal void Task_putc(Int32[] sub, double[] cof, double cfix)
        {
            this.Synched = false;
            try
            {
                int numvar = task.getnumvar();
                Int32[] allvarsub = new Int32[numvar];
                double[] cj = new double[numvar];
                for (int i = 0; i < numvar; i++)
                {
                    allvarsub[i] = i;
                }
                for (int i = 0; i < sub.Length; i++)
                {
                    cj[sub[i]] = cof[i];
                }
                task.putclist(allvarsub, cj);
                task.putcfix(cfix);
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }

        /// <summary>
        /// Applies one bound key to every listed variable. A null bl or bu is replaced by a zero
        /// array of the right length, so the free-bound case can pass no values. The con version
        /// below repeats this for constraints.
        /// </summary>
        void task_putvarboundlist(Int32[] idxs, double[] bl, double[] bu, boundkey bk)
        {
            this.Synched = false;
            int n = idxs.Length;
            if (bl == null)
            {
                bl = new double[n];
            }
            if (bu == null)
            {
                bu = new double[n];
            }
            boundkey[] bkeys = new boundkey[n];
            for (int i = 0; i < n; i++)
            {
                bkeys[i] = bk;
            }
            try
            {
                task.putvarboundlist(idxs, bkeys, bl, bu);
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }
        void task_putconboundlist(Int32[] idxs, double[] bl, double[] bu, boundkey bk)
        {
            this.Synched = false;
            int n = idxs.Length;
            if (bl == null)
            {
                bl = new double[n];
            }
            if (bu == null)
            {
                bu = new double[n];
            }
            boundkey[] bkeys = new boundkey[n];
            for (int i = 0; i < n; i++)
            {
                bkeys[i] = bk;
            }
            try
            {
                task.putconboundlist(idxs, bkeys, bl, bu);
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }
        /// <summary>
        /// The free bound passes no bound values; the helper fills both sides with zeros.
        /// </summary>
        protected internal void Task_var_putboundlist_fr(Int32[] idxs)
        {
            task_putvarboundlist(idxs, null, null, boundkey.fr);
        }
        /// <summary>
        /// The same rhs array is passed as both lower and upper bound. For fx this pins the value;
        /// for lo and up only the side the key names applies.
        /// </summary>
        protected internal void Task_var_putboundlist_fx(Int32[] idxs, double[] rhs)
        {
            task_putvarboundlist(idxs, rhs, rhs, boundkey.fx);
        }
        protected internal void Task_var_putboundlist_lo(Int32[] idxs, double[] rhs)
        {
            task_putvarboundlist(idxs, rhs, rhs, boundkey.lo);
        }
        protected internal void Task_var_putboundlist_up(Int32[] idxs, double[] rhs)
        {
            task_putvarboundlist(idxs, rhs, rhs, boundkey.up);
        }
        /// <summary>
        /// Only the range form takes separate lower and upper arrays.
        /// </summary>
        protected internal void Task_var_putboundlist_ra(Int32[] idxs, double[] lb, double[] ub)
        {
            task_putvarboundlist(idxs, lb, ub, boundkey.ra);
        }

        protected internal void Task_con_putboundlist_fr(Int32[] idxs)
        {
            task_putconboundlist(idxs, null, null, boundkey.fr);
        }
        protected internal void Task_con_putboundlist_fx(Int32[] idxs, double[] rhs)
        {
            task_putconboundlist(idxs, rhs, rhs, boundkey.fx);
        }
        protected internal void Task_con_putboundlist_lo(Int32[] idxs, double[] rhs)
        {
            task_putconboundlist(idxs, rhs, rhs, boundkey.lo);
        }
        protected internal void Task_con_putboundlist_up(Int32[] idxs, double[] rhs)
        {
            task_putconboundlist(idxs, rhs, rhs, boundkey.up);
        }
        protected internal void Task_con_putboundlist_ra(Int32[] idxs, double[] lb, double[] ub)
        {
            task_putconboundlist(idxs, lb, ub, boundkey.ra);
        }
        #endregion

        #region Variable/constraint creation

        /// <summary>
        /// Returns the index of the first new variable. For example, with 5 variables, appending 3
        /// returns 5 and the new variables are 5, 6 and 7. The con and barvar versions give the
        /// same kind of base index.
        /// </summary>
        protected internal Int32 Task_append_var(Int32 num)
        {
            try
            {
                Int32 base_idx = task.getnumvar();
                task.appendvars(num);
                return base_idx;
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }
        /// <summary>
        /// Appends num semidefinite variables that all have order size.
        /// </summary>
        protected internal Int32 Task_append_barvar(Int32 size, Int32 num)
        {
            try
            {
                Int32 base_idx = task.getnumbarvar();
                int[] dims = new Int32[num];
                for (int i = 0; i < num; ++i) dims[i] = size;
                task.appendbarvars(dims);
                return base_idx;
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }
        protected internal Int32 Task_append_con(Int32 num)
        {
            try
            {
                Int32 base_idx = task.getnumcon();
                task.appendcons(num);
                return base_idx;
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }
        #endregion

        #region Cone Functions
        /// <summary>
        /// Adds numcone empty cones of zero type, one solver call per cone, so their members can be
        /// set later through the put functions below.
        /// </summary>
        protected internal void Task_append_zerocones(Int32 numcone)
        {
            for (int i = 0; i < numcone; ++i)
                task.appendconeseq(conetype.zero, 0.0, 0, 0);
        }

        /// <summary>
        /// Splits one flat member array into consecutive cones of conesize members each, so membs
        /// needs numcone × conesize elements. For example, conesize 3, numcone 2 and membs
        /// {a,b,c,d,e,f} give cone coneidxs[0] {a,b,c} and cone coneidxs[1] {d,e,f}. The submemb
        /// buffer is refilled and reused for each cone, and alpha is fixed at 0.
        /// </summary>
        void task_put_cones(conetype ct, Int32[] coneidxs, Int32 conesize, Int32 numcone, Int32[] membs)
        {
            int[] submemb = new Int32[conesize];
            int k = 0;
            for (int i = 0; i < numcone; ++i)
            {
                for (int j = 0; j < conesize; ++j, ++k)
                {
                    submemb[j] = membs[k];
                }
                task.putcone(coneidxs[i], ct, (double)0.0, submemb);
            }
        }
        /// <summary>
        /// Same splitting as the version above, except that cone i gets its own parameter alpha[i];
        /// the power-cone functions use this form.
        /// </summary>
        void task_put_cones(conetype ct, Int32[] coneidxs, Int32 conesize, Int32 numcone, double[] alpha, Int32[] membs)
        {
            int[] submemb = new Int32[conesize];
            int k = 0;
            for (int i = 0; i < numcone; ++i)
            {
                for (int j = 0; j < conesize; ++j, ++k)
                {
                    submemb[j] = membs[k];
                }
                task.putcone(coneidxs[i], ct, alpha[i], submemb);
            }
        }

        /// <summary>
        /// Resets each listed cone to zero type with no members: with conesize 0 the inner loop
        /// never runs and the empty member array is never read.
        /// </summary>
        protected internal void Task_clear_cones(Int32[] coneidxs)
        {
            int len = coneidxs.Length;
            task_put_cones(conetype.zero, coneidxs, 0, len, new Int32[0] {});
        }
        protected internal void Task_put_zerocones(Int32[] coneidxs, Int32 conesize, Int32 numcone, Int32[] membs)
        {
            task_put_cones(conetype.zero, coneidxs, conesize, numcone, membs);
        }
        protected internal void Task_put_quadcones(Int32[] coneidxs, Int32 conesize, Int32 numcone, Int32[] membs)
        {
            task_put_cones(conetype.quad, coneidxs, conesize, numcone, membs);
        }

        protected internal void Task_put_rquadcones(Int32[] coneidxs, Int32 conesize, Int32 numcone, Int32[] membs)
        {
            task_put_cones(conetype.rquad, coneidxs, conesize, numcone, membs);
        }

        protected internal void Task_put_pexpcones(Int32[] coneidxs, Int32 conesize, Int32 numcone, Int32[] membs)
        {
            task_put_cones(conetype.pexp, coneidxs, conesize, numcone, membs);
        }

        /// <summary>
        /// The caller's argument order is (membs, alpha), while the helper takes (alpha, membs);
        /// the swap is made here.
        /// </summary>
        protected internal void Task_put_ppowcones(Int32[] coneidxs, Int32 conesize, Int32 numcone, Int32[] membs, double[] alpha)
        {
            task_put_cones(conetype.ppow, coneidxs, conesize, numcone, alpha, membs);
        }

        protected internal void Task_put_dexpcones(Int32[] coneidxs, Int32 conesize, Int32 numcone, Int32[] membs)
        {
            task_put_cones(conetype.dexp, coneidxs, conesize, numcone, membs);
        }

        protected internal void Task_put_dpowcones(Int32[] coneidxs, Int32 conesize, Int32 numcone, Int32[] membs, double[] alpha)
        {
            task_put_cones(conetype.dpow, coneidxs, conesize, numcone, alpha, membs);
        }
        #endregion

        #region > Variable/constraint property setting

        /// <summary>
        /// Marks every listed variable as integer with one list call; the continuous version below
        /// works the same way.
        /// </summary>
        protected internal void Task_var_putintlist(Int32[] idxs)
        {
            try
            {
                variabletype[] vartypes = new variabletype[idxs.Length];
                for (int i = 0; i < idxs.Length; i++)
                {
                    vartypes[i] = variabletype.type_int;
                }
                task.putvartypelist(idxs, vartypes);
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }
        protected internal void Task_var_putcontlist(Int32[] idxs)
        {
            try
            {
                variabletype[] vartypes = new variabletype[idxs.Length];
                for (int i = 0; i < idxs.Length; i++)
                {
                    vartypes[i] = variabletype.type_cont;
                }
                task.putvartypelist(idxs, vartypes);
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }

        }
        /// <summary>
        /// Writes primal values for variables first up to last into the chosen solution type in the
        /// task. A SolutionType value not handled here writes nothing.
        /// </summary>
        protected internal void Task_putxx_slice(SolutionType which, Int32 first, Int32 last, double[] xx)
        {
            switch (which)
            {
                case SolutionType.Interior: task.putxxslice(evnerel.soltype.itr, first, last, xx); break;
                case SolutionType.Integer: task.putxxslice(evnerel.soltype.itg, first, last, xx); break;
                case SolutionType.Basic: task.putxxslice(evnerel.soltype.bas, first, last, xx); break;
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Sets the field to null before disposing, so a second Dispose call does nothing and the
        /// counter is lowered once per task. The shared environment itself is never disposed here.
        /// </summary>
        public virtual void Dispose()
        {
            if (this.task != null)
            {
                Task task_ = this.task;
                this.task = null;
                env_counter--;
                task_.Dispose();
            }
        }
        #endregion
    }
}
