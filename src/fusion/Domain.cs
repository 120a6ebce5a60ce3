using System;
using evnerel.fusion.Utils;

namespace evnerel.fusion  {

  /// <summary>
  /// Helper class for defining domains.
  ///
  /// This class implements a collection of static member functions that can
  /// be used for easily generating `Fusion.Domain` objects. Consult the
  /// Domain class for specific use examples.
  ///
  /// </summary>
  public class Domain
  {
    /// <summary>
    /// Product of all dimensions, giving the element count of a shape. An empty shape gives 1, so a
    /// scalar counts as one element. Example: {2,3,4} gives 24.
    /// </summary>
    private static long Dimsize(int[] dims)
    {
      // Start at 1 so that the empty product is one element, not zero.
      long s = 1l;
      for (int i = 0, len = dims.Length; i < len; ++i)
        s *= dims[i];

      return s;
    }

    /// <summary>
    /// Constructs an explicitly ranged RangeDomain instance with a given upper and lower bound specified by Matrices.
    /// Input shape must match.
    ///
    /// @param lb The lower bound.
    /// @param ub The upper bound.
    /// @return The instance.
    ///
    /// </summary>
    private static RangeDomain MkRangedDomain(Matrix lb, Matrix ub)
    {
      // Both bounds must describe the same matrix shape, because each result entry pairs a lower
      // and an upper value for the same position.
      if (lb.Dimi != ub.Dimi || lb.Dimj != ub.Dimj)
        throw new DimensionError("Mismatching dimensions in domain");
      else {
        // When both bounds are sparse, the result keeps a sparse pattern. This pattern is the
        // union of the two nonzero patterns. If only one bound is sparse, the code falls through
        // to the dense path below.
        if (lb.IsSparse() && ub.IsSparse())
        {
          int[] lsubi = new int[lb.NumNonzeros()];
          int[] lsubj = new int[lb.NumNonzeros()];
          double[] lval = new double[lb.NumNonzeros()];

          int[] usubi = new int[ub.NumNonzeros()];
          int[] usubj = new int[ub.NumNonzeros()];
          double[] uval = new double[ub.NumNonzeros()];

          lb.GetDataAsTriplets(lsubi, lsubj, lval);
          ub.GetDataAsTriplets(usubi, usubj, uval);

          // First pass, which only counts. It merges the two triplet lists to find the size of
          // their union, so the result arrays can be allocated at their exact size. The merge
          // assumes each triplet list is ordered by row, then by column.
          long uniqsz = 0;
          int li = 0, ui = 0;
          while (li < lsubi.Length && ui < usubi.Length)
          {
            // A position present only in the lower bound counts once. A position present in both
            // lists counts once and advances both cursors.
            if (lsubi[li] < usubi[ui] || (lsubi[li] == usubi[ui] && lsubj[li] < usubj[ui])) { ++uniqsz; ++li; }
            else if (lsubi[li] > usubi[ui] || (lsubi[li] == usubi[ui] && lsubj[li] > usubj[ui])) { ++uniqsz; ++ui; }
            else
            {
              ++uniqsz; ++li; ++ui;
            }
          }
          // Whatever remains in either list after the merge has no partner, and each leftover
          // entry adds one more unique position.
          uniqsz += lsubi.Length - li;
          uniqsz += usubi.Length - ui;

          // The sparsity pattern has one row per unique position, holding the row index and the
          // column index.
          int[,] rtsparsity = new int[uniqsz,2];
          double[] rtlb = new double[uniqsz];
          double[] rtub = new double[uniqsz];

          // Second pass, which fills the arrays. It walks the same merge order as the counting
          // pass, so ie ends exactly at uniqsz.
          int ie = 0;
          li = 0; ui = 0;
          while (li < lsubi.Length && ui < usubi.Length)
          {
            if (lsubi[li] < usubi[ui] || (lsubi[li] == usubi[ui] && lsubj[li] < usubj[ui]))
            {
              // A position with only a lower bound gets 0.0 as its upper bound. Example: lb has
              // (0,1)=2, and ub has (0,1)=5 and (1,0)=3. The result is (0,1) with range [2,5] and
              // (1,0) with range [0,3].
              rtsparsity[ie,0] = lsubi[li]; rtsparsity[ie,1] = lsubj[li]; rtlb[ie] = lval[li]; rtub[ie] = 0.0;
              ++ie; ++li;
            }
            else if (lsubi[li] > usubi[ui] || (lsubi[li] == usubi[ui] && lsubj[li] > usubj[ui]))
            {
              // A position with only an upper bound gets 0.0 as its lower bound, which is the
              // value a sparse matrix implies there.
              rtsparsity[ie,0] = usubi[ui]; rtsparsity[ie,1] = usubj[ui]; rtlb[ie] = 0.0; rtub[ie] = uval[ui];
              ++ie; ++ui;
            }
            else
            {
              // The position appears in both bounds, so both stored values are used.
              rtsparsity[ie,0] = usubi[ui]; rtsparsity[ie,1] = usubj[ui]; rtlb[ie] = lval[li]; rtub[ie] = uval[ui];
              ++ie; ++li; ++ui;
            }
          }
          // Copy the tail of the lower-bound list, pairing each entry with an upper bound of 0.0.
          for (; li < lsubi.Length; ++li)
          {
            rtsparsity[ie,0] = lsubi[li]; rtsparsity[ie,1] = lsubj[li]; rtlb[ie] = lval[li]; rtub[ie] = 0.0;
            ++ie;
          }
          // Copy the tail of the upper-bound list, pairing each entry with a lower bound of 0.0.
          for (; ui < usubi.Length; ++ui)
          {
            rtsparsity[ie,0] = usubi[ui]; rtsparsity[ie,1] = usubj[ui]; rtlb[ie] = 0.0; rtub[ie] = uval[ui];
            ++ie;
          }

          return new RangeDomain(false, rtlb, rtub, new int[] { lb.Dimi, lb.Dimj }, rtsparsity, 1);
        }

        // Dense path, taken when at least one bound is dense. Both bounds are expanded to full
        // row-major arrays of dimi*dimj values.
        int dimj = lb.Dimj;
        int dimi = lb.Dimi;

        double[] lba;
        if (lb.IsSparse())
        {
          // Positions not listed in the sparse matrix stay 0.0, because a new array starts zeroed.
          lba = new double[dimi * dimj];
          int[] lsubi = new int[lb.NumNonzeros()];
          int[] lsubj = new int[lb.NumNonzeros()];
          double[] lval = new double[lb.NumNonzeros()];

          lb.GetDataAsTriplets(lsubi, lsubj, lval);

          // Row-major placement of each triplet. Example: with dimj=3, entry (1,2) lands at index
          // 1*3+2 = 5.
          for (int i = 0, len = lsubi.Length; i < len; ++i)
            lba[lsubi[i] * dimj + lsubj[i]] = lval[i];
        }
        else
          lba = lb.GetDataAsArray();

        double[] uba;
        if (ub.IsSparse())
        {
          uba = new double[dimi * dimj];
          int[] usubi = new int[ub.NumNonzeros()];
          int[] usubj = new int[ub.NumNonzeros()];
          double[] uval = new double[ub.NumNonzeros()];

          ub.GetDataAsTriplets(usubi, usubj, uval);

          for (int i = 0, len = usubi.Length; i < len; ++i)
            uba[usubi[i] * dimj + usubj[i]] = uval[i];
        }
        else
          uba = ub.GetDataAsArray();

        // A null sparsity here means every position of the shape is bounded.
        return new RangeDomain(false, lba, uba, new int[] { lb.Dimi, lb.Dimj }, null, 1);
      }
    }

