/*
 * Model owns a solver task and a set of index maps that tie user-level variables and constraints
 * to the task's native columns, rows, cones and symmetric-matrix (bar) variables. Each new
 * variable or constraint allocates a block in a LinkedBlocks map, records which block and position
 * every native index belongs to, and then pushes bounds, rows and cone data into the task through
 * the inherited Task_* calls. Expressions are evaluated onto the shared work stacks Rs, Ws and Xs,
 * and the flattened rows are read back from the stack arrays by offset. In those rows a term index
 * k greater than zero names task column k-1, a negative index -(t+1) names packed bar element t,
 * and zero names nothing. Solution reads pick a cached solution, check it against the accepted
 * status and decode the same encoding. Initial values set by the user are only buffered, and they
 * reach the task when Solve or FlushSolutions runs.
 */
using System;
using System.IO;

namespace evnerel.fusion
{
  /// <summary>
  /// The <c>Model</c> class is the container for all modeling objects. The initial model is an empty model.
  /// </summary>
  public class Model : BaseModel
  {
    /// <summary>
    /// Work stacks shared by every expression evaluation in this class; each caller reads its
    /// results off them before the next evaluation overwrites them, and Xs is cleared after rows
    /// are written.
    /// </summary>
    private WorkStack Xs;
    private WorkStack Ws;
    private WorkStack Rs;
    /// <summary>
    /// Maps a constraint name to its block id in Natconmap; that id is also the index into Cons.
    /// </summary>
    private evnerel.fusion.Utils.StringIntMap Con_map;
    /// <summary>
    /// Constraint objects indexed by block id; grown in Natconmap_alloc so it always has at least
    /// as many slots as there are blocks.
    /// </summary>
    private ModelConstraint[] Cons;
    /// <summary>
    /// Per-block type code written by the constraint builders: 1, 2, 3, 5 or 4 for the linear and
    /// ranged cases, cone block plus 6 for conic constraints, and -(bar block+1) for semidefinite
    /// ones.
    /// </summary>
    private int[] Natconmap_type;
    /// <summary>
    /// Upper bound, lower bound and constant term of each native constraint row, indexed by native
    /// row and grown to the Natconmap capacity.
    /// </summary>
    private double[] Natconmap_ub;
    private double[] Natconmap_lb;
    private double[] Natconmap_efix;
    /// <summary>
    /// Per native row, either the owning block or the position in the block, depending on which
    /// builder wrote it; new slots are filled with -1.
    /// </summary>
    private int[] Natconmap_idx;
    /// <summary>
    /// Per native row, where its value is read from: 0 means the row's own activity, k greater than
    /// zero means task column k-1, and a negative value -(t+1) means packed bar element t.
    /// </summary>
    private long[] Natconmap_slackidx;
    private int[] Natconmap_blockid;
    private LinkedBlocks Natconmap;
    /// <summary>
    /// Buffered initial primal values; the flag array marks which entries the user actually set, so
    /// unset entries keep whatever the cached solution had.
    /// </summary>
    private bool[] Initsol_xx_flag;
    private double[] Initsol_xx;
    /// <summary>
    /// Maps a variable name to its block; a value v of zero or more indexes Vars, a negative value
    /// -(b+1) indexes Barvars at b.
    /// </summary>
    private evnerel.fusion.Utils.StringIntMap Var_map;
    /// <summary>
    /// Semidefinite variable objects indexed by bar block id, grown together with Natbarvarmap_num.
    /// </summary>
    private ModelVariable[] Barvars;
    /// <summary>
    /// Bar block b covers bar-variable ids Natbarvarmap_ptr[b] up to Natbarvarmap_ptr[b+1]-1, so
    /// Natbarvarmap_num[b] is their count; Natbarvarmap_nblock is the number of blocks in use.
    /// </summary>
    private int[] Natbarvarmap_ptr;
    private int[] Natbarvarmap_num;
    private int Natbarvarmap_nblock;
    /// <summary>
    /// Matrix order of each task bar variable, indexed by the bar-variable id.
    /// </summary>
    private int[] Natbarvar_dim;
    /// <summary>
    /// Start of each bar variable's packed lower triangle in the flat element arrays; for a
    /// variable of order d the next start is d(d+1)/2 further on.
    /// </summary>
    private long[] Natbarvar_ptr;
    private int Natbarvar_numbarvarelm;
    /// <summary>
    /// For every packed bar element, its column (j), row (i) and owning bar-variable id (idx);
    /// Natbarvar_numbarvarelm counts the entries in use.
    /// </summary>
    private int[] Natbarvar_j;
    private int[] Natbarvar_i;
    private int[] Natbarvar_idx;
    /// <summary>
    /// Per variable block type code: 1 free, 2 lower bound, 3 upper bound, 5 fixed as written by
    /// the linear builder, and cone block plus 6 for conic variables.
    /// </summary>
    private int[] Natvarmap_type;
    /// <summary>
    /// Order of each cone block, indexed by the block id that Natconemap_alloc returns.
    /// </summary>
    private int[] Natconemap_dim;
    private LinkedBlocks Natconemap;
    private ModelVariable[] Vars;
    /// <summary>
    /// Task column fixed to 1.0; constant terms of expressions become coefficients on this column,
    /// so no row needs a separate right-hand side shift.
    /// </summary>
    private int Bfixidx;
    /// <summary>
    /// Per native column, the position of that column inside its variable block, or -1 for a slot
    /// that belongs to no variable.
    /// </summary>
    private int[] Natvarmap_idx;
    private int[] Natvarmap_blockid;
    private LinkedBlocks Natvarmap;
    /// <summary>
    /// Solution chosen by SelectedSolution; a request for Default is redirected to it in
    /// Get_sol_cache.
    /// </summary>
    private SolutionType Solutionptr;
    /// <summary>
    /// Lowest status a solution must have before its values may be read; starts at Optimal.
    /// </summary>
    private AccSolutionStatus Acceptable_sol;
    private string Model_name;

    /// <summary>
    /// Create an empty model object with name name.
    /// </summary>
    /// <param name="name">The model name.</param>
    public Model(string name)
      : base(name, string.Empty)
    {
      // The base class receives the name and an empty string; the model keeps its own copy for
      // GetName.
      Model_name = name;
      Acceptable_sol = AccSolutionStatus.Optimal;
      Solutionptr = SolutionType.Default;

      // Linear variable and constraint arrays start with 1024 slots and grow as the LinkedBlocks
      // maps report a larger capacity or more blocks.
      Natvarmap = new LinkedBlocks();
      Natvarmap_blockid = new int[1024];
      Natvarmap_idx = new int[1024];
      Natvarmap_type = new int[1024];
      Vars = new ModelVariable[1024];
      Natconemap = new LinkedBlocks();
      Natconemap_dim = new int[0];

      // Bar arrays start empty and are grown in Natbarvarmap_alloc on the first semidefinite
      // variable.
      Barvars = new ModelVariable[0];
      Natbarvar_ptr = new long[0];
      Natbarvar_numbarvarelm = 0;
      Natbarvar_i = new int[0];
      Natbarvar_j = new int[0];
      Natbarvar_idx = new int[0];
      Natbarvarmap_nblock = 0;
      Natbarvar_dim = new int[0];
      Natbarvarmap_num = new int[0];
      // Length 1 so that Natbarvarmap_ptr[0] exists as the start of the first block.
      Natbarvarmap_ptr = new int[1];
      Barvars = new ModelVariable[0];
      Var_map = new evnerel.fusion.Utils.StringIntMap();

      // Null until SetSolution_xx is first called; Flush_initsol does nothing while it stays null.
      Initsol_xx = null;
      Initsol_xx_flag = null;

      Natconmap = new LinkedBlocks();
      Natconmap_blockid = new int[1024];
      Natconmap_slackidx = new long[1024];
      Natconmap_idx = new int[1024];
      Natconmap_type = new int[1024];
      Natconmap_efix = new double[1024];
      Natconmap_lb = new double[1024];
      Natconmap_ub = new double[1024];
      Cons = new ModelConstraint[1024];
      Con_map = new evnerel.fusion.Utils.StringIntMap();

      // allocate one variable fixed to 1, used for constant terms
      Bfixidx = Natvarmap_alloc(1);
      // Fixing both bounds at 1 keeps this column's value at exactly 1, so every coefficient put
      // on it acts as a constant.
      Task_var_putboundlist_fx(new int[] { Bfixidx }, new double[] { 1 });
      Task_var_name(Bfixidx, "1.0");

      // The work stacks are made last; nothing above evaluates an expression.
      Rs = new WorkStack();
      Ws = new WorkStack();
      Xs = new WorkStack();
    }

    /// <summary>
    /// Create an empty <c>Model</c> object with no name.
    /// </summary>
    public Model()
      : this(string.Empty)
    {
    }

    /// <summary>
    /// Hook that returns the buffer unchanged; subclasses may override it to append constraint
    /// text.
    /// </summary>
    protected internal virtual evnerel.fusion.Utils.StringBuffer FormstConstr(evnerel.fusion.Utils.StringBuffer sb, int[] shape, int[] idxs)
    {
      return sb;
    }

    /// <summary>
    /// Thin forwarders that give task rows and columns names built from a format string, a shape
    /// and sparsity positions.
    /// </summary>
    protected internal virtual void Connames(int[] nidxs, string format, int[] shape, long[] sp)
    {
      Task_format_con_names(nidxs, format, shape, sp);
    }

    protected internal virtual void Varnames(int[] nidxs, string format, int[] shape, long[] sp)
    {
      Task_format_var_names(nidxs, format, shape, sp);
    }

    protected internal virtual void Varname(int nidx, string name)
    {
      Task_var_name(nidx, name);
    }

    /// <summary>
    /// Fills res with the bar-variable ids of block varid, which run consecutively from the block's
    /// start; res must hold at least Natbarvarmap_num[varid] entries.
    /// </summary>
    private void Natbarvarmap_get(int varid, int[] res)
    {
      int ptrb = Natbarvarmap_ptr[varid];
      int elems = Natbarvarmap_num[varid];

      for (int k = 0, kEnd = elems; k < kEnd; ++k)
        res[k] = ptrb + k;
    }

    /// <summary>
    /// Fills res with the flat element indexes of every packed lower-triangle entry in block varid;
    /// the block's variables share one order and their elements are stored back to back.
    /// </summary>
    private void Natbarvar_get(int varid, long[] res)
    {
      int ptrb = Natbarvarmap_ptr[varid];
      int elems = Natbarvarmap_num[varid];           // number of variables
      int dim = Natbarvar_dim[Natbarvarmap_ptr[varid]];  // dimension of variables
      // For example 2 variables of order 3 give 2*3*4/2 = 12 elements, so res receives tbase
      // through tbase+11.
      int nu = elems * dim * (dim + 1) / 2;			    // number of elements of this variable
      long tbase = Natbarvar_ptr[ptrb]; 		    // index of first element of variable
      for (int k = 0, kEnd = nu; k < kEnd; ++k)
        res[k] = tbase + k;
    }

    /// <summary>
    /// Appends n task bar variables of order dim as a new bar block, extends the packed element
    /// tables with their lower triangles and returns the new block id.
    /// </summary>
    private int Natbarvarmap_alloc(int n, int dim)
    {
      // used is the current length of the element tables; numbarvar is the task's bar-variable
      // count before appending, used as the first new variable id.
      int used = Natbarvar_idx.Length;
      int numbarvar = Task_numbarvar();
      int nnz = dim * (dim + 1) / 2;
      int nnz2 = n * nnz;

      // When the new elements do not fit, the tables grow by at least their own length, so
      // repeated small allocations double the size instead of growing one block at a time.
      if (Natbarvar_numbarvarelm + nnz2 >= used)
      {
        if (nnz2 < used)
          nnz2 = used;

        Natbarvar_idx = CommonTools.Resize(Natbarvar_idx, used + nnz2);
        Natbarvar_i = CommonTools.Resize(Natbarvar_i, used + nnz2);
        Natbarvar_j = CommonTools.Resize(Natbarvar_j, used + nnz2);
      }

      // Block tables double, starting at 32; the pointer array needs one more slot than the count
      // array because it stores an end offset.
      if (Natbarvarmap_nblock + 1 >= Natbarvarmap_num.Length)
      {
        int nn = (Natbarvarmap_num.Length > 0) ? 2 * Natbarvarmap_num.Length : 32;
        Natbarvarmap_num = CommonTools.Resize(Natbarvarmap_num, nn);
        Natbarvarmap_ptr = CommonTools.Resize(Natbarvarmap_ptr, nn + 1);

        ModelVariable[] newbarvars = new ModelVariable[nn];
        for (int k = 0, kEnd = Barvars.Length; k < kEnd; ++k)
          newbarvars[k] = Barvars[k];
        Barvars = newbarvars;
      }

      // Dimension table grows to twice its size or to the exact need, whichever is larger.
      if (numbarvar + n > Natbarvar_dim.Length)
      {
        int nn = (n + numbarvar >= 2 * Natbarvar_dim.Length) ? n + numbarvar : 2 * Natbarvar_dim.Length;
        Natbarvar_dim = CommonTools.Resize(Natbarvar_dim, nn);
      }

      // Pointer table needs numbarvar+n+1 entries, since each new variable also writes its end
      // position.
      if (numbarvar + n >= Natbarvar_ptr.Length)
      {
        int nn = (n > Natbarvar_ptr.Length) ? n : Natbarvar_ptr.Length;
        Natbarvar_ptr = CommonTools.Resize(Natbarvar_ptr, Natbarvar_ptr.Length + nn + 1);
      }

      for (int k = 0, kEnd = n; k < kEnd; ++k)
        Natbarvar_dim[numbarvar + k] = dim;
      Natbarvarmap_num[Natbarvarmap_nblock] = n;
      // The end of the new block is its start plus n.
      Natbarvarmap_ptr[Natbarvarmap_nblock + 1] = Natbarvarmap_ptr[Natbarvarmap_nblock] + n;

      // Appends the n bar variables of order dim to the task.
      int task_first = Task_append_barvar(dim, n);

      // vp is the first new bar-variable id and ti the first new element position.
      int vp = Natbarvarmap_ptr[Natbarvarmap_nblock];
      long ti = Natbarvar_ptr[numbarvar];

      // Walks the lower triangle column by column: for dim 2 the pairs (i,j) are (0,0), (1,0),
      // (1,1); entry number e of variable t goes to ti+t*nnz, so each variable's triangle lies
      // contiguous.
      for (int j = 0; j < dim; ++j)
        for (int i = j; i < dim; ++i)
        {
          for (int t = 0; t < n; ++t)
          {
            Natbarvar_idx[(int)(ti + t * nnz)] = vp + t;
            Natbarvar_i[(int)(ti + t * nnz)] = i;
            Natbarvar_j[(int)(ti + t * nnz)] = j;
          }
          ti += 1;
        }
      // Each new variable's end pointer is its start plus nnz, building the prefix table that
      // Natbar_get and the packed offset formulas rely on.
      for (int t = 0; t < n; ++t)
        Natbarvar_ptr[vp + t + 1] = Natbarvar_ptr[vp + t] + nnz;

      Natbarvarmap_nblock++;
      Natbarvar_numbarvarelm += n * nnz;

      // Blocks are numbered in order of creation.
      return Natbarvarmap_nblock - 1;
    }

    /// <summary>
    /// Allocates n consecutive native columns as one block, grows the per-column and per-block
    /// arrays to match, and appends task columns if the block reaches beyond the current count.
    /// </summary>
    private int Natvarmap_alloc(int n)
    {
      int block = Natvarmap.Alloc(n);
      // ptrb is one past the block's highest native index, which is the task column count needed
      // to hold it.
      int ptrb = Natvarmap.Maxidx(block) + 1;
      int capacity = Natvarmap.Capacity();
      int nb = Natvarmap.Numblocks();

      // Newly added per-column slots are marked -1 so NativeVarToStr can reject columns that
      // belong to no variable.
      if (Natvarmap_idx.Length < capacity)
      {
        int sz = Natvarmap_idx.Length;
        Natvarmap_idx = CommonTools.Resize(Natvarmap_idx, capacity);
        for (int i = sz; i < capacity; ++i)
          Natvarmap_idx[i] = -1;

        Natvarmap_blockid = CommonTools.Resize(Natvarmap_blockid, capacity);
      }

      // Per-block arrays grow to the block count; new object slots start null until the caller
      // stores the variable.
      if (Vars.Length < nb)
      {
        Natvarmap_type = CommonTools.Resize(Natvarmap_type, nb);

        ModelVariable[] newvariables = new ModelVariable[nb];
        for (int i = 0, iEnd = Vars.Length; i < iEnd; ++i)
          newvariables[i] = Vars[i];
        for (int i = Vars.Length, ie = newvariables.Length; i < ie; ++i)
          newvariables[i] = null;

        Vars = newvariables;
      }

      // Task columns are appended only for the gap, so a block placed inside freed space appends
      // nothing.
      if (Task_numvar() < ptrb)
        Task_append_var(ptrb - Task_numvar());

      return block;
    }

