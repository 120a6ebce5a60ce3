/*
 * Joins several expressions along one dimension: either an existing one, where extents add up, or
 * a new trailing one with one slot per expression. Getshape checks that every other extent agrees
 * and passes the result shape to the base, and the constructor then keeps its own copy of the
 * expression array. Eval evaluates all inputs on the work stack and records each one's header
 * offsets. It writes the joined result to rs directly by position arithmetic when every input is
 * dense. Otherwise it goes through a scratch copy on xs whose subscripts are remapped and, for a
 * dimension above zero, re-sorted.
 */
using evnerel.fusion.Utils;
using System;

namespace evnerel.fusion
{
	public  class ExprStack   : BaseExpression {
		
  private int Dim;
  private Expression[] Exprs;
  
  /// <summary>
  /// The loop copies the array, so later changes to the caller's array do not reach Exprs; the
  /// expressions themselves are shared.
  /// </summary>
  public ExprStack (Expression[] exprs, int dim)
    : base(Getshape(exprs,dim))
			 {
  
    int pos=0;
    int first=0;
    int last=exprs.Length;
    Expression[] copy=new Expression[last<=first?0:last-first];
    int src;
    for (src=first;src<last;src++)
      {
	
	copy[pos]=exprs[src];
	pos++;
      }
    
    Expression[] exprcopy=copy;
    Exprs=exprcopy;
    Dim=dim;
			 }

