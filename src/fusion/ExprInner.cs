/*
 * Reduces an expression to a scalar: the sum of chosen elements, each times its own coefficient,
 * with the chosen elements given as flat row-major positions. The constructors turn every input
 * form into a strictly increasing position list and reject unordered, duplicate or out-of-range
 * positions. Eval evaluates the inner expression on the work stack and counts the matching terms
 * in one pass. It then allocates the scalar result and repeats the same matching to copy scaled
 * terms and sum scaled constants.
 */
using evnerel.fusion.Utils; 
using System;

namespace evnerel.fusion
{
  using DoubleVector   = System.Collections.Generic.List<double>;
  using LongVector     = System.Collections.Generic.List<long>;
  using IntVector      = System.Collections.Generic.List<int>;
  using ExpressionVector  = System.Collections.Generic.List<Expression>;
  
	public  class ExprInner   : BaseExpression {
		private double[] Vcof;
  private long[] Vsub;
  private Expression Expr;
  
  /// <summary>
  /// The empty base shape makes the result zero-dimensional. Strict ordering of vsub is what lets
  /// Eval merge it with a sparse element list in a single pass.
  /// </summary>
  public ExprInner (Expression expr, long[] vsub, double[] vcof)
    : base(new  int[0])
			{
			 this.Expr=expr;
			 this.Vsub=vsub;
			 this.Vcof=vcof;
			 
			 if (vsub.Length!=vcof.Length)
			   throw new  LengthError("Mismatching lengths of vcof and vsub");
			 
			 int[] shape=expr.GetShape();
			 long size=Set.Size(shape);
			 // check first that sorted:
			 bool unordered=false;
			 bool outofbounds=false;
			 int vi=1;
			 int vn=vsub.Length;
			 while (vi<vn)
			   {
			     // Equal neighbours count as unordered, so duplicate subscripts are rejected.
			     if (vsub[vi]<=vsub[vi-1]) unordered=true;
			     vi++;
			   }
			 
			 // With the list strictly increasing, bounding the first and last entry bounds them
			 // all; an empty list passes and gives a constant zero.
			 if (vsub.Length>0)
			   if (vsub[0]<0 || vsub[vsub.Length-1]>=size)
			     outofbounds=true;
			 
			 if (unordered)
			   throw new  IndexError("Unordered coefficcient subscripts");
			 
			 if (outofbounds)
			   throw new  IndexError("Coefficient subscript out of bounds");
			}
  
  /// <summary>
  /// Dense form: the positions are 0..n-1, so the expression must be one-dimensional with exactly
  /// vcof.Length elements; the chained constructor's checks run before this one.
  /// </summary>
  public ExprInner (Expression expr, double[] vcof)
    : this(expr,Range(vcof.Length),vcof)
			 {
			   int[] shape = expr.GetShape();
			   if (shape.Length!=1 || shape[0]!=vcof.Length) 
			     throw new DimensionError("Mismatching dimensions of operands");
			 }
  
  public ExprInner (Expression expr, int[,] vsub, double[] vcof)
    : this(expr,Convert(expr.GetShape(),vsub),vcof)
			 {}
		