    /// <summary>
    /// Constructs an explicitly ranged RangeDomain instance with a given upper and lower bound.
    /// Input shape must match.
    ///
    /// @param lba The lower bound.
    /// @param uba The upper bound.
    /// @return The instance.
    ///
    /// </summary>
    private static RangeDomain MkRangedDomain(double[,] lba, double[,] uba)
    {
      // Both arrays must have identical row and column counts.
      if (lba.GetLength(0) != uba.GetLength(0) || lba.GetLength(1) != uba.GetLength(1))
        throw new DimensionError("Mismatching dimensions in domain");
      else {
        int dimj = lba.GetLength(1);
        int dimi = lba.GetLength(0);
        int sz = dimi * dimj;
        double[] lb = new double[sz];
        double[] ub = new double[sz];
        int idx = 0;
        // Flatten both arrays in row-major order, so index idx = i*dimj + j.
        for (int i = 0, leni = dimi; i < leni; ++i)
          for (int j = 0, lenj = dimj; j < lenj; ++j)
          {
            lb[idx] = lba[i, j];
            ub[idx] = uba[i, j];
            ++idx;
          }
        return new RangeDomain(false, lb, ub, new int[] { lba.GetLength(0), lba.GetLength(1) }, null, 1);
      }
    }
    /// <summary>
    /// Constructs an explicitly ranged LinearDomain instance with the given upper and lower bounds and cone key.
    /// Input shape
    /// must match.
    ///
    /// @param k The cone specifier.
    /// @param mx The bounds.
    /// @return The instance.
    ///
    /// </summary>
    private static LinearDomain MkLinearDomain(RelationKey k, Matrix mx)
    {
      // Sparse bounds keep only their nonzero values, together with a two-column pattern of (row,
      // column) pairs. Dense bounds pass the full row-major array instead.
      if (mx.IsSparse())
      {
        int[] subi = new int[mx.NumNonzeros()];
        int[] subj = new int[mx.NumNonzeros()];
        double[] val = new double[mx.NumNonzeros()];

        mx.GetDataAsTriplets(subi, subj, val);

        int[,] sparsity = new int[subi.Length,2];
        for (int idx = 0, len = subi.Length; idx < len; ++idx)
        {
          sparsity[idx,0] = subi[idx];
          sparsity[idx,1] = subj[idx];
        }

        return new LinearDomain(k, false, val, new int[] { mx.Dimi, mx.Dimj }, sparsity, 1);
      }
      else
        return new LinearDomain(k, false, mx.GetDataAsArray(), new int[] { mx.Dimi, mx.Dimj }, null, 1);
    }

    /// <summary>
    /// Same product as Dimsize, again giving 1 for an empty shape.
    /// </summary>
    private static long Prod(int[] dim)
    {
      long p = 1;
      for (int i = 0, len = dim.Length; i < len; ++i) p = p * dim[i];
      return p;
    }

    /// <summary>
    /// Shared validation for a range. Lengths must agree unless the domain is scalable, and any
    /// sparsity must have one row per bound. Every lower bound must be no greater than its upper
    /// bound, and a non-null shape must hold exactly as many elements as there are bounds.
    /// </summary>
    private static RangeDomain InRange(bool scalable, double[] lb, double[] ub, int[,] sp, int[] dims)
    {
      if (!scalable && lb.Length != ub.Length)
        throw new LengthError("Mismatching lengths of upper and lower bounds.");

      // A sparsity pattern lists one position for each bound value, so its row count must equal
      // the number of bounds.
      if (sp != null && sp.GetLength(0) != lb.Length)
        throw new LengthError("Mismatching lengths of upper/lower bounds and sparsity.");

      // A crossed range (lb > ub) is rejected, while lb == ub is allowed.
      for (int i = 0, len = ub.Length; i < len; ++i) if (lb[i] > ub[i]) throw new DomainError("Invalid range specified");
      // A null dims skips the shape check and leaves the shape open.
      if (dims != null && Dimsize(dims) != lb.Length) throw new LengthError("Mismatching dimensions.");
      return new RangeDomain(scalable, lb, ub, dims).Sparse(sp);
    }

    /// <summary>
    /// Constructs a symmetric RangeDomain instance. The input domain must be square.
    /// </summary>
    public static SymmetricRangeDomain Symmetric(RangeDomain rd)
    {
      return rd.Symmetric();
    }

    /// <summary>
    /// Constructs a symmetric LinearDomain instance. The input domain must be square.
    /// </summary>
    public static SymmetricLinearDomain Symmetric(LinearDomain ld)
    {
      return ld.Symmetric();
    }

    /// <summary>
    /// Returns a RangeDomain instance with the specified sparsity structure definition.
    ///
    /// </summary>
    /// <param name="rd">A RangeDomain instance defining bounds.</param>
    /// <param name="sparsity">An integer matrix defining where in the shape specified by the bounds nonzeros should be.</param>
    /// <returns></returns>
    public static RangeDomain Sparse(RangeDomain rd, int[,] sparsity)
    {
      return rd.Sparse(sparsity);
    }

    public static RangeDomain Sparse(RangeDomain rd, int[] sparsity)
    {
      return rd.Sparse(sparsity);
    }

