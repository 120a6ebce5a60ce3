/*
 * Builds the product of a sparse constant matrix M with a two-dimensional matrix variable X,
 * either as M*X or as X*M. M is held as triplets sorted by row and then column. Construction
 * checks shapes and triplets and keeps private copies of the arrays. Eval dispatches on the side,
 * and each path first counts the result entries and terms, then allocates the result on rs and
 * fills it. Merges of sorted index lists pair the nonzeros of M with instantiated elements of X.
 * The X*M path borrows scratch from ws and restores its stack pointers at the end, while the M*X
 * path uses xs and clears it.
 */
using evnerel.fusion.Utils;

namespace evnerel.fusion
{
  /// <summary>
  /// Represents an expression M*X, where X is a matrix variable.
  /// </summary>
  public class ExprMulVar : BaseExpression
  {
    private bool Left;
    private Variable X;
    private double[] Mcof;
    private int[] Msubj;
    private int[] Msubi;
    private int Mdimj;
    private int Mdimi;

    /// <summary>
    /// For M*X the row count of X must equal the column count of M; for X*M the column count of X
    /// must equal the row count of M.
    /// </summary>
    public ExprMulVar(bool left,
                      int mdimi, int mdimj,
                      int[] msubi, int[] msubj, double[] mcof,
                      Variable x) : this(left,mdimi,mdimj,msubi,msubj,mcof,x,1)
    {
      int[] dxs = x.GetShape();
      int d = dxs.Length;

      if (d != 2)
        throw new DimensionError ("Mismatching operand dimensions");
      if (left && dxs[0] != mdimj) 
        throw new DimensionError ("Mismatching operand dimensions");
      if (!left && dxs[1] != mdimi) 
        throw new DimensionError ("Mismatching operand dimensions");
      if (msubi.Length != msubj.Length || 
          msubi.Length != mcof.Length)
        throw new LengthError ("Mismatching matrix data lengths");

      Validate (mdimi,mdimj,msubi,msubj,mcof);
    }

    /// <summary>
    /// Copies the arrays but skips all checks; the result shape comes from Resshape.
    /// </summary>
    protected internal ExprMulVar(bool     left,
                                  int      mdimi, int      mdimj,
                                  int[]    msubi, int[]    msubj, double[] mcof,
                                  Variable x,     int      unchecked_) :
      base(Resshape(mdimi,mdimj,x.GetShape(),left))
    {
      Left  = left;
      X     = x;
      Mdimi = mdimi;
      Mdimj = mdimj;
      Msubi = Tools.Arraycopy (msubi);
      Msubj = Tools.Arraycopy (msubj);
      Mcof  = Tools.Arraycopy (mcof);
    }

    public override void Eval (WorkStack rs, WorkStack ws, WorkStack xs)
    {
      if (Left)
        Eval_left (rs,ws,xs);
      else
        Eval_right (rs,ws,xs);
    }