    /// <summary>
    /// Same scheme as Natvarmap_alloc for constraint rows: allocate a block, grow every per-row
    /// array to the map capacity, grow per-block arrays to the block count and append task rows up
    /// to the block end.
    /// </summary>
    private int Natconmap_alloc(int n)
    {
      int block = Natconmap.Alloc(n);

      int ptrb = Natconmap.Maxidx(block) + 1;
      int capacity = Natconmap.Capacity();
      int nb = Natconmap.Numblocks();

      // All seven per-row arrays grow together so every native row index is valid in each of them.
      if (Natconmap_idx.Length < capacity)
      {
        int sz = Natconmap_idx.Length;
        Natconmap_idx = CommonTools.Resize(Natconmap_idx, capacity);
        for (int i = sz; i < capacity; ++i)
          Natconmap_idx[i] = -1;

        Natconmap_efix = CommonTools.Resize(Natconmap_efix, capacity);
        Natconmap_lb = CommonTools.Resize(Natconmap_lb, capacity);
        Natconmap_ub = CommonTools.Resize(Natconmap_ub, capacity);
        Natconmap_blockid = CommonTools.Resize(Natconmap_blockid, capacity);
        Natconmap_slackidx = CommonTools.Resize(Natconmap_slackidx, capacity);
      }

      if (Cons.Length < nb)
      {
        Natconmap_type = CommonTools.Resize(Natconmap_type, nb);

        ModelConstraint[] newcons = new ModelConstraint[nb];
        for (int i = 0, iEnd = Cons.Length; i < iEnd; ++i)
          newcons[i] = Cons[i];
        for (int i = Cons.Length; i < nb; ++i)
          newcons[i] = null;

        Cons = newcons;
      }

      // Rows are appended only when the block ends past the task's current row count.
      if (ptrb > Task_numcon())
        Task_append_con(ptrb - Task_numcon());

      return block;
    }

    /// <summary>
    /// Allocates n cones as one block, appends placeholder cones to the task up to the block end,
    /// and resizes the per-block order table to the block count.
    /// </summary>
    private int Natconemap_alloc(int n)
    {
      int block = Natconemap.Alloc(n);
      int ptrb = Natconemap.Maxidx(block) + 1;
      if (ptrb > Task_numcone())
        Task_append_zerocones(ptrb - Task_numcone());

      Natconemap_dim = CommonTools.Resize(Natconemap_dim, Natconemap.Numblocks());
      return block;
    }

    /// <summary>
    /// Entries use the native encoding: k greater than zero becomes task column k-1, and zero or
    /// negative entries are skipped, so semidefinite elements are left untouched.
    /// </summary>
    protected internal virtual void Make_continuous(long[] idxs)
    {
      int numcont = 0;
      for (int k = 0, kEnd = idxs.Length; k < kEnd; ++k)
        if (idxs[k] > 0)
          ++numcont;

      // Two passes: the first counts how many columns qualify so the array is exactly sized.
      int[] cont = new int[numcont];
      int j = 0;
      for (int k = 0, kEnd = idxs.Length; k < kEnd; ++k)
        if (idxs[k] > 0)
        {
          cont[j] = (int)(idxs[k] - 1);
          ++j;
        }

      Task_var_putcontlist(cont);
    }

    /// <summary>
    /// Same filtering as Make_continuous; only the positive entries are marked integer in the task.
    /// </summary>
    protected internal virtual void Make_integer(long[] idxs)
    {
      int numint = 0;
      for (int k = 0, kEnd = idxs.Length; k < kEnd; ++k)
        if (idxs[k] > 0)
          ++numint;

      int[] intv = new int[numint];
      int j = 0;
      for (int k = 0, kEnd = idxs.Length; k < kEnd; ++k)
        if (idxs[k] > 0)
        {
          intv[j] = (int)(idxs[k] - 1);
          ++j;
        }

      Task_var_putintlist(intv);
    }

    /// <summary>
    /// Sets the license wait flag.
    /// </summary>
    /// <param name="wait">License wait flag.</param>
    public static void Putlicensewait(bool wait)
    {
      // The license setters forward straight to the shared environment, so they take effect for
      // all models.
      BaseModel.Env_putlicensewait(wait);
    }

    /// <summary>
    /// Set the path to a license file.
    /// </summary>
    /// <param name="licfile">Path to license file.</param>
    public static void Putlicensepath(string licfile)
    {
      BaseModel.Env_putlicensepath(licfile);
    }

    /// <summary>
    /// Set the license code.
    /// </summary>
    /// <param name="code">License code.</param>
    public static void Putlicensecode(int[] code)
    {
      BaseModel.Env_putlicensecode(code);
    }

    /// <summary>
    /// Drops references to every variable and constraint object before the base class releases the
    /// task.
    /// </summary>
    public override void Dispose()
    {
      for (int i = 0, iEnd = Vars.Length; i < iEnd; ++i)
        Vars[i] = null;

      for (int j = 0, jEnd = Cons.Length; j < jEnd; ++j)
        Cons[j] = null;

      base.Dispose();
    }

    /// <summary>
    /// Appends the element name of native column nidx; the column must lie inside the map and be
    /// owned by a variable, otherwise IndexError is thrown.
    /// </summary>
    protected internal virtual void NativeVarToStr(int nidx, evnerel.fusion.Utils.StringBuffer sb)
    {
      if (nidx < 0 || nidx >= Natvarmap_idx.Length || Natvarmap_idx[nidx] < 0)
        throw new IndexError("Native variable index is invalid");

      Vars[Natvarmap_blockid[nidx]].ElementName(Natvarmap_idx[nidx], sb);
    }

    /// <summary>
    /// Get access to the (low-level) EVNEREL task.
    /// </summary>
    public virtual Task GetTask()
    {
      return Task_get();
    }

    /// <summary>
    /// Get constraint level values from solution. Use the function to obtain
    /// constraint primal, dual and slack values.
    /// </summary>
    /// <param name="primal">Set to <c>true</c> for the primal variable level value, 
    /// otherwise get the dual variable level value.
    /// </param>
    /// <param name="nativeidxs">Native constraint indexes for which to obtain values.</param>
    /// <param name="res">Array into which the results is written.</param>
    /// <param name="offset">Position from which the results is written.</param>
    public virtual void GetConstraintValues(bool primal, int[] nativeidxs, double[] res, int offset)
    {
      // Writes one value per native row into res starting at offset, choosing primal or dual
      // arrays by the flag.
      int size = nativeidxs.Length;

      // Primal reads use xx, barx and xc; dual reads use yx, bars and y; each call can throw if
      // the Default solution is missing or not acceptable.
      double[] xx = !primal ? GetSolution_yx(SolutionType.Default) : GetSolution_xx(SolutionType.Default);
      double[] barx = !primal ? GetSolution_bars(SolutionType.Default) : GetSolution_barx(SolutionType.Default);
      double[] other = !primal ? GetSolution_y(SolutionType.Default) : GetSolution_xc(SolutionType.Default);

      for (int t = 0, tEnd = size; t < tEnd; ++t)
      {
        // The slack index decides the source: for example nt = -5 gives tb = 4, read from bar
        // element 4; nt = 3 reads column 2; nt = 0 reads the row's own activity.
        long nt = Natconmap_slackidx[nativeidxs[t]];
        if (nt < 0)
        {
          long tb = -(nt + 1);
          res[offset + t] = barx[tb];
        }
        else if (nt > 0)
          res[offset + t] = xx[nt - 1];
        else
          res[offset + t] = other[nativeidxs[t]];
      }
    }

    /// <summary>
    /// For a column index k greater than zero returns slx[k-1] when lower is set and -sux[k-1]
    /// otherwise; zero and negative indexes give 0.0.
    /// </summary>
    public virtual void GetVariableDuals(bool lower, long[] nativeidxs, double[] res, int offset)
    {
      int size = nativeidxs.Length;

      if (lower)
      {
        double[] slx = GetSolution_slx(SolutionType.Default);
        for (int t = 0, tEnd = size; t < tEnd; ++t)
          if (nativeidxs[t] > 0)
            res[offset + t] = slx[nativeidxs[t] - 1];
          else
            res[offset + t] = 0.0;
      }
      else
      {
        // The upper dual is negated, so both bound duals are returned in one sign convention.
        double[] sux = GetSolution_sux(SolutionType.Default);
        for (int t = 0, tEnd = size; t < tEnd; ++t)
          if (nativeidxs[t] > 0)
            res[offset + t] = -sux[nativeidxs[t] - 1];
          else
            res[offset + t] = 0.0;
      }
    }

    /// <summary>
    /// Get level values for the variables.
    /// </summary>
    /// <param name="primal">If this flag is <c>true</c>, the primal value is returned; otherwise
    /// the dual value is returned.</param>
    /// <param name="nativeidxs">Native variable indexes for which solution values
    /// are requested.</param>
    public virtual void GetVariableValues(bool primal, long[] nativeidxs, double[] res, int offset)
    {
      // Decodes each native index: k greater than zero reads xx[k-1], -(t+1) reads bar element t,
      // zero gives 0.0.
      int size = nativeidxs.Length;

      double[] xx = !primal ? GetSolution_yx(SolutionType.Default) : GetSolution_xx(SolutionType.Default);
      // Bar values are fetched only when any bar element exists, which avoids asking the solution
      // for bar arrays on a purely linear model.
      double[] barx = Natbarvar_numbarvarelm <= 0 ? null : !primal ? GetSolution_bars(SolutionType.Default) : GetSolution_barx(SolutionType.Default);
      for (int t = 0, tEnd = size; t < tEnd; ++t)
        if (nativeidxs[t] > 0)
          res[offset + t] = xx[nativeidxs[t] - 1];
        else if (nativeidxs[t] < 0)
        {
          long tb = -(nativeidxs[t] + 1);
          res[offset + t] = barx[tb];
        }
        else
          res[offset + t] = 0.0;
    }

    /// <summary>
    /// Set values associated with the variables in the current solution
    /// </summary>
    /// <param name="primal">If true, set the primal value; otherwise set the dual (not implemented yet).</param>
    /// <param name="nativeidxs">Native variable indexes.</param>
    /// <param name="values">New values.</param>
    public virtual void SetVariableValues(bool primal, long[] nativeidxs, double[] values)
    {
      // Only primal values are stored; they go into the initial-solution buffer and reach the task
      // at the next Solve or FlushSolutions.
      if (primal)
      {
        int j = 0;
        for (int i = 0, iEnd = nativeidxs.Length; i < iEnd; ++i)
          if (nativeidxs[i] >= 0)
            ++j;
        int[] idxs = new int[j];
        double[] vals = j != nativeidxs.Length ? values : values;
        j = 0;
        // Positive native index k becomes column k-1; other entries are skipped.
        for (int i = 0, iEnd = nativeidxs.Length; i < iEnd; ++i)
          if (nativeidxs[i] > 0)
          {
            idxs[j] = (int)(nativeidxs[i] - 1);
            ++j;
          }

        SetSolution_xx(idxs, vals);
      }
    }

    /// <summary>
    /// Pushes names of every live variable, semidefinite variable and constraint object to the
    /// task.
    /// </summary>
    public virtual void FlushNames()
    {
      for (int i = 0, iEnd = Vars.Length; i < iEnd; ++i)
        if (Vars[i] != null) Vars[i].FlushNames();

      for (int i = 0, iEnd = Barvars.Length; i < iEnd; ++i)
        if (Barvars[i] != null) Barvars[i].FlushNames();

      for (int i = 0, iEnd = Cons.Length; i < iEnd; ++i)
        if (Cons[i] != null) Cons[i].FlushNames();
    }

    /// <summary>
    /// Writes the content of the <c>Model</c> object to a file. Depending on the file
    /// name extension the data format of the file will be determined.
    /// </summary>
    /// <param name="filename">A valid filename with extension <c>.mps, .lp</c>, or <c>.task</c>.</param>
    public virtual void WriteTask(string filename)
    {
      // Names are flushed first so the written file carries current names.
      FlushNames();
      Task_write(filename);
    }

    /// <summary>
    /// Returns a long integer solver information item from the last run.
    /// </summary>
    /// <param name="name">The requested information item.</param>
    public virtual long GetSolverLIntInfo(string name)
    {
      return Task_get_liinf(name);
    }

    /// <summary>
    /// Returns an integer solver information item from the last run.
    /// </summary>
    /// <param name="name">The requested information item.</param>
    public virtual int GetSolverIntInfo(string name)
    {
      return Task_get_iinf(name);
    }

    /// <summary>
    /// Returns a double floating-point solver information item from the last run.
    /// </summary>
    /// <param name="name">The requested information item.</param>
    public virtual double GetSolverDoubleInfo(string name)
    {
      return Task_get_dinf(name);
    }

    public virtual void SetCallbackHandler(Progress h)
    {
      Task_setCallbackHandler(h);
    }

    public virtual void SetDataCallbackHandler(DataCallback h)
    {
      Task_setDataCallbackHandler(h);
    }

    public virtual void SetLogHandler(System.IO.TextWriter h)
    {
      Task_setLogHandler(h);
    }

    /// <summary>
    /// Each overload forwards to Parameters, which chooses the parameter by name and value type.
    /// </summary>
    public virtual void SetSolverParam(string name, double floatval)
    {
      Parameters.SetParameter(this, name, floatval);
    }

    public virtual void SetSolverParam(string name, int intval)
    {
      Parameters.SetParameter(this, name, intval);
    }

    public virtual void SetSolverParam(string name, string strval)
    {
      Parameters.SetParameter(this, name, strval);
    }

    /// <summary>
    /// Request the solver to stop the solution procedure.
    /// </summary>
    public virtual void BreakSolver()
    {
      // Asks the task to stop a running solve.
      Task_break_solve();
    }

    /// <summary>
    /// Solve the problem and store solutions inside the EVNEREL task object.
    /// </summary>
    /// <see cref="BreakSolver()"/>
    /// <see cref="GetSolverLIntInfo(string)"/>
    /// <see cref="GetSolverIntInfo(string)"/>
    /// <see cref="GetSolverDoubleInfo(string)"/>
    /// <see cref="SetCallbackHandler(Progress)"/>
    /// <see cref="SetDataCallbackHandler(DataCallback)"/>
    /// <see cref="SetLogHandler(TextWriter)"/>
    /// <see cref="SetSolverParam(string, double)"/>
    /// <see cref="SetSolverParam(string, int)"/>
    /// <see cref="SetSolverParam(string, string)"/>
    /// <see cref="SelectedSolution(SolutionType)"/>
    /// <see cref="GetProblemStatus()"/>
    /// <see cref="GetProblemStatus(SolutionType)"/>
    /// <see cref="GetPrimalSolutionStatus()"/>
    /// <see cref="GetPrimalSolutionStatus(SolutionType)"/>
    /// <see cref="GetDualSolutionStatus()"/>
    /// <see cref="GetDualSolutionStatus(SolutionType)"/>
    /// <see cref="PrimalObjValue()"/>
    /// <see cref="DualObjValue()"/>
    /// <see cref="AcceptedSolutionStatus(AccSolutionStatus)"/>
    /// <see cref="GetAcceptedSolutionStatus()"/>
    public virtual void Solve()
    {
      // Buffered initial values are written into all three solution types before solving, so
      // whichever optimizer runs can start from them.
      Flush_initsol(SolutionType.Interior);
      Flush_initsol(SolutionType.Integer);
      Flush_initsol(SolutionType.Basic);

      Task_solve();
    }

    /// <summary>
    /// Write the initial variable values into the task solutions.
    /// </summary>
    public virtual void FlushSolutions()
    {
      Flush_initsol(SolutionType.Interior);
      Flush_initsol(SolutionType.Integer);
      Flush_initsol(SolutionType.Basic);
    }

    /// <summary>
    /// Write the initial variable values into the given task solution.
    /// </summary>
    private void Flush_initsol(SolutionType which)
    {
      // Builds a full column vector: starts from the cached solution's xx when one exists,
      // overlays only the entries the user flagged, then writes the vector to the task.
      if (Initsol_xx != null)
      {
        int numvar = Task_numvar();
        double[] xx = new double[numvar];

        // A missing solution throws SolutionError, which is swallowed so the vector stays all
        // zeros apart from user values.
        try
        {
          // nothrow is set, so the acceptable status is not checked here.
          SolutionStruct sol = Get_sol_cache(which, true);
          if (sol.Xx != null)
            evnerel.fusion.Utils.Tools.Arraycopy(sol.Xx, 0, xx, 0, (sol.Xx.Length > numvar) ? numvar : sol.Xx.Length);
        }
        catch (SolutionError) { }

        // Clamped to the task column count; for example a buffer of 10 with 8 columns copies only
        // the first 8.
        int len = (Initsol_xx.Length > numvar) ? numvar : Initsol_xx.Length;
        for (int i = 0, iEnd = len; i < iEnd; ++i)
          if (Initsol_xx_flag[i])
            xx[i] = Initsol_xx[i];

        Task_putxx_slice(which, 0, numvar, xx);
      }
    }

    /// <summary>
    /// Assuming that the solution has been selected via <see cref="SelectedSolution(SolutionType)"/>, this
    /// method returns the status of the dual constraint status.
    /// </summary>
    /// <returns>Status of the dual constraint.</returns>
    /// <see cref="SelectedSolution(SolutionType)"/>
    public virtual SolutionStatus GetDualSolutionStatus()
    {
      // The parameterless status getters use the solution picked by SelectedSolution.
      return GetDualSolutionStatus(Solutionptr);
    }

    /// <summary>
    /// Assuming that the solution has been selected via <see cref="SelectedSolution(SolutionType)"/>, this
    /// method returns the problem status of the solution.
    /// </summary>
    /// <returns>Status of the problem.</returns>
    /// <see cref="SelectedSolution(SolutionType)"/>
    public virtual ProblemStatus GetProblemStatus()
    {
      return GetProblemStatus(Solutionptr);
    }

    /// <summary>
    /// Assuming that the solution has been selected via <see cref="SelectedSolution(SolutionType)"/>, this
    /// method returns the status of the primal constraint status.
    /// </summary>
    /// <returns>Status of the primal constraint.</returns>
    /// <see cref="SelectedSolution(SolutionType)"/>
    public virtual SolutionStatus GetPrimalSolutionStatus()
    {
      return GetPrimalSolutionStatus(Solutionptr);
    }

    public virtual double DualObjValue()
    {
      // The dual objective requires an acceptable dual status, the primal one an acceptable primal
      // status; otherwise SolutionError is thrown.
      return Get_sol_cache(SolutionType.Default, false).Dobj;
    }

    public virtual double PrimalObjValue()
    {
      return Get_sol_cache(SolutionType.Default, true).Pobj;
    }

