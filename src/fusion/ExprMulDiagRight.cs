/*
 * Takes an expression E of shape [n, m] and a sparse m-by-n multiplier M given as sorted triplets,
 * and computes the length-n vector whose entry r is the sum over i of E[r,i]*M[i,r], the diagonal
 * of E times M. The public constructor runs Validate before any field is stored. Eval first
 * regroups M's triplets by column with a counting sort in scratch space on the work stack. For
 * each row r of E, it then pairs that row's stored elements with column r of M; a first pass sizes
 * the result and a second pass writes it.
 */
using System;
using evnerel.fusion.Utils;

namespace evnerel.fusion
{
	public  class ExprMulDiagRight   : BaseExpression {
		private Expression Expr;
  private double[] Mval;
  private int[] Msubj;
  private int[] Msubi;
  private int Mdim1;
  private int Mdim0;
  protected  internal ExprMulDiagRight (int mdim0, int mdim1, int[] msubi, int[] msubj, double[] mval, Expression expr, int validated)
    : base(new int[]{mdim1} ) 
			{
			 Mdim0 = mdim0;
			 Mdim1 = mdim1;
			 Msubi = msubi;
			 Msubj = msubj;
			 Mval = mval;
			 this.Expr = expr;
			}
  
  /// <summary>
  /// Validate is evaluated as an argument, so it throws before any field is set; its return value
  /// only selects the storing constructor.
  /// </summary>
  public ExprMulDiagRight (int mdim0, int mdim1, int[] msubi, int[] msubj, double[] mval, Expression expr)
    :
    this(mdim0,mdim1,msubi,msubj,mval,expr,Validate(mdim0,mdim1,msubi,msubj,mval,expr))
			{}
  