    public virtual void Eval_right (WorkStack rs, WorkStack ws, WorkStack xs)
    {
      // The ws stack positions are saved so that all scratch taken below is released by resetting
      // them before returning.
      int       Pi32_base = ws.Pi32;
      int       Pi64_base = ws.Pi64;
      
      int  numinst =     X.NumInst();
      int  x_slice_base = ws.Alloci64(numinst);
      int  x_idx_base = ws.Alloci64(numinst);
      int  coli_base = ws.Alloci32(numinst);
      int  perm_base = ws.Alloci32(numinst);

      int[] xshape =  X.GetShape();
      int   xnd = xshape.Length;
      int  xdim1   = xshape[1];
      int  xdim0   = xshape[0];

      int  rowptrj = ws.Alloci32 (xdim0+1);

      int[]    msubi = Msubi;
      int[]    msubj = Msubj;
      double[] mcof  = Mcof;
      int mnnz = Msubi.Length;
      int mdimi = Mdimi;
      int mdimj = Mdimj;

      // Integer division: a 2x3 M with 6 nonzeros gives 6/2 == 3 and is treated as dense and
      // row-major, so entry (c,k) is at c*mdimj+k.
      bool mdense = (mnnz/mdimi == mdimj);

      int msubi_perm = ws.Alloci32 (mnnz);
      int rowptrj_Mt = ws.Alloci32 (Mdimj+1);

      int[]  I32    = ws.I32;
      long[] I64    = ws.I64;

      int    Appnz  = 0;
      int    Appsp  = 0;

      // Inst fills x_idx_base with each instance's linear position row*xdim1+col in X, and
      // x_slice_base with its variable index.
      X.Inst (x_idx_base,I64,x_slice_base,I64);

      if (mdense)
      {
        int numaslice = 0;

        // Counts the distinct X rows that have instances, assuming instances come in ascending
        // position order. Example: a 3x2 X with positions 0, 1 and 4 has rows 0, 0 and 2, so
        // numaslice is 2.
        if (numinst > 0)
        {
          numaslice = 1;
          if (xdim0 > 1)
          {
            if (xdim1 == 1)
            {
              /* vector */
              for (int i = 1; i < numinst; ++i)
                if (I64[x_idx_base+i] > I64[x_idx_base+i-1])
                  ++ numaslice;

            }
            else
            {
              /* matrix */
              for (int i = 1; i < numinst; i++)
              {
                long ii = I64[x_idx_base+i]/xdim1;
                long jj = I64[x_idx_base+i-1]/xdim1;
                if (ii > jj)
                  ++numaslice;
              }
            }
          }
        }
        // Each present X row r yields mdimj result entries (r,k), each summing every instance
        // X[r,c] times M[c,k]. In the example with a 2x2 M, that gives 4 entries and 6 terms.
        Appsp = numaslice * Mdimj;
        Appnz = numinst * Mdimj;

        // Positions are needed only when some X row has no instances.
        bool invslice = numaslice < xdim0;

        int   ptrb        = rs.Alloci32(Appsp+1);
        rs.Pushi32(invslice ? 1 : 0);
        rs.Pushi32(Appnz);
        rs.Pushi32(Appsp);
        rs.Pushi32(xdim0); /* number of candidate slices */
        rs.Pushi32(Mdimj); /* skeleton dimension         */
        rs.Pushi32(2);
        // Positions are allocated on the long stack after the variable indices, so popping Appsp
        // longs drops them again when they are not needed.
        int    subb       = rs.Alloci64(Appnz);
        int    slb        = rs.Alloci64(Appsp);
        int    cofb       = rs.Allocf64(Appnz);
        int    bfixb      = rs.Allocf64(Appsp);
        int[]  I32c       = rs.I32;
        long[] I64c       = rs.I64;
        double[] F64c     = rs.F64;
        int    subcnt     = 0;
        int    appspcnt   = 0;

        // matrix case
        I32c[ptrb] = 0;
        
        // run through slices
        for (int slcnt = 0; slcnt < numinst;)
        {
          int   row_from   = slcnt;
          slcnt ++;
          // increment slice count
          while (slcnt < numinst && (I64[x_idx_base+slcnt]/xdim1) == (I64[x_idx_base+row_from]/xdim1))
            ++ slcnt;
          int   row_to     = slcnt;

          // slofs is the X row of this group, and its entries take positions slofs*mdimj+k, which
          // are 0, 1, 4 and 5 in the example.
          long  slofs = I64[x_idx_base+row_from]/xdim1;

          
          for (int k = 0; k < mdimj; ++k)
          {
            for (int rowcnt = row_from; rowcnt < row_to; ++rowcnt)
            {
              long  colj = I64[x_idx_base + rowcnt] % xdim1; 

              I64c[subb+subcnt] = I64[x_slice_base+rowcnt];
              F64c[cofb+subcnt] = mcof[colj*mdimj+k];
              ++subcnt; 
            }
              
            I32c[ptrb+appspcnt+1] = subcnt;
            F64c[bfixb+appspcnt]  = 0.0;
            I64c[slb+appspcnt] = (long)slofs*mdimj+k;
            appspcnt ++;
              
          }
        }

        if (!invslice)
          rs.Popi64 (Appsp);
      }
      else
      {
        // Sparse M: builds a column-major view of M, where msubi_perm lists entry numbers grouped
        // by column and rowptrj_Mt holds each column's start. A single column needs no reordering.
        if (mdimj == 1)
        {
          for (int i = 0; i < mnnz; ++i)
            I32[msubi_perm+i] = i;
          
          I32[rowptrj_Mt]   = 0;
          I32[rowptrj_Mt+1] = mnnz;
          
        }
        else
        {
          
          I32[rowptrj_Mt] = 0;
          for (int k = 0; k < mdimj+1; ++k)
            I32[rowptrj_Mt+k] = 0;
          
          // Counting sort by column: count, prefix-sum, then scatter, which moves each start
          // pointer on to the next column's start; the shift afterwards restores them. Example:
          // columns [1,0,1] give starts [0,1,3] and msubi_perm [1,0,2]. The sort is stable, so
          // rows stay ascending within each column as the merges need.
          for (int i = 0; i < mnnz; i++)
            I32[rowptrj_Mt+msubj[i]+1] ++;
          
          for (int j = 0; j < mdimj; j++)
            I32[rowptrj_Mt+j+1] += I32[rowptrj_Mt+j];
          
          
          for (int k = 0; k < mnnz; k++)
          {
            I32[msubi_perm + I32[rowptrj_Mt + msubj[k]]] = k;
            ++I32[rowptrj_Mt + msubj[k]];
          }
          
          for (int k = 0; k < mdimj; k++)
            I32[rowptrj_Mt + mdimj-k] = I32[rowptrj_Mt + mdimj-k-1];
          I32[rowptrj_Mt] = 0;
        }
        
        // Integer division: this is true when every element of X is instantiated, e.g. 6 instances
        // of a 3x2 X give 6/3 == 2. The instance at position p then sits at offset p, so variable
        // indices are read directly.
        if ((numinst/xdim0)==xdim1)
        {
          
          /* x -(n*m,1) -> repeat*/
          
          int cnt = 0;
          // cnt counts the columns of M that hold any nonzero, and each X row gets one result
          // entry per such column.
          for (int k = 0; k < mnnz;)
          {
            ++k;
            while ((k < mnnz) && (msubj[I32[msubi_perm+k-1]] == msubj[I32[msubi_perm+k]]))
              ++k;
        
            ++cnt;
          }
        
          Appsp = cnt*xdim0;
          Appnz = mnnz*xdim0;
        
          // Positions are needed only when some column of M is empty.
          bool   invslice   = cnt < mdimj;

          int   ptrb        = rs.Alloci32(Appsp+1);
          rs.Pushi32(invslice ? 1 : 0);
          rs.Pushi32(Appnz);
          rs.Pushi32(Appsp);
          rs.Pushi32(xdim0);
          rs.Pushi32(mdimj);
          rs.Pushi32(2);
          int    subb       = rs.Alloci64(Appnz);
          int    slb        = rs.Alloci64(Appsp);
          int    cofb       = rs.Allocf64(Appnz);
          int    bfixb      = rs.Allocf64(Appsp);
          int[]  I32c       = rs.I32;
          long[] I64c       = rs.I64;
          double[] F64c     = rs.F64;
              
          I32c[ptrb]     = 0;
              
          int    subcnt   = 0;
          int    appspcnt = 0;
          // for each slice
          for (int slcnt = 0; slcnt < xdim0; ++slcnt)
          {
            int s = 0;
            while (s < mnnz)
            {
              int  row_from   = s;
              ++s;
            
              while (s<mnnz && (msubj[I32[msubi_perm+s-1]] == msubj[I32[msubi_perm+s]]))
                ++s; /* skip to last same index*/
              int  col    = msubj[I32[msubi_perm+row_from]];
              int  row_to = s;
            
              // run through inds
              for (int rcnt = row_from; rcnt < row_to; ++rcnt)
              {
                // Result entry (slcnt,col) sums M[rowj,col] times X[slcnt,rowj] over that column's
                // entries.
                int  rowj = msubi[I32[msubi_perm+rcnt]];

                I64c[subb+subcnt] = I64[x_slice_base+slcnt*xdim1+rowj];
                F64c[cofb+subcnt] = mcof[I32[msubi_perm+rcnt]];
                ++subcnt; 
              }
              F64c[bfixb+appspcnt] = 0.0;
              I64c[slb+appspcnt]   = (long)slcnt*mdimj+col;
              I32c[ptrb+appspcnt+1] = subcnt;
            
              appspcnt ++; 
          
            }
          }
        
          if (!invslice)
            rs.Popi64(Appsp);
          
        }
        else
        {
          // General case: X rows get row pointers built from counts alone, so instance k is taken
          // to lie in its row's range, which relies on instances arriving in ascending position
          // order. perm_base holds each instance's column.
          for (int i = 0; i < xdim0+1;++i)
            I32[rowptrj+i] = 0;
        
          if (xnd == 1)
          {
            for (int i = 0; i < numinst;++i)
              I32[coli_base +i] = 0;
            for (int i = 0; i < numinst;++i)
              I32[perm_base +i] = (int)I64[x_idx_base+i];
            I32[rowptrj]   = 0;
            I32[rowptrj+1] = numinst;
          }
          else
          {
            for (int i = 0; i < numinst;++i)
              I32[coli_base+i] = (int)(I64[x_idx_base+i]/xshape[1]);
            for (int i = 0; i < numinst;++i)
              I32[perm_base+i] = (int)(I64[x_idx_base+i]%xshape[1]);
        
            I32[rowptrj] = 0;
            for (int k = 0; k < numinst;++k)
              I32[rowptrj+I32[coli_base+k]+1] ++;
            for (int j = 0; j < xdim0;++j)
              I32[rowptrj+j+1] += I32[rowptrj+j];
          }
        
          // Counting pass: for each X row and M column, the ascending X column indices of the row
          // are merged with the ascending M row indices of the column, and each match is a term.
          // Only pairs with a match become result entries. Example: X columns [0,2] against M rows
          // [1,2] match once, at 2.
          for (int rowcnt = 0; rowcnt < xdim0; ++rowcnt)
          {
            for (int colcnt = 0; colcnt < mdimj;++colcnt)
            {
              int cnt = 0;
              int ri0 = I32[rowptrj+rowcnt+1]; /* end of next row       */
              int mj0 = I32[rowptrj_Mt+ colcnt+1]; /* end of next column    */
              int ri1 = I32[rowptrj+rowcnt];   /* skip pointer of row   */
              int mj1 = I32[rowptrj_Mt+colcnt]; /* skip pointer of column*/
            
              while (mj1 < mj0 && ri1 < ri0)
              {
                if (msubi[I32[msubi_perm+mj1]] < I32[perm_base+ri1])
                  ++mj1;
                else if (msubi[I32[msubi_perm+mj1]] > I32[perm_base+ri1])
                  ++ri1;
                else
                {
                  ++cnt;
                  ++mj1;
                  ++ri1;
                }
              }
            
              if (cnt > 0)
              {
                Appnz   += cnt;
                ++ Appsp;
              }
            }
          }

          int ptrb    = rs.Alloci32(Appsp+1);
          // This compares against the xdim0*mdimj result size used elsewhere in this method.
          bool invslice = (Appsp >= ((long)xdim0*mdimj) ? 0 : 1)==1;
          rs.Pushi32(invslice ? 1 : 0);
          rs.Pushi32(Appnz);
          rs.Pushi32(Appsp);
          rs.Pushi32(xdim0);
          rs.Pushi32(Mdimj);
          rs.Pushi32(2);
          int    subb       = rs.Alloci64(Appnz);
          int    slb        = rs.Alloci64(Appsp);
          int    cofb       = rs.Allocf64(Appnz);
          int    bfixb      = rs.Allocf64(Appsp);
          int[]  I32c       = rs.I32;
          long[] I64c       = rs.I64;
          double[] F64c     = rs.F64;
          int    subcnt   = 0;
          int    appspcnt = 0;

          I32c[ptrb] = 0;
          // The fill pass repeats the same merge, writing each match's variable index and
          // coefficient, with entry positions row*mdimj+column.
          for (int appspcnt_i=0; appspcnt_i < Appsp;++appspcnt_i)
            F64c[bfixb+appspcnt_i] = 0.0;

          for (int rowcnt = 0; rowcnt < xdim0; ++rowcnt)
          {
            for (int colcnt = 0; colcnt < mdimj;++colcnt)
            {
              int cnt = 0;
              int ri0 = I32[rowptrj+rowcnt+1];     /* end of next row       */
              int mj0 = I32[rowptrj_Mt+colcnt+1];  /* end of next column    */
              int ri1 = I32[rowptrj+rowcnt];       /* skip pointer of row   */
              int mj1 = I32[rowptrj_Mt+colcnt];    /* skip pointer of column*/
            
              while (mj1 < mj0 && ri1 < ri0)
              {
                if (msubi[I32[msubi_perm+mj1]] < I32[perm_base+ri1])
                  ++mj1;
                else if (msubi[I32[msubi_perm+mj1]] > I32[perm_base+ri1])
                  ++ri1;
                else
                {
                  I64c[subb+subcnt] = I64[x_slice_base+ri1]; 
                  F64c[cofb+subcnt] = mcof[I32[msubi_perm+mj1]]; 
                  ++cnt;
                  ++subcnt;
                  ++mj1;
                  ++ri1;
                }
              }
              
              if (cnt > 0)
              {
                I32c[ptrb+appspcnt+1] = subcnt;
                I64c[slb+appspcnt] = (long)rowcnt*mdimj+colcnt;
                appspcnt += 1;
              }
            }
          }
          
          if (!invslice)
            rs.Popi64 (Appsp);
        }
      }

      // Releases all ws scratch taken by this call; the result stays on rs.
      ws.Pi32 = Pi32_base;
      ws.Pi64 = Pi64_base;
    }