    /// <summary>
    /// Looks up the cached solution for which_, then returns it if nothrow is set or its primal or
    /// dual status meets Acceptable_sol, and otherwise throws a SolutionError describing why.
    /// </summary>
    protected internal virtual SolutionStruct Get_sol_cache(SolutionType which_, bool primal, bool nothrow)
    {
      SolutionStruct sol = null;
      SolutionType which = which_;
      // Default is replaced by the selected solution; if that is also Default, the preference
      // below applies.
      if (which == SolutionType.Default)
        which = Solutionptr;
      switch (which)
      {
        // Preference is integer, then basic, then interior solution.
        case SolutionType.Default:
          if (Sol_itg != null)
            sol = Sol_itg;
          else if (Sol_bas != null)
            sol = Sol_bas;
          else
            sol = Sol_itr;
          break;

        case SolutionType.Interior:
          sol = Sol_itr;
          break;

        case SolutionType.Basic:
          sol = Sol_bas;
          break;

        case SolutionType.Integer:
          sol = Sol_itg;
          break;
      }

      // Absent solutions always throw, even with nothrow set.
      if (sol == null)
        throw new SolutionError("Solution not available");

      if (nothrow || (primal && sol.IsPrimalAcceptable(Acceptable_sol)) || (!primal && sol.IsDualAcceptable(Acceptable_sol)))
        return sol;

      // The message names the actual status, the accepted level, which solution was read and its
      // problem status.
      evnerel.fusion.Utils.StringBuffer msg = new evnerel.fusion.Utils.StringBuffer();

      SolutionStatus dpstatus = sol.Pstatus;
      ProblemStatus probstatus = sol.Probstatus;

      if (!primal)
        dpstatus = sol.Dstatus;

      msg.A("Solution status is ");
      switch (dpstatus)
      {
        case SolutionStatus.Undefined: msg.A("Undefined"); break;
        case SolutionStatus.Unknown: msg.A("Unknown"); break;
        case SolutionStatus.Optimal: msg.A("Optimal"); break;
        case SolutionStatus.Feasible: msg.A("Feasible"); break;
        case SolutionStatus.Certificate: msg.A("Certificate"); break;
        case SolutionStatus.IllposedCert: msg.A("IllposedCert"); break;
      }
      msg.A(" but at least ");
      switch (Acceptable_sol)
      {
        case AccSolutionStatus.Anything: msg.A("Anything"); break;
        case AccSolutionStatus.Optimal: msg.A("Optimal"); break;
        case AccSolutionStatus.Feasible: msg.A("Feasible"); break;
        case AccSolutionStatus.Certificate: msg.A("Certificate"); break;
      }

      msg.A(" is expected. Reason: Accessing ");
      if (sol == Sol_itr) msg.A("interior-point solution");
      else if (sol == Sol_bas) msg.A("basic solution");
      else if (sol == Sol_itg) msg.A("integer solution");

      msg.A(" whose problem status is ");
      switch (probstatus)
      {
        case ProblemStatus.Unknown: msg.A("Unknown"); break;
        case ProblemStatus.PrimalAndDualFeasible: msg.A("PrimalAndDualFeasible"); break;
        case ProblemStatus.PrimalFeasible: msg.A("PrimalFeasible"); break;
        case ProblemStatus.DualFeasible: msg.A("DualFeasible"); break;
        case ProblemStatus.PrimalInfeasible: msg.A("PrimalInfeasible"); break;
        case ProblemStatus.DualInfeasible: msg.A("DualInfeasible"); break;
        case ProblemStatus.PrimalAndDualInfeasible: msg.A("PrimalAndDualInfeasible"); break;
        case ProblemStatus.IllPosed: msg.A("IllPosed"); break;
        case ProblemStatus.PrimalInfeasibleOrUnbounded: msg.A("PrimalInfeasibleOrUnbounded"); break;
      }
      msg.A(".");

      throw new SolutionError(msg.ToString());
    }

    /// <summary>
    /// Overload that checks acceptability.
    /// </summary>
    protected internal virtual SolutionStruct Get_sol_cache(SolutionType which_, bool primal)
    {
      return Get_sol_cache(which_, primal, false);
    }

    /// <summary>
    /// Records user values for task columns subj[i]; both arrays are read by position, and each
    /// column index must be below the buffer length.
    /// </summary>
    protected internal virtual void SetSolution_xx(int[] subj, double[] val)
    {
      Ensure_initsol_xx();
      for (int i = 0, iEnd = subj.Length; i < iEnd; ++i)
      {
        Initsol_xx[subj[i]] = val[i];
        Initsol_xx_flag[subj[i]] = true;
      }

    }

    /// <summary>
    /// Sizes the buffer to the current native column capacity; an existing buffer grows with its
    /// values and flags preserved.
    /// </summary>
    protected internal virtual void Ensure_initsol_xx()
    {
      int sz = Natvarmap_idx.Length;
      if (Initsol_xx == null)
      {
        Initsol_xx = new double[sz];
        Initsol_xx_flag = new bool[sz];
      }
      else if (Initsol_xx.Length < sz)
      {
        double[] oldxx = Initsol_xx;
        bool[] oldxxflag = Initsol_xx_flag;
        Initsol_xx = new double[sz];
        Initsol_xx_flag = new bool[sz];

        evnerel.fusion.Utils.Tools.Arraycopy(oldxx, 0, Initsol_xx, 0, oldxx.Length);
        for (int k = 0; k < oldxxflag.Length; ++k) Initsol_xx_flag[k] = oldxxflag[k];
      }
    }

    /// <summary>
    /// Accessors for solution arrays; each one checks primal acceptability for primal arrays and
    /// dual acceptability for dual ones.
    /// </summary>
    protected internal virtual double[] GetSolution_bars(SolutionType which) { return Get_sol_cache(which, false).Bars; }
    protected internal virtual double[] GetSolution_barx(SolutionType which) { return Get_sol_cache(which, true).Barx; }
    protected internal virtual double[] GetSolution_y(SolutionType which) { return Get_sol_cache(which, false).Y; }
    protected internal virtual double[] GetSolution_xc(SolutionType which) { return Get_sol_cache(which, true).Xc; }
    protected internal virtual double[] GetSolution_snx(SolutionType which) { return Get_sol_cache(which, false).Snx; }
    protected internal virtual double[] GetSolution_suc(SolutionType which) { return Get_sol_cache(which, false).Suc; }
    protected internal virtual double[] GetSolution_slc(SolutionType which) { return Get_sol_cache(which, false).Slc; }
    protected internal virtual double[] GetSolution_sux(SolutionType which) { return Get_sol_cache(which, false).Sux; }
    protected internal virtual double[] GetSolution_slx(SolutionType which) { return Get_sol_cache(which, false).Slx; }
    protected internal virtual double[] GetSolution_yx(SolutionType which) { return Get_sol_cache(which, false).Yx; }
    protected internal virtual double[] GetSolution_xx(SolutionType which) { return Get_sol_cache(which, true).Xx; }

    /// <summary>
    /// Selects which solution to return by primal and dual status query
    /// functions.
    /// </summary>
    /// <param name="soltype">The solution type.</param>
    public virtual void SelectedSolution(SolutionType soltype)
    {
      // Only records the choice; later reads of Default use it.
      Solutionptr = soltype;
    }

    /// <summary>
    /// Get the accepted solution status.
    /// </summary>
    public virtual AccSolutionStatus GetAcceptedSolutionStatus()
    {
      return Acceptable_sol;
    }

    /// <summary>
    /// Define what solution status is accepted when accessing solution values.
    /// </summary>
    public virtual void AcceptedSolutionStatus(AccSolutionStatus what)
    {
      Acceptable_sol = what;
    }

    /// <summary>
    /// Returns a problem status from the solution type. If the solution is
    /// undefined <c>Unknown</c> is returned.
    /// </summary>
    /// <returns>The status of the problem.</returns>
    public virtual ProblemStatus GetProblemStatus(SolutionType which)
    {
      // Unlike Get_sol_cache, Default here goes straight to the integer, basic, interior
      // preference without consulting Solutionptr, and a missing solution gives Unknown instead of
      // throwing.
      SolutionStruct sol = null;
      switch (which)
      {
        case SolutionType.Default:
          if (Sol_itg != null)
            sol = Sol_itg;
          else if (Sol_bas != null)
            sol = Sol_bas;
          else
            sol = Sol_itr;
          break;

        case SolutionType.Interior: sol = Sol_itr; break;
        case SolutionType.Basic: sol = Sol_bas; break;
        case SolutionType.Integer: sol = Sol_itg; break;
      }

      if (sol == null)
        return ProblemStatus.Unknown;

      return sol.Probstatus;
    }

    public virtual SolutionStatus GetDualSolutionStatus(SolutionType which)
    {
      return GetSolutionStatus(which, false);
    }

    public virtual SolutionStatus GetPrimalSolutionStatus(SolutionType which)
    {
      return GetSolutionStatus(which, true);
    }

    /// <summary>
    /// Reads the status without the acceptability check; a missing solution maps to Undefined.
    /// </summary>
    protected internal virtual SolutionStatus GetSolutionStatus(SolutionType which, bool primal)
    {
      try
      {
        SolutionStruct sol = Get_sol_cache(which, primal, true);
        if (primal)
          return sol.Pstatus;
        return sol.Dstatus;
      }
      catch (SolutionError)
      {
        return SolutionStatus.Undefined;
      }
    }

    /// <summary>
    /// Rewrites rows conidxs from expr: replaces their linear coefficients, puts the constant on
    /// the fixed-one column and restores -1 on any slack column.
    /// </summary>
    protected internal virtual void Update(int[] conidxs, Expression expr)
    {
      new ExprDense(new ExprCompress(expr)).Eval(Ws, Rs, Xs);

      // Pop order mirrors the stack layout: order, shape, element count, term count, sparsity
      // flag, row pointers, optional sparsity, term indexes, constants, coefficients.
      int d = Ws.Popi32();
      int shape = Ws.Popi32(d);
      int numelem = Ws.Popi32();
      int nnz = Ws.Popi32();
      bool hassp = 0 != Ws.Popi32();
      int ptri = Ws.Popi32(numelem + 1);
      int subi = (!hassp) ? 0 : Ws.Popi64(numelem);
      int subj = Ws.Popi64(nnz);
      int constval = Ws.Popf64(numelem);
      int val = Ws.Popf64(nnz);

      // The pops return offsets into these shared arrays.
      int[] i32w = Ws.I32;
      long[] i64w = Ws.I64;
      double[] f64w = Ws.F64;

      /* Number of new nonzeros */
      long[] nnzrow = new long[numelem + 1];
      // nnzrow[j+1] first counts row j's terms that reference a linear column.
      for (int j = 0; j < numelem; ++j)
        for (int t = i32w[ptri + j], tEnd = i32w[ptri + j + 1]; t < tEnd; ++t)
          if (i64w[subj + t] > 0)
            nnzrow[j + 1]++;
      // Prefix sum: for counts 2 and 1 the array becomes [0, 2, 3], giving row starts for
      // putarowlist.
      for (int j = 0; j < numelem; ++j)
        nnzrow[j + 1] += nnzrow[j];

      long nz = nnzrow[numelem];

      int[] rows = new int[nz];
      double[] vals = new double[nz];
      int nzidx = 0;
      for (int j = 0; j < numelem; ++j)
        for (int t = i32w[ptri + j], tEnd = i32w[ptri + j + 1]; t < tEnd; ++t)
          if (i64w[subj + t] > 0)
          {
            rows[nzidx] = (int)(i64w[subj + t] - 1);
            vals[nzidx] = f64w[val + t];
            ++nzidx;
          }

      // Replaces the full content of each listed row, which drops the constant and slack entries
      // added before.
      Task_putarowlist(conidxs, nnzrow, rows, vals);

      /* Add the constant term */
      int[] bfixcols = new int[numelem];
      for (int i = 0; i < numelem; ++i)
        bfixcols[i] = Bfixidx;
      double[] bfixvals = new double[numelem];
      for (int i = 0; i < numelem; ++i)
        bfixvals[i] = f64w[constval + i];
      Task_putaijlist(conidxs, bfixcols, bfixvals, numelem);

      // set the coefficient to -1 for slack variables (for ranged constraints)
      int nnslack = 0;
      for (int i = 0; i < numelem; ++i)
        if (0 < Natconmap_slackidx[conidxs[i]])
          ++nnslack;

      if (nnslack > 0)
      {
        int[] slackcon = new int[nnslack];
        int[] slackvar = new int[nnslack];
        double[] slackval = new double[nnslack];
        nnslack = 0;
        for (int i = 0; i < numelem; ++i)
          if (0 < Natconmap_slackidx[conidxs[i]])
          {
            slackcon[nnslack] = conidxs[i];
            slackvar[nnslack] = (int)(Natconmap_slackidx[conidxs[i]] - 1);
            slackval[nnslack] = -1.0;
            ++nnslack;
          }

        Task_putaijlist(slackcon, slackvar, slackval, nnslack);
      }
    }

    /// <summary>
    /// Writes coefficients of expr for the dense block conidxs by varidxs only, leaving other
    /// entries of those rows alone, and optionally resets the constants.
    /// </summary>
    protected internal virtual void Update(int[] conidxs, Expression expr, int[] varidxs, bool bfix)
    {
      // egsz entries, one per (row, column) pair; pairs not present in expr keep the coefficient
      // 0.
      int egsz = conidxs.Length * varidxs.Length;
      double[] exsubj = new double[egsz];
      int acci = 0;

      // Row index of every pair, row-major: each constraint repeats once per column.
      int[] exsubi = new int[1024];
      for (int i = 0, ie = conidxs.Length; i < ie; ++i)
        for (int j = 0, je = varidxs.Length; j < je; ++j)
        {
          if (acci >= exsubi.Length)
          {
            int[] newexsubi = new int[2 * exsubi.Length];
            System.Array.Copy(exsubi, 0, newexsubi, 0, exsubi.Length);
            exsubi = newexsubi;
          }

          exsubi[acci] = conidxs[i];
          ++acci;
        }

      if (exsubi.Length > acci)
      {
        int[] newexsubi = new int[acci];
        System.Array.Copy(exsubi, 0, newexsubi, 0, acci);
        exsubi = newexsubi;
      }

      // exsubj_ holds the row list.
      int[] exsubj_ = exsubi;
      int acci_ = 0;
      // Column index of every pair, with varidxs repeated once per row.
      int[] exsubk = new int[1024];

      for (int i = 0, ie = conidxs.Length; i < ie; ++i)
        for (int j = 0, je = varidxs.Length; j < je; ++j)
        {
          if (acci_ >= exsubk.Length)
          {
            int[] newexsubk = new int[2 * exsubk.Length];
            System.Array.Copy(exsubk, 0, newexsubk, 0, exsubk.Length);
            exsubk = newexsubk;
          }

          exsubk[acci_] = varidxs[j];
          ++acci_;
        }

      if (exsubk.Length > acci_)
      {
        int[] newexsubk = new int[acci_];
        System.Array.Copy(exsubk, 0, newexsubk, 0, acci_);
        exsubk = newexsubk;
      }

      int[] exsubk_ = exsubk;

      // Expression is evaluated only after both index lists are built.
      new ExprDense(new ExprCompress(expr)).Eval(Ws, Rs, Xs);
      int d = Ws.Popi32();
      int shape = Ws.Popi32(d);
      int numelem = Ws.Popi32();
      int nnz = Ws.Popi32();
      bool hassp = 0 != Ws.Popi32();
      int ptri = Ws.Popi32(numelem + 1);
      int subi = (!hassp) ? 0 : Ws.Popi64(numelem);
      int subj = Ws.Popi64(nnz);
      int constval = Ws.Popf64(numelem);
      int val = Ws.Popf64(nnz);

      int[] i32w = Ws.I32;
      long[] i64w = Ws.I64;
      double[] f64w = Ws.F64;

      // Merge walk over row j: varidxs and the row's column indexes advance together, so a match
      // is found only when both are sorted ascending.
      int exci = 0;
      for (int j = 0; j < numelem; ++j)
      {
        int ib = i32w[ptri + j];
        int ie = i32w[ptri + j + 1];

        int p = ib;
        int q = 0;
        while (q < varidxs.Length && p < ie)
        {
          if (varidxs[q] < i64w[subj + p] - 1)
            ++q;
          else if (varidxs[q] > i64w[subj + p] - 1)
            ++p;
          else
          {
            // exci marks the start of row j in the dense block.
            exsubj[exci + q] = f64w[val + p];
            ++q;
            ++p;
          }
        }

        exci += varidxs.Length;
      }

      // Puts all egsz coefficients, zeros included, so entries absent from expr are cleared.
      Task_putaijlist(exsubj_, exsubk_, exsubj, egsz);

      // Constants are only rewritten when bfix is set.
      if (bfix)
      {
        int[] bfixcols = new int[numelem];
        for (int i = 0; i < numelem; ++i)
          bfixcols[i] = Bfixidx;
        double[] bfixvals = new double[numelem];
        for (int i = 0; i < numelem; ++i)
          bfixvals[i] = f64w[constval + i];
        Task_putaijlist(conidxs, bfixcols, bfixvals, numelem);
      }
    }