  //OVERRIDE
  public override void  Eval (WorkStack rs, WorkStack ws, WorkStack xs)
			{
			 int nexp=Exprs.Length;
			 // A single input is the result as it stands; Getshape also returns its shape
			 // unchanged.
			 if (nexp==1) 
			 	Exprs[0].Eval(rs,ws,xs);
			 else
			   {
			     int evi=0;
			     int evn=nexp;
			     // Inputs are evaluated last to first so that the pops below meet Exprs[0] first
			     // and index popi matches the expression order.
			     while (evi<evn)
			       {
				 Exprs[nexp-evi-1].Eval(ws,rs,xs);
				 evi++;
			       }
			     int[] evalnds = new  int[nexp];
			     int[] evalshps = new  int[nexp];
			     int[] evalf64 = new  int[nexp];
			     int[] evalkl64 =new  int[nexp];
			     bool[] evalmodei64 = new  bool[nexp];
			     int[] evalptrs = new  int[nexp];
			     int[] evalidxs = new  int[nexp];
			     int[] evalsubs = new  int[nexp];
			     int[] evalcofs = new  int[nexp];
			     int[] evalbfix = new  int[nexp];
			     int popi=0;
			     int popn=nexp;
			     while (popi<popn)
			       {
				 
				 // Pop_expr exposes the next result's header through fields; only the offsets are
				 // stored here, and the ws arrays are read through them below.
				 ws.Pop_expr();
				 evalnds[popi]=ws.Nd;
				 evalshps[popi]=ws.Shape_base;
				 evalf64[popi]=ws.Nelem;
				 evalkl64[popi]=ws.Nnz;
				 evalmodei64[popi]=ws.Hassp;
				 evalptrs[popi]=ws.Ptr_base;
				 evalsubs[popi]=ws.Sp_base;
				 evalidxs[popi]=ws.Nidxs_base;
				 evalbfix[popi]=ws.Bfix_base;
				 evalcofs[popi]=ws.Cof_base;
				 popi++;
			       }
			     int[] i32 = ws.I32;
			     long[]           i64 = ws.I64;
			     double[]         f64 = ws.F64;
			     int nd_l = evalnds[0];
			     int shp_l = evalshps[0];  
			     // z1 stays true only if no input carries a sparsity pattern.
			     bool             z1  = !evalmodei64[0];
			     bool             mismatch = false;
			     int chk=1;
			     int chkn=nexp;
			     while (chk<chkn)
			       {
				 mismatch = mismatch || 
				   (Dim!=chk && !(evalnds[chk]==nd_l));
				 
				 if (!mismatch) 
				   {
				     int lo=0;
				     int lon=Dim;
				     while (lo<lon)
				       {
					 mismatch = mismatch || 
					   !(i32[shp_l+lo]==i32[evalshps[chk]+lo]);
					 
					 lo++;
				       }
				   }
				 
				 if (!mismatch) 
				   {
				     int hi=Dim+1;
				     int hin=nd_l;
				     while (hi<hin) 
				       {
					 mismatch = mismatch ||
					   !(i32[shp_l+hi]==i32[evalshps[chk]+hi]);
					 
					 hi++;
				       }
				   }
				 
				 z1 = z1 && !evalmodei64[chk];
				 chk++;
			       }
			     
			     if (mismatch)
			       throw new  DimensionError("Mismatching expression dimensions");
			     
			     // dimsum is the result's extent along Dim: the sum of the input extents, or the
			     // input count when Dim is a new trailing dimension.
			     int dimsum=0;
			     int sumi=0;
			     int sumn=nexp;
			     if (Dim<nd_l) 
			       while (sumi<sumn)
				 {
				   dimsum+=i32[evalshps[sumi]+Dim];
				   sumi++;
				 }
			     else
			       dimsum=nexp;
			     
			     int outnd  =  Dim<nd_l ? nd_l : nd_l+1;
			     if (outnd!=GetND()) 
			       throw new  UnexpectedError("Oops!!");
			     
			     // outf64 and outl64 are the total element and term counts; stacking adds no
			     // elements and no terms.
			     int outf64=0;
			     int outl64=0;
			     int nzi=0;
			     int nzn=nexp;	
			     while (nzi<nzn)
			       {
				 outl64+=evalkl64[nzi];
				 nzi++;
			       }
			     
			     int eli=0;
			     int eln=nexp;
			     while (eli<eln)
			       {
				 outf64+=evalf64[eli];
				 eli++;
			       }
			     
			     // dimsize is the product of extents before Dim, innersize that of extents after
			     // it, and dims holds each input's own extent along Dim. An input element at
			     // ((b*dims[e]+c)*innersize+s) therefore lands at
			     // ((b*dimsum+c+offs[e])*innersize+s).
			     int dimsize=1;
			     int dsi=0;
			     int dsn=Dim;
			     while (dsi<dsn)
			       {
				 dimsize*=i32[shp_l+dsi];
				 dsi++;
			       }
			     
			     int[] dimsel;
			     if (Dim<nd_l) 
			       {
				 int dpos=0;
				 int dfirst=0;
				 int dlast=nexp;
				 int[] dimext=new int[dlast<=dfirst?0:dlast-dfirst];
				 int dsrc;
				 for (dsrc=dfirst;dsrc<dlast;dsrc++)
				   {
				     dimext[dpos]=i32[evalshps[dsrc]+Dim];
				     dpos++;
				   }
				 
				 dimsel=dimext;
			       }
			     else 
			       {
				 int upos=0;
				 int ufirst=0;
				 int ulast=nexp;
				 int[] dimone=new int[ulast<=ufirst?0:ulast-ufirst];
				 int usrc;
				 for (usrc=ufirst;usrc<ulast;usrc++)
				   {
				     dimone[upos]=1;
				     upos++;
				   }
				 
				 dimsel=dimone;
			       }
			     
			     int[] dims=dimsel;
			     // offs[e] is where input e starts along Dim: extents [3,2] give offsets [0,3],
			     // and sfacout ends equal to dimsum.
			     int[] offs = new  int[nexp];
			     offs[0]  = 0;
			     int ofi=1;
			     int ofn=nexp;
			     while (ofi<ofn)
			       {
				 offs[ofi] = offs[ofi-1] + dims[ofi-1];
				 ofi++;
			       }
			     
			     int sfacout=0;
			     int sfi=0;
			     int sfn=nexp;
			     while (sfi<sfn)
			       { 
				 sfacout  += dims[sfi];
				 sfi++;
			       }
			     
			     int innersize=1;
			     int isi=Dim+1;
			     int isn=nd_l;
			     while (isi<isn)
			       {
				 innersize *= i32[shp_l+isi];
				 isi++;
			       }
			     
			     // All inputs dense: every output slot is filled, so output positions are computed
			     // directly.
			     if (z1) 
			       {
				 rs.Alloc_expr(outnd,outf64,outl64,false);
				 
				 int ptrs  = rs.Ptr_base;
				 int shp = rs.Shape_base;
				 int idxs  = rs.Nidxs_base;
				 int cofs  = rs.Cof_base;
				 int bfix  = rs.Bfix_base;
				 int[] oi32 = rs.I32;
				 long[] oi64 = rs.I64;
				 double[] of64 = rs.F64;
				 int cpi=0;
				 int cpn=nd_l;
				 while (cpi<cpn)
				   {
				     oi32[shp+cpi] = i32[shp_l+cpi];
				     cpi++;
				   }
				 
				 oi32[shp+Dim] = dimsum;
				 oi32[ptrs] = 0;
				 int offset=0;
				 int ex1=0;
				 int ex1n=nexp;
				 while (ex1<ex1n)
				   {
				     // The first pass stores each element's term count one slot after its output
				     // position, together with its constant. Example: stacking 2x3 and 2x2 on
				     // dimension 1, element (1,0) of the second input lands at 1*5+0+3 = 8.
				     int o2e=evalptrs[ex1];
				     int row=0;
				     int blk1=0;
				     int blk1n=dimsize;
				     while (blk1<blk1n)
				       {
					 int col1=0;
					 int col1n=dims[ex1];
					 while (col1<col1n)
					   {
					     int sub1=0;
					     int sub1n=innersize;
					     while (sub1<sub1n)
					       {
						 int temppos=sub1+(col1+offset)*innersize+blk1*sfacout*innersize;
						 
						 int rownzcnt=i32[o2e+row+1]-i32[o2e+row];
						 
						 oi32[ptrs+temppos+1]=rownzcnt;
						 of64[bfix+temppos] = f64[evalbfix[ex1]+row];
						 row++;
						 
						 sub1++;
					       }
					     
					     col1++;
					   }
					 
					 blk1++;
				       }
				     
				     offset+=dims[ex1];
				     ex1++;
				   }
				 
				 // A prefix sum turns the counts into start pointers, after which the second pass
				 // copies each element's indices and coefficients to its start.
				 int acc=0;
				 int accn=outf64;
				 while (acc<accn) 
				   {
				     oi32[ptrs+acc+1] += oi32[ptrs+acc];
				     acc++;
				   }
				 
				 int offs2  = 0;
				 int ex2=0;
				 int ex2n=nexp;
				 while (ex2<ex2n)
				   {
				     int o2e=evalptrs[ex2];
				     int row2=0;
				     int blk2=0;
				     int blk2n=dimsize;
				     while (blk2<blk2n)
				       {
					 int col2=0;
					 int col2n=dims[ex2];
					 while (col2<col2n)
					   {
					     int sub2=0;
					     int sub2n=innersize;
					     while (sub2<sub2n)
					       {
						 int temppos=sub2+(col2+offs2)*innersize+blk2*sfacout*innersize;
						 
						 int o2e1= i32[o2e+row2];
						 int rownzcnt=i32[o2e+row2+1]-o2e1;
						 
						 int cpx=0;
						 int cpxn=rownzcnt;
						 while (cpx<cpxn) {
						   oi64[idxs+oi32[ptrs+temppos]+cpx] =
						     i64[evalidxs[ex2]+o2e1+cpx];
						   
						   cpx++;
						 }
						 
						 int cpc=0;
						 int cpcn=rownzcnt;
						 while (cpc<cpcn) 
						   {
						     of64[cofs+oi32[ptrs+temppos]+cpc] =
						       f64[evalcofs[ex2]+o2e1+cpc];
						     
						     cpc++;
						   }
						 
						 row2++;
						 
						 sub2++;
					       }
					     
					     col2++;
					   }
					 
					 blk2++;
				       }
				     
				     offs2+=dims[ex2];
				     ex2++;
				   }
			       }
			     else 
			       {
				 // fullsize is the product of the output extents; fewer stored elements than that
				 // makes the result sparse.
				 int fullsize=1;
				 int fsi=0;
				 int fsn=Dim;
				 while (fsi<fsn)
				   {
				     
				     fullsize *= i32[shp_l+fsi];
				     fsi++;
				   }
				 
				 
				 fullsize *= dimsum;
				 int fsj=Dim+1;
				 int fsjn=nd_l;
				 while (fsj<fsjn)
				   {
				     fullsize *= i32[shp_l+fsj];
				     fsj++;
				   }
				 
				 
				 bool issparse = (outf64 < fullsize);
				 
				 rs.Alloc_expr(outnd,outf64,outl64,issparse);
				 
				 int _ptrs        = rs.Ptr_base;
				 int _idxs        = rs.Nidxs_base;
				 // A dense result still gets a subscript array so the same copy code can run; it
				 // is popped at the end.
				 int _subs        = (!issparse) ? rs.Alloci64(outf64) : rs.Sp_base;
				 int _cofs        = rs.Cof_base;
				 int _bfix        = rs.Bfix_base;
				 int _shp = rs.Shape_base;
				 int cps=0;
				 int cpsn=nd_l;
				 while (cps<cpsn) 
				   {
				     rs.I32[_shp+cps] = i32[shp_l+cps];
				     cps++;
				   }
				 
				 rs.I32[_shp+Dim] = dimsum;
				 // Scratch on xs holds all inputs' indices, coefficients and constants
				 // concatenated in input order, then one new subscript and end pointer per
				 // element.
				 int xptrs  =                                 xs.Alloci32(outf64+1);
				 int xidxs  =                                 xs.Alloci64(outl64);
				 int xsubs  =                                 xs.Alloci64(outf64); 
				 int xcofs  =                                 xs.Allocf64(outl64);
				 int xbfix  =                                 xs.Allocf64(outf64);
				 int[] _ri32 = rs.I32;
				 long[] _ri64 = rs.I64;
				 double[] _rf64 = rs.F64;
				 int[] _xi32 = xs.I32;
				 long[] _xi64 = xs.I64;
				 double[] _xf64 = xs.F64;
				 int elemoff=0;
				 int nzoff=0;
				 int cpe=0;
				 int cpen=nexp;
				 while (cpe<cpen)
				   {
				     
				     Tools.Arraycopy(i64, evalidxs[cpe], _xi64, xidxs + nzoff, evalkl64[cpe]);
				     
				     Tools.Arraycopy(f64, evalcofs[cpe], _xf64, xcofs + nzoff, evalkl64[cpe]);
				     
				     Tools.Arraycopy(f64, evalbfix[cpe], _xf64, xbfix + elemoff, evalf64[cpe]);
				     
				     nzoff+=evalkl64[cpe];
				     elemoff+=evalf64[cpe];
				     
				     cpe++;
				   }
				 
				 _xi32[xptrs]=0;
				 int _xidxs_top=0;
				 int _xptrs_top=0;
				 int sbe=0;
				 int sben=nexp;
				 while (sbe<sben)
				   {
				     // Adding _xidxs_top, the count of terms already placed, turns each input's
				     // own pointers into positions in the concatenated index array.
				     int lclcolcount=dims[sbe];
				     int lclrowcount=lclcolcount*innersize;
				     int lclcolstride=innersize;
				     
				     // A sparse input's subscript splits into block s0, position s1 along Dim and
				     // inner part s2, then is rebuilt with the output extent and this input's
				     // offset. Example: extent 3 along Dim, innersize 1, dimsum 5 and offset 0
				     // turn subscript 4 into s0 1 and s1 1, giving 1*5+1 = 6.
				     if (evalmodei64[sbe])
				       for (int k=0;k<evalf64[sbe];k++)
					 { 
					   //convert subscripts 
					   
					   //these are subscripts into non-matrixified
					   //expression
					   long s0  =  i64[evalsubs[sbe]+k]/lclrowcount; 
					   long s1  =  (i64[evalsubs[sbe]+k]/lclcolstride)%lclcolcount; 
					   long s2  =  (i64[evalsubs[sbe]+k])%innersize; 
					   
					   // compute the new subscript
					   _xi64[xsubs+_xptrs_top] = ((s0*dimsum+s1+offs[sbe])*innersize+s2);
					   
					   _xi32[xptrs + _xptrs_top+1] = _xidxs_top + i32[evalptrs[sbe]+k+1];
					   
					   _xptrs_top++;
					 }
				     else
				       { 
					 // A dense input enumerates every position in row-major order, with offset2
					 // walking its elements.
					 int offset2=0;
					 int blk3=0;
					 int blk3n=dimsize;
					 while (blk3<blk3n)
					   {
					     int col3=0;
					     int col3n=lclcolcount;
					     while (col3<col3n)
					       {
						 int sub3=0;
						 int sub3n=innersize;
						 while (sub3<sub3n)
						   {
						     _xi64[xsubs+_xptrs_top]=
						       (blk3*dimsum+col3+offs[sbe])*innersize+sub3;

						     _xi32[xptrs+_xptrs_top+1]=
						       _xidxs_top+i32[evalptrs[sbe]+offset2+1];
						     _xptrs_top++;
						     offset2++;
						     
						     sub3++;
						   }
						 
						 col3++;
					       }
					     
					     blk3++;
					   }
					 
				       }
				     
				     _xidxs_top+=evalkl64[sbe];
				     sbe++;
				   }
			       
				 
				 // Along any Dim above zero the inputs interleave, so the concatenated subscripts
				 // are out of order. They are sorted by LSD radix sort: one stable counting sort
				 // per dimension from last to first on digit (subscript/_outmul[dim])%size,
				 // permuting element numbers between ix and ix2. yptr holds the largest extent
				 // plus one counters.
				 if (Dim>0)
				   {
				     int dimoutsz=0;
				     int mxi=0;
				     int mxn=outnd;
				     while (mxi<mxn) 
				       { 
					 if (dimoutsz<_ri32[_shp+mxi]) 
					   dimoutsz = _ri32[_shp+mxi];
					 
					 mxi++;
				       }
				     
				     // _outmul holds the row-major strides of the output shape.
				     long[]     _outmul = new  long[outnd];
				     _outmul[outnd-1]=1;
				     int omi=1;
				     int omn=outnd;
				     while (omi<omn)
				       {
					 _outmul[outnd-omi-1]=_outmul[outnd-omi]*_ri32[_shp+outnd-omi]; omi++; 
				       }
				     
				     
				     int  ix=xs.Alloci32(outf64);
					int ix2=xs.Alloci32(outf64);
				     int yptr =  xs.Alloci32(dimoutsz+1);
				     int[] _yi32 = xs.I32;
				     long[] _yi64 = xs.I64;
				     double[] _yf64 = xs.F64;
				     
				     // initialize to identity map    
				     int idi=0;
				     int idn=outf64;
				     while (idi<idn)
				       {
					 _yi32[ix+idi]=idi; idi++;
				       }
				     
				     // sort non-zeros by dimension 
				     int sdi=0;
				     int sdn=outnd;
				     while (sdi<sdn)
				       {
					 //major dimension switches from last to first
					 int dim=outnd-sdi-1;   
					 int size=_ri32[_shp+dim];
					 
					 // count nz in each level:
					 int zi=0;
					 int zn=size+1;
					 while (zi<zn)
					   {
					     _yi32[yptr+zi]=0; zi++;
					   }
					 
					 int cti=0;
					 int ctn=outf64;
					 while (cti<ctn)
					   {
					     int cell=_yi32[ix+cti];
					     long i=  (_yi64[xsubs + cell]/_outmul[dim])%size;
					     _yi32[(int)(yptr+i+1)]++;
					     cti++;
					   }
					 
					 // accumulate them
					 int aci=0;
					 int acn=size;
					 while (aci<acn)
					   {
					     _yi32[yptr+aci+1]+= _yi32[yptr+aci];
					     aci++;
					   }
					   
					 // write permutation to ix2 
					 int wpi=0;
					 int wpn=outf64;
					 while (wpi<wpn)
					   {
					     int cell=_yi32[ix+wpi];
					     long i=  (_yi64[xsubs + cell]/_outmul[dim])%size;
					     _yi32[ix2 + _yi32[(int) (yptr+i)]]=cell; 
					     _yi32[(int)(yptr+i)]++;
					     wpi++;
					   }
					 
					 // swap ix<->ix2
					 int tmp =ix; 
					 // After a pass the sorted order is in ix2; the swap makes it the input of the
					 // next pass.
					 ix=ix2; 
					 ix2=tmp;
					 sdi++;
				       }
				     
				     // ix contains the sorted permutation 
				     rs.I32[_ptrs+0]=0;
				     // Elements are copied in sorted order; each element's terms move with it, and
				     // its pointer range is rebuilt from its term count.
				     int j=0;
				     int fni=0;
				     int fnn=outf64;
				     while (fni<fnn)
				       {
					 int cell=_yi32[ix+fni];
					 int o2e1= _yi32[xptrs + cell];
					 int rownzcnt=_yi32[xptrs + cell+1]-o2e1;
					 rs.I32[_ptrs + fni+1]=rs.I32[_ptrs + fni]+rownzcnt; 
					 _rf64[_bfix + fni] = _yf64[xbfix + cell];
					 _ri64[_subs + fni] = _yi64[xsubs + cell];
					 int cpk=0;
					 int cpkn=rownzcnt;
					 while (cpk<cpkn)
					   {
					     _ri64[_idxs + j]   = _yi64[xidxs + o2e1]; 
					     _rf64[_cofs + j]   = _yf64[xcofs + o2e1]; 
					     cpk++; j++; o2e1++;
					   }
					 
					 fni++;
				       }
				     
				   }
				 else 
				   {
				     // needs only one pass
				     _ri32[_ptrs+0]=0;
				     // Along Dim zero each subscript is the input's own plus offs times innersize,
				     // so input order already gives ascending subscripts.
				     int j=0;
				     int opi=0;
				     int opn=outf64;
				     while (opi<opn)
				       {
					 int o2e1= _xi32[xptrs + opi];
					 int rownzcnt=_xi32[xptrs +opi+1]-o2e1;
					 _ri32[_ptrs + opi+1] = _ri32[_ptrs + opi]+rownzcnt; 
					 _rf64[_bfix + opi] = _xf64[xbfix + opi];
					 _ri64[_subs + opi] = _xi64[xsubs + opi];
					 int cpm=0;
					 int cpmn=rownzcnt;
					 while (cpm<cpmn)
					   {
					     _ri64[_idxs + j]   = _xi64[xidxs + o2e1]; 
					     _rf64[_cofs + j]   = _xf64[xcofs + o2e1]; 
					     cpm++; j++; o2e1++;
					   }
					 
					 opi++;
				       }
				     
				   }
				 
				 // The subscript array allocated for a dense result is dropped, and the xs scratch
				 // is released.
				 if (!issparse) 
				   rs.Popi64(outf64);
				 
				 xs.Clear();
			       }
			 }
			}
      