    /// <summary>
    /// Computes M*X with scratch on xs, taking the sparse path when X has fewer instances than
    /// elements.
    /// </summary>
    public virtual void Eval_left(WorkStack rs, WorkStack ws, WorkStack xs)
    {
      int         numinst =  X.NumInst();
      int[]     xshape =    X.GetShape();
      int       xnd =       xshape.Length;
      int       x_slice_base =    xs.Alloci64(numinst);
      int       x_idx_base =      xs.Alloci64(numinst);
      int       coli_base =       xs.Alloci32(numinst);
      int       perm_base =       xs.Alloci32(numinst);
      int       xperm_base =      xs.Alloci32(numinst);
      int       rowptri =       xs.Alloci32(Mdimi+1);
      int[]     xshape2 =   X.GetShape();
      int       xnd2 =      xshape2.Length;
      // A one-dimensional X counts as a single column.
      int       xdim1 =     (xnd2 == 1 ? 1 : xshape2[1]);
      int       xdim0 =     xshape2[0];
      int       rowptrj = xs.Alloci32 (xdim1+1);
      
      int[]     msubi =     Msubi;
      int[]     msubj =     Msubj;
      double[]  mcof =      Mcof;
      int mdimi = Mdimi;
      int mdimj = Mdimj;
      
      int Appnz = 0, Appsp = 0;

      int[] I32 = xs.I32;
      long[] I64 = xs.I64;
      int  mnnz = mcof.Length;
      
      X.Inst (x_idx_base,I64,x_slice_base,I64);
      
      // Sparse X: rowptri becomes M's row pointers, valid because the triplets are sorted by row,
      // so the entries of row r lie between rowptri[r] and rowptri[r+1].
      if (numinst < X.GetSize())
      {
        /* Sparse variable */
        for (int i =0 ; i < mdimi+1;++i)
          I32[rowptri+i] = 0;
        for (int i = 0; i < msubi.Length; ++i)
          I32[rowptri+msubi[i]+1] ++;
        for (int i = 0; i < mdimi; ++i)
          I32[rowptri+i+1] += I32[rowptri+i];
            
        // coli holds each instance's X row and perm its X column.
        if (xnd == 1)
        {
          for (int i = 0; i < numinst; ++i)
            I32[coli_base+i] = (int)I64[x_idx_base+i];
          for (int i = 0; i < numinst; ++i)
            I32[perm_base+i] = 0;
        }
        else
        {
          for (int i = 0; i < numinst;++i)
            I32[coli_base+i] = (int)(I64[x_idx_base+i]/xdim1);
          for (int i = 0; i < numinst;++i)
            I32[perm_base+i] = (int)(I64[x_idx_base+i]%xdim1);
        }
          
        // Stable counting sort of instances by X column: xperm lists instance numbers grouped by
        // column and rowptrj holds the column starts. It uses the same scatter-then-shift step as
        // the X*M path.
        if (xnd > 1)
        {
          for (int i = 0; i < xdim1+1;++i)
            I32[rowptrj+i] = 0;
          for (int i =0 ; i < numinst; ++i)
            I32[rowptrj+I32[perm_base+i]+1] ++;
          for (int j =0 ; j < xdim1;++j)
            I32[rowptrj+j+1] += I32[rowptrj+j];
          for (int i = 0; i < numinst; ++i)
          {
            I32[xperm_base+I32[rowptrj+I32[perm_base+i]]] = i;
            ++I32[rowptrj+I32[perm_base+i]];
          }
          for (int j = 0; j < xdim1; ++j)
            I32[rowptrj+xdim1-j] = I32[rowptrj+xdim1-j-1];
          I32[rowptrj] = 0;
        }
        else
        { 
          /* 1D variable */
          I32[rowptrj]   = 0;
          I32[rowptrj+1] = numinst;
          for (int i = 0; i < numinst; ++i)
            I32[xperm_base+i] = i;
        }

        // Counting pass: for each M row and X column, the M column indices of the row are merged
        // with the X row indices of the column, and matches are counted as terms.
        for (int rowcnt = 0; rowcnt < mdimi;++rowcnt)
        {
          for (int colcnt = 0; colcnt < xdim1; ++colcnt)
          {
            int cnt = 0;
            int ri0 = I32[rowptrj+colcnt+1];    /* end of next col      */
            int mj0 = I32[rowptri+rowcnt+1];    /* end of next row      */
            int ri1 = I32[rowptrj+colcnt];      /* skip pointer of col  */
            int mj1 = I32[rowptri+rowcnt];      /* skip pointer of row  */
            
            while (mj1 < mj0 && ri1 < ri0)
            {
              if (msubj[mj1] < I32[coli_base+I32[xperm_base+ri1]])
                mj1 += 1;
              else if (msubj[mj1] > I32[coli_base+I32[xperm_base+ri1]])
                ri1 += 1;
              else
              {
                ++cnt;
                ++mj1;
                ++ri1;
              }
            }
              
            if (cnt > 0)
            {
              Appnz += cnt;
              ++Appsp;              
            }
          }
        }
      }
      else
      {
        /* Dense variable */
        Appnz = mnnz*xdim1;
        
        // Dense X: every nonzero of M meets each X column once, and there is one entry per
        // distinct M row and X column. Example: M rows [0,0,2] with xdim1 2 give 2 runs, 4 entries
        // and 6 terms.
        int nmsubslice = 0; /* number of unique msubi */
        for (int i = 0; i < mnnz;)
        {
          ++i;
          while (i < mnnz && msubi[i-1] == msubi[i])
            ++i;
          ++nmsubslice;
        }
        
        Appsp = xdim1*nmsubslice;
      }
      
      {
        // Positions are needed only when the result has fewer entries than Mdimi*xdim1; otherwise
        // they are written to a scratch area that is popped at the end.
        bool  invslice = (Appsp >= ((long)xdim1*Mdimi) ? 0 : 1) == 1;
        int   sdim = xnd;
        rs.Alloc_expr (sdim,Appsp,Appnz,invslice);
        int  ptrb   = rs.Ptr_base;
        int  shapeb = rs.Shape_base;
        int  subb   = rs.Nidxs_base;
        int  slb    = invslice ? rs.Sp_base : rs.Alloci64(Appsp);
        int  cofb   = rs.Cof_base;
        int  bfixb  = rs.Bfix_base;
        int[]  I32c     = rs.I32;
        long[] I64c     = rs.I64;
        double[] F64c   = rs.F64;

        // A one-dimensional X gives a one-dimensional result of length Mdimi.
        I32c[shapeb] = Mdimi;
        if (xnd > 1)
          I32c[shapeb+1] = xdim1;
        
        // Post process M according to x
        if (numinst < X.GetSize())
        {
          int subcnt = 0;
          int appspcnt = 0;

          I32c[ptrb] = 0;
          for (int k = 0; k < Appsp;++k)
            F64c[bfixb+k] = 0.0;

          for (int rowcnt = 0; rowcnt < Mdimi;++rowcnt)
          {
            for (int colcnt = 0; colcnt < xdim1;++colcnt)
            {
              int cnt = 0;
          
              int ri0 = I32[rowptrj+colcnt+1]; /* end of next col      */
              int mj0 = I32[rowptri+rowcnt+1]; /* end of next row      */
              int ri1 = I32[rowptrj+colcnt];   /* skip pointer of col  */
              int mj1 = I32[rowptri+rowcnt];   /* skip pointer of row  */
                  
              while (mj1 < mj0 && ri1 < ri0)
              {
                if (msubj[mj1] < I32[coli_base+I32[xperm_base+ri1]])
                  ++mj1;
                else if (msubj[mj1] > I32[coli_base+I32[xperm_base+ri1]])
                  ++ri1;
                else
                {                  
                  // M's entries are visited in their stored row-major order, so mj1 indexes mcof
                  // directly, while xperm maps back to the instance.
                  I64c[subb+subcnt]  = I64[x_slice_base+I32[xperm_base+ri1]];
                  F64c[cofb+subcnt] = mcof[mj1];
                  ++cnt;
                  ++subcnt;
                  ++mj1;
                  ++ri1;
                }
              }
          
              if (cnt > 0) 
              {
                I32c[ptrb+appspcnt+1] = subcnt;

                I64c[slb+appspcnt] = (long)rowcnt*xdim1+colcnt;
                  
                ++appspcnt;
              }
            }
          }
        }
        else
        {
          /* Dense variable */
          int subcnt = 0;
          int appspcnt = 0;
          I32c[ptrb] = 0;
          {
            int ccnt = 0;
            while (ccnt < mnnz)
            {
              int row_from = ccnt;
              ccnt ++;
              while (ccnt < mnnz && (msubi[ccnt-1] == msubi[ccnt]))
                ccnt ++;
              int row_to = ccnt;

              for (int cnt1 = 0; cnt1 < xdim1;++cnt1)
              {
                for (int cnt = row_from;cnt < row_to;++cnt)
                {
                  // X is fully instantiated, so element (msubj,cnt1) sits at offset
                  // msubj*xdim1+cnt1.
                  I64c[subb+subcnt] = I64[x_slice_base + ((int)msubj[cnt]*xdim1 + cnt1)];
                  F64c[cofb+subcnt] = mcof [cnt];
                  ++subcnt;
                }
                I32c[ptrb+appspcnt+1] = subcnt;
                I64c[slb+appspcnt] = (long)msubi[row_from]*xdim1+cnt1;
                F64c[bfixb+appspcnt] = 0.0;
                ++appspcnt;
              }
            }
          }
        }
        
        if (!invslice)
          rs.Popi64 (Appsp);
      }
      // Releases all xs scratch used by this call.
      xs.Clear();
    }