    /// <summary>
    /// Replace the objective coefficients of the given variable with new
    /// coefficients taken from the linear terms of an expression.
    /// </summary>
    /// <param name="expr">The new objective term.</param>
    /// <param name="x">The variable from which the indexes are obtained. Only
    /// linear terms in variable x will be taken into account.</param>
    public virtual void UpdateObjective(Expression expr, Variable x)
    {
      // Replaces the objective coefficients of x's columns with the linear coefficients of a
      // scalar expr; columns of x absent from expr are set to 0.
      if (expr.GetSize() != 1)
        throw new DimensionError("Invalid expression size for objective");

      // Sparse variables have fewer instances than their size; the two-output form of Inst is used
      // then.
      int n = x.NumInst();
      long[] xidxs = new long[n];
      if (n < x.GetSize())
      {
        long[] inst = new long[n];
        x.Inst(0, inst, 0, xidxs);
      }
      else
        x.Inst(0, xidxs);

      // Negative indexes are bar elements, which this method does not handle.
      for (int k = 0, kEnd = n; k < kEnd; ++k)
        if (xidxs[k] < 0)
          throw new UnimplementedError("Updating semidefinite terms is currently not possible");

      // inc is true only when indexes are strictly increasing.
      bool inc = true;
      for (int k = 0, kEnd = n - 1; k < kEnd; ++k)
        inc &= xidxs[k] < xidxs[k + 1];

      int[] idxs = null;

      // Already sorted: positive native index k becomes column k-1.
      if (inc)
      {
        int j = 0;
        int[] idxs_ = new int[n];
        for (int k = 0, kEnd = n; k < kEnd; ++k)
        {
          idxs_[j] = (int)(xidxs[k] - 1);
          ++j;
        }

        int[] idxs__ = idxs_; idxs = idxs__;
      }
      else
      {
        // Otherwise a permutation 0..n-1 is sorted by the index values, then columns are read in
        // that order.
        int j = 0;
        long[] xidxsp = new long[n];
        for (int k = 0, kEnd = n; k < kEnd; ++k)
        {
          xidxsp[j] = k;
          ++j;
        }

        // After the sort xidxsp lists positions of xidxs in increasing index order.
        CommonTools.ArgQsort(xidxsp, xidxs, (long[])null, 0, n);
        j = 0;
        int[] idxs_ = new int[n];
        for (int k = 0, kEnd = n; k < kEnd; ++k)
        {
          idxs_[j] = (int)(xidxs[(int)xidxsp[k]] - 1);
          ++j;
        }

        int[] idxs__ = idxs_; idxs = idxs__;
      }

      int numidxs = idxs.Length;
      double[] c = new double[numidxs];
      int[] idxsp = idxs;

      new ExprDense(new ExprCompress(expr)).Eval(Ws, Rs, Xs);

      int d = Ws.Popi32();
      int shape = Ws.Popi32(d);
      int numelem = Ws.Popi32();
      int nnz = Ws.Popi32();
      bool hassp = 0 != Ws.Popi32();
      int ptri = Ws.Popi32(numelem + 1);
      int subi = (!hassp) ? 0 : Ws.Popi64(numelem);
      int subj = Ws.Popi64(nnz);
      int constval = Ws.Popf64(numelem);
      int val = Ws.Popf64(nnz);

      int[] i32w = Ws.I32;
      long[] i64w = Ws.I64;
      double[] f64w = Ws.F64;

      // Merge walk over the expression row against the sorted column list; matching terms fill c
      // in the same order as idxs.
      int xidxi = 0;
      for (int j = 0; j < numelem; ++j)
      {
        int ib = i32w[ptri + j];
        int ie = i32w[ptri + j + 1];

        int p = ib;
        int q = 0;
        while (q < idxs.Length && p < ie)
        {
          if (idxs[q] < i64w[subj + p] - 1)
            ++q;
          else if (idxs[q] > i64w[subj + p] - 1)
            ++p;
          else
          {
            c[xidxi + q] = f64w[val + p];
            ++q;
            ++p;
          }
        }

        xidxi += idxs.Length;
      }

      // Columns not matched keep coefficient 0.
      Task_putclist(idxsp, c);
    }

    /// <summary>
    /// Sets the objective name, sense, linear coefficients, constant and bar coefficients from a
    /// scalar expression.
    /// </summary>
    private void Objective_(string name, ObjectiveSense sense, Expression expr)
    {
      Task_putobjectivename(name);

      // Fresh stacks are used here, so this does not disturb Rs and Ws.
      WorkStack lhs = new WorkStack();
      WorkStack ws = new WorkStack();

      new ExprDense(new ExprCompress(expr)).Eval(lhs, ws, Xs);
      int[] i32work = lhs.I32;
      long[] i64work = lhs.I64;
      double[] f64work = lhs.F64;

      // The product of the shape must be 1, so only scalar expressions pass.
      int n = lhs.Popi32();
      int v = 1;
      for (int i = 0, iEnd = n; i < iEnd; ++i) v *= lhs.Popi32();
      if (v != 1) throw new LengthError("Invalid expression size for objective");

      int numelem = lhs.Popi32();
      if (numelem != 1) throw new LengthError("Invalid expression for objective");

      // This value is the term count, used as the length of the index and coefficient sections.
      int subi = lhs.Popi32();
      bool hassp = !(lhs.Popi32() == 0);

      int ptr = lhs.Popi32(numelem + 1);
      int num = lhs.Popi64(subi);
      int val = lhs.Popf64(numelem);
      int cof = lhs.Popf64(subi);

      // count linear and semidefinite nonzeros
      int nz = 0, nbarz = 0;
      // Terms are counted by encoding: negative for bar elements, positive for linear columns.
      for (int i = 0; i < subi; ++i)
        if (i64work[num + i] < 0) ++nbarz;
        else if (i64work[num + i] > 0) ++nz;

      int[] sub = new int[nz];
      double[] cb = new double[nz];

      int j = 0;
      for (int i = 0; i < subi; ++i)
        if (i64work[num + i] > 0)
        {
          sub[j] = (int)(i64work[num + i] - 1);
          cb[j] = f64work[cof + i];
          ++j;
        }

      // f64work[val] is the constant term of the single element.
      Task_putobjective(sense == ObjectiveSense.Maximize, sub, cb, f64work[val]);

      // add barc nonzeros
      if (nbarz > 0)
      {
        int[] barsubj = new int[nbarz], barsubk = new int[nbarz], barsubl = new int[nbarz];
        double[] barval = new double[nbarz];

        // Reads the first nbarz terms as bar terms, so the bar terms must precede the linear ones.
        for (int t = 0; t < nbarz; ++t)
        {
          long tb = -(i64work[num + t] + 1);
          barsubj[t] = Natbarvar_idx[(int)tb];
          barsubk[t] = Natbarvar_i[(int)tb];
          barsubl[t] = Natbarvar_j[(int)tb];
          // Off-diagonal entries are halved because the symmetric matrix holds each one twice.
          barval[t] = (barsubk[t] == barsubl[t]) ? f64work[cof + t] : 0.5 * f64work[cof + t];
        }
        Task_putbarc(barsubj, barsubk, barsubl, barval);
      }
    }

    /// <summary>
    /// Set a constant objective function.
    /// </summary>
    /// <param name="c">Constant objective function.</param>
    public virtual void Objective(double c)
    {
      // The constant overloads wrap c in a constant expression; those without a sense minimize,
      // those without a name pass an empty one.
      Objective_(string.Empty, ObjectiveSense.Minimize, Expr.ConstTerm(c));
    }

    /// <summary>
    /// Set the objective value to a constant and specify the objective sense as maximizing or minimizing.
    /// </summary>
    /// <param name="sense">Objective sense to be set.</param>
    /// <param name="c">Constant objective function.</param>
    public virtual void Objective(ObjectiveSense sense, double c)
    {
      Objective_(string.Empty, sense, Expr.ConstTerm(c));
    }

    /// <summary>
    /// Set the objective function. The previous objective function
    /// and sense is replaced.
    /// </summary>
    /// <param name="sense">Objective sense to be set.</param>
    /// <param name="expr">New objective function.</param>
    public virtual void Objective(ObjectiveSense sense, Expression expr)
    {
      Objective_(string.Empty, sense, expr);
    }

    public virtual void Objective(string name, double c)
    {
      Objective_(name, ObjectiveSense.Minimize, Expr.ConstTerm(c));
    }

    public virtual void Objective(string name, ObjectiveSense sense, double c)
    {
      Objective_(name, sense, Expr.ConstTerm(c));
    }

    public virtual void Objective(string name, ObjectiveSense sense, Expression expr)
    {
      Objective_(name, sense, expr);
    }

    /// <summary>
    /// Add an anonymous conic constraint to the problem.
    /// </summary>
    /// <param name="expr">Expression to become a constraint.</param>
    /// <param name="qdom">The domain of the constraint.</param>
    /// <returns>The new constraint.</returns>
    public virtual Constraint Constraint(Expression expr, ConeDomain qdom)
    {
      // Each Constraint overload forwards to the Constraint_ builder for its domain type, with an
      // empty name for anonymous constraints.
      return Constraint_(string.Empty, expr, qdom);
    }

    /// <summary>
    /// Add a named conic constraint to the problem.
    /// </summary>
    /// <param name="name">Name of constraint.</param>
    /// <param name="expr">Expression to become a constraint.</param>
    /// <param name="qdom">The domain of the constraint. Notice <c>expr</c> and <c>dom</c> must match in shape.</param>
    /// <returns>The new constraint.</returns>
    public virtual Constraint Constraint(string name, Expression expr, ConeDomain qdom)
    {
      return Constraint_(name, expr, qdom);
    }

    /// <summary>
    /// Add an anonymous constraint to the problem. For instance
    /// <code>
    /// M.Constraint(Expr.Sub(x,y), lin_dom);
    /// </code>
    /// will add a new constraint to the problem of the form
    /// <pre>
    /// -1.0 &lt;= x[0]-y[0] &lt;= 1.0
    /// -2.0 &lt;= x[1]-y[1] &lt;= 2.0
    /// -3.0 &lt;= x[2]-y[2] &lt;= 3.0
    /// </pre>
    /// </summary>
    /// <param name="expr">Expression to become a constraint.</param>
    /// <param name="rdom">The domain of the constraint. Notice <c>expr</c> and <c>dom</c> must match in shape.</param>
    /// <returns>The new constraint.</returns>
    public virtual Constraint Constraint(Expression expr, RangeDomain rdom)
    {
      return Constraint_(string.Empty, expr, rdom);
    }

    /// <summary>
    /// Add an named constraint to the problem. For instance
    /// <code>
    /// M.Constraint("C0", Expr.Sub(x,y), lin_dom);
    /// </code>
    /// will add a new constraint to the problem of the form
    /// <pre>
    /// C0[0]: -1.0 &lt;= x[0]-y[0] &lt;= 1.0
    /// C0[1]: -2.0 &lt;= x[1]-y[1] &lt;= 2.0
    /// C0[2]: -3.0 &lt;= x[2]-y[2] &lt;= 3.0
    /// </pre>
    /// </summary>
    /// <param name="name">Name of constraint.</param>
    /// <param name="expr">Expression to become a constraint.</param>
    /// <param name="rdom">The domain of the constraint. Notice <c>expr</c> and <c>dom</c> must match in shape.</param>
    /// <returns>The new constraint.</returns>
    public virtual Constraint Constraint(string name, Expression expr, RangeDomain rdom)
    {
      return Constraint_(name, expr, rdom);
    }

    /// <summary>
    /// Add an anonymous linear constraint to the problem.
    /// </summary>
    /// <param name="expr">Expression to become a constraint.</param>
    /// <param name="ldom">The domain of the constraint. Notice <c>expr</c> and <c>dom</c> must match in shape.</param>
    /// <returns>The new constraint.</returns>
    public virtual Constraint Constraint(Expression expr, LinearDomain ldom)
    {
      return Constraint_(string.Empty, expr, ldom);
    }

    /// <summary>
    /// Add a named linear constraint to the problem.
    /// </summary>
    /// <param name="name">Name of constraint.</param>
    /// <param name="expr">Expression to become a constraint.</param>
    /// <param name="ldom">The domain of the constraint. Notice <c>expr</c> and <c>dom</c> must match in shape.</param>
    /// <returns>The new constraint.</returns>
    public virtual Constraint Constraint(string name, Expression expr, LinearDomain ldom)
    {
      return Constraint_(name, expr, ldom);
    }

    /// <summary>
    /// Add an anonymous positive semi-definite cone constraint over a
    /// arbitrary array expression.
    /// </summary>
    /// <param name="expr">Expression to become a constraint.</param>
    /// <param name="lpsddom">The domain of the constraint. Notice <c>expr</c> and <c>dom</c> must match in shape.</param>
    /// <returns>The new constraint.</returns>
    /// <see cref="Variable(LinPSDDomain)"/>
    public virtual Constraint Constraint(Expression expr, LinPSDDomain lpsddom)
    {
      return Constraint_(string.Empty, expr, lpsddom);
    }

    /// <summary>
    /// Add an named positive semi-definite cone constraint over a
    /// arbitrary array expression.
    /// </summary>
    /// <param name="name">A name for the new constraints.</param>
    /// <param name="expr">Expression to become a constraint.</param>
    /// <param name="lpsddom">The domain of the constraint. Notice <c>expr</c> and <c>dom</c> must match in shape.</param>
    /// <returns>The new constraint.</returns>
    /// <see cref="Variable(LinPSDDomain)"/>
    public virtual Constraint Constraint(string name, Expression expr, LinPSDDomain lpsddom)
    {
      return Constraint_(name, expr, lpsddom);
    }

    /// <summary>
    /// Add an anonymous positive semi-definite constraint. The two cone
    /// dimensions of the expression must have the same size.
    /// </summary>
    /// <param name="expr">Expression to become a constraint.</param>
    /// <param name="psddom">The domain of the constraint. Notice <c>expr</c> and <c>dom</c> must match in shape.</param>
    /// <returns>The new constraint.</returns>
    /// <see cref="Variable(PSDDomain)"/>
    public virtual Constraint Constraint(Expression expr, PSDDomain psddom)
    {
      return Constraint_(string.Empty, expr, psddom);
    }

    /// <summary>
    /// Add a named positive semi-definite constraint. The two cone
    /// dimensions of the expression must have the same size.
    /// </summary>
    /// <param name="name">Name of constraint.</param>
    /// <param name="expr">Expression to become a constraint.</param>
    /// <param name="psddom">The domain of the constraint. Notice <c>expr</c> and <c>dom</c> must match in shape.</param>
    /// <returns>The new constraint.</returns>
    /// <see cref="Variable(PSDDomain)"/>
    public virtual Constraint Constraint(string name, Expression expr, PSDDomain psddom)
    {
      return Constraint_(name, expr, psddom);
    }

    /// <summary>
    /// Each shape overload for LinPSD and PSD domains passes {n, n} or {n, n, m}; those without a
    /// shape pass the domain shape or null.
    /// </summary>
    public virtual Variable Variable(LinPSDDomain lpsddom)
    {
      return Variable_(string.Empty, lpsddom.Shape, lpsddom);
    }

    public virtual Variable Variable(int n, int m, LinPSDDomain lpsddom)
    {
      return Variable_(string.Empty, new int[] { n, n, m }, lpsddom);
    }

    public virtual Variable Variable(int n, LinPSDDomain lpsddom)
    {
      return Variable_(string.Empty, new int[] { n, n }, lpsddom);
    }

    public virtual Variable Variable(string name, LinPSDDomain lpsddom)
    {
      return Variable_(name, (int[])null, lpsddom);
    }

    public virtual Variable Variable(string name, int n, int m, LinPSDDomain lpsddom)
    {
      return Variable_(name, new int[] { n, n, m }, lpsddom);
    }

    public virtual Variable Variable(string name, int n, LinPSDDomain lpsddom)
    {
      return Variable_(name, new int[] { n, n }, lpsddom);
    }

    public virtual Variable Variable(string name, int[] shp, LinPSDDomain lpsddom)
    {
      return Variable_(name, shp, lpsddom);
    }

    public virtual Variable Variable(PSDDomain psddom)
    {
      return Variable_(string.Empty, psddom.Shape, psddom);
    }

    public virtual Variable Variable(int n, int m, PSDDomain psddom)
    {
      return Variable_(string.Empty, new int[] { n, n, m }, psddom);
    }

    public virtual Variable Variable(int n, PSDDomain psddom)
    {
      return Variable_(string.Empty, new int[] { n, n }, psddom);
    }

    public virtual Variable Variable(string name, PSDDomain psddom)
    {
      return Variable_(name, (int[])null, psddom);
    }

    public virtual Variable Variable(string name, int n, int m, PSDDomain psddom)
    {
      return Variable_(name, new int[] { n, n, m }, psddom);
    }

    public virtual Variable Variable(string name, int n, PSDDomain psddom)
    {
      return Variable_(name, new int[] { n, n }, psddom);
    }

    public virtual Variable Variable(string name, int[] shp, PSDDomain psddom)
    {
      return Variable_(name, shp, psddom);
    }

    /// <summary>
    /// Add an anonymous cone constrained variable; the shape is taken from the domain.
    /// </summary>
    /// <returns>A reference to the variable object.</returns>
    public virtual Variable Variable(ConeDomain qdom)
    {
      // Cone, linear and unbounded overloads without shape pass null, so the domain shape is used;
      // RangeDomain goes to Ranged_variable.
      return Variable_(string.Empty, null, qdom);
    }

    /// <summary>
    /// Add an anonymous ranged variable; the shape is taken from the domain.
    /// </summary>
    public virtual Variable Variable(RangeDomain rdom)
    {
      return Ranged_variable(string.Empty, null, rdom);
    }

    public virtual Variable Variable(LinearDomain ldom)
    {
      return Variable_(string.Empty, null, ldom);
    }

    public virtual Variable Variable(int[] shp, ConeDomain qdom)
    {
      return Variable_(string.Empty, shp, qdom);
    }

    public virtual Variable Variable(int[] shp, RangeDomain rdom)
    {
      return Ranged_variable(string.Empty, shp, rdom);
    }

    public virtual Variable Variable(int[] shp, LinearDomain ldom)
    {
      return Variable_(string.Empty, shp, ldom);
    }

    public virtual Variable Variable(int[] shp)
    {
      return Variable_(string.Empty, shp, Domain.Unbounded());
    }