    /// <summary>
    /// Returns a LinearDomain instance with the specified sparsity structure definition.
    /// </summary>
    /// <param name="ld">A RangeDomain instance defining bounds.</param>
    /// <param name="sparsity">An integer matrix defining where in the shape specified by the bounds nonzeros should be.</param>
    /// <returns></returns>
    public static LinearDomain Sparse(LinearDomain ld, int[,] sparsity)
    {
      return ld.Sparse(sparsity);
    }
    public static LinearDomain Sparse(LinearDomain ld, int[] sparsity)
    {
      return ld.Sparse(sparsity);
    }

    /// <summary>
    /// Constructs an integral version of a RangeDomain instance.
    /// </summary>
    public static RangeDomain Integral(RangeDomain rd)
    {
      return rd.Integral();
    }

    /// <summary>
    /// Constructs an integral version of a LinearDomain instance
    /// </summary>
    public static LinearDomain Integral(LinearDomain ld)
    {
      return ld.Integral();
    }

    /// <summary>
    /// Constructs an integral version of a conic domain.
    /// </summary>
    public static ConeDomain Integral(ConeDomain c)
    {
      return c.Integral();
    }

    /// <summary>
    /// Scales a ConeDomain with an axis.
    /// </summary>
    public static ConeDomain Axis(ConeDomain c, int a)
    {
      return c.Axis(a);
    }

    /// <summary>
    /// Constructs a ConeDomain instance representing a power cone with a given exponent and a given shape. The size of the
    /// last dimension must be 3.
    ///
    /// @param alpha The exponent.
    /// @param dims The shape.
    /// @return The instance.
    ///
    /// </summary>
    public static ConeDomain InDPowerCone(double alpha, int[] dims)
    {
      // The dims array is copied element by element, so the domain does not share the caller's
      // array. Later changes the caller makes to dims do not reach the domain.
      int i = 0;
      int j = 0;
      int l = dims.Length;
      int[] dims2 = new int[l <= j ? 0 : l - j];
      for (int len = l; j < len; ++j,++i)
        dims2[i] = dims[j];
      int[] dims1 = dims2;
      // The exponent alpha is passed through unchanged.
      return new ConeDomain(QConeKey.InDPowCone, alpha, dims1);
    }

    /// <summary>
    /// Constructs a ConeDomain instance representing a power cone with a given exponent and a_0 shape. The last dimension
    /// is fixed to size 3, first dimension the size of the input argument.
    ///
    /// @param alpha The exponent.
    /// @param m The shape.
    /// @return The instance.
    ///
    /// </summary>
    public static ConeDomain InDPowerCone(double alpha, int m) { return new ConeDomain(QConeKey.InDPowCone, alpha, new int[] { m, 3 }); }

    /// <summary>
    /// Constructs an empty scalable ConeDomain instance representing a power cone with a given exponent. The
    /// shape is defined implicitly by the expression which is constrained to be in the power cone domain and the power
    /// axis.
    ///
    /// @param alpha The exponent.
    /// @return The instance.
    ///
    /// </summary>
    public static ConeDomain InDPowerCone(double alpha) { return new ConeDomain(QConeKey.InDPowCone, alpha, null); }

    /// <summary>
    /// Constructs a ConeDomain instance representing a primal power cone with a given exponent and a given shape. The size of the
    /// last dimension must be 3, first dimension the size of the input argument.
    ///
    /// @param alpha The exponent.
    /// @param dims The shape.
    /// @return The instance.
    ///
    /// </summary>
    public static ConeDomain InPPowerCone(double alpha, int[] dims)
    {
      // The dims array is copied so the domain does not share the caller's array.
      int i = 0;
      int j = 0;
      int l = dims.Length;
      int[] dims2 = new int[l <= j ? 0 : l - j];
      for (int len = l; j < len; ++j,++i)
        dims2[i] = dims[j];
      int[] dims1 = dims2;
      return new ConeDomain(QConeKey.InPPowCone, alpha, dims1);
    }

    /// <summary>
    /// Constructs a ConeDomain instance representing a primal power cone with a given exponent and a given shape. The last
    /// dimension is fixed to size 3, first dimension the size of the input argument.
    ///
    /// @param alpha The exponent.
    /// @param m The shape.
    /// @return The instance.
    ///
    /// </summary>
    public static ConeDomain InPPowerCone(double alpha, int m) { return new ConeDomain(QConeKey.InPPowCone, alpha, new int[] { m, 3 }); }

    /// <summary>
    /// Constructs an empty scalable ConeDomain instance representing a primal power cone with a
    /// given exponent. The shape is defined implicitly by the expression which is constrained to be in the power cone
    /// domain and the power axis.
    ///
    /// @param alpha The exponent.
    /// @return The instance.
    ///
    /// </summary>
    public static ConeDomain InPPowerCone(double alpha) { return new ConeDomain(QConeKey.InPPowCone, alpha, null); }

    /// <summary>
    /// Constructs a ConeDomain instance representing a dual exponential cone with a given shape. The size of the
    /// last dimension must be 3.
    ///
    /// @param dims The shape.
    /// @return The instance.
    ///
    /// </summary>
    public static ConeDomain InDExpCone(int[] dims)
    {
      // The dims array is copied so the domain does not share the caller's array.
      int i = 0;
      int j = 0;
      int l = dims.Length;
      int[] dims2 = new int[l <= j ? 0 : l - j];
      for (int len = l; j < len; ++j,++i)
        dims2[i] = dims[j];
      int[] dims1 = dims2;
      return new ConeDomain(QConeKey.InDExpCone, dims1);
    }

    /// <summary>
    /// Constructs a ConeDomain instance representing a dual exponential cone with a given shape. The last dimension is fixed
    /// to size 3, first dimension the size of the input argument.
    ///
    /// @param m The shape.
    /// @return The instance.
    ///
    /// </summary>
    public static ConeDomain InDExpCone(int m) { return new ConeDomain(QConeKey.InDExpCone, new int[] { m, 3 }); }

    /// <summary>
    /// Constructs an empty scalable ConeDomain instance representing a dual exponential cone domain. The
    /// shape is defined implicitly by the expression which is constrained to be in the dual exponential cone.
    ///
    /// @return The instance.
    ///
    /// </summary>
    public static ConeDomain InDExpCone() { return new ConeDomain(QConeKey.InDExpCone, null); }

    /// <summary>
    /// Constructs a ConeDomain instance representing a primal exponential cone with a given shape. The size of the
    /// last dimension must be 3.
    ///
    /// @param dims The shape.
    /// @return The instance.
    ///
    /// </summary>
    public static ConeDomain InPExpCone(int[] dims)
    {
      // The dims array is copied so the domain does not share the caller's array.
      int i = 0;
      int j = 0;
      int l = dims.Length;
      int[] dims2 = new int[l <= j ? 0 : l - j];
      for (int len = l; j < len; ++j,++i)
        dims2[i] = dims[j];
      int[] dims1 = dims2;
      return new ConeDomain(QConeKey.InPExpCone, dims1);
    }