  // get shape
  private static int[] Getshape (Expression[] es, int dim)
			{
			 // Example: shapes [2,3] and [2,5] on dim 1 give [2,8]; shapes [2,3] and [2,3] on dim
			 // 2 give [2,3,2]. All inputs need the same number of dimensions and equal extents
			 // everywhere except at dim.
			 if (es.Length==0) 
			   throw new LengthError("Cannot stack empty list");
			 
			 if (es.Length==1) 
			   return es[0].GetShape();
			 
			 int pos=0;
			 int first=0;
			 int last=es.Length;
			 int[][] shapes=new int[last<=first?0:last-first][];
			 int src;
			 for (src=first;src<last;src++)
			   {
			     
			     shapes[pos]=es[src].GetShape();
			     pos++;
			   }
			 
			 int[][] s=shapes;
			 int[] e=s[0];
			 int l=e.Length;
			 
			 int si=1;
			 int sn=s.Length;
			 while (si<sn)
			   {
			     
			     if (l!=s[si].Length) 
			       throw new  DimensionError("Mismatching expression dimensions");
			     
			     int lo=0;
			     int lon=dim;
			     while (lo<lon)
			       {
				 
				 if (e[lo]!=s[si][lo])
				   throw new  DimensionError("mismatching expression dimensions");
				 
				 lo++;
			       }
			     
			     int hi=dim+1;
			     int hin=l;
			     while (hi<hin)
			       {
				 
				 if (e[hi]!=s[si][hi]) 
				   throw new  DimensionError("mismatching expression dimensions");
				 
				 hi++;
			       }
			     
			     si++;
			   }
			 if (dim==l) 
			   { 
			     // new dimension
			     int[] rs = new  int[l+1];
			     int ci=0;
			     int cn=l;
			     while (ci<cn) 
			       {
				 rs[ci]=e[ci];
				 ci++;
			       }
			     
			     rs[l]=s.Length;
			     return rs;
			   }
			 else 
			   {
			     // The first input's shape array is updated in place with the summed extent.
			     int[] rs = e;
			     int ai=1;
			     int an=s.Length;
			     while (ai<an) 
			       {
				 rs[dim]+=s[ai][dim]; 
				 ai++;
			       }
			     
			     return rs;
			   }
			}
  
  public override String ToString ()
			{
			 
			 // The text reads ExprStack(dim=D,[e0,e1,...]), using each input's own ToString.
			 StringBuffer buf =
			   new StringBuffer().
			   A("ExprStack(dim=").
			   A(Dim).
			   A(",[").
			   A((Exprs[0]).ToString());
			 
			 int ei=1;
			 int en=Exprs.Length;
			 while (ei<en) 
			   {
			     
			     buf.A(",").
			       A((Exprs[ei]).ToString());
			     ei++;
			   }
			 
			 StringBuffer sb=buf; 
			 
			 sb.A("])");
			 
			 return sb.ToString();
			}
	}
} // end of file