  public override void  Eval (WorkStack rs, WorkStack ws, WorkStack xs)
			{
			 Expr.Eval(ws,rs,xs);
			 int hypnnz     = 0;
			 int tmpptr        = 99999;
			 int hyphassp=0;
			 // Matching the pop order below, peeks 5 and 2 read E's sparsity flag and row count
			 // without popping; a sparse E needs diml+1 row pointers in tmpptr, which only the
			 // sparse branch reads.
			 if (ws.Peeki32(5)!=0)
			   { 
			     hyphassp     = ws.Peeki32(2);
			     tmpptr        = ws.Alloci32(hyphassp+1);
			     
			     hypnnz += hyphassp+1;
			   }
			 
			 int msubinz  = Mval.Length; 
			 int tmpmsubj = ws.Alloci32(msubinz);
			 int tmpT     = ws.Alloci32(Mdim1+1);
			 
			 // hypnnz counts every scratch int allocated here, so they can all be popped together
			 // once the header is needed.
			 hypnnz += msubinz+Mdim1+1;
			 // transpose the multiplier pattern by column
			 int[] wi32 = ws.I32;
			 // Counting sort of M's entries by column: count per column, prefix-sum, scatter entry
			 // numbers, then shift the bumped starts back one slot. Example: msubj [1,0,1] with
			 // two columns yields tmpT [0,1,3] and tmpmsubj [1,0,2]. Because M is sorted by row,
			 // each column's entries keep ascending msubi, which the merges below rely on.
			 int[] msubj = Msubj;
			 int zi=0;
			 int zn=Mdim1+1;
			 while (zi<zn)
			   {
			     
			     wi32[tmpT+zi]=0;
			     zi++;
			   }
			 
			 int cti=0;
			 int ctn=msubinz;
			 while (cti<ctn)
			   {
			     
			     wi32[tmpT+msubj[cti]+1]++;
			     cti++;
			   }
			 
			 
			 int aci=0;
			 int acn=Mdim1;
			 while (aci<acn)
			   {
			     wi32[tmpT+aci+1] += wi32[tmpT+aci]; 
			     aci++;
			   }
			 
			 int sci=0;
			 int scn=msubinz;
			 while (sci<scn)
			   {
			     
			     wi32[tmpmsubj + wi32[tmpT+msubj[sci]]] = sci;
			     wi32[tmpT+msubj[sci]]++;
			     sci++;
			   }
			 
			 
			 int shi=0;
			 int shn=Mdim1;
			 while (shi<shn)
			   {
			     wi32[tmpT+Mdim1-shi] = wi32[tmpT+Mdim1-shi-1];
			     shi++;
			   }
			 
			 wi32[tmpT+0]=0;
			 // The scratch ints come off the stack so E's header is on top again; tmpT, tmpmsubj
			 // and tmpptr are still read through the i32 array afterwards.
			 ws.Popi32(hypnnz);
			 
			 int ndl     = ws.Popi32();
			 
			 if (ndl!=2)
			   throw new  DimensionError("Invalid operator shape for multiplication");
			 
			 int dimr    =  ws.Popi32();
			 int diml    =  ws.Popi32();
			 int outnnz  =  ws.Popi32();
			 int nidxs   =  ws.Popi32();
			 
			 bool hassp  =  ws.Popi32()!=0;
			 
			 int ptrs    =  ws.Popi32(outnnz+1);
			 
			 // sp is only read when E is sparse.
			 int sp      =  (!hassp) ? 9999 : ws.Popi64(outnnz);
			 
			 int idxs    =  ws.Popi64(nidxs);
			 int bfix    =  ws.Popf64(outnnz);
			 int cofs    =  ws.Popf64(nidxs);
			 
			 int[] i32 = ws.I32;
			 long[] i64 = ws.I64;
			 double[] f64 = ws.F64;
			 
			 int[] msubi = Msubi;
			 double[] mval = Mval;
			 // Positions are row-major, so position/dimr is the row and position%dimr the column.
			 // Counting per row and prefix-summing gives row r the range tmpptr[r] to
			 // tmpptr[r+1]-1 when positions ascend.
			 if (hassp)
			   {
			     int pz=0;
			     int pzn=diml+1;
			     while (pz<pzn)
			       {
				 
				 i32[tmpptr+pz]=0;
				 pz++;
			       }
			     
			     int pc=0;
			     int pcn=outnnz;
			     while (pc<pcn)
			       {
				 
				 i32[tmpptr+(int)(i64[sp+pc]/dimr+1)]++;
				 pc++;
			       }
			     
			     // row pointers of the sparsity pattern
			     int pa=0;
			     int pan=diml;
			     while (pa<pan)
			       {
				 
				 i32[tmpptr+pa+1]+=i32[tmpptr+pa];
				 pa++;
			       }
			     
			     int z1pos=0; 
			     int outpos=0;
			     
			     //intersection of nz in row of left argument 
			     //with nz in column of right arg
			     int row=0;
			     // Count pass: for each row r, column r of M, ordered by msubi, is merged with row
			     // r of E, ordered by column. Each match adds that element's term count to z1pos,
			     // and a row with any match adds one output element.
			     int rown=diml;
			     while (row<rown)
			       {
				 
				 int filllp_l = i32[tmpT+row];
				 int fillsz_l = i32[tmpT+row+1];
				 
				 int filllp_r = i32[tmpptr+row];
				 int fillsz_r = i32[tmpptr+row+1];
				 
				 bool nonempty = false;
				 
				 while ((filllp_r<fillsz_r)&&(filllp_l<fillsz_l))
				   {
				     int j = i32[tmpmsubj+filllp_l];
				     long refidx = i64[sp+filllp_r] % dimr;
				     if (msubi[j]<refidx) filllp_l++;
				     else if (msubi[j]>refidx) filllp_r++;
				     else
				       {
					 nonempty=true;
					 z1pos+=i32[ptrs+filllp_r+1]-i32[ptrs+filllp_r];
					 filllp_r++;
					 filllp_l++;
				       }
				   }
				 
				 
				 if (nonempty) 
				   {
				     outpos++;
				   }
				 
				 row++;
			       }
			     
			     // z2 is true when some row has no match; the result is then sparse and keeps its
			     // subscript list rsubs.
			     bool z2 = outpos<diml;
			     
			     // The header is pushed as sparsity flag, term count, element count, length diml
			     // and one dimension, so a later pop reads the dimension count first.
			     int rptrs  = rs.Alloci32(outpos+1);
			     int ridxs   = rs.Alloci64(z1pos);
			     int rsubs   = rs.Alloci64(outpos); 
			     int rcofs   = rs.Allocf64(z1pos);
			     int rbfix   = rs.Allocf64(outpos);
			     rs.Pushi32((z2) ? 1 : 0); 
			     rs.Pushi32(z1pos);
			     rs.Pushi32(outpos);
			     rs.Pushi32(diml);
			     rs.Pushi32(1);
			     
			     int[] aru32 = rs.I32;
			     long[] ari64 = rs.I64;
			     double[] arf64 = rs.F64;
			     
			     int p1=0;
			     int p2=0;
			     aru32[rptrs]=0;
			     int orow=0;
			     int orown=diml;
			     while (orow<orown)
			       {
				 
				 int filllp1 = i32[tmpT+orow];
				 int fillsz1 = i32[tmpT+orow+1];
				 
				 int filllp2 = i32[tmpptr+orow];
				 int fillsz2 = i32[tmpptr+orow+1];
				 
				 bool nonempty=false;
				 double bfixval=0.0;
				 
				 // Fill pass with the same merge: each matched element's terms are copied with
				 // coefficients times M's value, its constant is added scaled, and row pointer
				 // p2+1 records where that output element ends.
				 while ((filllp2<fillsz2)&&(filllp1<fillsz1))
				   {
				     
				     int j =i32[tmpmsubj+filllp1];
				     long refidx = i64[sp+filllp2] % dimr;
				     
				     if (msubi[j]<refidx) 
				       filllp1++;
				     else if (msubi[j]>refidx) 
				       filllp2++;
				     else
				       {
					 nonempty=true; 
					 int nzi=i32[ptrs+filllp2];
					 int nzn=i32[ptrs+filllp2+1];
					 while (nzi<nzn)
					   {
					     ari64[ridxs+p1]= i64[idxs + nzi];
					     arf64[rcofs+p1] = f64[cofs + nzi]* mval[j];
					     p1++;
					     nzi++;
					   }
					 bfixval += f64[bfix+filllp2] * mval[j];
					 filllp2++;
					 filllp1++;
				       }
				   }
				 
				 if (nonempty) 
				   {
				     
				     arf64[rbfix+p2] = bfixval;
				     ari64[rsubs+p2] = orow;
				     
				     aru32[rptrs+p2+1] = p1;
				     p2++;
				   }
				 
				 orow++;
			       }
			     
			     // A dense result needs no subscripts, so rsubs, the last int64 allocation, is
			     // dropped.
			     if (!z2) rs.Popi64(outpos);
			   }
			 else
			   {
			     // Dense E: element (row, msubi[j]) is at row*dimr+msubi[j], so no merge is
			     // needed, and a row counts as nonempty whenever column row of M has an entry,
			     // even if that element has no terms.
			     int outpos=0;
			     int z1pos=0;
			     
			     // count
			     int row=0;
			     int rown=diml;
			     while (row<rown)
			       {
				 bool nonempty=false;
				 int mp=i32[tmpT+row];
				 int mpn=i32[tmpT+row+1];
				 while (mp<mpn)
				   {
				     int j=i32[tmpmsubj+mp];
				     int el=row*dimr+msubi[j];
				     z1pos += i32[ptrs+el+1]-i32[ptrs+el];
				     nonempty=true;
				     mp++;
				   }
				 
				 if (nonempty) outpos++;
				 row++;
			       }
			     
			     bool z2 = outpos<diml;
			     
			     int rptrs  = rs.Alloci32(outpos+1);
			     int ridxs   = rs.Alloci64(z1pos);
			     int rsubs   = rs.Alloci64(outpos); 
			     int rcofs   = rs.Allocf64(z1pos);
			     int rbfix   = rs.Allocf64(outpos);
			     rs.Pushi32((z2) ? 1 : 0); 
			     rs.Pushi32(z1pos);
			     rs.Pushi32(outpos);
			     rs.Pushi32(diml);
			     rs.Pushi32(1);
			     
			     int[] aru32 = rs.I32;
			     long[] ari64 = rs.I64;
			     double[] arf64 = rs.F64;
			     
			     int p1=0;
			     int p2=0;
			     aru32[rptrs]=0;
			     int orow=0;
			     int orown=diml;
			     while (orow<orown)
			       {
				 bool nonempty=false;
				 double bfixval=0.0;
				 
				 int mq=i32[tmpT+orow];
				 int mqn=i32[tmpT+orow+1];
				 while (mq<mqn)
				   {
				     int j=i32[tmpmsubj+mq];
				     int el=orow*dimr+msubi[j];
				     int nzi=i32[ptrs+el];
				     int nzn=i32[ptrs+el+1];
				     nonempty=true;
				     while (nzi<nzn)
				       {
					 ari64[ridxs+p1] = i64[idxs + nzi];
					 arf64[rcofs+p1] = f64[cofs + nzi]* mval[j];
					 p1++;
					 nzi++;
				       }
				     bfixval += f64[bfix+el] * mval[j];
				     mq++;
				   }
				 
				 if (nonempty) 
				   {
				     arf64[rbfix+p2] = bfixval;
				     ari64[rsubs+p2] = orow;
				     aru32[rptrs+p2+1] = p1;
				     p2++;
				   }
				 
				 orow++;
			       }
			     
			     if (!z2) rs.Popi64(outpos);
			   }
			}
  