    public virtual Variable Variable(int size, ConeDomain qdom)
    {
      return Variable_(string.Empty, new int[] { size }, qdom);
    }

    public virtual Variable Variable(int size, RangeDomain rdom)
    {
      return Ranged_variable(string.Empty, new int[] { size }, rdom);
    }

    public virtual Variable Variable(int size, LinearDomain ldom)
    {
      return Variable_(string.Empty, new int[] { size }, ldom);
    }

    public virtual Variable Variable(int size)
    {
      return Variable_(string.Empty, new int[] { size }, Domain.Unbounded());
    }
    public virtual Variable Variable()
    {
      // An empty shape gives a scalar, since the size product over no dimensions is 1.
      return Variable_(string.Empty, new int[0], Domain.Unbounded());
    }

    /// <summary>
    /// Add a named cone constrained variable; the shape is taken from the domain.
    /// </summary>
    public virtual Variable Variable(string name, ConeDomain qdom)
    {
      return Variable_(name, null, qdom);
    }

    /// <summary>
    /// Add a named ranged variable; the shape is taken from the domain.
    /// </summary>
    public virtual Variable Variable(string name, RangeDomain rdom)
    {
      return Ranged_variable(name, null, rdom);
    }

    /// <summary>
    /// Add a named linear or integer variable; the shape is taken from the domain.
    /// </summary>
    public virtual Variable Variable(string name, LinearDomain ldom)
    {
      return Variable_(name, null, ldom);
    }

    /// <summary>
    /// Add a named cone constrained variable with a given shape,
    /// the specified cone domain must match the shape.
    /// </summary>
    public virtual Variable Variable(string name, int[] shp, ConeDomain qdom)
    {
      return Variable_(name, shp, qdom);
    }

    /// <summary>
    /// Add a new named ranged variable with shape given as shape
    /// argument, the domain must match the shape.
    /// </summary>
    public virtual Variable Variable(string name, int[] shp, RangeDomain rdom)
    {
      return Ranged_variable(name, shp, rdom);
    }

    /// <summary>
    /// Add a named linear or integer variable with shape given as shape
    /// argument, the domain must match the shape.
    /// </summary>
    /// <param name="name">The name of the variable; an empty string gives an anonymous variable.</param>
    public virtual Variable Variable(string name, int[] shp, LinearDomain ldom)
    {
      return Variable_(name, shp, ldom);
    }

    /// <summary>
    /// Add a named unbounded variable with the shape given as a shape
    /// argument.
    /// </summary>
    public virtual Variable Variable(string name, int[] shp)
    {
      return Variable_(name, shp, Domain.Unbounded());
    }

    public virtual Variable Variable(string name, int size, ConeDomain qdom)
    {
      return Variable_(name, new int[] { size }, qdom);
    }

    public virtual Variable Variable(string name, int size, RangeDomain rdom)
    {
      return Ranged_variable(name, new int[] { size }, rdom);
    }

    /// <summary>
    /// Add a new variable named name to the model
    /// </summary>
    public virtual Variable Variable(string name, int size, LinearDomain ldom)
    {
      return Variable_(name, new int[] { size }, ldom);
    }

    public virtual Variable Variable(string name, int size)
    {
      return Variable_(name, new int[] { size }, Domain.Unbounded());
    }
    public virtual Variable Variable(string name)
    {
      // Scalar var
      return Variable_(name, new int[0], Domain.Unbounded());
    }

    /// <summary>
    /// Creates a dense ranged variable: checks name and shape, allocates one native column per
    /// element, and sets lower and upper bounds from the domain.
    /// </summary>
    private Variable Ranged_variable(string name, int[] shp, RangeDomain dom)
    {
      if (name.Length > 0 && HasVariable(name))
        throw new NameError(new evnerel.fusion.Utils.StringBuffer().A("Duplicate variable name '").A(name).A("'").ToString());

      // A given shape wins, but must match the domain's own shape when the domain has one.
      int[] shape = (shp != null) ? shp : dom.Shape;
      if (dom.Shape != null && !Set.Match(dom.Shape, shape))
        throw new DimensionError("Mismatching shape and domain");
      if (shape == null)
        shape = new int[0];

      // For shape {2, 3} the element count is 6.
      int sz = 1;
      for (int i = 0, iEnd = shape.Length; i < iEnd; ++i)
        sz *= shape[i];

      long[] subj = null;

      // subj is always null here, so denom equals sz.
      int denom = (subj != null) ? subj.Length : sz;
      double[] zlb, zub;
      // A scalable domain carries one bound pair that is copied to every element; otherwise its
      // arrays are used as given.
      if (dom.Scalable)
      {
        int j = 0;
        double[] zlb_ = new double[denom];
        for (int i = 0; i < denom; ++i)
        {
          zlb_[j] = dom.Lb[0];
          ++j;
        }
        double[] zlb__ = zlb_; zlb = zlb__;
        j = 0;
        double[] zub_ = new double[denom];
        for (int i = 0; i < denom; ++i)
        {
          zub_[j] = dom.Ub[0];
          ++j;
        }
        double[] zub__ = zub_; zub = zub__;
      }
      else
      {
        zlb = dom.Lb;
        zub = dom.Ub;
      }

      // Every element in the block gets its block id and its position in it.
      int base_ = Natvarmap_alloc(denom);
      int[] idxs = new int[Natvarmap.Blocksize(base_)];
      Natvarmap.Get(base_, idxs, 0);

      for (int i = 0, iEnd = denom; i < iEnd; ++i)
      {
        Natvarmap_blockid[idxs[i]] = base_;
        Natvarmap_idx[idxs[i]] = i;
      }

      Task_var_putboundlist_ra(idxs, zlb, zub);

      RangedVariable t;
      t = new RangedVariable(this, name, base_, shape, subj, idxs);

      // A cardinal domain also marks the columns integer.
      if (dom.Cardinal_flag)
        Task_var_putintlist(idxs);

      Vars[base_] = t;
      if (name.Length > 0) Var_map.SetItem(name, base_);

      return t;
    }

    /// <summary>
    /// Creates a cone-constrained variable: one free column per element, grouped into cones along
    /// the chosen axis.
    /// </summary>
    private Variable Variable_(string name, int[] shp, ConeDomain dom)
    {
      int[] shape = (shp != null) ? shp : dom.Shape;
      if (name.Length > 0 && HasVariable(name))
        throw new NameError(new evnerel.fusion.Utils.StringBuffer().A("Duplicate variable name '").A(name).A("'").ToString());
      if (shape == null)
        throw new DimensionError("Missing shape");
      if (dom.Shape != null && !Set.Match(shape, dom.Shape))
        throw new DimensionError("Mismatching shape and domain");

      // The axis is checked even when not set, using whatever GetAxis returns.
      if (dom.GetAxis() >= shape.Length)
        throw new DimensionError("Invalid cone dimension");

      // With no axis set, the last dimension forms the cones.
      int axis = dom.AxisIsSet() ? dom.GetAxis() : shape.Length - 1;
      int coneatom = shape[axis];

      int d = shape.Length;
      int[] dims = new int[d];
      dims[d - 1] = 1;
      // Strides of the shape: shape {2, 3, 4} gives dims {12, 4, 1}.
      for (int k = 1, kEnd = d; k < kEnd; ++k)
        dims[d - k - 1] = dims[d - k] * shape[d - k];

      int sz = shape[0];
      for (int i = 1; i < shape.Length; ++i)
        sz *= shape[i];

      int outer_sz = 1;
      for (int i = 0, iEnd = axis; i < iEnd; ++i)
        outer_sz *= shape[i];
      int inner_sz = 1;
      for (int i = axis + 1, iEnd = d; i < iEnd; ++i)
        inner_sz *= shape[i];
      // For shape {2, 3, 4} on axis 1, outer 2 by inner 4 gives 8 cones of size 3.
      int nconics = outer_sz * inner_sz;

      // Minimum or exact sizes per cone type: quadratic 2, rotated 3, exponential exactly 3, power
      // at least 2.
      if ((dom.Key == QConeKey.InQCone && coneatom < 2) ||
          (dom.Key == QConeKey.InRotatedQCone && coneatom < 3) ||
        (dom.Key == QConeKey.InPExpCone && coneatom != 3) ||
        (dom.Key == QConeKey.InPPowCone && coneatom < 2) ||
        (dom.Key == QConeKey.InDExpCone && coneatom != 3) ||
        (dom.Key == QConeKey.InDPowCone && coneatom < 2))
        throw new DimensionError("Invalid size for cone");

      int base_ = Natvarmap_alloc(sz);
      int coneid = Natconemap_alloc(nconics);
      // The variable block records its cone block offset by 6.
      Natvarmap_type[base_] = coneid + 6;

      int[] vidxs = new int[Natvarmap.Blocksize(base_)];
      Natvarmap.Get(base_, vidxs, 0);

      for (int i = 0, iEnd = sz; i < iEnd; ++i)
      {
        Natvarmap_blockid[vidxs[i]] = base_;
        Natvarmap_idx[vidxs[i]] = i;
      }

      // Cone membership alone limits the columns, so all bounds are free.
      Task_var_putboundlist_fr(vidxs);
      if (dom.Int_flag)
        Task_var_putintlist(vidxs);

      int[] conevars = vidxs;
      // When the axis is not last, members of one cone are not contiguous; for cone (i, j) member
      // k sits at (i*coneatom+k)*inner_sz+j.
      if (axis < shape.Length - 1)
      {
        conevars = new int[vidxs.Length];
        int b = 0;
        for (int i = 0; i < outer_sz; ++i)
          for (int j = 0; j < inner_sz; ++j)
            for (int k = 0; k < coneatom; ++k)
              conevars[b++] = vidxs[(i * coneatom + k) * inner_sz + j];
      }

      // Task cone ids of the new block, and the block's order for later lookup.
      int[] conedimv = new int[nconics];
      Natconemap.Get(coneid, conedimv, 0);
      Natconemap_dim[coneid] = coneatom;

      if (dom.Key == QConeKey.InQCone) Task_put_quadcones(conedimv, coneatom, nconics, conevars);
      else if (dom.Key == QConeKey.InRotatedQCone) Task_put_rquadcones(conedimv, coneatom, nconics, conevars);
      else if (dom.Key == QConeKey.InPExpCone) Task_put_pexpcones(conedimv, coneatom, nconics, conevars);
      else if (dom.Key == QConeKey.InPPowCone)
      {
        // Power cones take one alpha per cone, all equal to the domain's.
        double[] alpha = new double[nconics];
        for (int i = 0; i < nconics; ++i) alpha[i] = dom.Alpha;
        Task_put_ppowcones(conedimv, coneatom, nconics, conevars, alpha);
      }
      else if (dom.Key == QConeKey.InDExpCone) Task_put_dexpcones(conedimv, coneatom, nconics, conevars);
      else if (dom.Key == QConeKey.InDPowCone)
      {
        double[] alpha = new double[nconics];
        for (int i = 0; i < nconics; ++i) alpha[i] = dom.Alpha;
        Task_put_dpowcones(conedimv, coneatom, nconics, conevars, alpha);
      }

      // Each cone is named by its own numeric id.
      for (int i = 0; i < conedimv.Length; ++i)
        Task_cone_name(conedimv[i], new evnerel.fusion.Utils.StringBuffer().A(conedimv[i]).ToString());

      ConicVariable t = new ConicVariable(this, name, base_, shape, vidxs);
      Vars[base_] = t;
      if (name.Length > 0) Var_map.SetItem(name, base_);

      return t;
    }

    /// <summary>
    /// Creates a linear or integer variable, dense or sparse, with bounds set by the relation key.
    /// </summary>
    private Variable Variable_(string name, int[] shp, LinearDomain dom)
    {
      if (name.Length > 0 && HasVariable(name))
        throw new NameError(new evnerel.fusion.Utils.StringBuffer().A("Duplicate variable name '").A(name).A("'").ToString());

      int[] shape = (shp != null) ? shp : dom.Shape;
      if (dom.Shape != null && !Set.Match(dom.Shape, shape))
        throw new DimensionError("Mismatching shape and domain");
      if (shape == null)
        shape = new int[0];

      // Row-major strides, used to turn sparsity coordinates into flat positions.
      int n = shape.Length;
      int[] dims = new int[n];
      if (n > 0)
      {
        dims[n - 1] = 1;
        for (int k = 1, kEnd = n; k < kEnd; ++k)
          dims[n - k - 1] = dims[n - k] * shape[n - k];
      }

      int sz = 1;
      for (int i = 0, iEnd = shape.Length; i < iEnd; ++i)
        sz *= shape[i];

      long[] subj = null;
      int[,] iSubj = null;

      // An empty domain gives zero elements.
      if (dom.Empty)
      {
        subj = new long[0];
      }
      else if (dom.Sparsity != null)
      {
        // Sparsity rows are coordinate tuples; each must have one entry per dimension.
        if (dom.Sparsity.GetLength(1) != n)
          throw new SparseFormatError("Sparsity pattern is not correct");

        int numElm = dom.Sparsity.GetLength(0);
        subj = new long[numElm];
        bool sparseErr = false;

        for (int i = 0, iEnd = dom.Sparsity.GetLength(0); i < iEnd; ++i)
        {

          for (int j = 0, jEnd = dom.Sparsity.GetLength(1); j < jEnd; ++j)
          {
            // Any coordinate outside its dimension sets the flag; the check is made after all
            // rows.
            sparseErr = sparseErr || !(dom.Sparsity[i, j] >= 0 && dom.Sparsity[i, j] < shape[j]);
          }

          if (!(sparseErr))
          {
            long tmp = 0;

            for (int j = 0, jEnd = dom.Sparsity.GetLength(1); j < jEnd; ++j)
              tmp += dims[j] * dom.Sparsity[i, j];

            subj[i] = tmp;
          }
        }
        if (sparseErr)
          throw new SparseFormatError("Sparsity pattern is out of bounds");

        // Radix sort of the coordinate rows, one counting sort per dimension from last to first,
        // so the result is ordered row-major.
        iSubj = dom.Sparsity;
        int maxDim = 0;
        for (int k = 0, kEnd = n; k < kEnd; ++k)
          if (maxDim < shape[k]) maxDim = shape[k];


        // For each dimension from last to first
        int[] perm = new int[numElm];
        for (int i = 0, iEnd = numElm; i < iEnd; ++i) perm[i] = i;

        int[] tmpperm = new int[numElm];
        int[] count = new int[maxDim + 1];

        for (int ki = 0, kiEnd = n; ki < kiEnd; ++ki)
        {
          int k = n - ki - 1;

          // Counting sort
          for (int j = 0, jEnd = shape[k] + 1; j < jEnd; ++j) count[j] = 0;
          // Counts are shifted by one so the prefix sum yields each value's first slot.
          for (int j = 0, jEnd = numElm; j < jEnd; ++j) ++count[iSubj[j, k] + 1];
          for (int j = 0, jEnd = shape[k]; j < jEnd; ++j) count[j + 1] += count[j];
          for (int i = 0, iEnd = numElm; i < iEnd; ++i)
          {
            int p = perm[i];
            // Stable placement keeps the order of earlier passes among equal coordinates.
            tmpperm[count[iSubj[p, k]]] = p;
            ++count[iSubj[p, k]];
          }

          int[] tmp = perm;
          perm = tmpperm;
          tmpperm = tmp;
        }

        // subj is rebuilt in sorted order, replacing the unsorted positions computed above.
        for (int i = 0, iEnd = numElm; i < iEnd; ++i)
        {
          int p = perm[i];
          long tmp = 0;
          for (int j = 0, jEnd = n; j < jEnd; ++j)
            tmp += dims[j] * iSubj[p, j];

          subj[i] = tmp;
        }
      }

      // Dense variables have sz elements; sparse ones have one per listed coordinate.
      int numelm = (subj == null) ? sz : subj.Length;
      double[] ccon = new double[numelm];
      if (dom.Bnd != null)
      {
        // One bound is broadcast; a full list must match the element count; anything else throws.
        if (dom.Bnd.Length == 1)
        {
          for (int i = 0; i < numelm; ++i)
            ccon[i] = dom.Bnd[0];
        }
        else if (dom.Bnd.Length == numelm)
        {
          evnerel.fusion.Utils.Tools.Arraycopy(dom.Bnd, 0, ccon, 0, numelm);
        }
        else
          throw new DimensionError("Invalid right hand side shape in domain");
      }

      int base_ = Natvarmap_alloc(numelm);
      int[] vidxs = new int[Natvarmap.Blocksize(base_)];
      Natvarmap.Get(base_, vidxs, 0);
      for (int i = 0, iEnd = numelm; i < iEnd; ++i)
      {
        Natvarmap_blockid[vidxs[i]] = base_;
        // Each column records its flat position in the shape, which for sparse variables is the
        // sorted coordinate.
        Natvarmap_idx[vidxs[i]] = (subj == null) ? i : (int)subj[i];
      }

      // IsFree is tested separately; the chain below sets the bound for the other keys.
      if (dom.Key == RelationKey.IsFree)
      {
        Task_var_putboundlist_fr(vidxs);
        Natvarmap_type[base_] = 1;
      }

      if (dom.Key == RelationKey.LessThan)
      {
        Task_var_putboundlist_up(vidxs, ccon);
        Natvarmap_type[base_] = 3;
      }
      else if (dom.Key == RelationKey.GreaterThan)
      {
        Task_var_putboundlist_lo(vidxs, ccon);
        Natvarmap_type[base_] = 2;
      }
      else if (dom.Key == RelationKey.EqualsTo)
      {
        Task_var_putboundlist_fx(vidxs, ccon);
        Natvarmap_type[base_] = 5;
      }

      LinearVariable t;
      t = new LinearVariable(this, name, base_, shape, subj, vidxs);
      // Integer marking is applied after the bounds.
      if (dom.Cardinal_flag)
        Task_var_putintlist(vidxs);

      Vars[base_] = t;
      if (name.Length > 0) Var_map.SetItem(name, base_);
      return t;
    }

