#pragma warning disable 1591
#pragma warning disable 0168
using System;
using System.IO;
using System.Runtime.InteropServices;
namespace evnerel
{
   /// <summary>
   /// Models an optimization task.
   /// </summary>
   public partial class Task : IDisposable
   {
      /// <summary>
      /// Native task pointer. It defaults to IntPtr.Zero; the out task argument of the make import
      /// is where a real pointer comes from, and that value is what the task-taking imports below
      /// expect as their first argument.
      /// </summary>
      private IntPtr native_task;
      private int numcbs;
      /// <summary>
      /// These three callback references are held in fields so the objects stay reachable for as
      /// long as the task instance itself is reachable, independent of any local variable at the
      /// registration site.
      /// </summary>
      private Progress pgsCB;
      private DataCallback dataCB;
      private ItgSolutionCallback itgsolCB;
      /// <summary>
      /// Managed streams held by the task. The stream link import below takes an IntPtr handle and
      /// a StreamCBType per streamtype, and a GCHandle from strmHandle converted with
      /// GCHandle.ToIntPtr is the kind of value that argument can carry.
      /// </summary>
      private Stream[] strmCB;
      /// <summary>
      /// GCHandles are not released by the garbage collector. Each allocated entry must be freed
      /// with Free, or its target stays alive and the handle slot leaks for the life of the
      /// process.
      /// </summary>
      private GCHandle[] strmHandle;
      /// <summary>
      /// Single handle for the stream callback function. A delegate handed to native code as a
      /// function pointer has to remain reachable as long as native code may call it, and a
      /// collected delegate makes the next call crash.
      /// </summary>
      private GCHandle strmFuncHandle;
      /// <summary>
      /// Handle paired with the generic callback registration. It is released separately from
      /// callbackFuncHandle, so freeing one does not release the other.
      /// </summary>
      private GCHandle callbackHandle;
      /// <summary>
      /// Keeps the delegate given to putcallbackfunc reachable; without it, only native code would
      /// hold the function pointer and the garbage collector could reclaim the delegate between
      /// calls.
      /// </summary>
      private GCHandle callbackFuncHandle;
      /// <summary>
      /// Scratch arrays whose element types match the out values of getdouinf, getintinf and
      /// getlintinf: 8-byte double, 4-byte int and 8-byte long. They are declared here with
      /// iinf_data and liinf_data.
      /// </summary>
      private double[] dinf_data;
      private int[] iinf_data;
      private long[] liinf_data;
      /// <summary>
      /// Handle to a managed object, convertible to an IntPtr with GCHandle.ToIntPtr. Native code
      /// can store that value and pass it back, and GCHandle.FromIntPtr then recovers the object;
      /// it stays valid only until Free is called.
      /// </summary>
      private GCHandle task_handle;
      /// <summary>
      /// Handle for an exception callback function. Like the other function handles, it has to be
      /// freed only after native code can no longer invoke the callback.
      /// </summary>
      private GCHandle exceptioncb_fun_handle;
      private Response response_obj;
      /// <summary>
      /// Delegate of the type putresponsefunc expects. Holding it in a field keeps the garbage
      /// collector from reclaiming it while native code still holds the marshaled function pointer.
      /// </summary>
      private ResponseCallbackType responseFuncHandle;

      //
      // The 64 bit EVNEREL API uses a number of 64 bit integer arguments such
      // as MSKint64t etc. Applications running under .NET can only access these
      // data by using the attribute [MarshalAs(UnmanagedType.I8)].
      //
      // The native API also uses MSKint32t, which can handled wihout attributes
      // (while MarshalAs(UnmanagedType.I4) is equally valid,
      // it is not necessary as this is .NET default).
      //
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
      MSK_XX_getlasterror64
      (
       IntPtr            task,
       out rescode   lastrescode,
       [MarshalAs(UnmanagedType.U8)] ulong maxlen,
       [MarshalAs(UnmanagedType.U8)] out ulong msglen,
       Byte []   msg
      );

      /// <summary>
      /// Hands native code a response delegate and an opaque IntPtr handle. The delegate is
      /// marshaled to a native function pointer for this call, so the managed delegate must stay
      /// referenced, as responseFuncHandle allows, for as long as it may be invoked.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
      MSK_XX_putresponsefunc
      (
        IntPtr                    task,
	ResponseCallbackType responsefunc,
	IntPtr        handle
      );

      /// <summary>
      /// Takes a stream kind, an opaque IntPtr handle and a StreamCBType delegate. The delegate
      /// becomes a native function pointer and the handle passes through untouched, so both must
      /// stay valid while the link is in place.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
      MSK_XX_linkfunctotaskstream
      (
       IntPtr         task,
       streamtype whichstream,
       IntPtr handle,
       StreamCBType func
      );

      /// <summary>
      /// Returns a plain int rather than an rescode, so callers compare a number instead of an enum
      /// value; it takes only the task and the stream kind, matching the link call above.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern int
      MSK_XX_unlinkfuncfromtaskstream
      (
       IntPtr         task,
       streamtype whichstream
      );

      /// <summary>
      /// Also returns int rather than rescode. The CallbackType delegate is converted to a function
      /// pointer for the call, so the managed delegate must remain referenced as long as native
      /// code may invoke it.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern int
	MSK_XX_putcallbackfunc
	(
	 IntPtr       task,
	 CallbackType   cb,
	 IntPtr handle
	);

      // Task allocation and deallocation
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode MSK_XX_maketask(
			    IntPtr env,
                                    int maxnumcon,
				    int maxnumvar,
				    out IntPtr task);

      /// <summary>
      /// Takes the task pointer by ref, so native code can overwrite the caller's variable; passing
      /// the field itself lets any value written back replace it in place.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode MSK_XX_deletetask(ref IntPtr task);

      /// <summary>
      /// Declared unsafe because of the void* argument, so the assembly must be compiled with
      /// unsafe code enabled. It returns nothing, so no status is available to check after the
      /// call.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private unsafe static extern void MSK_XX_freetask(IntPtr task, void *mem);


      // Converts the error code from the response handler, which is a native int,
      // to an rescodetype.
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	MSK_XX_getresponseclass(rescode r, out rescodetype rc);

      /// <summary>
      /// Produces a second native task pointer through out IntPtr, a separate value from
      /// native_task that is not stored in any field by this declaration.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	MSK_XX_clonetask(IntPtr task, out IntPtr clonedtask);

      /// <summary>
      /// Besides the task, it takes only a streamtype, sent as a 32-bit integer. No out parameter
      /// carries results back, so the chosen stream is its output channel.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	private static extern rescode
	MSK_XX_analyzeproblem(
			      IntPtr task,
			      [MarshalAs(UnmanagedType.I4)] streamtype        whichstream);

      /// <summary>
      /// Same shape as analyzeproblem with an extra nametype; MarshalAs I4 forces both enums to
      /// 32-bit integers on the native side.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	private static extern rescode
	MSK_XX_analyzenames(
			    IntPtr task,
			    [MarshalAs(UnmanagedType.I4)] streamtype        whichstream,
			    [MarshalAs(UnmanagedType.I4)] nametype     nametype);

      /// <summary>
      /// A soltype selects the solution and a streamtype the output; both cross as 32-bit integers,
      /// and only the status code returns.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	private static extern rescode
	MSK_XX_analyzesolution(
			       IntPtr task,
			       [MarshalAs(UnmanagedType.I4)] streamtype  whichstream,
			       [MarshalAs(UnmanagedType.I4)] soltype        whichsol);

