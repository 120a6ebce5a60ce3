/*
 * Builds the product of a constant matrix, given as row, column and value triplets, with a scalar
 * variable. The public constructor copies the triplet arrays and then checks them, while the
 * protected one stores them as given. Eval writes each nonzero of the matrix as its own one-term
 * entry on the result stack. Every entry refers to the single variable index taken from the
 * scalar.
 */
using evnerel.fusion.Utils;

namespace evnerel.fusion
{
  /// <summary>
  /// Represents an expression of the form M*X where X is scalar.
  /// </summary>
  public class ExprMulScalarVar : BaseExpression
  {
    private Variable X;
    private double[] Mcof;
    private int[] Msubj;
    private int[] Msubi;
    private int Mdimj;
    private int Mdimi;

    /// <summary>
    /// Copies the arrays before the chained constructor stores them. It then rejects a variable
    /// that is not scalar, negative dimensions, triplet arrays of unequal length and out-of-range
    /// indices.
    /// </summary>
    public ExprMulScalarVar(int mdimi, int mdimj,
                            int[] msubi, int[] msubj, double[] mcof,
                            Variable x) : this(mdimi,mdimj,
                                               Tools.Arraycopy(msubi),
                                               Tools.Arraycopy(msubj),
                                               Tools.Arraycopy(mcof),
                                               x,1)
    {
      if (x.GetND() != 0)
        throw new DimensionError ("Invalid Variable size");
      if (mdimi < 0 ||
          mdimj < 0 ||
          msubi.Length != msubj.Length ||
          msubi.Length != mcof.Length
          )
        throw new LengthError ("Invalid Matrix data");

      {
        bool err = false;
        for (int i =0,_n=msubi.Length; i < _n; ++i)
          if (msubi[i] < 0 || msubi[i] >= mdimi ||
              msubj[i] < 0 || msubj[i] >= mdimj
              )
            err = true;
        if (err)
          throw new IndexError("Invalid Matrix data");
      }

      {
        bool err = false;
        // Each triplet must come strictly after the previous one in (row, column) order, so a
        // repeated position also fails.
        for (int i=1,_n=msubi.Length; i < _n; ++i)
          if (msubi[i] < msubi[i-1] || (msubi[i]==msubi[i-1] && msubj[i] <= msubj[i-1]))
            err = true;
        if (err)
          throw new IndexError("Matrix data not correctly sorted");
      }
    }


    /// <summary>
    /// Stores the arrays without copying or checking them; the last argument only selects this
    /// overload.
    /// </summary>
    protected internal ExprMulScalarVar(int      mdimi, int      mdimj,
                                        int[]    msubi, int[]    msubj, double[] mcof,
                                        Variable x,     int      unchecked_) : 
      base(new int[]{mdimi,mdimj})
    {
      Mdimi = mdimi;
      Mdimj = mdimj;
      Msubi = msubi;
      Msubj = msubj;
      Mcof  = mcof;
      X     = x;
    }

    public override void Eval (WorkStack rs, WorkStack ws, WorkStack xs)
    {
      // With no instantiated scalar the result is an empty expression that still carries the mdimi
      // by mdimj shape.
      if (X.NumInst() == 0)
      {
        rs.Alloc_expr (2,0,0,false);
        rs.I32[rs.Shape_base  ] =Mdimi;
        rs.I32[rs.Shape_base+1] =Mdimj;
      }
      else
      {
        // The scalar has one element, so its variable index is read once and shared by all
        // entries.
        long[] x_val = new long[1]; X.Inst(0,x_val);
        long x0 = x_val[0];
        int  aptrb = 0;
        int  anz   = Msubi.Length;
        int  asz   = anz;
        {
          // The long product avoids int overflow. Sorted unique triplets fill every position only
          // when their count equals mdimi*mdimj, and then the positions are implicit. Example: a
          // 2x3 matrix with entries (0,1) and (1,2) has 2 < 6 entries, so positions 1 and 5 are
          // written below.
          bool invslice  = (anz >= (long)Mdimi*Mdimj) ? false : true;
          rs.Alloc_expr  (2,anz,asz,invslice);
          aptrb          = rs.Ptr_base;
          rs.I32[rs.Shape_base]   = Mdimi;
          rs.I32[rs.Shape_base+1] = Mdimj;
          int    asubb   = rs.Nidxs_base;
          int    aslb    = rs.Sp_base;
          int    acofb   = rs.Cof_base;
          int    abfixb  = rs.Bfix_base;
          int[]  Ai32    = rs.I32;
          long[] Ai64    = rs.I64;
          double[] Af64  = rs.F64;
        
          
          // The constant term of every entry is zero.
          for (int i = 0, _n = anz; i < _n; ++i)
            Af64[abfixb+i] = 0.0;
          
          for (int i = 0, _n = asz; i < _n; ++i)
            Af64[acofb+i] = Mcof[i];
          
          for (int i = 0, _n = asz; i < _n; ++i)
            Ai64[asubb+i] = x0; /*Slice idx*/
          
          if (invslice)
          {
            for (int i = 0, _n = anz; i < _n; ++i)
              Ai64[aslb+i] = (long)Msubi[i]*Mdimj+Msubj[i];
          }
          
          // The slice pointers are the identity
          for (int i = 0, _n = anz+1; i < _n; ++i)
            Ai32[aptrb+i] = i;
        }
      }
    }

    public override string ToString()
    {
      return new StringBuffer().
        A("ExprMulScalarVar(M(").A(Mdimi).A(",").A(Mdimj).A("), ").
        A(X.ToString()).A(")").ToString();
    }
      
  }
}