    /// <summary>
    /// Constructs a ConeDomain instance representing a primal exponential cone with a given shape. The last dimension is fixed
    /// to size 3, first dimension the size of the input argument.
    ///
    /// @param m The shape.
    /// @return The instance.
    ///
    /// </summary>
    public static ConeDomain InPExpCone(int m) { return new ConeDomain(QConeKey.InPExpCone, new int[] { m, 3 }); }

    /// <summary>
    /// Constructs an empty scalable ConeDomain instance representing a primal exponential domain. The
    /// shape is defined implicitly by the expression which is constrained to be in the primal exponential domain.
    ///
    /// @return The instance.
    ///
    /// </summary>
    public static ConeDomain InPExpCone() { return new ConeDomain(QConeKey.InPExpCone, null); }

    /// <summary>
    /// Constructs a ConeDomain instance representing a rotated quadratic cone with last dimension being of size 2 or more.
    /// First index of the shape of the ConeDomain instance is the size of the first input parameter.
    ///
    /// @param dims The shape.
    /// @return The instance.
    ///
    /// </summary>
    public static ConeDomain InRotatedQCone(int[] dims)
    {
      // The dims array is copied so the domain does not share the caller's array. Quadratic cones
      // pass 0.0 where power cones pass their exponent.
      int i = 0;
      int j = 0;
      int l = dims.Length;
      int[] dims2 = new int[l <= j ? 0 : l - j];
      for (int len = l; j < len; ++j,++i)
        dims2[i] = dims[j];
      int[] dims1 = dims2;
      return new ConeDomain(QConeKey.InRotatedQCone, 0.0, dims1);
    }

    /// <summary>
    /// Constructs a ConeDomain instance representing a rotated quadratic cone with a given shape. The last dimension is
    /// fixed to size at least 2. The first dimension is the size of the first input parameter.
    ///
    /// @param m The shape.
    /// @return The instance.
    ///
    /// </summary>
    public static ConeDomain InRotatedQCone(int m, int n) { return new ConeDomain(QConeKey.InRotatedQCone, 0.0, new int[] { m, n }); }

    /// <summary>
    /// Constructs a ConeDomain instance representing a rotated quadratic cone of a given shape.
    ///
    /// @param n
    /// @return The instance.
    ///
    /// </summary>
    public static ConeDomain InRotatedQCone(int n) { return new ConeDomain(QConeKey.InRotatedQCone, 0.0, new int[] { n }); }

    /// <summary>
    /// Constructs an empty scalable ConeDomain instance representing a rotated quadratic cone
    /// domain. The shape is defined implicitly by the expression which is constrained to be in the rotated quadratic domain.
    ///
    /// @return The instance.
    ///
    /// </summary>
    public static ConeDomain InRotatedQCone() { return new ConeDomain(QConeKey.InRotatedQCone, 0.0, null); }

    /// <summary>
    /// Constructs a ConeDomain instance representing a quadratic cone with last dimension being of size 2 or more.
    /// First index of the shape of the ConeDomain instance is the size of the first input parameter.
    ///
    /// @param dims The shape.
    /// @return The instance.
    ///
    /// </summary>
    public static ConeDomain InQCone(int[] dims)
    {
      // The dims array is copied so the domain does not share the caller's array.
      int i = 0;
      int j = 0;
      int l = dims.Length;
      int[] dims2 = new int[l <= j ? 0 : l - j];
      for (int len = l; j < len; ++j,++i) 
        dims2[i] = dims[j];
      int[] dims1 = dims2;
      return new ConeDomain(QConeKey.InQCone, 0.0, dims1);
    }

    /// <summary>
    /// Constructs a ConeDomain instance representing a quadratic cone with a given shape. The last dimension is
    /// fixed to size at least 2. The first dimension is the size of the first input parameter.
    ///
    /// @param m The shape.
    /// @return The instance.
    ///
    /// </summary>
    public static ConeDomain InQCone(int m, int n) { return new ConeDomain(QConeKey.InQCone, 0.0, new int[] { m, n }); }

    /// <summary>
    /// Constructs a ConeDomain instance representing a quadratic cone with a given shape.
    ///
    /// @param n
    /// @return The instance.
    ///
    /// </summary>
    public static ConeDomain InQCone(int n) { return new ConeDomain(QConeKey.InQCone, 0.0, new int[] { n }); }

    /// <summary>
    /// Constructs an empty scalable ConeDomain instance representing a quadratic cone
    /// domain. The shape is defined implicitly by the expression which is constrained to be in the quadratic domain.
    ///
    /// @return The instance.
    ///
    /// </summary>
    public static ConeDomain InQCone() { return new ConeDomain(QConeKey.InQCone, 0.0, null); }

    /// <summary>
    /// Constructs a LinPSDDomain instance representing the cone of vectors
    /// arising as elements of lower trailing widthxwidth submatrices  of symmetric matrices from Fusion.Domain.inPSDCone(int,int).
    /// The length of the vectors is width*(width+1)/2 and ordering corresponds to that used for matrices from inPSDCone.
    ///
    /// @param n The size of the square matrices.
    /// @param m The number of instances.
    /// @return The instance.
    ///
    /// </summary>
    public static LinPSDDomain IsLinPSD(int n, int m) { return new LinPSDDomain(Set.Make(n * (n + 1) / 2, m), 0); }

    /// <summary>
    /// Constructs a LinPSDDomain instance representing the cone of vectors
    /// arising as elements of lower trailing widthxwidth submatrices  of symmetric matrices from Fusion.Domain.inPSDCone(int,int).
    /// The length of the vectors is width*(width+1)/2 and ordering corresponds to that used for matrices from inPSDCone.
    ///
    /// @param n The size of the square matrices.
    /// @return The instance.
    ///
    /// </summary>
    public static LinPSDDomain IsLinPSD(int n) { return new LinPSDDomain(Set.Make(n * (n + 1) / 2)); }

    /// <summary>
    /// Constructs an empty scalable LinPSDDomain instance. The
    /// shape is defined implicitly by the expression which is constrained to be in the linear PSD domain.
    ///
    /// @return The instance.
    ///
    /// </summary>
    public static LinPSDDomain IsLinPSD() { return new LinPSDDomain(); }