      /// <summary>
      /// The int[] is passed as a pointer to its first element with no length, so it must already
      /// be as long as native code expects. Because int is blittable, the marshaler pins the array
      /// and native writes land directly in it.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	private static extern rescode
	MSK_XX_initbasissolve(
			      IntPtr task,
			      [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []          basis);

      /// <summary>
      /// numnz goes by ref: the caller's value is read on entry and may be replaced on return, so
      /// it should be read back after the call. sub and val are pinned arrays writable by native
      /// code, and transp is a 32-bit integer flag.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	private static extern rescode
	MSK_XX_solvewithbasis(
			      IntPtr task,
			      [MarshalAs(UnmanagedType.I4)] int           transp,
			      ref int         numnz,
			      [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []          sub,
			      [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []         val);

      /// <summary>
      /// Two doubles come back through out parameters, so no buffers need sizing beforehand.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	private static extern rescode
	MSK_XX_basiscond(
			 IntPtr task,
			 out Double   nrmbasis,
			 out Double   nrminvbasis);

      /// <summary>
      /// num is a 32-bit count. An extern method performs no argument checking, so a negative num
      /// reaches native code unchanged and is reported, if at all, through the rescode.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	private static extern rescode
	MSK_XX_appendcons(IntPtr task, 
			  [MarshalAs(UnmanagedType.I4)] int           num);

      /// <summary>
      /// Same shape as appendcons; num is the 32-bit count of items to add.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	private static extern rescode
	MSK_XX_appendvars(IntPtr task, 
			  [MarshalAs(UnmanagedType.I4)] int           num);

      /// <summary>
      /// num and subset describe one list: native code gets the count and a bare pointer, so subset
      /// must hold at least num entries.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	private static extern rescode
	MSK_XX_removecons(IntPtr task,
			  [MarshalAs(UnmanagedType.I4)] int           num,
			  [MarshalAs(UnmanagedType.LPArray,ArraySubType = UnmanagedType.I4)] int []          subset);

      /// <summary>
      /// Same layout as removecons; subset must hold at least num 32-bit indices.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	private static extern rescode
	MSK_XX_removevars(IntPtr task,
			  [MarshalAs(UnmanagedType.I4)] int           num,
			  [MarshalAs(UnmanagedType.LPArray,ArraySubType = UnmanagedType.I4)] int []         subset);
      /// <summary>
      /// Same count-plus-pointer layout as removevars, with subset holding at least num indices.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	private static extern rescode
	MSK_XX_removebarvars(IntPtr task,
			  [MarshalAs(UnmanagedType.I4)] int           num,
			  [MarshalAs(UnmanagedType.LPArray,ArraySubType = UnmanagedType.I4)] int []          subset);

      /// <summary>
      /// Follows the removal pattern above: a 32-bit num and a pinned int array of at least that
      /// many entries.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	private static extern rescode
	MSK_XX_removecones(IntPtr task,
			  [MarshalAs(UnmanagedType.I4)] int num,
			  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int [] subset);

      /// <summary>
      /// dim is a bare pointer paired with num, so it must hold at least num 32-bit values; no
      /// length travels with it.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
              private static extern rescode
                MSK_XX_appendbarvars(IntPtr task,
                                     [MarshalAs(UnmanagedType.I4)] int num,
                                     [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[] dim);

      /// <summary>
      /// [In] on submem states the indices only travel into native code; for a blittable int[] the
      /// array is pinned either way. conepar is a plain double and nummem the count that sizes
      /// submem.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
      MSK_XX_appendcone(IntPtr task,
                        [MarshalAs(UnmanagedType.I4)] conetype ct,
                        Double conepar,
                        [MarshalAs(UnmanagedType.I4)] int nummem,
                        [In]  int[]     submem);

      /// <summary>
      /// Takes a single int j in place of appendcone's submem array, so no index array needs to be
      /// built; j and nummem are both 32-bit.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
      MSK_XX_appendconeseq(IntPtr task,
                        [MarshalAs(UnmanagedType.I4)] conetype ct,
                        Double conepar,
                        [MarshalAs(UnmanagedType.I4)] int nummem,
                        [MarshalAs(UnmanagedType.I4)] int j);

      /// <summary>
      /// ct, conepar and nummem are parallel arrays paired with num, plus one j. None has a
      /// MarshalAs attribute, so each uses its element type's default array marshaling.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
      MSK_XX_appendconesseq(IntPtr task,
                            [MarshalAs(UnmanagedType.I4)] int num,
                            conetype[] ct,
                            Double[] conepar,
                            int[] nummem,
                            [MarshalAs(UnmanagedType.I4)] int j);

      /// <summary>
      /// lower and finite are ints sent as 32-bit integers, so a caller holding C# bools must
      /// convert them to numbers; value is a plain double.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	private static extern rescode
	MSK_XX_chgconbound(IntPtr task,
			   [MarshalAs(UnmanagedType.I4)] int         i,  
			   [MarshalAs(UnmanagedType.I4)] int         lower,
			   [MarshalAs(UnmanagedType.I4)] int         finite,
			   double                       value);

      /// <summary>
      /// Variable counterpart of chgconbound, with the same int flags and double value, selected by
      /// j.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	private static extern rescode
	MSK_XX_chgvarbound(IntPtr task,
			   [MarshalAs(UnmanagedType.I4)] int         j,
			   [MarshalAs(UnmanagedType.I4)] int         lower,
			   [MarshalAs(UnmanagedType.I4)] int         finite,
			   double                       value);

      /// <summary>
      /// One coefficient read by row i and column j through an out double; no buffer is involved.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	private static extern rescode
	MSK_XX_getaij(IntPtr task,
		      [MarshalAs(UnmanagedType.I4)] int           i,
		      [MarshalAs(UnmanagedType.I4)] int           j,
		      out double                  aij);

      /// <summary>
      /// Counts inside a region given by four 32-bit bounds. The result is an out int, unlike the
      /// 64-bit slice counts further down.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	private static extern rescode
	MSK_XX_getapiecenumnz(IntPtr task,
			      [MarshalAs(UnmanagedType.I4)] int           firsti,
			      [MarshalAs(UnmanagedType.I4)] int           lasti,
			      [MarshalAs(UnmanagedType.I4)] int           firstj,
			      [MarshalAs(UnmanagedType.I4)] int           lastj,
			      out int         numnz );

      /// <summary>
      /// Returns a count through out int that can size the subj and valj arrays passed to getacol.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	private static extern rescode
	MSK_XX_getacolnumnz(IntPtr task,
			    [MarshalAs(UnmanagedType.I4)] int           i,
			    out int         nzj);

      /// <summary>
      /// nzj is out, so the call reports a count rather than receiving a capacity. subj and valj
      /// carry no length, so sizing them from getacolnumnz first keeps them large enough.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	private static extern rescode
	MSK_XX_getacol(IntPtr task,
		       [MarshalAs(UnmanagedType.I4)] int           j,
		       out int         nzj,
		       [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []          subj,
		       [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []       valj);

      /// <summary>
      /// maxnumnz, sent as 64-bit, is the only size information native code gets for sub and val,
      /// and surp goes by ref so the call may change it. ptrb and ptre hold 8-byte entries, so 1000
      /// columns need 8000 bytes for each.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	private static extern rescode
	MSK_XX_getacolslice64(IntPtr task,
			      [MarshalAs(UnmanagedType.I4)] int                   first,
			      [MarshalAs(UnmanagedType.I4)] int                   last,
			      [MarshalAs(UnmanagedType.I8)] long                 maxnumnz,
			      ref long                surp, 
			      [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)] long []             ptrb,
			      [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)] long []             ptre,
			      [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []              sub,
			      [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          val);


      /// <summary>
      /// Row counterpart of getacolnumnz; the out int can size subi and vali for getarow.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	private static extern rescode
	MSK_XX_getarownumnz(IntPtr task,
			    [MarshalAs(UnmanagedType.I4)] int           i,
			    out int         nzi);
      
      /// <summary>
      /// Row counterpart of getacol. nzi comes back through out, and subi and vali must already be
      /// big enough, since only their pointers cross.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	private static extern rescode
	MSK_XX_getarow(IntPtr task,
		       [MarshalAs(UnmanagedType.I4)] int           i,
		       out int         nzi,
		       [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []          subi,
		       [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []       vali);

      
      /// <summary>
      /// Gives a 64-bit count through out long, the same width as the maxnumnz argument of
      /// getacolslice64, so the value can be passed on without narrowing.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	private static extern rescode
	MSK_XX_getacolslicenumnz64(IntPtr task,
				   [MarshalAs(UnmanagedType.I4)] int         first,	
				   [MarshalAs(UnmanagedType.I4)] int         last,
				   out long   numnz);

      /// <summary>
      /// Row counterpart of getacolslicenumnz64; its long result matches maxnumnz of
      /// getarowslice64.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	private static extern rescode
	MSK_XX_getarowslicenumnz64(IntPtr task,
				   [MarshalAs(UnmanagedType.I4)] int firsti,
				   [MarshalAs(UnmanagedType.I4)] int lasti,
				   out long numnz);



      /// <summary>
      /// Mirror of getacolslice64 for rows, with 64-bit ptrb and ptre, a by-ref surp and pinned sub
      /// and val buffers sized by maxnumnz.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	private static extern rescode
	MSK_XX_getarowslice64(IntPtr task,
			      [MarshalAs(UnmanagedType.I4)] int           first,
			      [MarshalAs(UnmanagedType.I4)] int           last,
			      [MarshalAs(UnmanagedType.I8)] long         maxnumnz,
			      ref long        surp,
			      [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)] long []             ptrb,
			      [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)] long []             ptre,
			      [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []              sub,
			      [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          val);

      /// <summary>
      /// Triplet form: subi, subj and val are three parallel arrays in place of the ptrb/ptre pair.
      /// maxnumnz is 64-bit and surp goes by ref, as in the slice calls.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	private static extern rescode
	MSK_XX_getarowslicetrip(IntPtr task,
                                [MarshalAs(UnmanagedType.I4)] int                 first,
                                [MarshalAs(UnmanagedType.I4)] int                 last,
                                [MarshalAs(UnmanagedType.I8)] long                maxnumnz,
                                ref long                       surp,
                                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []              subi,
                                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []              subj,
                                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []              val);
      
      /// <summary>
      /// Same signature as getarowslicetrip, so a call site can switch between row and column
      /// triplets by name alone; the buffers follow the same sizing rules.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
		private static extern rescode
	MSK_XX_getacolslicetrip(IntPtr task,
                                [MarshalAs(UnmanagedType.I4)] int                 first,
                                [MarshalAs(UnmanagedType.I4)] int                 last,
                                [MarshalAs(UnmanagedType.I8)] long                maxnumnz,
                                ref long                       surp,
                                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []              subi,
                                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []              subj,
                                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []              val);

      /// <summary>
      /// Three outs, a boundkey and two doubles, for constraint i; no arrays are involved.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	private static extern rescode
	MSK_XX_getconbound(IntPtr task,
			   [MarshalAs(UnmanagedType.I4)] int         i,
			   out boundkey                 bk,
			   out Double                   bl,
			   out Double                   bu);
  
      /// <summary>
      /// Variable counterpart of getconbound with the same three outs.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	private static extern rescode
	MSK_XX_getvarbound(IntPtr task,
			   [MarshalAs(UnmanagedType.I4)] int         i,
			   out boundkey                 bk,
			   out Double                   bl,
			   out Double                   bu);

      /// <summary>
      /// bk, bl and bu are parallel output arrays; only pointers reach native code, so the caller
      /// sizes them from first and last. ArraySubType I4 makes each key occupy 4 bytes.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	private static extern rescode
	MSK_XX_getconboundslice(IntPtr               task,
				[MarshalAs(UnmanagedType.I4)] int                  first,
				[MarshalAs(UnmanagedType.I4)] int                  last,
				[MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] boundkey []        bk,
				[MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          bl,
				[MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          bu);
      
      /// <summary>
      /// Variable counterpart of getconboundslice with identical array marshaling.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	private static extern rescode
	MSK_XX_getvarboundslice(IntPtr               task,
				[MarshalAs(UnmanagedType.I4)] int         first,
				[MarshalAs(UnmanagedType.I4)] int         last,
				[MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] boundkey []        bk,
				[MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          bl,
				[MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          bu);

      /// <summary>
      /// Single objective coefficient for index j through out double.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
      MSK_XX_getcj(IntPtr task,
		       [MarshalAs(UnmanagedType.I4)] int           j,
		       out double                  cj);

      /// <summary>
      /// c carries no length and nothing else in the call tells native code how big it is, so the
      /// caller must size it before the call.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
      MSK_XX_getc(IntPtr task, 
		  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []           c);

      /// <summary>
      /// One double through out; no index is needed.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	 private static extern rescode
	 MSK_XX_getcfix
	 (
	  IntPtr            task,
	  out double   cfix
	  );

      /// <summary>
      /// Returns type, parameter and member count through outs and fills submem. getconeinfo below
      /// returns the same three values without the array, so it can size submem first.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	 private static extern rescode
	 MSK_XX_getcone
	 (
	  IntPtr            task,
	  [MarshalAs(UnmanagedType.I4)] int         k,
	  out conetype ct,
	  out double   conepar,
	  out int      nummem,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int [] submem
	  );

      /// <summary>
      /// Same three outs as getcone without the submem buffer, so it can be called to learn nummem
      /// before allocating.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	 private static extern rescode
	 MSK_XX_getconeinfo
	 (
	  IntPtr            task,
	  [MarshalAs(UnmanagedType.I4)] int         k,
	  out conetype ct,
	  out double   conepar,
	  out int      nummem
	  );

      /// <summary>
      /// subj and c are parallel and both need num elements, because num is the only length that
      /// crosses.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_getclist(IntPtr task,
			 [MarshalAs(UnmanagedType.I4)] int         num,
			 [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[] subj,
			 [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double[]  c);

      /// <summary>
      /// Slice form: c is a bare pointer whose length the caller derives from first and last.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
      MSK_XX_getcslice(IntPtr task,
		       [MarshalAs(UnmanagedType.I4)] int           first,
		       [MarshalAs(UnmanagedType.I4)] int           last,
		       [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double [] c);

      /// <summary>
      /// whichdinf is sent as a 32-bit integer and the answer returns as out double, the element
      /// type of dinf_data.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
      MSK_XX_getdouinf(IntPtr task,
		       [MarshalAs(UnmanagedType.I4)] dinfitem     whichdinf,
		       out double                 dvalue);

      /// <summary>
      /// Reads one floating-point parameter by enum through out double.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
      MSK_XX_getdouparam(IntPtr task,
			 [MarshalAs(UnmanagedType.I4)] dparam     param,
			 out double               parvalue);

      /// <summary>
      /// soltype selects the solution; the value returns through out double.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
      MSK_XX_getdualobj(IntPtr           task,
			[MarshalAs(UnmanagedType.I4)] soltype     whichsol,
			out double               dualobj);

      // for information 
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 1) */ MSK_XX_getinfindex
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] inftype     infitemtype,
	  Byte[] infitemname,
	  out int      infitem
	  );
      /// <summary>
      /// Counterpart of getdouinf for 32-bit integer items, matching iinf_data's element type.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 2) */ MSK_XX_getintinf
	 (
	  IntPtr            task,
	  [MarshalAs(UnmanagedType.I4)] iinfitem whichiinf,
	  out int      ivalue
	  );

      /// <summary>
      /// Counterpart for 64-bit items: the value comes back as out long, matching liinf_data.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
      MSK_XX_getlintinf
      (
       IntPtr            task,
       [MarshalAs(UnmanagedType.I4)] liinfitem whichliinf,
       out long    ivalue
      );      

      /// <summary>
      /// Reads an integer parameter by enum into an out int.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 2a ) */ MSK_XX_getintparam (
			     IntPtr            task,
			     [MarshalAs(UnmanagedType.I4)] iparam     param,
			     out int           parvalue);

      /// <summary>
      /// Returns a 64-bit value through out long.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 3) */ MSK_XX_getmaxnumanz64
	 (
	  IntPtr         task,
	  out long maxnumanz
	  );

      /// <summary>
      /// Returns a 32-bit count through out int.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 4) */ MSK_XX_getmaxnumcon
	 (
	  IntPtr       task,
	  out int maxnumcon
	  );

      /// <summary>
      /// Same shape as getmaxnumcon, returning a 32-bit value.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 5) */ MSK_XX_getmaxnumvar
	 (
	  IntPtr       task,
	  out int maxnumvar
	  );


      /// <summary>
      /// The out int length is what sizes the buffer for getbarvarname below, which otherwise has
      /// no way to learn a size.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
        private static extern rescode
        /* 5a)*/  MSK_XX_getbarvarnamelen
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] int i,
	  out int   len
	  );
      
      /// <summary>
      /// The Byte[] crosses as a pinned pointer with no length, so sizename is the only size native
      /// code learns. CharSet does not convert byte arrays, so the caller decodes the returned
      /// bytes.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
        private static extern rescode
         /* 5b)*/ MSK_XX_getbarvarname
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] int     i,
	  [MarshalAs(UnmanagedType.I4)] int     sizename,
	  Byte[]         name
	  );
      
      /// <summary>
      /// Name lookup with the name as caller-encoded bytes. No string conversion happens, so
      /// encoding and any terminator in somename are the caller's responsibility; asgn and index
      /// come back together.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
        private static extern rescode
        /* 5c)*/  MSK_XX_getbarvarnameindex(
					   IntPtr     task,
					   Byte[]     somename,
					   out int asgn,
					   out int index);

      /// <summary>
      /// Parallel inputs: subj with num entries, a byte-encoded format, dims with ndims entries and
      /// sp as 64-bit values. num and ndims are the only lengths that cross.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 6) */ MSK_XX_generatevarnames
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] int           num,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []            subj,
	  Byte[]         format,
	  [MarshalAs(UnmanagedType.I4)] int           ndims,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []            dims,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)] long []           sp
	  );

      /// <summary>
      /// Same layout as generatevarnames with subi as the index list.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 7) */ MSK_XX_generateconnames
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] int         num,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []          subi,
	  Byte[]         format,
	  [MarshalAs(UnmanagedType.I4)] int         ndims,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []          dims,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)] long []           sp
	  );

      /// <summary>
      /// Same layout again, with subk holding num indices.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 7a) */ MSK_XX_generateconenames
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] int         num,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []          subk,
	  Byte[]         format,
	  [MarshalAs(UnmanagedType.I4)] int         ndims,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []          dims,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)] long []           sp
	  );

      /// <summary>
      /// Name passes as a Byte[] the caller has already encoded; no string marshaling applies.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 8) */ MSK_XX_putconname
	 (
	  IntPtr        task,
	  [MarshalAs(UnmanagedType.I4)] int         i,
	  Byte[]        name
	  );

      /// <summary>
      /// Variable counterpart of putconname with the same byte-buffer argument.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 9) */ MSK_XX_putvarname
	 (
	  IntPtr        task,
	  [MarshalAs(UnmanagedType.I4)] int         j,
	  Byte[]        name
	  );

      /// <summary>
      /// Same index-plus-bytes shape, with j as the index.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 10) */ MSK_XX_putconename(IntPtr task,
			     [MarshalAs(UnmanagedType.I4)] int         j,
			     Byte[]       name);

      /// <summary>
      /// Same byte-buffer setter shape for index j.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
        /* 10a) */ MSK_XX_putbarvarname
         (
          IntPtr        task,
          [MarshalAs(UnmanagedType.I4)] int         j,
          Byte[]        name
          );

      /// <summary>
      /// Out int length that sizes the buffer passed to getvarname.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 11 */ MSK_XX_getvarnamelen
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] int     i,
	  out int   len
	  );


      /// <summary>
      /// sizename tells native code how much room name has; a buffer shorter than sizename lets
      /// native code write past the array.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 12 */ MSK_XX_getvarname
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] int     j,
	  [MarshalAs(UnmanagedType.I4)] int     sizename,
	  Byte[]         name
	  );

      /// <summary>
      /// Length query paired with getconname below.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 14 */ MSK_XX_getconnamelen
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] int     i,
	  out int   len
	  );


      /// <summary>
      /// Same sizing rule as getvarname: name must hold at least sizename bytes.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 15 */ MSK_XX_getconname
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] int           i,
	  [MarshalAs(UnmanagedType.I4)] int           sizename,
	  Byte[]         name
	  );

      /// <summary>
      /// Lookup by encoded name; both results return through outs.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 16 */ MSK_XX_getconnameindex
	 (
	  IntPtr     task,
	  Byte[]     somename,
	  out int    asgn,
	  out int    index
	  );

      /// <summary>
      /// Variable counterpart of getconnameindex with identical marshaling.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
        private static extern rescode
        /* 17 */ MSK_XX_getvarnameindex
        (
         IntPtr     task,
         Byte[]     somename,
         out int    asgn,
         out int    index
         );

      /// <summary>
      /// Length query paired with getconename below.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 18 */ MSK_XX_getconenamelen
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] int     i,
	  out int   len
	  );


      /// <summary>
      /// name must be at least sizename bytes long, taken from getconenamelen.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 19 */ MSK_XX_getconename
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] int           i,
	  [MarshalAs(UnmanagedType.I4)] int           sizename,
	  Byte[]         name
	  );

      /// <summary>
      /// Same two-out lookup shape as the other name-index calls.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 20 */ MSK_XX_getconenameindex(
				  IntPtr      task,
                                  Byte[]      somename,
                                  out int asgn,
                                  out int index);
      /// <summary>
      /// Returns a 32-bit count. getnumanz64 below returns through a long, which holds counts above
      /// int.MaxValue (2,147,483,647) that an int would not.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 21) */ MSK_XX_getnumanz
	 (
	  IntPtr    task,
	  out int  numanz
	  );

      /// <summary>
      /// 64-bit version of the count above, declared out long.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 21a) */ MSK_XX_getnumanz64
	 (
	  IntPtr    task,
	  out long numanz
	  );      
      
      /// <summary>
      /// Count through out int.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 22) */ MSK_XX_getnumcon
	 (
	  IntPtr     task,
	  out int numcon
	  );
      
      /// <summary>
      /// Count through out int.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 22a) */ MSK_XX_getnumcone
	 (
	  IntPtr     task,
	  out int numcone
	  );

      
      /// <summary>
      /// Count for cone k through out int, usable as the size of getcone's submem.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 22a) */ MSK_XX_getnumconemem
	 (
	  IntPtr     task,
	  [MarshalAs(UnmanagedType.I4)] int k,
	  out int nummem
	  );

      /// <summary>
      /// Count through out int.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 23) */ MSK_XX_getnumintvar
	 (
	  IntPtr     task,
	  out int numintvar
	  );
      
      /// <summary>
      /// partype, a 32-bit enum, selects which parameter kind is counted.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 24) */ MSK_XX_getnumparam
	 (
	  IntPtr           task,
	  [MarshalAs(UnmanagedType.I4)] parametertype partype,
	  out int          numparam
	  );
      /// <summary>
      /// Count for index k returned as 64-bit, matching the 64-bit capacity argument of getqconk64.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 25) */ MSK_XX_getnumqconknz64
	 (
	  IntPtr task,
	  [MarshalAs(UnmanagedType.I4)] int  k,
	  out long numqcnz
	  );

      /// <summary>
      /// 64-bit count that can feed maxnumqonz of getqobj64.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 26) */ MSK_XX_getnumqobjnz64
	 (
	  IntPtr          task,
	  out long  numqonz
	  );

      /// <summary>
      /// Count through out int.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 27) */ MSK_XX_getnumvar
	 (
	  IntPtr      task,
	  out int     numvar
	  );
    
      /// <summary>
      /// Count through out int.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 27a) */ MSK_XX_getnumbarvar
	 (
	  IntPtr      task,
	  out int     numbarvar
	  );

      /// <summary>
      /// Capacity through out int.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 27b) */ MSK_XX_getmaxnumbarvar
	 (
	  IntPtr      task,
	  out int     maxnumbarvar
	  );

      /// <summary>
      /// Dimension of item j returned as int.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 27c) */ MSK_XX_getdimbarvarj
	 (
	  IntPtr      task,
	  [MarshalAs(UnmanagedType.I4)] int           j,
	  out int     dimbarvarj
	  );

      /// <summary>
      /// Unlike the int dimension above, this value comes back as a 64-bit long, matching the
      /// slicesize arguments of the bar slice getters.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 27d) */ MSK_XX_getlenbarvarj
	 (
	  IntPtr      task,
	  [MarshalAs(UnmanagedType.I4)] int           j,
	  out long lenbarvarj
	  );
     

      /// <summary>
      /// sizeobjname bounds objname, and getobjnamelen below supplies the length to allocate.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 27e) */ MSK_XX_getobjname
	 (
	  IntPtr           task,
	  [MarshalAs(UnmanagedType.I4)] int                     sizeobjname,
	  Byte[] objname);
      
      /// <summary>
      /// Length query for the objective name, declared after the fetch it sizes.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 27f) */ MSK_XX_getobjnamelen(IntPtr task,
				  out int   len);

      /// <summary>
      /// soltype selects the solution; the value returns as out double.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 28) */ MSK_XX_getprimalobj
	 (
	  IntPtr            task,
	  [MarshalAs(UnmanagedType.I4)] soltype    whichsol,
	  out double primalobj);

      /// <summary>
      /// Enum result through an out parameter.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 29) */ MSK_XX_getprobtype
	 (
	  IntPtr         task,
	  out problemtype probtype
	  );
      
      /// <summary>
      /// qcsurp goes by ref and numqcnz by out. maxnumqcnz, 64-bit, is the only capacity given for
      /// the parallel arrays qcsubi, qcsubj and qcval, and getnumqconknz64 can provide it.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 30) */ MSK_XX_getqconk64
	 (
	  IntPtr     task,
	  [MarshalAs(UnmanagedType.I4)] int         k,
	  [MarshalAs(UnmanagedType.I8)] long       maxnumqcnz,
	  ref long        qcsurp,
	  out long        numqcnz,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[]      qcsubi,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[]      qcsubj,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double[]   qcval
	  );     
      /// <summary>
      /// Objective counterpart of getqconk64. qosurp is by ref, numqonz is out, and maxnumqonz
      /// sizes the three parallel arrays.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 31) */ MSK_XX_getqobj64
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I8)] long maxnumqonz,
	  ref long   qosurp,
	  out  long   numqonz,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[]   qosubi,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[]   qosubj,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double[]qoval);
      
      /// <summary>
      /// One entry by i and j through out double.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 31a) */ MSK_XX_getqobjij
	 (
	  IntPtr      task,
	  [MarshalAs(UnmanagedType.I4)] int       i,
	  [MarshalAs(UnmanagedType.I4)] int       j,
	  out double qoij
	  );

      /// <summary>
      /// Fills eleven arrays in one call, three stakey arrays and eight double arrays, with prosta
      /// and solsta through outs. None carries a length, so each must be sized before the call.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 32) */ MSK_XX_getsolution
	 (
	  IntPtr           task,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  out prosta   prosta,
	  out solsta   solsta,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] stakey[]       skc,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] stakey[]       skx,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] stakey[]       skn,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          xc,   
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          xx,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          y,   
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          slc,  
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          suc,  
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          slx, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          sux,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          snx
	  );

      /// <summary>
      /// Returns only the solution status for whichsol, avoiding the eleven buffers of getsolution.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 33) */ MSK_XX_getsolsta
	 (
	  IntPtr           task,
	  [MarshalAs(UnmanagedType.I4)] soltype  whichsol,
	  out solsta   solsta
	  );
      
      /// <summary>
      /// Returns only the problem status for whichsol.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 34) */ MSK_XX_getprosta
	 (
	  IntPtr           task,
	  [MarshalAs(UnmanagedType.I4)] soltype  whichsol,
	  out prosta prosta
	  );
      
      /// <summary>
      /// One stakey array filled for whichsol; the caller sizes it.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 35) */ MSK_XX_getskc
	 (
	  IntPtr            task,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] stakey[]        skc
	  );

      /// <summary>
      /// Same as getskc for the skx array.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 36) */ MSK_XX_getskx
	 (
	  IntPtr            task,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] stakey[]        skx
	  );

      /// <summary>
      /// Same single-array pattern for skn.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 37) */ MSK_XX_getskn
	 (
	  IntPtr            task,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] stakey[]        skn
	  );

      /// <summary>
      /// One double array for whichsol, sized by the caller.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 38) */ MSK_XX_getxc
	 (
	  IntPtr            task,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          xc
	  );
      
      /// <summary>
      /// Single-array getter; the buffer must be allocated beforehand.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 39) */ MSK_XX_getxx
	 (
	  IntPtr          task,
	  [MarshalAs(UnmanagedType.I4)] soltype whichsol,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []        xx
	  );

      /// <summary>
      /// Single-array getter for y.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 40) */ MSK_XX_gety
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] soltype whichsol,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []        y
	  );

      /// <summary>
      /// Single-array getter for slc.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 41) */ MSK_XX_getslc
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] soltype whichsol,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []        slc
	  );

      /// <summary>
      /// Single-array getter for suc.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 42) */ MSK_XX_getsuc
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] soltype whichsol,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []        suc
	  );

      /// <summary>
      /// Single-array getter for slx.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 43) */ MSK_XX_getslx
	 (
	  IntPtr          task,
	  [MarshalAs(UnmanagedType.I4)] soltype whichsol,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []        slx
           );

      /// <summary>
      /// Single-array getter for sux.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 44) */ MSK_XX_getsux
	 (
	  IntPtr          task,
	  [MarshalAs(UnmanagedType.I4)] soltype whichsol,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []       sux
	  );

      /// <summary>
      /// Single-array getter for snx.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 45) */ MSK_XX_getsnx
	 (
	  IntPtr           task,
	  [MarshalAs(UnmanagedType.I4)] soltype whichsol,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []        snx
	  );


      /// <summary>
      /// Slice variant of getskc. first and last are 32-bit and the array must already span the
      /// range.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 45) */ MSK_XX_getskcslice
	 (
	  IntPtr           task,
	  [MarshalAs(UnmanagedType.I4)] soltype whichsol,
	  [MarshalAs(UnmanagedType.I4)] int     first,
	  [MarshalAs(UnmanagedType.I4)] int     last,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] stakey[]    skc
	  );

      /// <summary>
      /// Slice variant of getskx with the same sizing rule.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 46) */ MSK_XX_getskxslice
	 (
	  IntPtr           task,
	  [MarshalAs(UnmanagedType.I4)] soltype whichsol,
	  [MarshalAs(UnmanagedType.I4)] int     first,
	  [MarshalAs(UnmanagedType.I4)] int     last,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] stakey[]    skx
	  );

      /// <summary>
      /// Slice getter. whichsol comes first, then first and last, then the output buffer.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	MSK_XX_getxcslice
	 (
	  IntPtr              task,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.I4)] int         first,
	  [MarshalAs(UnmanagedType.I4)] int         last, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          xc
	  );      
      
      /// <summary>
      /// Slice getter for xx.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 54) */ MSK_XX_getxxslice
	 (
	  IntPtr           task,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.I4)] int         first,
	  [MarshalAs(UnmanagedType.I4)] int         last, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          xx
	  );      

      /// <summary>
      /// Slice getter for y.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 55) */ MSK_XX_getyslice
	 (
	  IntPtr           task,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.I4)] int         first,
	  [MarshalAs(UnmanagedType.I4)] int         last, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          y
	  );

      /// <summary>
      /// Slice getter for slc.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 56) */ MSK_XX_getslcslice
	 (
	  IntPtr           task,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.I4)] int         first,
	  [MarshalAs(UnmanagedType.I4)] int         last, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          slc
	  );

      /// <summary>
      /// Slice getter for suc.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 57) */ MSK_XX_getsucslice
	 (
	  IntPtr        task,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.I4)] int         first,
	  [MarshalAs(UnmanagedType.I4)] int         last, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []         suc
	  );

      /// <summary>
      /// Slice getter for slx.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 58) */ MSK_XX_getslxslice
	 (
	  IntPtr           task,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.I4)] int         first,
	  [MarshalAs(UnmanagedType.I4)] int         last, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []        slx
	  );

      /// <summary>
      /// Slice getter for sux.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 59) */ MSK_XX_getsuxslice
	 (
	  IntPtr           task,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.I4)] int         first,
	  [MarshalAs(UnmanagedType.I4)] int         last, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []        sux
	  );
      
      /// <summary>
      /// Slice getter for snx.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 60) */ MSK_XX_getsnxslice
	 (
	  IntPtr          task,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.I4)] int         first,
	  [MarshalAs(UnmanagedType.I4)] int         last, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []         snx
	  );


	/* 60a) */
	[DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
        private static extern rescode MSK_XX_getbarxj
	 (
	  IntPtr           task,
          [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
          [MarshalAs(UnmanagedType.I4)] int         j, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []        barxj
	  );


	/*
	 60 b)
	 */
	[DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
        private static extern rescode MSK_XX_getbarxslice	 
 	 (
	 
	  IntPtr           task,
          [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
          [MarshalAs(UnmanagedType.I4)] int         first, 
	  [MarshalAs(UnmanagedType.I4)] int         last,
	  [MarshalAs(UnmanagedType.I8)] long        slicesize,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []        barxslice);

	/*
	 60c)
	 */
	[DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
        private static extern rescode MSK_XX_getbarsj
	 (
	  IntPtr           task,
          [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
          [MarshalAs(UnmanagedType.I4)] int         j, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          barsj
	  );

	/*
	 60d)
	 */
	[DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
        private static extern rescode MSK_XX_getbarsslice
	 (
	  IntPtr          task,
          [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
          [MarshalAs(UnmanagedType.I4)] int         first, 
	  [MarshalAs(UnmanagedType.I4)] int         last,
	  [MarshalAs(UnmanagedType.I8)] long        slicesize,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          barsslice);

        /* 61 setter */
        [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
          private static extern rescode MSK_XX_putskc
	 (
	  IntPtr         task,
          [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] stakey[]    skc
	  );

        /// <summary>
        /// Setter mirror of getskx. The same pointer marshaling applies, but native code reads the
        /// array, so it must already hold the values.
        /// </summary>
        [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	  private static extern rescode MSK_XX_putskx
	 (
	  IntPtr           task,
          [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] stakey[]   skx
	  );

        /// <summary>
        /// Writes xc for whichsol from a caller-filled double array.
        /// </summary>
        [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	  private static extern rescode MSK_XX_putxc
	 (
	  IntPtr              task,
          [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          xc
	  );

        /// <summary>
        /// Writes xx from a caller-filled array.
        /// </summary>
        [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	  private static extern rescode MSK_XX_putxx
	 (
	  IntPtr          task,
          [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []        xx
	  );

        /// <summary>
        /// Writes y from a caller-filled array.
        /// </summary>
        [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	  private static extern rescode MSK_XX_puty
	 (
	  IntPtr         task,
          [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []        y
	  );

        /// <summary>
        /// Writes slc.
        /// </summary>
        [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	  private static extern rescode MSK_XX_putslc
	 (
	  IntPtr         task,
          [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []        slc
	  );

        /// <summary>
        /// Writes suc.
        /// </summary>
        [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	  private static extern rescode MSK_XX_putsuc
	 (
	  IntPtr         task,
          [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []        suc
	  );

        /// <summary>
        /// Writes slx.
        /// </summary>
        [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	  private static extern rescode MSK_XX_putslx
	 (
	  IntPtr          task,
          [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []        slx
	  );

        /// <summary>
        /// Writes sux.
        /// </summary>
        [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	  private static extern rescode MSK_XX_putsux
	 (
	  IntPtr          task,
          [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double [] sux
	  );

        /// <summary>
        /// Writes snx for whichsol; the array parameter is named sux in this declaration.
        /// </summary>
        [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	  private static extern rescode MSK_XX_putsnx
	 (
	  IntPtr           task,
          [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []        sux
	  );

        /// <summary>
        /// Slice setter; the array supplies values for the range given by first and last.
        /// </summary>
        [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	  private static extern rescode MSK_XX_putskcslice
	 (
	  IntPtr           task,
          [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
          [MarshalAs(UnmanagedType.I4)] int         first,
          [MarshalAs(UnmanagedType.I4)] int         last,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] stakey[]    skc
	  );

        /// <summary>
        /// Slice setter for skx with the same range-sized array.
        /// </summary>
        [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	  private static extern rescode MSK_XX_putskxslice
	 (
	  IntPtr           task,
          [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
          [MarshalAs(UnmanagedType.I4)] int         first,
          [MarshalAs(UnmanagedType.I4)] int         last,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] stakey[]    skx
	  );

        /// <summary>
        /// Slice setter for xc.
        /// </summary>
        [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	  private static extern rescode MSK_XX_putxcslice
	 (
	  IntPtr              task,
          [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
          [MarshalAs(UnmanagedType.I4)] int         first,
          [MarshalAs(UnmanagedType.I4)] int         last, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          xc
	  );      
      
        /// <summary>
        /// Slice setter for xx.
        /// </summary>
        [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	  private static extern rescode MSK_XX_putxxslice
	 (
	  IntPtr           task,
          [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
          [MarshalAs(UnmanagedType.I4)] int         first,
          [MarshalAs(UnmanagedType.I4)] int         last, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          xx
	  );      

        /// <summary>
        /// Slice setter for y.
        /// </summary>
        [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
        private static extern rescode MSK_XX_putyslice
	 (
	  IntPtr           task,
          [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
          [MarshalAs(UnmanagedType.I4)] int         first,
          [MarshalAs(UnmanagedType.I4)] int         last, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          y
	  );

        /// <summary>
        /// Slice setter for slc.
        /// </summary>
        [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
        private static extern rescode MSK_XX_putslcslice
	 (
	  IntPtr           task,
          [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
          [MarshalAs(UnmanagedType.I4)] int         first,
          [MarshalAs(UnmanagedType.I4)] int         last, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          slc
	  );

      /// <summary>
      /// Slice setter for suc.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode MSK_XX_putsucslice
	 (
	  IntPtr        task,
          [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
          [MarshalAs(UnmanagedType.I4)] int         first,
          [MarshalAs(UnmanagedType.I4)] int         last, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []         suc
	  );

      /// <summary>
      /// Slice setter for slx.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
        private static extern rescode MSK_XX_putslxslice
	 (
	  IntPtr           task,
          [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
          [MarshalAs(UnmanagedType.I4)] int         first,
          [MarshalAs(UnmanagedType.I4)] int         last, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []        slx
	  );

      /// <summary>
      /// Slice setter for sux.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
        private static extern rescode MSK_XX_putsuxslice
	 (
	  IntPtr           task,
          [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
          [MarshalAs(UnmanagedType.I4)] int         first,
          [MarshalAs(UnmanagedType.I4)] int         last, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []        sux
	  );
      
      /// <summary>
      /// Slice setter for snx.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
        private static extern rescode MSK_XX_putsnxslice
	 (
	  IntPtr          task,
          [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
          [MarshalAs(UnmanagedType.I4)] int         first,
          [MarshalAs(UnmanagedType.I4)] int         last, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []         snx
	  );

      /// <summary>
      /// Writes the values for index j from barxj, whose length the caller must match.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
        private static extern rescode MSK_XX_putbarxj
	 (
	  IntPtr           task,
          [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
          [MarshalAs(UnmanagedType.I4)] int         j, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []        barxj
	  );

      /// <summary>
      /// Counterpart of putbarxj for barsj, marshaled the same way.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	 /*
	   65 a)
	   */
	private static extern rescode MSK_XX_putbarsj
	 (
	  IntPtr           task,
          [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
          [MarshalAs(UnmanagedType.I4)] int         j, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          barsj
	  );


      /// <summary>
      /// sub lists num indices and viol receives values for them; both arrays need at least num
      /// elements.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_getpviolcon
	 (
	  IntPtr              task,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.I4)] int         num,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[]           sub,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          viol
	  );
      
      /// <summary>
      /// Same layout as getpviolcon, applied to variables.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_getpviolvar
	 (
	  IntPtr              task,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.I4)] int         num,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[]           sub,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          viol
	  );      

      /// <summary>
      /// Same num/sub/viol layout.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_getpviolbarvar
	 (
	  IntPtr              task,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.I4)] int         num,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[]           sub,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          viol
	  );      

      /// <summary>
      /// Same num/sub/viol layout for cones.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_getpviolcones
	 (
	  IntPtr              task,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.I4)] int         num,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[]           sub,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          viol
	  );
      
      /// <summary>
      /// Same layout for constraints; like getpviolcon, but under a different entry point.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 67) */ MSK_XX_getdviolcon
	 (
	  IntPtr              task,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.I4)] int         num,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[]           sub,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          viol
	  );

      /// <summary>
      /// Same layout for variables.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 68) */ MSK_XX_getdviolvar
	 (
	  IntPtr              task,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.I4)] int         num,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[]           sub,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          viol
	  );

      /// <summary>
      /// Same num/sub/viol layout.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 69) */ MSK_XX_getdviolbarvar
	 (
	  IntPtr              task,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.I4)] int         num,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[]           sub,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          viol
	  );

      /// <summary>
      /// Same num/sub/viol layout for cones.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
        /* 70) */ MSK_XX_getdviolcones
	 (
	  IntPtr              task,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.I4)] int         num,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[]           sub,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          viol
	  );

      /// <summary>
      /// Eleven out doubles in a fixed order. They are positional, so swapping two at a call site
      /// still compiles but mixes up the values silently.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 71) */ MSK_XX_getsolutioninfo
	 (
	  IntPtr           task,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  out double pobj,
	  out double pviolcon,
	  out double pviolvar,
	  out double pviolbarvar,
	  out double pviolcone,
	  out double pviolitg,
	  out double dobj,
	  out double dviolcon,
	  out double dviolvar,
	  out double dviolbarvar,
	  out double dviolcone
	  );
      
      /// <summary>
      /// Seven out doubles for whichsol; as above, argument order alone decides which value lands
      /// where.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 72) */ MSK_XX_getdualsolutionnorms
	 (
	  IntPtr           task,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  out double nrmy,
	  out double nrmslc,
	  out double nrmsuc,
	  out double nrmslx,
	  out double nrmsux,
	  out double nrmsnx,
	  out double nrmbars
	  );

      /// <summary>
      /// Three out doubles for whichsol.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode

	 /* 73) */ MSK_XX_getprimalsolutionnorms
	 (
	  IntPtr           task,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  out double nrmxc,
	  out double nrmxx,
	  out double nrmbarx
	  );

      /// <summary>
      /// solitem picks the quantity, and values must span first to last, because no length crosses.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_getsolutionslice
	 (
	  IntPtr              task,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.I4)] solitem     solitem,
	  [MarshalAs(UnmanagedType.I4)] int         first,
	  [MarshalAs(UnmanagedType.I4)] int         last,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          values
	  );
      /// <summary>
      /// Range form: redcosts is a bare pointer the caller sizes from first and last.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 73a) */ MSK_XX_getreducedcosts
	 (
	  IntPtr           task,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.I4)] int         first,
	  [MarshalAs(UnmanagedType.I4)] int         last,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double[]  redcosts
	  );

      /// <summary>
      /// maxlen bounds the parvalue buffer and len returns through out. getstrparamlen below gives
      /// the length first.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 74) */ MSK_XX_getstrparam
	 (
	  IntPtr              task,
	  [MarshalAs(UnmanagedType.I4)] sparam      param,
	  [MarshalAs(UnmanagedType.I4)] int         maxlen,
	  out int        len,
	  Byte[]     parvalue
	  );

      /// <summary>
      /// Length query for a string parameter, used to size the getstrparam buffer.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 75) */ MSK_XX_getstrparamlen
	 (
	  IntPtr           task,
	  [MarshalAs(UnmanagedType.I4)] sparam      param,
	  out int   len
	  );

      /// <summary>
      /// Length query for the task name.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 76) */ MSK_XX_gettasknamelen
	 (
	  IntPtr          task,
	  out int   len
	  );

      /// <summary>
      /// sizetaskname is the only size native code learns for taskname.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 75) */ MSK_XX_gettaskname
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] int         sizetaskname,
	  Byte[]     taskname
	  );

      /// <summary>
      /// One variabletype through out for j.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 78) */ MSK_XX_getvartype
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] int             j,
	  out variabletype vartype
	  );

      /// <summary>
      /// subj and vartype are parallel arrays of num elements; ArraySubType I4 sends 4 bytes per
      /// entry.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 78) */ MSK_XX_getvartypelist
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] int                num,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[] subj,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] variabletype[] vartype
	  );

      /// <summary>
      /// Bulk input in one call: sizes, c with cfix, the matrix as aptrb, aptre, asub and aval with
      /// 32-bit offsets, then bound keys and bounds for both sides. The caller makes the array
      /// lengths agree with numcon and numvar.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
       private static extern rescode
	 /* 79) */ MSK_XX_inputdata
	 (
	  IntPtr  task, 
	  [MarshalAs(UnmanagedType.I4)] int maxnumcon, 
	  [MarshalAs(UnmanagedType.I4)] int maxnumvar, 
	  [MarshalAs(UnmanagedType.I4)] int numcon, 
	  [MarshalAs(UnmanagedType.I4)] int numvar, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []c, 
	  double cfix, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []aptrb, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []aptre, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []asub, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []aval, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] boundkey[] bkc, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double [] blc, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []buc, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] boundkey[] bkx, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double [] blx, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double [] bux);

      /// <summary>
      /// Same argument list as inputdata except that aptrb and aptre are long arrays marshaled as
      /// I8. Offsets above int.MaxValue fit, and each entry takes 8 bytes instead of 4.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 79) */ MSK_XX_inputdata64
	 (
	  IntPtr  task, 
	  [MarshalAs(UnmanagedType.I4)] int maxnumcon, 
	  [MarshalAs(UnmanagedType.I4)] int maxnumvar, 
	  [MarshalAs(UnmanagedType.I4)] int numcon, 
	  [MarshalAs(UnmanagedType.I4)] int numvar, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []c, 
	  double cfix, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)] long []aptrb, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)] long []aptre, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []asub, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []aval, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] boundkey[] bkc, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double [] blc, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []buc, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] boundkey[] bkx, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double [] blx, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double [] bux);

      /// <summary>
      /// Parameter name as caller-encoded bytes; the matching enum returns through out.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 82) */ MSK_XX_isdouparname
	 (
	  IntPtr        task,
	  Byte[]    parname,
	  out dparam  param
	  );

      /// <summary>
      /// Same as isdouparname for integer parameters.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 83) */ MSK_XX_isintparname
	 (
	  IntPtr        task,
	  Byte[]    parname,
	  out iparam  param
	  );

      /// <summary>
      /// Same lookup shape for string parameters.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 84) */ MSK_XX_isstrparname
	 (
	  IntPtr        task,
	  Byte[]    parname,
	  out sparam   param
	  );

      /// <summary>
      /// append is an int flag sent as 32-bit, and the file name is a caller-encoded Byte[].
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 85) */ MSK_XX_linkfiletotaskstream
	 (
	  IntPtr            task,
	  [MarshalAs(UnmanagedType.I4)] streamtype whichstream,
	  Byte[]    filename,
	  [MarshalAs(UnmanagedType.I4)] int        append
	  );

      /// <summary>
      /// Four weight arrays, each passed as a bare pointer; only the caller ensures they have the
      /// right lengths.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 85a) */ MSK_XX_primalrepair
	 (
	  IntPtr              task,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          wlc,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          wuc,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          wlx,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          wux
	  );

      /// <summary>
      /// Takes only the task pointer and returns a status.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 82) */ MSK_XX_toconic
	 (
	  IntPtr        task
	  );

      /// <summary>
      /// Two status values: the return rescode and trmcode through out. They are separate, so a
      /// successful return does not by itself describe trmcode.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	 private static extern rescode
	 MSK_XX_optimizetrm
	 (
	  IntPtr                task,
	  out rescode trmcode
	  );


      /// <summary>
      /// Takes only the task pointer and returns a status.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 93) */ MSK_XX_commitchanges
         (
	  IntPtr          task
	  );


      /// <summary>
      /// double[] with no MarshalAs still crosses as a pointer to its first element. The array
      /// needs room for the value native code writes.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 81) */ MSK_XX_getatruncatetol
	 (
	  IntPtr        task,
	  double   []tolzero
	  );

      /// <summary>
      /// Passes the tolerance as a plain double, unlike the array form of the getter above.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 83) */ MSK_XX_putatruncatetol
	 (
	  IntPtr        task,
	  double    tolzero
	  );

      /// <summary>
      /// Writes a single coefficient at row i, column j.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 77) */ MSK_XX_putaij
	 (
	  IntPtr          task,
	  [MarshalAs(UnmanagedType.I4)] int    i,
	  [MarshalAs(UnmanagedType.I4)] int    j,
	  double aij
	  );

      /// <summary>
      /// num is 64-bit to match the native signature, and subi, subj and valij are parallel arrays
      /// that must each hold num entries.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 78) */ MSK_XX_putaijlist64
	 (
	  IntPtr               task,
	  [MarshalAs(UnmanagedType.I8)] long  num,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[] subi,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[] subj,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double[] valij
	  );

      /// <summary>
      /// subj and valj must hold nzj entries, since that count is the only length sent.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	 private static extern rescode
	 /* 94) */ MSK_XX_putacol
	 (
	  IntPtr              task,
	  [MarshalAs(UnmanagedType.I4)] int           j,
	  [MarshalAs(UnmanagedType.I4)] int           nzj,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[]           subj,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double[]           valj
	  );
      
      /// <summary>
      /// Row counterpart of putacol: nzi sizes subi and vali.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	 private static extern rescode
	 /* 95) */ MSK_XX_putarow
	 (
	  IntPtr          task,
	  [MarshalAs(UnmanagedType.I4)] int           i,
	  [MarshalAs(UnmanagedType.I4)] int           nzi,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[]           subi,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double[]          vali
	  );      
      
      /// <summary>
      /// num is 32-bit but ptrb and ptre are 64-bit arrays of num entries each; asub and aval carry
      /// the entries they refer to.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	 private static extern rescode
	 /* 96) */ MSK_XX_putarowlist64
	 (
	  IntPtr          task,
	  [MarshalAs(UnmanagedType.I4)] int           num,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[]           sub,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)] long []             ptrb,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)] long []             ptre,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[]           asub,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double[]          aval
	  );


      /// <summary>
      /// Column counterpart of putarowlist64 with identical widths.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	 private static extern rescode
	 /* 96) */ MSK_XX_putacollist64
	 (
	  IntPtr           task,
	  [MarshalAs(UnmanagedType.I4)] int            num,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []          sub,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)] long []         ptrb,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)] long []         ptre,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []          asub,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []       aval
	  );

      /// <summary>
      /// num is 64-bit and sub is a long array, the same width as the out long idx returned by
      /// appendsparsesymmat, so returned indices can be stored here without narrowing.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	 private static extern rescode
         /* 70a)*/ MSK_XX_putbaraij(
          IntPtr          task,
	  [MarshalAs(UnmanagedType.I4)] int           i,
	  [MarshalAs(UnmanagedType.I4)] int           j,
	  [MarshalAs(UnmanagedType.I8)] long           num,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)] long []            sub,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          weights
	  );
      /// <summary>
      /// subi and subj are int arrays of num entries, while alphaptrb, alphaptre and matidx use
      /// 64-bit elements; weights pairs with matidx.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]

	 private static extern rescode
         MSK_XX_putbaraijlist
	 (
	  IntPtr          task,
	  [MarshalAs(UnmanagedType.I4)] int num,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[]           subi,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[]           subj,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)] long []           alphaptrb,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)] long []           alphaptre,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)] long []            matidx,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          weights
	  );

      /// <summary>
      /// Row-list form: ptrb and ptre are 64-bit offsets over subj, nummem and matidx are 64-bit
      /// arrays, and weights is parallel to matidx.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	private static extern rescode
	 /* 70c)*/ MSK_XX_putbararowlist
	 (
	  IntPtr          task,
	  [MarshalAs(UnmanagedType.I4)] int           num,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[]           subi,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)] long[]           ptrb,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)] long[]           ptre,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[]           subj,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)] long[]          nummat,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)] long[]          matidx,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          weights
	  );

      /// <summary>
      /// 64-bit count through out long.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	 private static extern rescode
	 /* 66b)*/ MSK_XX_getnumbarcnz
	 (
	  IntPtr          task,
	  out long nz
          
	  );

      /// <summary>
      /// 64-bit count through out long.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	 private static extern rescode
	 /* 66c)*/ MSK_XX_getnumbaranz
	 (
	  IntPtr          task,
	  out long nz
	  );
      
      /// <summary>
      /// maxnumnz states the capacity of idxj and numnz returns through out. getnumbarcnz above
      /// gives a value to size idxj.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	 private static extern rescode
         /* 69d */             MSK_XX_getbarcsparsity
	 (
	  IntPtr          task,
	  [MarshalAs(UnmanagedType.I8)] long maxnumnz,
	  out long numnz,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)] long []           idxj
	  );

      /// <summary>
      /// Same capacity-plus-out pattern; getnumbaranz can size idxij.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	 private static extern rescode
         /* 69e */MSK_XX_getbarasparsity
	 (
	  IntPtr          task,
	  [MarshalAs(UnmanagedType.I8)] long maxnumnz,
	  out long numnz,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)] long []           idxij
	  );

      /// <summary>
      /// Returns num for idx, the count that sizes sub and weights in getbarcidx.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
        private static extern rescode
         /* 69f */          MSK_XX_getbarcidxinfo
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I8)] long idx,
	  out long num
	  );

      /// <summary>
      /// Returns j for idx through out int.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	 private static extern rescode
         /* 69g */MSK_XX_getbarcidxj
	 (
	  IntPtr          task,
	  [MarshalAs(UnmanagedType.I8)] long idx,
	  out int j
	  );

      /// <summary>
      /// Combines the two previous queries with the sub and weights buffers. maxnum is their
      /// capacity, and getbarcidxinfo supplies the num to size them.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	 private static extern rescode
         /* 69h */MSK_XX_getbarcidx
	 (
	  IntPtr          task,
	  [MarshalAs(UnmanagedType.I8)] long idx,
	  [MarshalAs(UnmanagedType.I8)] long maxnum,
	  out int j,
	   out long num,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)] long []           sub,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []         weights
	  );

      /// <summary>
      /// Returns num for idx, sizing sub and weights for getbaraidx.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	 private static extern rescode
         /* 69i */MSK_XX_getbaraidxinfo
	 (
	  IntPtr         task,
	   [MarshalAs(UnmanagedType.I8)]long idx,
	  out long num
	  );

      /// <summary>
      /// Returns i and j for idx through two outs.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
	 private static extern rescode
         /* 69j */MSK_XX_getbaraidxij
	 (
	  IntPtr          task,
	  [MarshalAs(UnmanagedType.I8)] long idx,
	  out int i,
	  out int j
	  );
      
      /// <summary>
      /// Like getbarcidx with both i and j; maxnum caps sub and weights.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
        private static extern rescode
         /* 69k */   MSK_XX_getbaraidx
	 (
	  IntPtr          task,
	  [MarshalAs(UnmanagedType.I8)] long idx,
	  [MarshalAs(UnmanagedType.I8)] long maxnum,
	  out int i,
	  out int j,
	  out long num,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)] long []           sub,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []         weights
	  );

      /// <summary>
      /// 64-bit count that can size the four arrays of getbarcblocktriplet.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
        private static extern rescode
         /*69l)      */             MSK_XX_getnumbarcblocktriplets
	 (
	  IntPtr         task,
	  out long num
	  );

      /// <summary>
      /// Four parallel arrays of num entries: three int index arrays and one double array.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
        private static extern rescode
         //69m)      
       MSK_XX_putbarcblocktriplet
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I8)] long num,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []subj,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []subk,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []subl,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []valjkl
	  );

      /// <summary>
      /// maxnum caps the four buffers and num returns through out.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
        private static extern rescode
	  //69n)      
