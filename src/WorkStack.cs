/*
 * Keeps three growable stacks, of int, long and double values, each with its own top pointer, on
 * which expressions pass as records. A record's arrays lie below a header on the int stack, read
 * from the top as nd, the dims, element count, nonzero count and sparsity flag. Alloc_expr builds
 * a record, Pop_expr and Peek_expr locate its regions and set the base fields, and Move_expr
 * copies one to another stack. Popping only moves pointers, so popped data stays readable until
 * the next allocation overwrites it.
 */
namespace evnerel
{
namespace fusion
{
    /// <summary>
/// <para>Class implementing an interface for on-stack block construction of
/// vectors and sparse matrices.</para>
/// </summary>
public class WorkStack
{
  /// <summary>
  /// Offsets count down from the top: nd at 0, dims at 1..nd, element count at nd+1, nonzero count
  /// at nd+2, flag at nd+3.
  /// </summary>
  public virtual bool Peek_hassp()
  {
    return Peeki32(3 + Peek_nd()) != 0;
  }

  public virtual int Peek_nnz()
  {
    return Peeki32(2 + Peek_nd());
  }

  public virtual int Peek_nelem()
  {
    return Peeki32(1 + Peek_nd());
  }

  public virtual int Peek_dim(int i)
  {
    return Peeki32(i + 1);
  }

  public virtual int Peek_nd()
  {
    return Peeki32();
  }
  
  /// <summary>
  /// Constructor
  /// </summary>
  public WorkStack()
  {
    I32 = new int[256];
    I64 = new long[256];
    F64 = new double[256];

    Pi32 = 0;
    Pi64 = 0;
    Pf64 = 0;

    Nd = 0;
    Nnz = 0;
    Nelem = 0;
    Hassp = false;

    Ptr_base = 0;
    Shape_base = 0;
    Sp_base = 0;
    Nidxs_base = 0;
    Bfix_base = 0;
    Cof_base = 0;
  }
  /// <summary>
  /// Region offsets set by Alloc_expr or Pop_expr; Sp_base is -9999 when the record has no sparsity
  /// pattern.
  /// </summary>
  public int Cof_base;
  public int Bfix_base;
  public int Nidxs_base;
  public int Sp_base;
  public int Shape_base;
  public int Ptr_base;
  public bool Hassp;
  public int Nelem;
  public int Nnz;
  public int Nd;
  /// <summary>
  /// Top pointers: the next free slot of each array, which is also its count of live values.
  /// </summary>
  public int Pf64;
  public int Pi64;
  public int Pi32;
  public double[] F64;
  public long[] I64;
  public int[] I32;

  /// <summary>
  /// Allocates in the reverse of Pop_expr's order, so popping the record yields these same bases.
  /// Coefficients and indexes (nnz each) lie below the per-element doubles, the sparsity pattern
  /// and the pointers.
  /// </summary>
  public virtual void Alloc_expr(int nd, int nelem, int nnz, bool hassp)
  {
    Cof_base    = Allocf64(nnz);
    Bfix_base   = Allocf64(nelem);
    Nidxs_base  = Alloci64(nnz);
    Sp_base     = (hassp) ? Alloci64(nelem) : -9999;
    Ptr_base    = Alloci32(nelem+1);
    Pushi32((hassp) ? 1 : 0);
    Pushi32(nnz);
    Pushi32(nelem);
  
    Shape_base  = Alloci32(nd);
    Pushi32(nd);

    Nd = nd;
    Nelem = nelem;
    Nnz = nnz;
    Hassp = hassp;
  }

  /// <summary>
  /// Pop_expr moves the pointers down to the record's bottom, so everything from there to the old
  /// tops, header included, is copied in order to the destination. This stack is left with the
  /// record popped.
  /// </summary>
  public virtual void Move_expr(WorkStack to)
  {
    int i32  = Pi32;
    int i64  = Pi64;
    int f64  = Pf64;

    Pop_expr();

    int d = to.Alloci32(i32-Pi32);
    int e = to.Alloci64(i64-Pi64);
    int f = to.Allocf64(f64-Pf64);

    evnerel.fusion.Utils.Tools.Arraycopy(I32, Pi32, to.I32, d, i32-Pi32);
    evnerel.fusion.Utils.Tools.Arraycopy(I64, Pi64, to.I64, e, i64-Pi64);
    evnerel.fusion.Utils.Tools.Arraycopy(F64, Pf64, to.F64, f, f64-Pf64);
  }

  /// <summary>
  /// Sets the base fields as Pop_expr does, then restores the three pointers so the record stays on
  /// the stack.
  /// </summary>
  public virtual void Peek_expr()
  {
    int i32  = Pi32;
    int i64  = Pi64;
    int f64  = Pf64;

    Pop_expr();

    Pi32 = i32;
    Pi64 = i64;
    Pf64 = f64;
  }

  public virtual void Pop_expr()
  {
    Nd    = Popi32();
    Shape_base  = Popi32(Nd);
    Nelem  = Popi32();
    Nnz    = Popi32();
    Hassp = Popi32() != 0;
  
    Ptr_base    = Popi32(Nelem+1);
    Sp_base     = (Hassp) ? Popi64(Nelem) : -9999;
    Nidxs_base  = Popi64(Nnz);
    Bfix_base   = Popf64(Nelem);
    Cof_base    = Popf64(Nnz);
  }