    /// <summary>
    /// Fails when any triplet is out of range or the triplets are not strictly increasing in
    /// row-major order, which the row runs and merges in Eval rely on.
    /// </summary>
    private void Validate(int       mdimi,         int       mdimj,
                          int[]     msubi,         int[]     msubj,         double[]       mcof)
    {
      bool err = false;
      {
        for (int i = 0, _n = msubi.Length; i < _n; ++i)
          if (msubi[i] < 0 || msubi[i] >= mdimi || msubj[i] < 0 ||
              msubj[i] >= mdimj)
            err = true;
      }
      
      {
        for (int i = 1, _n = msubi.Length; i < _n; ++i)
          if (msubi[i - 1] > msubi[i] || msubi[i - 1] == msubi[i] && msubj[i - 1] >= msubj[i]
              )
            err = true;
      }
      
      if (err)
        throw new IndexError ("Invalid matrix data");
    }

    /// <summary>
    /// M*X has M's rows and X's columns; X*M has X's rows and M's columns.
    /// </summary>
    private static int[] Resshape (int mdimi, int mdimj, int[] xshape, bool left)
    {
      return left ? new int[]{mdimi,xshape[1]} : new int[]{xshape[0],mdimj};
    }

    public override string ToString()
    {
      if (Left)
        return new StringBuffer().A("ExprMulVar(M,").A(X.ToString()).A(")").ToString();
      else
        return new StringBuffer().A("ExprMulVar(").A(X.ToString()).A(",M)").ToString();
    }
  }
}