    /// <summary>
    /// Creates a variable whose cone axis holds packed lower triangles of symmetric matrices, one
    /// task bar variable per matrix.
    /// </summary>
    private Variable Variable_(string name, int[] shp, LinPSDDomain dom)
    {
      if (name.Length > 0 && HasVariable(name))
        throw new NameError(new evnerel.fusion.Utils.StringBuffer().A("Duplicate variable name '").A(name).A("'").ToString());

      int[] shape = (shp != null) ? shp : dom.Shape;
      if (shape == null) throw new DimensionError("Missing shape for variable");
      if (dom.Shape != null && !Set.Match(dom.Shape, shape)) throw new DimensionError("Mismatching shape and domain");

      int d = shape.Length;
      int cdim = dom.Conedim;
      if (cdim < 0 || cdim >= d) throw new DimensionError("Invalid cone direction dimension");
      int dim = shape[cdim];
      // Recovers the order n from the packed size: 6 gives n = 3; 5 gives n = 2, and 2*3/2 = 3
      // differs from 5, so it throws.
      int n = (int)((evnerel.fusion.Utils.Tools.Sqrt(1 + 8 * dim) - 1) / 2);

      if (n * (n + 1) / 2 != dim) throw new DimensionError("Invalid size for semidefinite variable");

      int hei = shape[cdim];

      int outer_sz = 1; for (int i = 0; i < cdim; ++i) outer_sz *= shape[i];
      int inner_sz = 1; for (int i = cdim + 1; i < d; ++i) inner_sz *= shape[i];

      // One matrix for each position outside the cone axis.
      int denom = outer_sz * inner_sz;
      int nelem = denom * dim;

      int base_ = Natbarvarmap_alloc(denom, n);
      int[] vidxs = new int[nelem];
      Natbarvarmap_get(base_, vidxs);

      // One packed element index per element of the shape, in outer, triangle, inner order.
      long[] subj = new long[denom * hei];
      int vp = 0;
      for (int i = 0, iEnd = outer_sz; i < iEnd; ++i)
        for (int j = 0, jEnd = n; j < jEnd; ++j)
          for (int k = 0, kEnd = j + 1; k < kEnd; ++k)
            for (int l = 0, lEnd = inner_sz; l < lEnd; ++l)
            {
              // Element (j,k) of the packed lower triangle sits at column-major offset
              // k(2n-k+1)/2 + j-k inside its matrix; for example, with n=3, (2,0) gives offset 2.
              subj[vp] = Natbarvar_ptr[vidxs[i * inner_sz + l]] + (k * (2 * n - k + 1) / 2 + j - k);
              ++vp;
            }

      LinearPSDVariable t = new LinearPSDVariable(this, name, base_, shape, cdim, subj);
      Barvars[base_] = t;
      // Stored as a negative value so GetVariable looks it up in Barvars.
      if (name.Length > 0) Var_map.SetItem(name, -(base_ + 1));

      return t;
    }

    /// <summary>
    /// Creates a symmetric matrix variable: the two cone dimensions form each matrix and every
    /// other dimension enumerates matrices.
    /// </summary>
    private SymmetricVariable Variable_(string name, int[] shp, PSDDomain dom)
    {
      if (name.Length > 0 && HasVariable(name))
        throw new NameError(new evnerel.fusion.Utils.StringBuffer().A("Duplicate variable name '").A(name).A("'").ToString());

      int[] shape = shp;
      if (shape == null) shape = dom.Shape;
      if (shape == null) throw new DimensionError("Missing shape for variable");

      int conedim1 = dom.Conedim1;
      int conedim2 = dom.Conedim2;

      int d = shape.Length;
      int dim = shape[conedim1];
      // Order is normalised so range checks and the outer size loops need conedim1 below conedim2.
      if (conedim1 > conedim2)
      {
        int tmp = conedim1;
        conedim1 = conedim2;
        conedim2 = tmp;
      }

      if (conedim1 == conedim2 || conedim1 < 0 || conedim2 >= d)
        throw new DimensionError("Invalid cone order dimensions for semidefinite variables");
      if (shape[conedim1] != shape[conedim2])
        throw new DimensionError("Mismatching shape in cone order dimensions");

      // Product of all dimensions except the two cone ones.
      int outer_sz = 1;
      for (int i = 0, iEnd = conedim1; i < iEnd; ++i) outer_sz *= shape[i];
      for (int i = conedim1 + 1, iEnd = conedim2; i < iEnd; ++i) outer_sz *= shape[i];
      for (int i = conedim2 + 1, iEnd = d; i < iEnd; ++i) outer_sz *= shape[i];

      // Packed elements in total: for 2 matrices of order 3, 2*3*4/2 = 12.
      int nzblocks = outer_sz * dim * (dim + 1) / 2;

      int base_ = Natbarvarmap_alloc(outer_sz, dim);
      long[] zidxs = new long[nzblocks];
      Natbarvar_get(base_, zidxs);

      // The unsorted cone dimensions from the domain are passed on.
      PSDVariable t = new PSDVariable(this, name, base_, shape, dom.Conedim1, dom.Conedim2, zidxs);
      Barvars[base_] = t;
      if (name.Length > 0) Var_map.SetItem(name, -(base_ + 1));

      return t;
    }

    /// <summary>
    /// Builds ranged constraints: writes the expression rows and sets lower and upper bounds per
    /// element.
    /// </summary>
    private Constraint Constraint_(string name, Expression expr, RangeDomain dom)
    {
      if (name.Length > 0 && HasConstraint(name))
        throw new NameError(new evnerel.fusion.Utils.StringBuffer().A("Duplicate constraint name '").A(name).A("'").ToString());
      if (dom.Cardinal_flag) throw new DomainError("Integer domain not allowed in a constraint");

      /* evaluate expression */
      ExprDense ex = new ExprDense(new ExprCompress(expr));
      // Result is left on Rs; Pop_expr exposes its sections through the Rs properties read below.
      ex.Eval(Rs, Ws, Xs);
      Rs.Pop_expr();

      int[] i32w = Rs.I32;
      long[] i64w = Rs.I64;
      double[] f64w = Rs.F64;

      int nd = Rs.Nd;
      int shape_base = Rs.Shape_base;
      int numelem = Rs.Nelem;
      int nnz = Rs.Nnz;
      bool hassp = Rs.Hassp;
      int ptr_base = Rs.Ptr_base;
      int nidxs_base = Rs.Nidxs_base;
      int bfix_base = Rs.Bfix_base;
      int cof_base = Rs.Cof_base;

      // A domain shape must agree with the expression in every dimension.
      if (dom.Shape != null)
      {
        if (dom.Shape.Length != nd) throw new DimensionError("Mismatching expression and domain");

        for (int i = 0, iEnd = nd; i < iEnd; ++i)
          if (dom.Shape[i] != (int)i32w[shape_base + i])
            throw new DimensionError("Mismatching expression and domain");
      }

      int sz = 1;
      for (int i = 0, iEnd = nd; i < iEnd; ++i)
        sz *= (int)i32w[shape_base + i];

      /* create constraint structure and update linkedlists */
      int base_ = Natconmap_alloc(sz);
      int[] nativeidxs = new int[sz];
      Natconmap.Get(base_, nativeidxs, 0);

      for (int i = 0, iEnd = sz; i < iEnd; ++i)
      {
        Natconmap_idx[nativeidxs[i]] = base_;
        Natconmap_slackidx[nativeidxs[i]] = 0;
      }

      Natconmap_type[base_] = 4;

      Putarows(nativeidxs, Rs, numelem, nnz, ptr_base, nidxs_base, cof_base, bfix_base, null);
      // Xs is cleared after use so the next evaluation starts empty.
      Xs.Clear();

      double[] lb = new double[sz];
      double[] ub = new double[sz];

      double[] efix = Natconmap_efix;
      double[] vLb = dom.Lb;
      double[] vUb = dom.Ub;
      bool empty = dom.Empty;
      bool scalab = dom.Scalable;
      int[,] sparsity = dom.Sparsity;

      // Constants are stored per row for later reads; they already reach the task in Putarows.
      for (int i = 0, iEnd = numelem; i < iEnd; ++i)
        efix[nativeidxs[i]] = f64w[bfix_base + i];

      if (scalab)
      {
        for (int i = 0, iEnd = sz; i < iEnd; ++i)
        {
          lb[i] = vLb[0];
          ub[i] = vUb[0];
        }
      }
      else if (!(empty))
      {
        // Sparse bounds go to the flat position of each coordinate; other rows keep the zero
        // bound.
        if (sparsity != null)
        {
          /* Sparse */
          int[] dims = new int[nd];

          dims[nd - 1] = 1;
          for (int i = 1, iEnd = nd; i < iEnd; ++i)
            dims[nd - i - 1] = dims[nd - i] * (int)i32w[shape_base + nd - i];


          for (int k = 0, kEnd = vLb.Length; k < kEnd; ++k)
          {
            int j = 0;
            for (int i = 0, iEnd = nd; i < iEnd; ++i)
              j += dims[i] * sparsity[k, i];

            lb[j] = vLb[k];
            ub[j] = vUb[k];
          }
        }
        else
        {
          for (int i = 0, iEnd = sz; i < iEnd; ++i)
          {
            lb[i] = vLb[i];
            ub[i] = vUb[i];
          }
        }
      }

      Task_con_putboundlist_ra(nativeidxs, lb, ub);

      /* create constraint object and store it in the constraint map */
      int[] shape = new int[nd];
      for (int i = 0, iEnd = nd; i < iEnd; ++i)
        shape[i] = (int)i32w[shape_base + i];

      RangedConstraint t = new RangedConstraint(this, name, shape, nativeidxs);
      Cons[base_] = t;
      if (name.Length > 0)
        Con_map.SetItem(name, base_);

      return t;
    }

    /// <summary>
    /// Puts coefficient c[k] on column 0 for each row nidxs[k].
    /// </summary>
    protected internal virtual void Update_bfix(int[] nidxs, double[] c)
    {
      int v = 0;
      int[] idxs = nidxs;
      int[] values = new int[nidxs.Length];
      for (int k = 0, kEnd = nidxs.Length; k < kEnd; ++k)
      {
        values[v] = 0; // var idx of '1.0' variable
        ++v;
      }

      double[] cof = c;
      int size = nidxs.Length;
      Task_putaijlist(idxs, values, cof, size);
    }

    /// <summary>
    /// Writes rows for nativeidxs from an evaluated expression on rs: linear terms plus the
    /// constant on Bfixidx and an optional -1 slack per row go through the row interface, bar terms
    /// through symmetric matrices.
    /// </summary>
    private void Putarows(int[] nativeidxs, WorkStack rs, int nelem, int nnz, int ptr_base, int nidxs_base, int cof_base, int bfix_base, int[] slack)
    {
      int[] i32w = rs.I32;
      long[] i64w = rs.I64;
      double[] f64w = rs.F64;

      /* Count the required number of nonzeros in Task */
      /* The slack and BFIX variables account for numelem nonzeros */
      /** Number of matrix terms in AIJ interface */
      int TASK_nm = 0;
      /** Number of matrix terms in BARAIJ interface */
      int TASK_nbm = 0;

      /** Total number of elements in BARAIJ interface */
      int TASK_nbe = 0;

      int mi, mj, vi, vmi, vmj, k;

      // First pass counts, per row, leading bar terms and the linear ones after them.
      for (mi = 0; mi < nelem; ++mi)
      {
        vi = i32w[ptr_base + mi];
        vmi = i32w[ptr_base + mi + 1];

        //term index
        k = vi;
        //core elements in row mi
        while (k < vmi && i64w[nidxs_base + k] < 0)
        {
          mj = Natbarvar_idx[(int)(-(i64w[nidxs_base + k] + 1))];

          vmj = k;
          ++k;
          while (k < vmi && i64w[nidxs_base + k] < 0 && mj == Natbarvar_idx[(int)(-(i64w[nidxs_base + k] + 1))])
            ++k;

          TASK_nbe += 1;
        }
        TASK_nbm += k - vi;
        TASK_nm += vmi - k;
      }
      // Room for one constant entry per row, and one slack entry more when slack is given.
      TASK_nm += nelem;
      if (slack != null) TASK_nm += nelem;

      int TASK_nelm = nativeidxs.Length;
      long[] TASK_ptrb = new long[TASK_nelm + 1];

      /** Column indexes in AIJ interface */
      int[] TASK_subj = new int[TASK_nm];

      double[] TASK_cof = new double[TASK_nm];

      int TASK_nm_ = 0;

      // Both branches write the constant first and then the positive terms; the slack branch adds
      // the -1 entry last.
      if (slack != null)
      {
        /* Fill in actual values */
        for (int mi_ = 0, mi_end = nelem; mi_ < mi_end; mi_++)
        {
          int k_ = 0;
          TASK_subj[TASK_nm_ + k_] = Bfixidx;
          TASK_cof[TASK_nm_ + k_] = f64w[bfix_base + mi_];
          ++k_;
          for (int vi_ = i32w[ptr_base + mi_], vmi_ = i32w[ptr_base + mi_ + 1]; vi_ < vmi_; ++vi_)
          {
            if (i64w[nidxs_base + vi_] > 0)
            {
              TASK_subj[TASK_nm_ + k_] = (int)(i64w[nidxs_base + vi_] - 1);
              TASK_cof[TASK_nm_ + k_] = f64w[cof_base + vi_];
              ++k_;
            }
          }
          TASK_subj[TASK_nm_ + k_] = slack[mi_];
          TASK_cof[TASK_nm_ + k_] = -1.0;
          ++k_;

          // Row pointers accumulate so row mi spans TASK_ptrb[mi] to TASK_ptrb[mi+1].
          TASK_ptrb[mi_ + 1] = TASK_ptrb[mi_] + k_;
          TASK_nm_ += k_;
        }
      }
      else
      {
        /* Fill in actual values */
        for (int mi_ = 0, mi_end = nelem; mi_ < mi_end; mi_++)
        {
          int k_ = 0;
          TASK_subj[TASK_nm_ + k_] = Bfixidx;
          TASK_cof[TASK_nm_ + k_] = f64w[bfix_base + mi_];
          ++k_;
          for (int vi_ = i32w[ptr_base + mi_], vmi_ = i32w[ptr_base + mi_ + 1]; vi_ < vmi_; ++vi_)
          {
            if (i64w[nidxs_base + vi_] > 0)
            {
              TASK_subj[TASK_nm_ + k_] = (int)(i64w[nidxs_base + vi_] - 1);
              TASK_cof[TASK_nm_ + k_] = f64w[cof_base + vi_];
              ++k_;
            }
          }
          TASK_ptrb[mi_ + 1] = TASK_ptrb[mi_] + k_;
          TASK_nm_ += k_;
        }
      }

      /* Send to evnerel */
      Task_putarowlist(nativeidxs, TASK_ptrb, TASK_subj, TASK_cof);

      // The bar part runs only if any row had bar terms.
      if (0 < TASK_nbe)
      {
        int[] barxidxs = nativeidxs;
        long[] atbptrb = new long[1 + TASK_nelm];

        /** Barvars in AIJ interface */
        int[] TASK_nzvarid = new int[TASK_nbe];
        int[] TASK_nzblock = new int[TASK_nbe];
        long[] TASK_ntnz = new long[TASK_nbe];

        int[] TASK_bsubj = new int[TASK_nbm];
        int[] TASK_bsubk = new int[TASK_nbm];
        double[] TASK_bcof = new double[TASK_nbm];

        int TASK_nbe_ = 0;
        int TASK_nbm_ = 0;
        // Second pass groups each row's leading bar terms by bar variable, one symmetric matrix
        // per group.
        for (mi = 0; mi < TASK_nelm; mi++)
        {
          /* count nonzeros */
          vi = i32w[ptr_base + mi];
          vmi = i32w[ptr_base + mi + 1];
          while (vi < vmi && i64w[nidxs_base + vi] < 0)
          {
            int vj = vi;
            int xv = Natbarvar_idx[(int)(-(i64w[nidxs_base + vi] + 1))];

            for (; vi < vmi && i64w[nidxs_base + vi] < 0 && Natbarvar_idx[(int)(-(i64w[nidxs_base + vi] + 1))] == xv; ++vi)
            {
              TASK_bsubj[TASK_nbm_] = Natbarvar_i[(int)(-(i64w[nidxs_base + vi] + 1))];
              TASK_bsubk[TASK_nbm_] = Natbarvar_j[(int)(-(i64w[nidxs_base + vi] + 1))];

              // Diagonal entries keep their coefficient; off-diagonal entries are halved since the
              // matrix repeats them.
              if (TASK_bsubj[TASK_nbm_] == TASK_bsubk[TASK_nbm_])
                TASK_bcof[TASK_nbm_] = f64w[cof_base + vi];
              else
                TASK_bcof[TASK_nbm_] = 0.5 * f64w[cof_base + vi];

              ++TASK_nbm_;
            }
            // Records the matrix's bar variable, its order and its entry count.
            TASK_nzvarid[TASK_nbe_] = xv;
            TASK_nzblock[TASK_nbe_] = Natbarvar_dim[xv];
            TASK_ntnz[TASK_nbe_] = vi - vj;
            TASK_nbe_ += 1;
          }
          vi = vmi;
          atbptrb[mi + 1] = TASK_nbe_;
        }

        // Appends all matrices and returns their task ids in the same order.
        long[] idxs = Task_appendsymmatlist(TASK_nzblock,
                                TASK_ntnz,
                                TASK_bsubj,
                                TASK_bsubk,
                                TASK_bcof);

        // Each row links its bar variables to the matching matrices through atbptrb.
        Task_putbararowlist(barxidxs,
                            atbptrb,
                            TASK_nzvarid,
                            idxs);


      }
    }