    /// <summary>
    /// Constructs a PSDDomain instance representing the cone of vectorized lower triangular matrices.
    ///
    /// @param n The size of the square matrices.
    /// @param m The number of matrices.
    /// @return The instance.
    ///
    /// </summary>
    public static PSDDomain IsTrilPSD(int n, int m) { return new PSDDomain(PSDKey.IsTrilPSD, new int[] { m, n, n }, 1, 2); }

    /// <summary>
    /// Constructs a PSDDomain instance representing the cone of vectorized lower triangular matrices.
    ///
    /// @param n The size of the square matrices.
    /// @return The instance.
    ///
    /// </summary>
    public static PSDDomain IsTrilPSD(int n) { return new PSDDomain(PSDKey.IsTrilPSD, new int[] { n, n }, 0, 1); }

    /// <summary>
    /// Constructs an empty scalable PSDDomain instance representing the cone of vectorized lower triangular
    /// matrices.
    ///
    /// @return The instance.
    ///
    /// </summary>
    public static PSDDomain IsTrilPSD() { return new PSDDomain(PSDKey.IsTrilPSD); }

    /// <summary>
    /// Constructs a PSDDomain instance representing the cone of symmetric matrices.
    ///
    /// @param n The size of the square matrices.
    /// @param m The number of matrices.
    /// @return The instance.
    ///
    /// </summary>
    public static PSDDomain InPSDCone(int n, int m) { return new PSDDomain(PSDKey.IsSymPSD, new int[] { m, n, n }); }

    /// <summary>
    /// Constructs a PSDDomain instance representing the cone of symmetric matrices.
    ///
    /// @param n The size of the square matrices.
    /// @return The instance.
    ///
    /// </summary>
    public static PSDDomain InPSDCone(int n) { return new PSDDomain(PSDKey.IsSymPSD, new int[] { n, n }); }

    /// <summary>
    /// Constructs an empty scalable PSDDomain instance representing the cone of symmetric matrices. The
    /// dimensionality is not fixed.
    ///
    /// @return The instance.
    ///
    /// </summary>
    public static PSDDomain InPSDCone() { return new PSDDomain(PSDKey.IsSymPSD); }

    /// <summary>
    /// Constructs a RangeDomain instance with range `[0,1]` and binary nature. The dimensionality is
    /// not fixed.
    ///
    /// @return The instance.
    ///
    /// </summary>
    public static RangeDomain Binary() { return new RangeDomain(true, new double[] { 0.0 }, new double[] { 1.0 }, null).Integral(); }

    /// <summary>
    /// Constructs a RangeDomain instance of with range `[0,1]` and binary nature. The shape is
    /// defined explicitly.
    ///
    /// @param dims The defining shape.
    /// @return The instance.
    ///
    /// </summary>
    public static RangeDomain Binary(int[] dims) { return new RangeDomain(true, new double[] { 0.0 }, new double[] { 1.0 }, dims).Integral(); }

    /// <summary>
    /// Constructs a RangeDomain instance of with range `[0,1]` and binary nature. The shape is
    /// defined explicitly by the input arguments.
    ///
    /// @param m The first index of the shape.
    /// @param n The last index of the shape.
    /// @return The instance.
    ///
    /// </summary>
    public static RangeDomain Binary(int m, int n) { return new RangeDomain(true, new double[] { 0.0 }, new double[] { 1.0 }, new int[] { m, n }).Integral(); }

    /// <summary>
    /// Constructs a RangeDomain instance of with range `[0,1]` and binary nature. The
    /// dimensionality is defined explicitly by the input argument.
    ///
    /// @param n The dimensionality.
    /// @return The instance.
    ///
    /// </summary>
    public static RangeDomain Binary(int n) { return new RangeDomain(true, new double[] { 0.0 }, new double[] { 1.0 }, new int[] { n }).Integral(); }

    /// <summary>
    /// Constructs an explicitly ranged RangeDomain instance with a given upper and lower bound specified by Matrices.
    /// Input shape
    /// must match.
    ///
    /// @param lbm The lower bound.
    /// @param ubm The upper bound.
    /// @return The instance.
    ///
    /// </summary>
    public static RangeDomain InRange(Matrix lbm, Matrix ubm) { return MkRangedDomain(lbm, ubm); }

    /// <summary>
    /// Constructs an explicitly ranged RangeDomain instance with a given upper and lower bound.
    /// Input shape
    /// must match.
    ///
    /// @param lba The lower bound.
    /// @param uba The upper bound.
    /// @return The instance.
    ///
    /// </summary>
    public static RangeDomain InRange(double[,] lba, double[,] uba) { return MkRangedDomain(lba, uba); }

    /// <summary>
    /// Constructs an explicitly ranged RangeDomain instance with given upper and lower bounds and shape.
    /// Input shape and bound dimensions
    /// must match.
    ///
    /// @param lba The lower bound.
    /// @param uba The upper bound.
    /// @param dims The shape.
    /// @return The instance.
    ///
    /// </summary>
    public static RangeDomain InRange(double[] lba, double[] uba, int[] dims) { return new RangeDomain(false, lba, uba, dims); }

    /// <summary>
    /// Constructs an explicitly ranged RangeDomain instance with a given upper and lower bound and shape.
    /// Input shape and bound dimensions
    /// must match.
    ///
    /// @param lba The lower bound.
    /// @param ub The upper bound.
    /// @param dims The shape.
    /// @return The instance.
    ///
    /// </summary>
    public static RangeDomain InRange(double[] lba, double ub, int[] dims)
    {
      // The scalar upper bound is expanded to one copy per lower bound, so both arrays have equal
      // length.
      int i = 0;
      int j = 0;
      int l = lba.Length;
      double[] uba = new double[l <= j ? 0 : l - j];
      for (int len = l; j < len; ++j,++i) 
        uba[i] = ub;
      double[] uba1 = uba;
      return new RangeDomain(false, lba, uba1, dims);
    }

    /// <summary>
    /// Constructs an explicitly ranged RangeDomain instance with given upper and lower bound and shape.
    /// Input shape and bound
    /// dimensions
    /// must match.
    ///
    /// @param lb The lower bound.
    /// @param uba The upper bound.
    /// @param dims The shape.
    /// @return The instance.
    ///
    /// </summary>
    public static RangeDomain InRange(double lb, double[] uba, int[] dims)
    {
      // The scalar lower bound is expanded to one copy per upper bound, so both arrays have equal
      // length.
      int i = 0;
      int j = 0;
      int l = uba.Length;
      double[] lba = new double[l <= j ? 0 : l - j];
      for (int len = l; j < len; ++j,++i) 
        lba[i] = lb;
      double[] lba1 = lba;
      return new RangeDomain(false, lba1, uba, dims);
    }