MSK_XX_getbarcblocktriplet
	  (
	   IntPtr         task,
	   [MarshalAs(UnmanagedType.I8)] long maxnum,
	   out long num,
	   [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []subj,
	   [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []subk,
	   [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int [] subl,
	   [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double[] valjkl
	   );

      /// <summary>
      /// Five parallel arrays of num entries: four int index arrays and one double array.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
        private static extern rescode
	 //69o)      
MSK_XX_putbarablocktriplet
	  (
	   IntPtr         task,
	   [MarshalAs(UnmanagedType.I8)] long num,
	   [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []subi,
	   [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []subj,
	   [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []subk,
	   [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []subl,
	   [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []valijkl
	   );
      /// <summary>
      /// 64-bit count that can size the five arrays of getbarablocktriplet.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
        private static extern rescode
	  //69p)      
MSK_XX_getnumbarablocktriplets
	  (
	   IntPtr         task,
	   out long num
	   );

      /// <summary>
      /// maxnum caps the five buffers; num returns through out.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
        private static extern rescode
	 //69q)      
MSK_XX_getbarablocktriplet
	  (
	   IntPtr         task,
	   [MarshalAs(UnmanagedType.I8)] long maxnum,
	   out long num,
	   [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []subi,
	   [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []subj,
	   [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []subk,
	   [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []subl,
	   [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []valijkl
	   );


     
      /// <summary>
      /// One constraint's key and two bounds as scalars.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 98) */ MSK_XX_putconbound
	 (
	  IntPtr          task,
	  [MarshalAs(UnmanagedType.I4)] int       i,
	  [MarshalAs(UnmanagedType.I4)] boundkey bkc,
	  double   blc,
	  double   buc
	  );

      /// <summary>
      /// sub, bkc, blc and buc are parallel, each with num entries.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 99) */ MSK_XX_putconboundlist
	 (
	  IntPtr              task,
	  [MarshalAs(UnmanagedType.I4)] int             num,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[]           sub,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] boundkey[]     bkc,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double[]          blc,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double[]          buc
	  );

      /// <summary>
      /// One bound key and two doubles apply across the num indices in sub, so sub is the only
      /// array.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
         /* 99a) */ MSK_XX_putconboundlistconst
	 (
	  IntPtr              task,
	  [MarshalAs(UnmanagedType.I4)] int       num,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []        sub,
	  [MarshalAs(UnmanagedType.I4)] boundkey bkc,
	  double               blc,
	  double               buc
	  );

      /// <summary>
      /// Slice setter: bk, bl and bu must span first to last.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 100) */ MSK_XX_putconboundslice
	 (
	  IntPtr                  task,
	  [MarshalAs(UnmanagedType.I4)] int         first,
	  [MarshalAs(UnmanagedType.I4)] int         last,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] boundkey[]    bk,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double [] bl,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double [] bu
	  ); 

      /// <summary>
      /// Scalar key and bounds for a whole range, avoiding arrays entirely.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
         /* 100) */ MSK_XX_putconboundsliceconst
	 (
	  IntPtr               task,
	  [MarshalAs(UnmanagedType.I4)] int    first,
	  [MarshalAs(UnmanagedType.I4)] int    last,
          [MarshalAs(UnmanagedType.I4)] boundkey bkc,
	  double blc,
	  double buc
	  );

      /* 101 */
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_putvarbound
	 (
	  IntPtr            task,
	  [MarshalAs(UnmanagedType.I4)] int           j,
	  [MarshalAs(UnmanagedType.I4)] boundkey     bkx,
	  double   blx,
	  double   bux
	  );
      
      /// <summary>
      /// Variable counterpart of putconboundlist with four parallel arrays of num entries.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_putvarboundlist
	 (
	  IntPtr    task,
	  [MarshalAs(UnmanagedType.I4)] int          num,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []           sub,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] boundkey []     bkx,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []           blx,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []           bux
	  );
      /// <summary>
      /// Shared key and bounds for the num indices in sub.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
         /* 101) */ MSK_XX_putvarboundlistconst

	 (
	  IntPtr           task,
	  [MarshalAs(UnmanagedType.I4)] int    num,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []    sub,
	  [MarshalAs(UnmanagedType.I4)] boundkey bk,
	  double blx,
	  double bux
	  );

      /// <summary>
      /// Slice setter for variables with three range-sized arrays.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 102 */ MSK_XX_putvarboundslice
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] int    first,
	  [MarshalAs(UnmanagedType.I4)] int    last,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] boundkey[]    bkx,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []   blx,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []   bux
	  );

      /// <summary>
      /// Scalar key and bounds applied over first to last.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 102).1 */ MSK_XX_putvarboundsliceconst
	 (
	  IntPtr          task,
	  [MarshalAs(UnmanagedType.I4)] int    first,
	  [MarshalAs(UnmanagedType.I4)] int    last,
	  [MarshalAs(UnmanagedType.I4)] boundkey bkx,
	  double blx,
	  double bux
	  );

      /// <summary>
      /// Single double, no index.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 103) */ MSK_XX_putcfix
	 (
	  IntPtr         task,
	  double   cfix
	  );

      /// <summary>
      /// One coefficient for j.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 105) */ MSK_XX_putcj
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] int           j,
	  double   cj
	  );

      /// <summary>
      /// objsense crosses as a 32-bit integer.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 105a) */ MSK_XX_putobjsense
	 (
	  IntPtr          task,
	  [MarshalAs(UnmanagedType.I4)] objsense sense 
	  );
      
      /// <summary>
      /// Reads the sense back through an out enum.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 105b) */ MSK_XX_getobjsense
	 (
	  IntPtr task,
	  out objsense sense
	  );
      
      /// <summary>
      /// subj and val are parallel with num entries.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 106) */ MSK_XX_putclist
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] int           num,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []            subj,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []            val
	  );
      
      /// <summary>
      /// slice must span first to last.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 106) */ MSK_XX_putcslice
	 (
	  IntPtr        task,
	  [MarshalAs(UnmanagedType.I4)] int          first,
	  [MarshalAs(UnmanagedType.I4)] int          last,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []           slice
	  );

      /// <summary>
      /// num is 64-bit and sub is a long array of indices with parallel weights, the same widths as
      /// putbaraij.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 107)*/ MSK_XX_putbarcj
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] int j,
	  [MarshalAs(UnmanagedType.I8)] long num,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)] long []            sub,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          weights
	  );

	/* 65) */
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 108) */ MSK_XX_putcone
	 (
	  IntPtr               task,
	  [MarshalAs(UnmanagedType.I4)] int              k,
	  [MarshalAs(UnmanagedType.I4)] conetype         ct,
	  double               conepar,
	  [MarshalAs(UnmanagedType.I4)] int              nummem,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []          submem);

    
      /// <summary>
      /// Returns a 64-bit idx through out, the width of the index arrays taken by putbaraij and
      /// putbarcj. subi, subj and valij are parallel with nz entries.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 99) */ MSK_XX_appendsparsesymmat
	 (
	  IntPtr         task,  
	  [MarshalAs(UnmanagedType.I4)] int    dim, 
	  [MarshalAs(UnmanagedType.I8)] long     nz, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []       subi, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []       subj, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double [] valij, 
	  out long idx);

      /// <summary>
      /// idx is a pinned long array rather than an out, so native writes land in it. dims and nz
      /// are per-matrix arrays of num entries.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_appendsparsesymmatlist
	 (
	  IntPtr         task,  
	  [MarshalAs(UnmanagedType.I4)] int    num, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []       dims, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)] long []     nz, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []      subi, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []      subj, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double [] valij, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)] long [] idx);


      /// <summary>
      /// Returns dimension, count and type for idx through three outs.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_getsymmatinfo
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I8)]  long idx, 
	  out int  dim, 
	  out long nz,
	  out symmattype type);

      /// <summary>
      /// Count through out long.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_getnumsymmat
	 (
	  IntPtr         task,
	  out long num);

      /// <summary>
      /// maxlen is the capacity of subi, subj and valij; getsymmatinfo's nz is the count to size
      /// them from.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_getsparsesymmat
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I8)] long idx,
	  [MarshalAs(UnmanagedType.I8)] long maxlen,   
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []       subi, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []       subj, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double [] valij);



      /// <summary>
      /// Sets a floating-point parameter by enum.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 115) */ MSK_XX_putdouparam
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] dparam     param ,
	  double parvalue
	  );
      
      /// <summary>
      /// Sets an integer parameter by enum, both sent as 32-bit.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 116) */ MSK_XX_putintparam
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] iparam     param,
	  [MarshalAs(UnmanagedType.I4)] int parvalue
	  );

      /// <summary>
      /// 32-bit capacity value.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /*117) */ MSK_XX_putmaxnumcon
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] int maxnumcon
	  );

      /// <summary>
      /// 32-bit capacity value.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 117) */ MSK_XX_putmaxnumcone
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] int maxnumcone
	  );

      /// <summary>
      /// Reads the value set by putmaxnumcone through an out int.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 118) */ MSK_XX_getmaxnumcone
	 (
	  IntPtr         task,
	  out int maxnumcone
	  );

      /// <summary>
      /// 32-bit capacity value.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /*  117)  */ MSK_XX_putmaxnumvar
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] int maxnumvar
	  );
      
      /// <summary>
      /// 32-bit capacity value.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /*  118)  */ MSK_XX_putmaxnumbarvar
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] int maxnumbarvar
	  );

      /// <summary>
      /// Capacity sent as a 64-bit long.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 119) */ MSK_XX_putmaxnumanz
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I8)] long maxnumanz
	  );      
      
      
      /// <summary>
      /// Capacity sent as a 64-bit long.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 120) */ MSK_XX_putmaxnumqnz
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I8)]   long maxnumqnz
	  );

      /// <summary>
      /// 64-bit read counterpart of putmaxnumqnz.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 120) */ MSK_XX_getmaxnumqnz64
	 (
	  IntPtr       task,
	  out long maxnumqnz
	  );
      
      /// <summary>
      /// Parameter chosen by encoded name bytes rather than an enum.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 121) */ MSK_XX_putnadouparam
	 (
	  IntPtr     task,
	  Byte[] paramname,
	  double   parvalue
	  );

      /// <summary>
      /// Integer parameter by encoded name.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 122) */ MSK_XX_putnaintparam
	 (
	  IntPtr          task,
	  Byte[]      paramname,
	  [MarshalAs(UnmanagedType.I4)] int     parvalue
	  );

      /// <summary>
      /// Both name and value are byte arrays; byte[] and Byte[] are the same type.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 123) */ MSK_XX_putnastrparam(IntPtr task,
				byte[]     paramname,
				byte[]     parvalue);

      /// <summary>
      /// Objective name as caller-encoded bytes.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_putobjname(IntPtr task,
			    byte[]     objname);

      /// <summary>
      /// Generic setter taking name and value as encoded bytes.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 124) */ MSK_XX_putparam (IntPtr task,
					byte[]   paramname,
					byte[]  parvalue);
      
      /// <summary>
      /// numqcnz with four parallel arrays including qcsubk, so one call can carry entries for
      /// several k.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 125) */ MSK_XX_putqcon
	 (IntPtr      task,
	  [MarshalAs(UnmanagedType.I4)] int       numqcnz,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []        qcsubk,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []        qcsubi,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []        qcsubj,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []      qcval
	  );  

      /// <summary>
      /// Single-k form: k is a scalar and the three arrays hold numqcnz entries.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_putqconk
	 (IntPtr      task,
	  [MarshalAs(UnmanagedType.I4)] int       k,
	  [MarshalAs(UnmanagedType.I4)] int       numqcnz,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []        qcsubi,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []        qcsubj,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []      qcval
	  );  

      /// <summary>
      /// numqonz sizes qosubi, qosubj and qoval.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 126) */ MSK_XX_putqobj
	 (
          IntPtr      task,
          [MarshalAs(UnmanagedType.I4)] int                 numqonz,
          [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []         qosubi,
          [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []         qosubj,
          [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []     qoval
	  );

      /// <summary>
      /// One entry at i, j as a double.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 127) */ MSK_XX_putqobjij
	 (
	  IntPtr      task,
	  [MarshalAs(UnmanagedType.I4)] int  i,
	  [MarshalAs(UnmanagedType.I4)] int  j,
	  double qoij
	  );

      /// <summary>
      /// Eleven caller-filled arrays read by native code, in the same order as getsolution's
      /// buffers.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 128) */ MSK_XX_putsolution
	 (
	  IntPtr          task,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol,

	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] stakey[]        skc,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] stakey[]        skx,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] stakey[]        skn,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double [] xc,   
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double [] xx,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double [] y,   
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double [] slc,  
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double [] suc,   
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double [] slx, 
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double [] sux,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double [] snx
	  );
      /// <summary>
      /// i comes before whichsol here, the reverse of the getters' soltype-first layout; sk and the
      /// three doubles are scalars.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 128) */ MSK_XX_putconsolutioni
	 (
	  IntPtr          task,
          [MarshalAs(UnmanagedType.I4)] int         i,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  [MarshalAs(UnmanagedType.I4)] stakey sk,	  
	  double x,
	  double sl,  
	  double su  
	  );
      
     /// <summary>
     /// Variable counterpart: j precedes whichsol and an extra sn double follows su.
     /// </summary>
     [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      	 private static extern rescode
	 /* 129) */ MSK_XX_putvarsolutionj
	 (
	  IntPtr          task,
	  [MarshalAs(UnmanagedType.I4)] int         j,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
          [MarshalAs(UnmanagedType.I4)] stakey sk,
	  double x,
	  double sl,  
	  double su,   	  
	  double sn
	  );

      /// <summary>
      /// i precedes whichsol, followed by a single double.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 130) */ MSK_XX_putsolutionyi
	 (
	  IntPtr          task,
	  [MarshalAs(UnmanagedType.I4)] int         i,
	  [MarshalAs(UnmanagedType.I4)] soltype    whichsol,	 
	  double y	  
	  );

	/* 131)*/
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_putstrparam
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] sparam     param,
	  Byte[]  parvalue);

      /// <summary>
      /// Task name as caller-encoded bytes.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_puttaskname(IntPtr task,
			    Byte[]     taskname);
      
      /// <summary>
      /// vartype crosses as a 32-bit integer.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 128) */ MSK_XX_putvartype
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] int                  j,
	  [MarshalAs(UnmanagedType.I4)]variabletype vartype
	  );

      /// <summary>
      /// subj and vartype are parallel with num entries.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 /* 128a) */ MSK_XX_putvartypelist
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] int           num,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[] subj,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] variabletype[]  vartype
	  );

      /// <summary>
      /// format and compress are plain ints, so enum values must be cast before the call.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_readdataformat
	 (
	  IntPtr         task,
	  Byte[]         filename,
	  [MarshalAs(UnmanagedType.I4)] int           format,
	  [MarshalAs(UnmanagedType.I4)] int           compress
	  );

      /// <summary>
      /// Takes only the encoded file name.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_readdataautoformat
	 (
	  IntPtr         task,
	  Byte[]         filename
	  );

      /// <summary>
      /// Explicit StdCall matches what Winapi, the DllImport default, selects on Windows.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
		    private static extern rescode
	 /* 126) */ MSK_XX_readparamfile(IntPtr task,
					      byte[] filename);

      /// <summary>
      /// soltype selects the target; the file name is bytes.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_readsolution
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  Byte[]         filename
	  );

      /// <summary>
      /// Stream kind only.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_readsummary
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] streamtype  whichstream
	  );

      /// <summary>
      /// Mixes widths: three 32-bit capacities followed by two 64-bit ones.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_resizetask
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] int         maxnumcon,
	  [MarshalAs(UnmanagedType.I4)] int         maxnumvar,
	  [MarshalAs(UnmanagedType.I4)] int         maxnumcone,
	  [MarshalAs(UnmanagedType.I8)] long        maxnumanz,
	  [MarshalAs(UnmanagedType.I8)] long        maxnumqnz
	  );

      /// <summary>
      /// Takes a file name as bytes and a line number as int.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_checkmemtask
	 (
	  IntPtr         task,
	  Byte[]         file,
	  [MarshalAs(UnmanagedType.I4)] int         line
	  );

      /// <summary>
      /// Two 64-bit values through outs.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_getmemusagetask
	 (
	  IntPtr         task,
	  out long       meminuse,
	  out long       maxmemuse
	  );

      /// <summary>
      /// Task pointer only.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_setdefaults
	 (
	  IntPtr         task
	  );

      /// <summary>
      /// isdef is an int, not a bool, so callers test it against zero.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_solutiondef
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol,
	  out int        isdef
	  );

      /// <summary>
      /// soltype only.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_deletesolution
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol
	  );

      /// <summary>
      /// Stream kind and solution kind, both 32-bit.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_onesolutionsummary
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] streamtype  whichstream,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol
	  );

      /// <summary>
      /// Stream kind only.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_solutionsummary
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] streamtype  whichstream
	  );

      /// <summary>
      /// soltype only.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_updatesolutioninfo
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] soltype     whichsol
	  );

      /// <summary>
      /// Stream kind only.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_optimizersummary
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] streamtype  whichstream
	  );

      /// <summary>
      /// Text as bytes in, enum out.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_strtoconetype
	 (
	  IntPtr         task,
	  Byte[]         str,
	  out conetype   conetype
	  );

      /// <summary>
      /// Text as bytes in, stakey out.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_strtosk
	 (
	  IntPtr         task,
	  Byte[]         str,
	  out stakey     sk
	  );

      /// <summary>
      /// File name as bytes.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_writedata
	 (
	  IntPtr         task,
	  Byte[]         filename
	  );

      /// <summary>
      /// File name as bytes.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_writetask
	 (
	  IntPtr         task,
	  Byte[]         filename
	  );

      /// <summary>
      /// File name as bytes.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_readtask
	 (
	  IntPtr         task,
	  Byte[]         filename
	  );

      /// <summary>
      /// data holds the whole text as caller-encoded bytes.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_readopfstring
	 (
	  IntPtr         task,
	  Byte[]         data
	  );

      /// <summary>
      /// Same shape as readopfstring.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_readlpstring
	 (
	  IntPtr         task,
	  Byte[]         data
	  );

      /// <summary>
      /// Same shape as readopfstring.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_readjsonstring
	 (
	  IntPtr         task,
	  Byte[]         data
	  );

      /// <summary>
      /// Same shape as readopfstring.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_readptfstring
	 (
	  IntPtr         task,
	  Byte[]         data
	  );

      /// <summary>
      /// File name as bytes.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode
	 MSK_XX_writeparamfile
	 (
	  IntPtr         task,
	  Byte[]         filename
	  );

      /// <summary>
      /// Returns a new native task pointer through out IntPtr, distinct from native_task.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
      private static extern rescode
	 /* 133a)*/ MSK_XX_getinfeasiblesubproblem
	 (
	  IntPtr        task,
          [MarshalAs(UnmanagedType.I4)] soltype whichsol,
          out IntPtr inftask);
      
	/* 134) */
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
      private static extern rescode
	 MSK_XX_writesolution
	 (
	  IntPtr                   task,
	  [MarshalAs(UnmanagedType.I4)] soltype whichsol,
	  Byte[] filename);

	/* 134) */

	[DllImport("mosekxx9_0", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
      private static extern rescode
         MSK_XX_writejsonsol
	 (
	  IntPtr                   task,
	  Byte[] filename);
      
      /// <summary>
      /// numi pairs with subi, marki and the four i-suffixed outputs, and numj with subj, markj and
      /// the four j-suffixed outputs; every array crosses as a bare pointer.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
	 private static extern rescode
	 MSK_XX_primalsensitivity
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] int                  numi,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[]           subi,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] mark[]          marki,
	  [MarshalAs(UnmanagedType.I4)] int            numj,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[]            subj,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] mark[]           markj,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []       leftpricei,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []       rightpricei,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []       leftrangei,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []       rightrangei,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          leftpricej,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          rightpricej,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          leftrangej,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          rightrangej
	  );

      /// <summary>
      /// Stream kind only.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
      private static extern rescode
	 MSK_XX_sensitivityreport
	 (
	  IntPtr         task,
	  [MarshalAs(UnmanagedType.I4)] streamtype whichstream
	  );
      
      /// <summary>
      /// numj sizes subj and the four j-suffixed output arrays.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
      private static extern rescode
	 MSK_XX_dualsensitivity
	 (
	  IntPtr        task,
	  [MarshalAs(UnmanagedType.I4)] int           numj,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int []            subj,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []         leftpricej,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          rightpricej,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []          leftrangej,
	  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double []         rightrangej
	  );

      /// <summary>
      /// server and port are encoded bytes; trmcode returns separately from the status.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
      private static extern rescode
	 MSK_XX_optimizermt
	 (
	  IntPtr         task,
	  Byte[]     server,
	  Byte[]     port,
	  out rescode trmcode
	  );

      /// <summary>
      /// Three byte buffers: server, port and token.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
	 private static extern rescode
	 MSK_XX_asyncoptimize
	 (
	  IntPtr                   task,
	  Byte[] server,
	  Byte[] port,
	  Byte[] token
	  );
      
      /// <summary>
      /// Same three byte buffers as asyncoptimize.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
	 private static extern rescode
	 MSK_XX_asyncstop
	 (
	  IntPtr                     task,
	  Byte[]   server,
	  Byte[]   port,
	  Byte[]   token
	  );

      /// <summary>
      /// respavailable is an int flag; resp and trm return through outs alongside the status.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
	 private static extern rescode
	 MSK_XX_asyncpoll
	 (
	  IntPtr    task,
	  Byte[] server,
	  Byte[] port,
	  Byte[] token,
	  out int respavailable,
	  out rescode resp,
	  out rescode trm
	  );

      /// <summary>
      /// Same signature as asyncpoll, so the same out handling applies.
      /// </summary>
      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
	 private static extern rescode
	 MSK_XX_asyncgetresult
	 (
	  IntPtr    task,
	  Byte[] server,
	  Byte[] port,
	  Byte[] token,
	  out int respavailable,
	  out rescode resp,
	  out rescode trm
	  );

    }
}
#pragma warning restore 1591
#pragma warning restore 0168