    /// <summary>
    /// Builds a semidefinite constraint: the lower triangle of expr, symmetrised first for
    /// IsSymPSD, is set equal to a new bar variable through fixed rows.
    /// </summary>
    private Constraint Constraint_(string name, Expression expr, PSDDomain dom)
    {
      /* shape of x */
      int[] xshape = expr.GetShape();
      // Shape must match the domain when the domain has one.
      if (dom.Shape != null && !Set.Match(xshape, dom.Shape))
        throw new DimensionError("Mismatching expression and domain");

      bool lower;
      int ct_conedim, ct_conedim2;
      // lower records whether the first cone dimension is the smaller one; it picks the triangle
      // used below.
      if (dom.AxisIsSet)
      {
        lower = dom.Conedim1 < dom.Conedim2;
        ct_conedim2 = lower ? dom.Conedim2 : dom.Conedim1;
        ct_conedim = lower ? dom.Conedim1 : dom.Conedim2;
      }
      else
      {
        lower = true;
        ct_conedim = xshape.Length - 2;
        ct_conedim2 = xshape.Length - 1;
      }

      /* Axes can be assumed to be unique by the domain object */
      if (ct_conedim2 >= xshape.Length || xshape[ct_conedim] != xshape[ct_conedim2])
        throw new DimensionError("Mismatching expression and domain");

      // The triangle of the two cone dimensions is kept after optional symmetrisation.
      ExprCompress ex = new ExprCompress((Expression)(new ExprDenseTril(ct_conedim, ct_conedim2,
        (dom.Key != PSDKey.IsSymPSD) ? (Expression)(expr) : (Expression)(new ExprSymmetrize(ct_conedim, ct_conedim2, expr)))));

      ex.Eval(Rs, Ws, Xs);
      int[] i32w = Rs.I32;
      long[] i64w = Rs.I64;
      double[] f64w = Rs.F64;

      int d = Rs.Popi32();
      int[] pshape = new int[d];
      Rs.Popi32(d, pshape, 0);
      int numelm = Rs.Popi32();
      int nnz = Rs.Popi32();
      bool hassp = !(Rs.Popi32() == 0);
      int ptri = Rs.Popi32(numelm + 1);
      int subi = (hassp) ? Rs.Popi64(numelm) : -99999;
      int subj = Rs.Popi64(nnz);
      int val = Rs.Popf64(numelm);
      int cof = Rs.Popf64(nnz);

      /* count number of conic scalar variables needed */
      int newsz = pshape[ct_conedim2];
      // Triangle size times every other dimension: shape {2, 3, 3} gives 6*2 = 12 rows.
      int nvars = newsz * (newsz + 1) / 2;
      for (int i = 0, iEnd = d; i < iEnd; ++i)
        if (i != ct_conedim && i != ct_conedim2)
          nvars *= pshape[i];

      int coneid = Natconmap_alloc(nvars);
      int[] conedim = new int[nvars];
      Natconmap.Get(coneid, conedim, 0);

      // Writes the triangle rows before they are tied to bar elements.
      Putarows(conedim, Rs, numelm, nnz, ptri, subj, cof, val, null);

      Xs.Clear();

      // Shape folded into five parts: before, first cone dim, between, second cone dim, after.
      int[] vdims = { 1, 1, 1, 1, 1 };
      for (int k = 0, kEnd = ct_conedim; k < kEnd; ++k)
        vdims[0] *= pshape[k];
      vdims[1] = pshape[ct_conedim];
      for (int k = ct_conedim + 1, kEnd = ct_conedim2; k < kEnd; ++k)
        vdims[2] *= pshape[k];
      vdims[3] = pshape[ct_conedim2];
      for (int k = ct_conedim2 + 1, kEnd = d; k < kEnd; ++k)
        vdims[4] *= pshape[k];

      // Row-major strides of the five parts.
      int[] vstrides = { 0, 0, 0, 0, 1 };

      for (int k = 1; k < 5; ++k)
        vstrides[5 - k - 1] = vstrides[5 - k] * vdims[5 - k];

      double[] zzz = new double[nvars];

      // The sparsity section must have been popped; otherwise the input is rejected.
      if (subi < 0)
        throw new UnexpectedError("Unexpected case!");
      else
      {
        /* Fix values */
        for (int i = 0, iEnd = numelm; i < iEnd; ++i)
        {
          // Rows are fixed at 0, with the constant stored separately.
          Natconmap_efix[conedim[i]] = f64w[val + i];
          Natconmap_lb[conedim[i]] = 0.0;
          Natconmap_ub[conedim[i]] = 0.0;
          zzz[i] = 0.0;
        }
        Task_con_putboundlist_fx(conedim, zzz);

        /* Create BARS variable for output */
        int stride0 = vdims[0] * vdims[2] * vdims[4];
        int stride1 = vdims[1];
        // One bar variable of order stride1 per matrix.
        int barbase = Natbarvarmap_alloc(stride0, stride1);
        int[] barjdx = new int[stride0];
        Natbarvarmap_get(barbase, barjdx);

        int nsym = stride1 * (stride1 + 1) / 2;
        int[] cDims = new int[nsym];
        for (int i = 0; i < nsym; ++i)
          cDims[i] = stride1;
        long[] cNz = new long[nsym];
        for (int i = 0; i < nsym; ++i)
          cNz[i] = 1;
        int[] sj = new int[nsym];
        int[] sk = new int[nsym];
        double[] cVal = new double[nsym];
        for (int i = 0; i < nsym; ++i)
          cVal[i] = -0.5;

        // Diagonal positions are j(j+1)/2-1: for order 3 these are 0, 2 and 5; off-diagonals keep
        // -0.5.
        for (int j = 1, jEnd = stride1 + 1; j < jEnd; ++j)
          cVal[j * (j + 1) / 2 - 1] = -1.0; // diagonal

        int nsymi = 0;
        for (int j = 0, jEnd = stride1; j < jEnd; ++j)
          for (int k = 0, kEnd = j + 1; k < kEnd; ++k)
          {
            sj[nsymi] = j;
            sk[nsymi] = k;
            ++nsymi;
          }

        // One single-entry matrix per triangle position.
        long[] vval = Task_appendsymmatlist(cDims, cNz, sj, sk, cVal);

        int[] barkidx = new int[nvars];
        long[] barvval = new long[nvars];


        int acci = 0;
        if (lower)
        {
          for (int i0 = 0, i0End = vdims[0]; i0 < i0End; ++i0)
            for (int i1 = 0, i1End = vdims[1]; i1 < i1End; ++i1)
              for (int i2 = 0, i2End = vdims[2]; i2 < i2End; ++i2)
                for (int it = 0, itEnd = i1 + 1; it < itEnd; ++it)
                  for (int i4 = 0, i4End = vdims[4]; i4 < i4End; ++i4)
                  {
                    // Row acci gets matrix (i1, it) on its bar variable; the slack index points to
                    // the same packed element for reading.
                    barvval[acci] = vval[i1 * (i1 + 1) / 2 + it];
                    barkidx[acci] = barjdx[(i0 * vdims[2] + i2) * vdims[4] + i4];
                    Natconmap_slackidx[conedim[acci]] = -(Natbarvar_ptr[barkidx[acci]] + i1 * (i1 + 1) / 2 + it) - 1;
                    ++acci;
                  }
        }
        else
        {
          // Upper case swaps row and column to reach the same lower-triangle entry.
          for (int i0 = 0, i0End = vdims[0]; i0 < i0End; ++i0)
            for (int i1 = 0, i1End = vdims[1]; i1 < i1End; ++i1)
              for (int i2 = 0, i2End = vdims[2]; i2 < i2End; ++i2)
                for (int it = i1; it < i1End; ++it)
                  for (int i4 = 0, i4End = vdims[4]; i4 < i4End; ++i4)
                  {
                    barvval[acci] = vval[it * (it + 1) / 2 + i1];//transpose
                    barkidx[acci] = barjdx[(i0 * vdims[2] + i2) * vdims[4] + i4];
                    Natconmap_slackidx[conedim[acci]] = -(Natbarvar_ptr[barkidx[acci]] + it * (it + 1) / 2 + i1) - 1;
                    ++acci;
                  }
        }

        // Adds the bar terms to the rows.
        Task_putbaraijlist(conedim, barkidx, barvval);
        // Negative type code refers to the bar block.
        Natconmap_type[coneid] = -(barbase + 1);
      }

      long[] slacks = new long[nvars];
      for (int i = 0, iEnd = nvars; i < iEnd; ++i)
        slacks[i] = Natconmap_slackidx[conedim[i]];

      PSDConstraint constr = new PSDConstraint(this, name, coneid, pshape, ct_conedim, ct_conedim2, slacks, conedim);
      Cons[coneid] = constr;
      if (name.Length > 0) Con_map.SetItem(name, coneid);
      return constr;
    }

    /// <summary>
    /// Builds a constraint whose cone axis holds packed triangles, each tied to a new bar variable
    /// through fixed rows.
    /// </summary>
    private Constraint Constraint_(string name, Expression expr, LinPSDDomain dom)
    {
      if (name.Length > 0 && HasConstraint(name))
        throw new NameError(new evnerel.fusion.Utils.StringBuffer().A("Duplicate constraint name '").A(name).A("'").ToString());

      ExprDense ex = new ExprDense(new ExprCompress(expr));
      ex.Eval(Rs, Ws, Xs);
      int[] i32w = Rs.I32;
      long[] i64w = Rs.I64;
      double[] f64w = Rs.F64;

      int d = Rs.Popi32();
      int[] xshape = new int[d];
      Rs.Popi32(d, xshape, 0);
      int numelm = Rs.Popi32();
      int nnz = Rs.Popi32();
      bool hassp = !(Rs.Popi32() == 0);
      int ptri = Rs.Popi32(numelm + 1);
      int subj = Rs.Popi64(nnz);
      int val = Rs.Popf64(numelm);
      int cof = Rs.Popf64(nnz);

      if (dom.Shape != null && !Set.Match(xshape, dom.Shape))
        throw new DimensionError("Mismatching expression and domain");

      int sz = 1;
      for (int i = 0; i < d; ++i) sz *= xshape[i];

      /* asserted in dom constructor */
      int conedim = dom.Conedim;

      // The cone axis must hold n(n+1)/2 entries; 10 gives n = 4.
      int n = (int)((evnerel.fusion.Utils.Tools.Sqrt(1 + 8 * xshape[conedim]) - 1) / 2);
      if (n * (n + 1) / 2 != xshape[conedim])
        throw new DimensionError("Invalid size for semidefinite variable");

      int dim = xshape[conedim];

      int outer_sz = 1; for (int i = 0; i < conedim; ++i) outer_sz *= xshape[i];
      int inner_sz = 1; for (int i = conedim + 1; i < d; ++i) inner_sz *= xshape[i];

      // One bar variable per position outside the cone axis.
      int denom = outer_sz * inner_sz;

      int base_ = Natconmap_alloc(sz);
      int[] vidxs = new int[sz];
      Natconmap.Get(base_, vidxs, 0);

      // Rows get the expression first; the bar terms are added below.
      Putarows(vidxs, Rs, numelm, nnz, ptri, subj, cof, val, null);

      int barbase = Natbarvarmap_alloc(denom, n);
      int[] barids = new int[denom];
      Natbarvarmap_get(barbase, barids);

      // The bar block holds no variable object.
      Barvars[barbase] = null;

      int exelen = dim * denom;

      // One single-entry matrix of order n per triangle position.
      int[] zids = new int[dim];
      for (int i = 0; i < dim; ++i) zids[i] = n;

      long[] zvals = new long[dim];
      for (int i = 0; i < dim; ++i) zvals[i] = 1;

      // Off-diagonal matrices carry -0.5 and diagonal ones -1, placed at j(j+1)/2-1 for j = 1..n.
      double[] alpha = new double[dim];
      for (int i = 0; i < dim; ++i) alpha[i] = -0.5;

      for (int j = 1; j <= n; ++j)
        alpha[((j) * (j + 1) / 2) - 1] = -1;

      int[] barcs = new int[dim];
      int[] barrs = new int[dim];
      int[] barxs = new int[exelen];
      int[] barps = new int[exelen];
      {
        int nn = 0;
        for (int i = 0; i < outer_sz; ++i)
          for (int j = 0; j < n; ++j)
            for (int k = 0; k <= j; ++k)
              for (int l = 0; l < inner_sz; ++l)
              {
                // Each triangle entry of each matrix maps to the task's bar variable of matrix
                // i*inner_sz+l and to the symmetric matrix of its position (j,k) in the triangle.
                barxs[nn] = barids[i * inner_sz + l];
                // barps is the row-wise triangle position used to pick the matrix; the slack index
                // uses column-major packed offset in the bar variable.
                barps[nn] = j * (j + 1) / 2 + k;

                barcs[barps[nn]] = j;
                barrs[barps[nn]] = k;
                Natconmap_slackidx[vidxs[nn]] = -(Natbarvar_ptr[barxs[nn]] + k * (2 * n - k + 1) / 2 + j - k) - 1;
                ++nn;
              }
      }

      // Negative type refers to the bar block.
      Natconmap_type[base_] = -(barbase + 1);
      for (int i = 0, iEnd = sz; i < iEnd; ++i)
      {
        Natconmap_blockid[vidxs[i]] = base_;
        Natconmap_idx[vidxs[i]] = i;
      }

      for (int i = 0, iEnd = sz; i < iEnd; ++i)
        Natconmap_efix[vidxs[i]] = f64w[val + i];
      for (int i = 0, iEnd = sz; i < iEnd; ++i)
        Natconmap_lb[vidxs[i]] = 0.0;
      for (int i = 0, iEnd = sz; i < iEnd; ++i)
        Natconmap_ub[vidxs[i]] = 0.0;

      // Matrices are appended once and shared by all matrices at the same triangle position.
      long[] barvals = Task_appendsymmatlist(zids, zvals, barcs, barrs, alpha);
      long[] barmats = new long[exelen];
      for (int i = 0; i < exelen; ++i) barmats[i] = barvals[barps[i]];

      Task_putbaraijlist(vidxs, barxs, barmats);

      double[] zero = new double[vidxs.Length];
      for (int j = 0, jEnd = vidxs.Length; j < jEnd; ++j)
        zero[j] = 0.0;

      // Rows are fixed at 0.
      Task_con_putboundlist_fx(vidxs, zero);

      long[] slacks = new long[sz];
      for (int i = 0, iEnd = sz; i < iEnd; ++i)
        slacks[i] = Natconmap_slackidx[vidxs[i]];

      LinearPSDConstraint constr = new LinearPSDConstraint(this, name, base_, xshape, conedim, vidxs, slacks);

      Cons[base_] = constr;
      if (name.Length > 0) Con_map.SetItem(name, base_);

      return constr;
    }