    /// <summary>
    /// Constructs an explicitly  scalable RangeDomain instance with a given upper, lower bound and
    /// shape.
    ///
    /// @param lb The lower bound.
    /// @param ub The upper bound.
    /// @param dims The shape.
    /// @return The instance.
    ///
    /// </summary>
    public static RangeDomain InRange(double lb, double ub, int[] dims) { return new RangeDomain(true, new double[] { lb }, new double[] { ub }, dims); }

    /// <summary>
    /// Constructs an explicitly ranged RangeDomain instance with a given upper and lower bound.
    /// Input bound
    /// dimensions
    /// must match.
    ///
    /// @param lba The lower bound.
    /// @param uba The upper bound.
    /// @return The instance.
    ///
    /// </summary>
    public static RangeDomain InRange(double[] lba, double[] uba) { return new RangeDomain(false, lba, uba, new int[] { lba.Length }); }

    /// <summary>
    /// Constructs an explicitly ranged RangeDomain instance with a given upper and lower bound.
    ///
    /// @param lba The lower bound.
    /// @param ub The upper bound.
    /// @return The instance.
    ///
    /// </summary>
    public static RangeDomain InRange(double[] lba, double ub)
    {
      // The scalar upper bound is expanded to match lba, and the shape becomes a vector of length
      // lba.Length.
      int i = 0;
      int j = 0;
      int l = lba.Length;
      double[] uba = new double[l <= j ? 0 : l - j];
      for (int len = l; j < len; ++j,++i) 
        uba[i] = ub;
      double[] uba1 = uba;
      int[] dims = new int[] { lba.Length };
      return new RangeDomain(false, lba, uba1, dims);
    }

    /// <summary>
    /// Constructs an explicitly ranged RangeDomain instance with given upper and lower bound.
    /// Input bound
    /// dimensions
    /// must match.
    ///
    /// @param lb The lower bound.
    /// @param uba The upper bound.
    /// @return The instance.
    ///
    /// </summary>
    public static RangeDomain InRange(double lb, double[] uba)
    {
      // The scalar lower bound is expanded to match uba, and the shape becomes a vector of length
      // uba.Length.
      int i = 0;
      int j = 0;
      int l = uba.Length;
      double[] lba = new double[l <= j ? 0 : l - j];
      for (int len = l; j < len; ++j,++i) 
        lba[i] = lb;
      double[] lba1 = lba;
      int[] dims = new int[] { uba.Length };
      return new RangeDomain(false, lba1, uba, dims);
    }

    /// <summary>
    /// Constructs an explicitly scalable RangeDomain instance with a given upper and lower bound.
    ///
    /// @param lb The lower bound.
    /// @param ub The upper bound.
    /// @return The instance.
    ///
    /// </summary>
    public static RangeDomain InRange(double lb, double ub) { return new RangeDomain(true, new double[] { lb }, new double[] { ub }, null); }

    /// <summary>
    /// Constructs an explicitly ranged LinearDomain instance with the given upper and lower bounds.
    /// Input shape
    /// must match.
    ///
    /// @param mx The bounds.
    /// @return The instance.
    ///
    /// </summary>
    public static LinearDomain GreaterThan(Matrix mx) { return MkLinearDomain(RelationKey.GreaterThan, mx); }

    /// <summary>
    /// Constructs an explicitly ranged LinearDomain instance with the given upper and lower bounds and shape.
    /// Input shape and shape must match.
    ///
    /// @param a1 The bounds.
    /// @param dims The shape.
    /// @return The instance.
    ///
    /// </summary>
    public static LinearDomain GreaterThan(double[] a1, int[] dims) { return new LinearDomain(RelationKey.GreaterThan, false, Tools.Arraycopy(a1), dims); }

    /// <summary>
    /// Constructs an explicitly ranged LinearDomain instance with the given upper and lower bounds.
    ///
    /// @param a2 The bounds.
    /// @return The instance.
    ///
    /// </summary>
    public static LinearDomain GreaterThan(double[,] a2)
    {
      // Flattens a2 row by row into a growable buffer. The buffer starts at 1024 and doubles when
      // full, and it is trimmed to the exact count at the end. Example: a 40x40 array holds 1600
      // values, so the buffer grows to 2048 and is then trimmed to 1600.
      int gl_th_off = 0;
      double[] gl_buffer = new double[1024];
      int rowStart = 0;
      int rowCount = a2.GetLength(0);
      int row = rowStart;
      for (; row < rowCount; ++row)
      {
        int colStart = 0;
        int colCount = a2.GetLength(1);
        int col = colStart;
        for (; col < colCount; ++col)
        {
          // Grow before writing, so gl_th_off is always a valid index at the moment of the store.
          if (gl_th_off >= gl_buffer.Length)
          {
            double[] gl_buffer_grown = new double[gl_buffer.Length * 2];
            Array.Copy(gl_buffer, 0, gl_buffer_grown, 0, gl_buffer.Length);
            gl_buffer = gl_buffer_grown;
          }
          gl_buffer[gl_th_off] = a2[row, col];
          ++gl_th_off;
        }
      }
      // Trim so that the bound array length equals rows*cols. An empty a2 trims the buffer to
      // length 0.
      if (gl_buffer.Length > gl_th_off)
      {
        double[] gl_buffer_shinked = new double[gl_th_off];
        Array.Copy(gl_buffer, 0, gl_buffer_shinked, 0, gl_th_off);
        gl_buffer = gl_buffer_shinked;
      }
      double[] a1 = gl_buffer;
      int[] shape = new int[] { a2.GetLength(0), a2.GetLength(1) };
      return new LinearDomain(RelationKey.GreaterThan, false, a1, shape);
    }

    /// <summary>
    /// Constructs an explicitly ranged LinearDomain instance with the given upper and lower bounds.
    ///
    /// @param a1 The bounds.
    /// @return The instance.
    ///
    /// </summary>
    public static LinearDomain GreaterThan(double[] a1) { return new LinearDomain(RelationKey.GreaterThan, false, Tools.Arraycopy(a1), new int[] { a1.Length }); }