  public virtual void Ensure_sparsity()
  {
    // Reads nd from the top, then hassp and nelem below the shape.
    int n     =  I32[Pi32 - 1];
    // Index Pi32-n-2 holds the element count, so the added pattern has one entry per element,
    // pushed on top of I64 where Pop_expr expects it; e.g. 3 elements give 0, 1, 2. When the flag
    // is already set, nothing changes.
    bool hassp = I32[Pi32 - n - 4] != 0;
    int nnz   = I32[Pi32 - n - 2];
  
    if (!hassp)
    {
      // set hassp to true and fill out sparsity sequence
      I32[Pi32 - n - 4] = 1; // hassp
      int nat = Alloci64(nnz);
      for (int j = 0; j < nnz; ++j)
        I64[nat++] = j;
    }
  }

  /// <summary>
  /// Only resets the pointers; the arrays and their capacity are kept.
  /// </summary>
  public virtual void Clear()
  {
    Pi32 = 0;
    Pi64 = 0;
    Pf64 = 0;
  }


    public virtual int Allocf64(int n)
    {
    Ensuref64(n);
    int d = Pf64;
    Pf64 += n;
    return d;
    }

  public virtual int Alloci64(int n)
    {
      Ensurei64(n);
    int d = Pi64;
    Pi64 += n;
    return d;
    }

  /// <summary>
  /// A non-positive n reserves nothing and returns 0 rather than the current top, unlike Allocf64
  /// and Alloci64.
  /// </summary>
  public virtual int Alloci32(int n)
  {
    if (n > 0)
    {
        Ensurei32(n);
      int d = Pi32;
      Pi32 += n;
      return d;
    }
    return 0;
  }

    public virtual void Pushf64(double v)
    {
    Ensuref64(1);
    F64[Pf64] = v;
    Pf64++;
    }

    public virtual void Pushi64(long v)
    {
        Ensurei64(1);
    I64[Pi64] = v;
    Pi64++;
    }

    public virtual void Pushi32(int v)
    {
    Ensurei32(1);
    I32[Pi32] = v;
    Pi32++;
    }

  /// <summary>
  /// Grows by n when n is at least the current length, else doubles, copying only the live part;
  /// e.g. length 256, top 250 and n 10 give 512, while n 300 gives 556.
  /// </summary>
  public virtual void Ensuref64(int n)
  {
    if (Pf64+n > F64.Length)
    {
      int newsize = (n >= F64.Length) ? F64.Length + n : F64.Length * 2;
      double[] tmp = new double[newsize];
              evnerel.fusion.Utils.Tools.Arraycopy(F64, 0, tmp, 0, Pf64);
      F64 = tmp;
    }
  }

  public virtual void Ensurei64(int n)
  {
    if (Pi64+n > I64.Length)
    {
      int newsize = I64.Length + ((n >= I64.Length) ? n : I64.Length);
      long[] tmp = new long[newsize];
              evnerel.fusion.Utils.Tools.Arraycopy(I64, 0, tmp, 0, Pi64);
      I64 = tmp;
    }
  }

  public virtual void Ensurei32(int n)
  {
    if (Pi32+n > I32.Length)
    {
      int newsize = (n >= I32.Length) ? I32.Length + n : I32.Length * 2;
      int[] tmp = new int[newsize];
              evnerel.fusion.Utils.Tools.Arraycopy(I32, 0, tmp, 0, Pi32);
      I32 = tmp;
    }
  }

    // pop values from stack
    public virtual int Popf64(int n)
    {
    // Returns the new top, which is the offset where the n popped values still sit in the array.
    Pf64-=n;
    return Pf64;
    }
    public virtual int Popi64(int n)
    {
    Pi64-=n;
    return Pi64;
    }
    public virtual int Popi32(int n)
    {
    Pi32-=n;
    return Pi32;
    }

    public virtual void Popf64(int n, double[] r, int ofs)
    {
    Pf64-=n;
      evnerel.fusion.Utils.Tools.Arraycopy(F64, Pf64, r, ofs, n);
    }
    public virtual void Popi64(int n, long[] r, int ofs)
    {
    Pi64-=n;
      evnerel.fusion.Utils.Tools.Arraycopy(I64, Pi64, r, ofs, n);
    }
    public virtual void Popi32(int n, int[] r, int ofs)
    {
    Pi32-=n;
      evnerel.fusion.Utils.Tools.Arraycopy(I32, Pi32, r, ofs, n);
    }

  public virtual double Popf64()
  {
    Pf64--;
    return F64[Pf64];
  }

  public virtual long Popi64()
  {
    Pi64--;
    return I64[Pi64];
  }

  public virtual int Popi32()
  {
    Pi32--;
    return I32[Pi32];
  }

    // look at values
    public virtual double Peekf64()
    {
    return F64[Pf64-1];
    }
    public virtual long Peeki64()
    {
    return I64[Pi64-1];
    }
    public virtual int Peeki32()
    {
    return I32[Pi32-1];
    }

    public virtual double Peekf64(int i)
    {
    return F64[Pf64-i-1];
    }

    public virtual long Peeki64(int i)
    {
    return I64[Pi64-i-1];
    }
    /// <summary>
    /// i counts down from the top, so 0 reads the top value.
    /// </summary>
    public virtual int Peeki32(int i)
    {
    return I32[Pi32-i-1];
    }
}
}
}