    /// <summary>
    /// Builds a conic constraint: new free columns in a cone are tied to the expression by rows
    /// with -1 on each column.
    /// </summary>
    private Constraint Constraint_(string name, Expression expr, ConeDomain dom)
    {
      if (name.Length > 0 && HasConstraint(name))
        throw new NameError(new evnerel.fusion.Utils.StringBuffer().A("Duplicate constraint name '").A(name).A("'").ToString());

      if (dom.Int_flag) throw new DomainError("Integer domain not allowed in a constraint");

      /* evaluate expression */
      ExprDense ex = new ExprDense(new ExprCompress(expr));
      ex.Eval(Rs, Ws, Xs);
      Rs.Pop_expr();

      int[] i32w = Rs.I32;
      long[] i64w = Rs.I64;
      double[] f64w = Rs.F64;

      int nd = Rs.Nd;
      int shape_base = Rs.Shape_base;
      int numelem = Rs.Nelem;
      int nnz = Rs.Nnz;
      bool hassp = Rs.Hassp;
      int ptr_base = Rs.Ptr_base;
      int nidxs_base = Rs.Nidxs_base;
      int bfix_base = Rs.Bfix_base;
      int cof_base = Rs.Cof_base;

      /* create shape */
      int[] shape = new int[nd];
      for (int i = 0, iEnd = nd; i < iEnd; ++i) shape[i] = (int)i32w[shape_base + i];

      /* check */
      if (dom.Shape != null && !Set.Match(shape, dom.Shape))
        throw new DimensionError("Mismatching expression and domain");

      // With no axis set, the last dimension forms the cones.
      int axis = dom.AxisIsSet() ? dom.GetAxis() : (nd - 1);
      int coneatom = shape[axis];

      /* Compute the total dimension */
      int sz = 1;
      int outer_sz = 1;
      int inner_sz = 1;
      for (int i = 0, iEnd = nd; i < iEnd; ++i) sz *= shape[i];

      for (int i = 0, iEnd = axis; i < iEnd; ++i) outer_sz *= shape[i];
      for (int i = axis + 1, iEnd = nd; i < iEnd; ++i) inner_sz *= shape[i];

      // Each cone type needs a matching size; DimensionError names the size and type.
      int nconics = outer_sz * inner_sz;
      if (dom.Key == QConeKey.InQCone && coneatom < 2)
        throw new DimensionError("Invalid size (" + coneatom + ") for quadratic cone");
      if (dom.Key == QConeKey.InRotatedQCone && coneatom < 3)
        throw new DimensionError("Invalid size (" + coneatom + ") for rotated quadratic cone");
      if (dom.Key == QConeKey.InPExpCone && coneatom != 3)
        throw new DimensionError("Invalid size (" + coneatom + ") for exponential cone");
      if (dom.Key == QConeKey.InPPowCone && coneatom < 2)
        throw new DimensionError("Invalid size (" + coneatom + ") for power cone");
      if (dom.Key == QConeKey.InDExpCone && coneatom != 3)
        throw new DimensionError("Invalid size (" + coneatom + ") for dual exponential cone");
      if (dom.Key == QConeKey.InDPowCone && coneatom < 2)
        throw new DimensionError("Invalid size (" + coneatom + ") for dual power cone");

      /* create variable structure and update linkedlists */
      int base_ = Natvarmap_alloc(sz);
      // Cone block for the new columns.
      int conebase = Natconemap_alloc(nconics);
      int[] coneidxs = new int[nconics];
      int[] xs = new int[sz];

      Natvarmap.Get(base_, xs, 0);

      // Stores the block id in every column's position slot.
      for (int i = 0, iEnd = sz; i < iEnd; ++i)
        Natvarmap_idx[xs[i]] = base_;

      // Columns are free; only the cone constrains them.
      Task_var_putboundlist_fr(xs);

      /* reorder variables if needed */
      int[] varsp = (axis >= shape.Length - 1) ? xs : new int[xs.Length];
      // When the axis is not last, cone members are gathered by stride as in the conic variable.
      if (axis < shape.Length - 1)
      {
        int acci = 0;
        for (int i = 0; i < outer_sz; ++i)
          for (int j = 0; j < inner_sz; ++j)
            for (int k = 0; k < coneatom; ++k)
            {
              varsp[acci] = xs[(i * coneatom + k) * inner_sz + j];
              ++acci;
            }
      }

      /* Create cone */
      Natconemap.Get(conebase, coneidxs, 0);
      // Order of the cone block is stored for later lookup.
      Natconemap_dim[conebase] = coneatom;

      if (dom.Key == QConeKey.InQCone) Task_put_quadcones(coneidxs, coneatom, nconics, varsp);
      else if (dom.Key == QConeKey.InRotatedQCone) Task_put_rquadcones(coneidxs, coneatom, nconics, varsp);
      else if (dom.Key == QConeKey.InPExpCone) Task_put_pexpcones(coneidxs, coneatom, nconics, varsp);
      else if (dom.Key == QConeKey.InPPowCone)
      {
        double[] alpha = new double[nconics];
        for (int i = 0; i < nconics; ++i) alpha[i] = dom.Alpha;
        Task_put_ppowcones(coneidxs, coneatom, nconics, varsp, alpha);
      }
      else if (dom.Key == QConeKey.InDExpCone) Task_put_dexpcones(coneidxs, coneatom, nconics, varsp);
      else if (dom.Key == QConeKey.InDPowCone)
      {
        double[] alpha = new double[nconics];
        for (int i = 0; i < nconics; ++i) alpha[i] = dom.Alpha;
        Task_put_dpowcones(coneidxs, coneatom, nconics, varsp, alpha);
      }
      else throw new UnexpectedError("Internal error: Invalid cone type");

      // No variable object is stored for these columns.
      Vars[base_] = null;

      // efix stays zeros and fixes the rows at 0.
      double[] efix = new double[sz];
      // Row block for the constraint itself.
      int nativeid = Natconmap_alloc(sz);
      int[] nativeidxs = new int[sz];
      Natconmap.Get(nativeid, nativeidxs, 0);
      // Type code records the variable block offset by 6.
      Natconmap_type[nativeid] = base_ + 6;
      for (int i = 0, iEnd = sz; i < iEnd; ++i)
        Natconmap_efix[nativeidxs[i]] = f64w[bfix_base + i];
      for (int i = 0, iEnd = sz; i < iEnd; ++i)
        Natconmap_lb[nativeidxs[i]] = 0.0;
      for (int i = 0, iEnd = sz; i < iEnd; ++i)
        Natconmap_ub[nativeidxs[i]] = 0.0;
      // Row i reads its value from column xs[i].
      for (int i = 0, iEnd = sz; i < iEnd; ++i)
        Natconmap_slackidx[nativeidxs[i]] = xs[i] + 1;
      for (int i = 0, iEnd = sz; i < iEnd; ++i)
        Natconmap_blockid[nativeidxs[i]] = nativeid;
      for (int i = 0, iEnd = sz; i < iEnd; ++i)
        Natconmap_idx[nativeidxs[i]] = i;

      Task_con_putboundlist_fx(nativeidxs, efix);

      // Passing xs adds -1 per row, so row = expression - column = 0.
      Putarows(nativeidxs, Rs, numelem, nnz, ptr_base, nidxs_base, cof_base, bfix_base, xs);

      ConicConstraint t = new ConicConstraint(this, name, dom, shape, nativeid, nativeidxs, xs);
      Cons[nativeid] = t;
      if (name.Length > 0) Con_map.SetItem(name, nativeid);

      return t;
    }

    /// <summary>
    /// Builds a linear constraint: writes expression rows and sets bounds by relation key.
    /// </summary>
    private Constraint Constraint_(string name, Expression expr, LinearDomain dom)
    {
      if (name.Length > 0 && HasConstraint(name))
        throw new NameError(new evnerel.fusion.Utils.StringBuffer().A("Duplicate constraint name '").A(name).A("'").ToString());

      if (dom.Cardinal_flag) throw new DomainError("Integer domain not allowed in a constraint");

      /* evaluate expression */
      ExprDense ex = new ExprDense(new ExprCompress(expr));
      ex.Eval(Rs, Ws, Xs);
      Rs.Pop_expr();

      int[] i32w = Rs.I32;
      long[] i64w = Rs.I64;
      double[] f64w = Rs.F64;

      int nd = Rs.Nd;
      int shape_base = Rs.Shape_base;
      int numelem = Rs.Nelem;
      int nnz = Rs.Nnz;
      bool hassp = Rs.Hassp;
      int ptr_base = Rs.Ptr_base;
      int nidxs_base = Rs.Nidxs_base;
      int bfix_base = Rs.Bfix_base;
      int cof_base = Rs.Cof_base;

      /* create shape */
      int[] shape = new int[nd];
      for (int i = 0, iEnd = nd; i < iEnd; ++i) shape[i] = i32w[shape_base + i];

      if (dom.Shape != null && !Set.Match(shape, dom.Shape))
        throw new DimensionError("Mismatching expression and domain");

      /* total size */
      int sz = 1;
      for (int i = 0, iEnd = nd; i < iEnd; ++i)
        sz *= shape[i];

      /* create constraint structure and update linkedlists */
      int base_ = Natconmap_alloc(sz);
      // One native row per element.
      int[] nativeidxs = new int[sz];
      Natconmap.Get(base_, nativeidxs, 0);

      Putarows(nativeidxs, Rs, numelem, nnz, ptr_base, nidxs_base, cof_base, bfix_base, null);

      int[,] sparsity = dom.Sparsity;
      bool empty = dom.Empty;
      double[] bnd = dom.Bnd;
      bool scalable = dom.Scalable;

      double[] efix = Natconmap_efix;
      double[] lb = Natconmap_lb;
      double[] ub = Natconmap_ub;

      // Constant per row is kept for later reads.
      for (int i = 0, iEnd = numelem; i < iEnd; ++i)
        efix[nativeidxs[i]] = f64w[bfix_base + i];

      // Missing bound gives 0; scalable broadcasts one value; sparse places each value at its
      // coordinate; dense takes one per element.
      if (bnd == null)
      {
        for (int i = 0, iEnd = numelem; i < iEnd; ++i)
          lb[nativeidxs[i]] = 0.0;
        for (int i = 0, iEnd = numelem; i < iEnd; ++i)
          ub[nativeidxs[i]] = 0.0;
      }
      else if (scalable)
      {
        for (int i = 0, iEnd = numelem; i < iEnd; ++i)
          lb[nativeidxs[i]] = bnd[0];
        for (int i = 0, iEnd = numelem; i < iEnd; ++i)
          ub[nativeidxs[i]] = bnd[0];
      }
      else if (sparsity != null)
      {
        /* sparse */
        int[] stride = new int[nd];

        // Row-major strides from the expression shape.
        stride[nd - 1] = 1;
        for (int i = 1, iEnd = nd; i < iEnd; ++i)
          stride[nd - i - 1] = stride[nd - i] * shape[nd - i];

        for (int i = 0, iEnd = sparsity.GetLength(0); i < iEnd; ++i)
        {
          int tsub = 0;
          for (int j = 0, jEnd = nd; j < jEnd; ++j)
            tsub += stride[j] * sparsity[i, j];

          lb[nativeidxs[tsub]] = bnd[i];
          ub[nativeidxs[tsub]] = bnd[i];
        }
      }
      else if (empty)
      {
        /* empty */
        int[] stride = new int[nd];

        // Empty domain sets zero bounds at coordinates from the sparsity table.
        stride[nd - 1] = 1;
        for (int i = 1, iEnd = nd; i < iEnd; ++i)
          stride[nd - i - 1] = stride[nd - i] * shape[nd - i];

        for (int i = 0, iEnd = sparsity.GetLength(0); i < iEnd; ++i)
        {
          int tsub = 0;
          for (int j = 0, jEnd = nd; j < jEnd; ++j)
            tsub += stride[j] * sparsity[i, j];

          lb[nativeidxs[tsub]] = 0.0;
          ub[nativeidxs[tsub]] = 0.0;
        }
      }
      else
      {
        /* dense */
        for (int i = 0, iEnd = numelem; i < iEnd; ++i)
        {
          lb[nativeidxs[i]] = bnd[i];
          ub[nativeidxs[i]] = bnd[i];
        }
      }

      // Lower bound array for the task call; slack index 0 marks reads from the row's own value.
      double[] blc = new double[nativeidxs.Length];
      for (int i = 0, iEnd = nativeidxs.Length; i < iEnd; ++i)
      {
        blc[i] = lb[nativeidxs[i]];
        Natconmap_idx[nativeidxs[i]] = base_;
        Natconmap_slackidx[nativeidxs[i]] = 0;
      }

      // IsFree is handled separately; the chain sets the bound for the other keys.
      if (dom.Key == RelationKey.IsFree)
      {
        Natconmap_type[base_] = 1;
        Task_con_putboundlist_fr(nativeidxs);
      }

      if (dom.Key == RelationKey.LessThan)
      {
        Natconmap_type[base_] = 3;
        Task_con_putboundlist_up(nativeidxs, blc);
      }
      else if (dom.Key == RelationKey.GreaterThan)
      {
        Natconmap_type[base_] = 2;
        Task_con_putboundlist_lo(nativeidxs, blc);
      }
      else if (dom.Key == RelationKey.EqualsTo)
      {
        Natconmap_type[base_] = 5;
        Task_con_putboundlist_fx(nativeidxs, blc);
      }

      // Stored by block id and, when named, in the name map.
      LinearConstraint t = new LinearConstraint(this, name, base_, shape, nativeidxs);
      Cons[base_] = t;
      if (name.Length > 0) Con_map.SetItem(name, base_);

      return t;
    }

    /// <summary>
    /// Return the EVNEREL version information.
    /// </summary>
    /// <returns>EVNEREL version.</returns>
    public static string GetVersion()
    {
      return BaseModel.Env_getversion();
    }

    /// <summary>
    /// Test if there exists a constraint with this name.
    /// </summary>
    /// <param name="name">Name of constraint.</param>
    /// <returns>A boolean.</returns>
    public virtual bool HasConstraint(string name)
    {
      // Name lookup only; anonymous constraints are not in the map.
      return Con_map.HasItem(name);
    }

    /// <summary>
    /// Test if there exists a variable with a name.
    /// </summary>
    /// <param name="name">Name of variable.</param>
    /// <returns>A boolean.</returns>
    public virtual bool HasVariable(string name)
    {
      return Var_map.HasItem(name);
    }

    /// <summary>
    /// Get a constraint from its index in the model.
    /// </summary>
    /// <param name="index">Index of the constraint of interest.</param>
    /// <returns>Constraint object.</returns>
    public virtual Constraint GetConstraint(int index)
    {
      // Index is a block id; unused or nulled slots return null.
      return Cons[index];
    }

    /// <summary>
    /// Get a named constraint from the model. If the model does not have a
    /// constraint with the given name then <c>null</c> is returned.
    /// </summary>
    /// <param name="name">Name of the constraint of interest.</param>
    /// <returns>Constraint object.</returns>
    public virtual Constraint GetConstraint(string name)
    {
      return Con_map.HasItem(name) ? Cons[Con_map.GetItem(name)] : null;
    }

    /// <summary>
    /// Get a variable from its index in the model.
    /// </summary>
    /// <param name="index">Index of the variable of interest.</param>
    /// <returns>Variable object.</returns>
    public virtual Variable GetVariable(int index)
    {
      return Vars[index];
    }

    /// <summary>
    /// Get a named variable from a model. If the model does not have a
    /// variable with the given name then <c>null</c> is returned.
    /// </summary>
    /// <param name="name">Name of the variable of interest.</param>
    /// <returns>Variable object.</returns>
    public virtual Variable GetVariable(string name)
    {
      // A negative map value selects the semidefinite table.
      if (Var_map.HasItem(name))
      {
        int item = Var_map.GetItem(name);
        if (item < 0)
          return Barvars[-(item + 1)];
        else
          return Vars[item];
      }
      return null;
    }

    /// <summary>
    /// Returns the name of the model.
    /// </summary>
    /// <returns>Model name.</returns>
    public virtual string GetName()
    {
      return Model_name;
    }

    /// <summary>
    /// Create a copy of the model.
    /// </summary>
    /// <returns>A clone</returns>
    public virtual Model Clone()
    {
      /* create new model with copy of all variables */
      return new Model(this);
    }

    /// <summary>
    /// Copies every map array, LinkedBlocks state and name map, and clones each variable and
    /// constraint object with the new model as owner.
    /// </summary>
    private Model(Model m)
      : base(m)
    {
      Model a = this;
      this.Model_name = m.Model_name;
      this.Acceptable_sol = m.Acceptable_sol;
      this.Solutionptr = m.Solutionptr;

      // Clone variables
      this.Natvarmap_blockid = evnerel.fusion.Utils.Tools.Arraycopy(m.Natvarmap_blockid);
      this.Natvarmap_idx = evnerel.fusion.Utils.Tools.Arraycopy(m.Natvarmap_idx);
      this.Natvarmap_type = evnerel.fusion.Utils.Tools.Arraycopy(m.Natvarmap_type);
      this.Natvarmap = new LinkedBlocks(m.Natvarmap);
      {
        int i = 0;
        ModelVariable[] t = new ModelVariable[m.Vars.Length];
        // Clones keep the same index, so block ids stay valid.
        for (int c = 0, cc = m.Vars.Length; c < cc; ++c) { t[i] = (m.Vars[c] != null) ? (m.Vars[c].Clone(a)) : (null); ++i; }
        this.Vars = t;
      }
      this.Natconemap = new LinkedBlocks(m.Natconemap);
      this.Natconemap_dim = evnerel.fusion.Utils.Tools.Arraycopy(m.Natconemap_dim);
      this.Natbarvar_numbarvarelm = m.Natbarvar_numbarvarelm;
      this.Natbarvar_ptr = evnerel.fusion.Utils.Tools.Arraycopy(m.Natbarvar_ptr);
      this.Natbarvar_i = evnerel.fusion.Utils.Tools.Arraycopy(m.Natbarvar_i);
      this.Natbarvar_j = evnerel.fusion.Utils.Tools.Arraycopy(m.Natbarvar_j);
      this.Natbarvar_idx = evnerel.fusion.Utils.Tools.Arraycopy(m.Natbarvar_idx);
      this.Natbarvarmap_nblock = m.Natbarvarmap_nblock;
      this.Natbarvar_dim = evnerel.fusion.Utils.Tools.Arraycopy(m.Natbarvar_dim);
      this.Natbarvarmap_num = evnerel.fusion.Utils.Tools.Arraycopy(m.Natbarvarmap_num);
      this.Natbarvarmap_ptr = evnerel.fusion.Utils.Tools.Arraycopy(m.Natbarvarmap_ptr);
      {
        int i = 0;
        ModelVariable[] t = new ModelVariable[m.Barvars.Length];
        for (int c = 0, cc = m.Barvars.Length; c < cc; ++c) { t[i] = (m.Barvars[c] != null) ? (m.Barvars[c].Clone(a)) : (null); ++i; }
        this.Barvars = t;
      }
      // Name maps are cloned, so names in the copy are independent.
      this.Var_map = m.Var_map.Clone();

      // Clone constraints
      this.Natconmap_blockid = evnerel.fusion.Utils.Tools.Arraycopy(m.Natconmap_blockid);
      this.Natconmap_slackidx = evnerel.fusion.Utils.Tools.Arraycopy(m.Natconmap_slackidx);
      this.Natconmap_idx = evnerel.fusion.Utils.Tools.Arraycopy(m.Natconmap_idx);
      this.Natconmap_type = evnerel.fusion.Utils.Tools.Arraycopy(m.Natconmap_type);
      this.Natconmap_efix = evnerel.fusion.Utils.Tools.Arraycopy(m.Natconmap_efix);
      this.Natconmap_lb = evnerel.fusion.Utils.Tools.Arraycopy(m.Natconmap_lb);
      this.Natconmap_ub = evnerel.fusion.Utils.Tools.Arraycopy(m.Natconmap_ub);
      this.Natconmap = new LinkedBlocks(m.Natconmap);
      {
        int i = 0;
        ModelConstraint[] t = new ModelConstraint[m.Cons.Length];
        for (int c = 0, cc = m.Cons.Length; c < cc; ++c) { t[i] = (m.Cons[c] != null) ? (m.Cons[c].Clone(a)) : (null); ++i; }
        this.Cons = t;
      }
      this.Con_map = m.Con_map.Clone();

      // flush initial solution
      this.Initsol_xx = null;
      // Initial values are not copied; the copy starts with none buffered.
      this.Initsol_xx_flag = null;

      // The fixed-one column keeps its index, since the base class copies the task.
      this.Bfixidx = m.Bfixidx;

      // Fresh work stacks keep the copies from sharing evaluation state.
      this.Rs = new WorkStack();
      this.Ws = new WorkStack();
      this.Xs = new WorkStack();
    }
  }
}