    /// <summary>
    /// Constructs an explicitly ranged LinearDomain instance with the given scalar bound and shape.
    ///
    /// @param b The bound.
    /// @param dims The shape.
    /// @return The instance.
    ///
    /// </summary>
    public static LinearDomain GreaterThan(double b, int[] dims)
    {
      // Unlike the LessThan and EqualsTo scalar forms, this overload expands b to Prod(dims)
      // copies. It still passes the scalable flag as true. Example: dims {2,3} gives six copies of
      // b.
      int i = 0;
      long j = 0L;
      long l = Prod(dims);
      double[] a1 = new double[l <= j ? 0 : l - j];
      for (long len = l; j < len; ++j,++i) 
        a1[i] = b;
      double[] buffer = a1;
      return new LinearDomain(RelationKey.GreaterThan, true, buffer, dims);
    }

    /// <summary>
    /// Constructs an explicitly ranged LinearDomain instance with the given scalar bound and shape.
    ///
    /// @param b The bound.
    /// @param m The first index of the shape.
    /// @param n The last index of the shape.
    /// @return The instance.
    ///
    /// </summary>
    public static LinearDomain GreaterThan(double b, int m, int n)
    {
      // Example: m=2, n=3 gives six copies of b with shape {2,3}.
      int i = 0;
      int j = 0;
      int l = n * m;
      double[] a1 = new double[l <= j ? 0 : l - j];
      for (int len = l; j < len; ++j,++i) 
        a1[i] = b;
      double[] buffer = a1;
      int[] shape = new int[] { m, n };
      return new LinearDomain(RelationKey.GreaterThan, true, buffer, shape);
    }

    /// <summary>
    /// Constructs an explicitly ranged LinearDomain instance with the given scalar bound and shape.
    ///
    /// @param b The bound.
    /// @param n The dimensionality of the domain.
    /// @return The instance.
    ///
    /// </summary>
    public static LinearDomain GreaterThan(double b, int n)
    {
      // n copies of b. An n of zero or less gives an empty array.
      int i = 0;
      int j = 0;
      int l = n;
      double[] a1 = new double[l <= j ? 0 : l - j];
      for (int len = l; j < len; ++j,++i) 
        a1[i] = b;
      double[] buffer = a1;
      int[] shape = new int[] { n };
      return new LinearDomain(RelationKey.GreaterThan, true, buffer, shape);
    }

    /// <summary>
    /// Constructs an explicitly ranged LinearDomain instance with the given scalar bound and
    /// shape.
    ///
    /// @param b The bound.
    /// @return The instance.
    ///
    /// </summary>
    public static LinearDomain GreaterThan(double b) { return new LinearDomain(RelationKey.GreaterThan, true, new double[] { b }, null); }

    /// <summary>
    /// Constructs an explicitly ranged LinearDomain instance with the given upper and lower bounds and shape.
    /// Input shape must match.
    ///
    /// @param mx The bounds.
    /// @return The instance.
    ///
    /// </summary>
    public static LinearDomain LessThan(Matrix mx) { return MkLinearDomain(RelationKey.LessThan, mx); }

    /// <summary>
    /// Constructs an explicitly ranged LinearDomain instance with the given upper and lower bounds and shape.
    /// Input shape and
    /// shape must match.
    ///
    /// @param a1 The bounds.
    /// @param dims The shape.
    /// @return The instance.
    ///
    /// </summary>
    public static LinearDomain LessThan(double[] a1, int[] dims) { return new LinearDomain(RelationKey.LessThan, false, Tools.Arraycopy(a1), dims); }

    /// <summary>
    /// Constructs an explicitly ranged LinearDomain instance with the given upper and lower bounds.
    ///
    /// @param a2 The bounds.
    /// @return The instance.
    ///
    /// </summary>
    public static LinearDomain LessThan(double[,] a2)
    {
      // Same row-major flatten, with doubling growth and a final trim, as in
      // GreaterThan(double[,]).
      int gl_th_off = 0;
      double[] gl_buffer = new double[1024];
      int rowStart = 0;
      int rowCount = a2.GetLength(0);
      int row = rowStart;
      for (; row < rowCount; ++row) {
        int colStart = 0;
        int colCount = a2.GetLength(1);
        int col = colStart;
        for (; col < colCount; ++col) {
          if (gl_th_off >= gl_buffer.Length) {
            double[] gl_buffer_grown = new double[gl_buffer.Length * 2];
            Array.Copy(gl_buffer, 0, gl_buffer_grown, 0, gl_buffer.Length);
            gl_buffer = gl_buffer_grown;
          }
          gl_buffer[gl_th_off] = a2[row, col];
          ++gl_th_off;
        }
      }
      if (gl_buffer.Length > gl_th_off) {
        double[] gl_buffer_shinked = new double[gl_th_off];
        Array.Copy(gl_buffer, 0, gl_buffer_shinked, 0, gl_th_off);
        gl_buffer = gl_buffer_shinked;
      }
      double[] a1 = gl_buffer;
      int[] shape = new int[] { a2.GetLength(0), a2.GetLength(1) };
      return new LinearDomain(RelationKey.LessThan, false, a1, shape);
    }

    /// <summary>
    /// Constructs an explicitly ranged LinearDomain instance with the given upper and lower bounds.
    ///
    /// @param a1 The bounds.
    /// @return The instance.
    ///
    /// </summary>
    public static LinearDomain LessThan(double[] a1) { return new LinearDomain(RelationKey.LessThan, false, Tools.Arraycopy(a1), new int[] { a1.Length }); }

    /// <summary>
    /// Constructs an explicitly ranged LinearDomain instance with the given scalar bound and shape.
    ///
    /// @param b The bound.
    /// @param dims The shape.
    /// @return The instance.
    ///
    /// </summary>
    public static LinearDomain LessThan(double b, int[] dims) { return new LinearDomain(RelationKey.LessThan, true, new double[] { b }, dims); }

    /// <summary>
    /// Constructs an explicitly ranged LinearDomain instance with the given scalar bound and shape.
    ///
    /// @param b The bound.
    /// @param m The first index of the shape.
    /// @param n The last index of the shape.
    /// @return The instance.
    ///
    /// </summary>
    public static LinearDomain LessThan(double b, int m, int n) { return new LinearDomain(RelationKey.LessThan, true, new double[] { b }, new int[] { m, n }); }

    /// <summary>
    /// Constructs an explicitly ranged LinearDomain instance with the given scalar bound and shape.
    ///
    /// @param b The bound.
    /// @param n The shape.
    /// @return The instance.
    ///
    /// </summary>
    public static LinearDomain LessThan(double b, int n) { return new LinearDomain(RelationKey.LessThan, true, new double[] { b }, new int[] { n }); }