  // OVERRIDE
  public override void  Eval (WorkStack rs, WorkStack ws, WorkStack xs)
			{
			 
			 
			 // Swapping rs and ws puts the inner result on ws with rs as its scratch, then its
			 // header and array offsets are popped; element k owns terms ptrs[k] to ptrs[k+1]-1.
			 Expr.Eval(ws,rs,xs);
			 int nd = ws.Popi32();
			 int[] dims = new  int[nd];
			 ws.Popi32(nd,dims,0);
			 
			 int nnz = ws.Popi32();
			 int nidxs = ws.Popi32();
			 
			 bool hassp = ws.Popi32()!=0;
			 
			 int ptrs  = ws.Popi32(nnz+1);
			 
			 int idxs  ;
			 if (hassp)
			   idxs = ws.Popi64(nnz);
			 else
			   idxs = 0;
			 
			 int subs  = ws.Popi64(nidxs);
			 
			 int bfix  = ws.Popf64(nnz);
			 int cofs  = ws.Popf64(nidxs);
			 
			 int[] i32 = ws.I32;
			 long[] i64 = ws.I64;
			 double[] f64 = ws.F64;
			 
			 int outnnz=0;
			 // Sparse input: element k sits at position idxs[k], and both sorted lists advance on
			 // the smaller side, with a match adding that element's term count. Example: positions
			 // [1,4,7] against Vsub [4,7,9] match 4 and 7, then stop as the elements run out.
			 if (hassp)
			   {
			     int k=0;
			     int cidx=0;
			     while ((cidx < Vsub.Length)&&(k<nnz))
			       if (i64[idxs+k]<Vsub[cidx]) k++;
			       else if (i64[idxs+k]>Vsub[cidx]) cidx++;
			     else
			       {
				 outnnz += i32[ptrs+k+1]-i32[ptrs+k];
				 cidx++;
				 k++;
			       }
			   }
			 else
			   {
			     
			     // Dense input: position p is element p, so each subscript indexes the pointer
			     // array directly.
			     int cnt=0;
			     int cntn=Vsub.Length;
			     while (cnt<cntn)
			       {
				 
				 outnnz += i32[ptrs+(int)(Vsub[cnt]+1)]-i32[ptrs+(int)(Vsub[cnt])];
				 
				 cnt++;
			       }
			   }
			 
			 // One element holding all outnnz terms, with pointers [0, outnnz] and one constant;
			 // in Eval's pop order the header reads zero dimensions, one element, outnnz terms and
			 // no sparsity pattern.
			 int rptrs = rs.Alloci32(2);
			 int ridxs  = rs.Alloci64(outnnz);
			 int rcofs  = rs.Allocf64(outnnz);
			 int rbfix  = rs.Allocf64(1);
			 rs.Pushi32(0);
			 rs.Pushi32(outnnz);
			 rs.Pushi32(1); // 1 nonzero
			 rs.Pushi32(0);
			 
			 int[] ri32 = rs.I32;
			 long[] ri64 = rs.I64;
			 double[] rf64 = rs.F64;
			 
			 ri32[rptrs] = 0;
			 ri32[rptrs+1] = outnnz;
			 
			 int outp=0;
			 double bfixval=0.0;
			 
			 // This uses the same matching as the count pass, so exactly outnnz terms are written,
			 // each coefficient and matched constant scaled by the Vcof entry of its subscript.
			 if (hassp)
			   {
			     int k=0;
			     int cidx=0;
			     while ((cidx < Vsub.Length)&&(k<nnz))
			       if (i64[idxs+k]<Vsub[cidx]) k++;
			     else if (i64[idxs+k]>Vsub[cidx]) 
			       cidx++;
			     else
			       {
				 int filllp = i32[ptrs+k];
				 int fillsz = i32[ptrs+k+1];
				 int fp=filllp;
				 int fpn=fillsz;
				 while (fp<fpn)
				   {
				     ri64[ridxs+outp] = i64[subs+fp];
				     rf64[rcofs+outp] = Vcof[cidx] *f64[cofs+fp];
				     
				     outp++;
				     fp++;
				   }
				 
				 bfixval+=Vcof[cidx]*f64[bfix+k];
				 cidx++;
				 k++;
			       }
			   }
			 else // no sparse subs
			   {
			     int vk=0;
			     int vkn=Vsub.Length;
			     while (vk<vkn)
			       {
				 int filllp   = i32[ptrs+(int)(Vsub[vk])];
				 int fillsz   = i32[ptrs+(int)(Vsub[vk]+1)];
				 int fq=filllp;
				 int fqn=fillsz;
				 while (fq<fqn)
				   { 
				     ri64[ridxs+outp] = i64[subs+fq]; 
				     rf64[rcofs+outp] = Vcof[vk] *f64[cofs+fq];
				     
				     outp++;
				     fq++;
				   }
				 
				 bfixval+=Vcof[vk] * f64[bfix+(int)(Vsub[vk])];
				 
				 vk++;
			       }
			     
			     
			   }
			 
			 rf64[rbfix] = bfixval; 
			}
			
  /// generate range counter [0,1,2,3,4,...,n-1]
  private static long[] Range (int n)
			{
			 // n of zero or less gives an empty array; n = 3 gives [0,1,2].
			 int pos=0;
			 int first=0;
			 int last=n;
			 long[] values=new long[last<=first?0:last-first];
			 int val;
			 for (val=first;val<last;val++)
			   {
			     values[pos]=val;
			     pos++;
			   }
			 
			 long[] rs=values;
			 
			 return rs;
			}
			
  /// convert n-dimensional indexes in vsub into
  /// simple indexes into a vector of shape shape
  private static long[] Convert (int[] shape, int[,] vsub)
			{
			 // Row-major strides: shape [3,4] gives sfac [4,1], so row (2,1) of vsub becomes 2*4+1
			 // = 9.
			 int nd = shape.Length;
			 long[] sfac = new  long[nd];
			 sfac[nd-1]=1;
			 int si=1;
			 int sn=nd;
			 while (si<sn)
			   {
			     sfac[nd-si-1] = sfac[nd-si] * shape[nd-si];
			     si++;
			   }
			 
			 long[] output = new  long[vsub.GetLength(0)];
			 int ri=0;
			 int rn=vsub.GetLength(0);
			 while (ri<rn)
			   {
			     int di=0;
			     int dn=nd;
			     while (di<dn)
			       {
				 output[ri]+=sfac[di]*vsub[ri,di];
				 di++;
			       }
			     
			     ri++;
			   }
			 
			 return output;
			}
  
  public override String ToString ()
			{
			 
			 return "ExprInner()";
			}
			
	}
} // end of file