  /** check out and consistent sizes of left and right expression, 
	 * as well as correct and sorted sparsity structure of multiplier.
    */
  private static int Validate (int mdim0, int mdim1, int[] msubi, int[] msubj, double[] mval, Expression expr)
			{
			 // Example: E of shape [3,2] needs M of size 2x3; triplets must lie inside M and be
			 // strictly increasing by row then column, so duplicates fail.
			 int[] shape = expr.GetShape();
			 
			 
			 if (shape.Length!=2)
			   throw new  DimensionError("Invalid operand dimensions");
			 
			 int adim0 = shape[0];
			 int adim1 = shape[1];
			 if ((mdim0<0)||(mdim1<0)||(adim0<0)||(adim1<0)) 
			   throw new  DimensionError("Invalid operand dimensions");
			 
			 // check in details for compatible dimensions
			 if ((mdim0!=adim1)||(mdim1!=adim0))
			   throw new  DimensionError("Mismatching operand dimensions");
			 
			 // Data validation  
			 // 
			 // check consistent sizes
			 if ((msubi.Length!=msubj.Length)||(msubi.Length!=mval.Length)) 
			   throw new LengthError("Invalid matrix data");
			 
			 int mnnz=msubi.Length;
			 
			 // check sparsity structure
			 bool bad_subs=false;
			 
			 int bi=0;
			 int bn=mnnz;
			 while (bi<bn)
			   {
			     if ((msubi[bi]<0 || msubi[bi]>=mdim0)||
				 (msubj[bi]<0 || msubj[bi]>=mdim1))
			       bad_subs = true;
			     bi++;
			   }
			 
			 bool unsorted = false;
			 
			 int ui=0;
			 int un=mnnz-1;
			 while (ui<un)
			   {
			     if (msubi[ui]  > msubi[ui+1] || 
				 (msubi[ui] == msubi[ui+1] && msubj[ui]>=msubj[ui+1]))
			       unsorted=true;
			     ui++;
			   }
			 
			 if (bad_subs)
			   throw new  LengthError("Invalid matrix data");
			 
			 if (unsorted)
			   throw new  LengthError("Unsorted matrix data");
			 
			 return 1;
			}
  
  public override String ToString ()
			{
			 
			 return "ExprMulDiagRight()";
			}
			
	}
} // end of file