    /// <summary>
    /// Constructs an explicitly ranged LinearDomain instance with the given scalar bound and
    /// shape.
    ///
    /// @param b The bound.
    /// @return The instance.
    ///
    /// </summary>
    public static LinearDomain LessThan(double b) { return new LinearDomain(RelationKey.LessThan, true, new double[] { b }, null); }

    /// <summary>
    /// Constructs an explicitly ranged LinearDomain instance with the given upper and lower bounds and shape.
    /// Input shape must match.
    ///
    /// @param mx The bounds.
    /// @return The instance.
    ///
    /// </summary>
    public static LinearDomain EqualsTo(Matrix mx) { return MkLinearDomain(RelationKey.EqualsTo, mx); }

    /// <summary>
    /// Constructs an explicitly ranged LinearDomain instance with the given upper and lower bounds and shape.
    /// Input shape and
    /// shape must match.
    ///
    /// @param a1 The bounds.
    /// @param dims The shape.
    /// @return The instance.
    ///
    /// </summary>
    public static LinearDomain EqualsTo(double[] a1, int[] dims) { return new LinearDomain(RelationKey.EqualsTo, false, Tools.Arraycopy(a1), dims); }

    /// <summary>
    /// Constructs an explicitly ranged LinearDomain instance with the given upper and lower bounds.
    ///
    /// @param a2 The bounds.
    /// @return The instance.
    ///
    /// </summary>
    public static LinearDomain EqualsTo(double[,] a2)
    {
      // Same row-major flatten, with doubling growth and a final trim, as in
      // GreaterThan(double[,]).
      int gl_th_off = 0;
      double[] gl_buffer = new double[1024];
      int rowStart = 0;
      int rowCount = a2.GetLength(0);
      int row = rowStart;
      for (; row < rowCount; ++row) {
        int colStart = 0;
        int colCount = a2.GetLength(1);
        int col = colStart;
        for (; col < colCount; ++col) {
          if (gl_th_off >= gl_buffer.Length) {
            double[] gl_buffer_grown = new double[gl_buffer.Length * 2];
            Array.Copy(gl_buffer, 0, gl_buffer_grown, 0, gl_buffer.Length);
            gl_buffer = gl_buffer_grown;
          }
          gl_buffer[gl_th_off] = a2[row, col];
          ++gl_th_off;
        }
      }
      if (gl_buffer.Length > gl_th_off) {
        double[] gl_buffer_shinked = new double[gl_th_off];
        Array.Copy(gl_buffer, 0, gl_buffer_shinked, 0, gl_th_off);
        gl_buffer = gl_buffer_shinked;
      }
      double[] a1 = gl_buffer;
      int[] shape = new int[] { a2.GetLength(0), a2.GetLength(1) };
      return new LinearDomain(RelationKey.EqualsTo, false, a1, shape);
    }

    /// <summary>
    /// Constructs an explicitly ranged LinearDomain instance with the given upper and lower bounds.
    ///
    /// @param a1 The bounds.
    /// @return The instance.
    ///
    /// </summary>
    public static LinearDomain EqualsTo(double[] a1) { return new LinearDomain(RelationKey.EqualsTo, false, Tools.Arraycopy(a1), new int[] { a1.Length }); }

    /// <summary>
    /// Constructs an explicitly ranged LinearDomain instance with the given scalar bound and shape.
    ///
    /// @param b The bound.
    /// @param dims The shape.
    /// @return The instance.
    ///
    /// </summary>
    public static LinearDomain EqualsTo(double b, int[] dims) { return new LinearDomain(RelationKey.EqualsTo, true, new double[] { b }, dims); }

    /// <summary>
    /// Constructs an explicitly ranged LinearDomain instance with the given scalar bound and shape.
    ///
    /// @param b The bound.
    /// @param m The first index of the shape.
    /// @param n The last index of the shape.
    /// @return The instance.
    ///
    /// </summary>
    public static LinearDomain EqualsTo(double b, int m, int n) { return new LinearDomain(RelationKey.EqualsTo, true, new double[] { b }, new int[] { m, n }); }

    /// <summary>
    /// Constructs an explicitly ranged LinearDomain instance with the given scalar bound and shape.
    ///
    /// @param b The bound.
    /// @param n The shape.
    /// @return The instance.
    ///
    /// </summary>
    public static LinearDomain EqualsTo(double b, int n) { return new LinearDomain(RelationKey.EqualsTo, true, new double[] { b }, new int[] { n }); }

    /// <summary>
    /// Constructs an explicitly ranged LinearDomain instance with the given scalar bound and
    /// shape.
    ///
    /// @param b The bound.
    /// @return The instance.
    ///
    /// </summary>
    public static LinearDomain EqualsTo(double b) { return new LinearDomain(RelationKey.EqualsTo, true, new double[] { b }, null); }

    /// <summary>
    /// Constructs an explicitly scalable LinearDomain instance representing an unbounded set with the
    /// given shape.
    ///
    /// @param dims The shape.
    /// @return The instance.
    ///
    /// </summary>
    public static LinearDomain Unbounded(int[] dims)
    {
      // The dims array is copied so the domain does not share the caller's array. A free domain
      // carries no bound values, so null is passed for them.
      int i = 0;
      int j = 0;
      int l = dims.Length;
      int[] dims2 = new int[l <= j ? 0 : l - j];
      for (int len = l; j < len; ++j,++i) 
        dims2[i] = dims[j];
      int[] dims1 = dims2;
      return new LinearDomain(RelationKey.IsFree, false, null, dims1);
    }

    /// <summary>
    /// Constructs an explicitly ranged LinearDomain instance representing an unbounded set with the
    /// given shape.
    ///
    /// @param m The first index of the shape.
    /// @param n The last index of the shape.
    /// @return The instance.
    ///
    /// </summary>
    public static LinearDomain Unbounded(int m, int n) { return new LinearDomain(RelationKey.IsFree, false, null, new int[] { m, n }); }

    /// <summary>
    /// Constructs an explicitly ranged LinearDomain instance representing an unbounded set with the
    /// given shape.
    ///
    /// @param n The dimensionality of the domain.
    /// @return The instance.
    ///
    /// </summary>
    public static LinearDomain Unbounded(int n) { return new LinearDomain(RelationKey.IsFree, false, null, new int[] { n }); }

    /// <summary>
    /// Constructs an explicitly ranged LinearDomain instance representing an unbounded set with the
    /// given shape.
    ///
    /// @return The instance.
    ///
    /// </summary>
    public static LinearDomain Unbounded() { return new LinearDomain(RelationKey.IsFree, true, null, null); }
  }
}
