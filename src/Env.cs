using System;
using System.Runtime.InteropServices;
namespace evnerel
{
   /// <summary>
   /// The environment: holds the licence settings that tasks share and gives the dense linear
   /// algebra routines (BLAS/LAPACK style, row-major arrays) that LinAlg calls.
   /// </summary>
   public class Env : IDisposable
   {
      /// <summary>
      /// Handle to the native environment; opaque to managed code. IntPtr.Zero once disposed.
      /// </summary>
      private IntPtr native_env;

      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode MSK_XX_makeenv(out IntPtr env);

      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode MSK_XX_deleteenv(ref IntPtr env);

      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode MSK_XX_putlicensecode(IntPtr env,
         [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[] code);

      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode MSK_XX_putlicensepath(IntPtr env, Byte[] licensepath);

      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode MSK_XX_putlicensewait(IntPtr env,
         [MarshalAs(UnmanagedType.I4)] int licwait);

      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode MSK_XX_getversion(out int major, out int minor, out int revision);

      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode MSK_XX_axpy(IntPtr env,
         [MarshalAs(UnmanagedType.I4)] int n,
         double alpha,
         [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double[] x,
         [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double[] y);

      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode MSK_XX_dot(IntPtr env,
         [MarshalAs(UnmanagedType.I4)] int n,
         [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double[] x,
         [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double[] y,
         out double xty);

      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode MSK_XX_gemv(IntPtr env,
         [MarshalAs(UnmanagedType.I4)] transpose transa,
         [MarshalAs(UnmanagedType.I4)] int m,
         [MarshalAs(UnmanagedType.I4)] int n,
         double alpha,
         [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double[] a,
         [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double[] x,
         double beta,
         [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double[] y);

      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode MSK_XX_gemm(IntPtr env,
         [MarshalAs(UnmanagedType.I4)] transpose transa,
         [MarshalAs(UnmanagedType.I4)] transpose transb,
         [MarshalAs(UnmanagedType.I4)] int m,
         [MarshalAs(UnmanagedType.I4)] int n,
         [MarshalAs(UnmanagedType.I4)] int k,
         double alpha,
         [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double[] a,
         [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double[] b,
         double beta,
         [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double[] c);

      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode MSK_XX_syrk(IntPtr env,
         [MarshalAs(UnmanagedType.I4)] uplo uplo,
         [MarshalAs(UnmanagedType.I4)] transpose trans,
         [MarshalAs(UnmanagedType.I4)] int n,
         [MarshalAs(UnmanagedType.I4)] int k,
         double alpha,
         [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double[] a,
         double beta,
         [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double[] c);

      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode MSK_XX_syeig(IntPtr env,
         [MarshalAs(UnmanagedType.I4)] uplo uplo,
         [MarshalAs(UnmanagedType.I4)] int n,
         [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double[] a,
         [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double[] w);

      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode MSK_XX_syevd(IntPtr env,
         [MarshalAs(UnmanagedType.I4)] uplo uplo,
         [MarshalAs(UnmanagedType.I4)] int n,
         [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double[] a,
         [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double[] w);

      [DllImport("mosekxx9_0", CharSet = CharSet.Unicode)]
      private static extern rescode MSK_XX_potrf(IntPtr env,
         [MarshalAs(UnmanagedType.I4)] uplo uplo,
         [MarshalAs(UnmanagedType.I4)] int n,
         [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)] double[] a);

      /// <summary>
      /// Creates the native environment; a refusal throws Error with the native code.
      /// </summary>
      public Env()
      {
         rescode res_ = MSK_XX_makeenv(out native_env);
         if (res_ != rescode.ok)
         {
            native_env = IntPtr.Zero;
            throw new Error(res_, "Failed to create the environment");
         }
      }

      ~Env()
      {
         release();
      }

      /// <summary>
      /// Deletes the native environment. Safe to call more than once. Tasks made from this
      /// environment keep a reference to it, so it is not finalized while they live.
      /// </summary>
      public void Dispose()
      {
         lock (this)
         {
            release();
         }
         GC.SuppressFinalize(this);
      }

      private void release()
      {
         if (native_env != IntPtr.Zero)
         {
            MSK_XX_deleteenv(ref native_env);
            native_env = IntPtr.Zero;
         }
      }

      /// <summary>
      /// The native environment handle, passed to MSK_XX_maketask by the Task constructor.
      /// </summary>
      internal IntPtr Native
      {
         get { return native_env; }
      }

      /// <summary>
      /// Env-level natives have no task to hold a message, so a refusal carries the code and the
      /// name of the call.
      /// </summary>
      private static void check(rescode res, string func)
      {
         if (res != rescode.ok)
            throw new Error(res, "Env." + func + " failed");
      }

      private static void need(double[] a, string func, string name, long len)
      {
         if (a == null)
            throw new NullArrayException("Array argument \"" + name + "\" cannot be null");
         if (a.Length < len)
            throw new ArrayLengthException(func, name);
      }

      /// <summary>
      /// Stores a licence code; code may be null, otherwise it holds 4 entries.
      /// </summary>
      public void putlicensecode(int[] code)
      {
         lock (this)
         {
            if (code != null && code.Length < 4)
               throw new ArrayLengthException("putlicensecode", "code");
            check(MSK_XX_putlicensecode(native_env, code), "putlicensecode");
         }
      }

      public void putlicensepath(string licensepath)
      {
         lock (this)
         {
            if (licensepath == null)
               throw new NullArrayException("Array argument \"licensepath\" cannot be null");
            check(MSK_XX_putlicensepath(native_env, Utils.String_to_UTF8(licensepath)), "putlicensepath");
         }
      }

      public void putlicensewait(int licwait)
      {
         lock (this)
         {
            check(MSK_XX_putlicensewait(native_env, licwait), "putlicensewait");
         }
      }

      /// <summary>
      /// Version of the native library; needs no environment.
      /// </summary>
      public static void getversion(out int major, out int minor, out int revision)
      {
         check(MSK_XX_getversion(out major, out minor, out revision), "getversion");
      }

      /// <summary>
      /// y = alpha x + y for the first n entries.
      /// </summary>
      public void axpy(int n, double alpha, double[] x, double[] y)
      {
         lock (this)
         {
            need(x, "axpy", "x", n);
            need(y, "axpy", "y", n);
            check(MSK_XX_axpy(native_env, n, alpha, x, y), "axpy");
         }
      }

      /// <summary>
      /// xty = x'y over the first n entries.
      /// </summary>
      public void dot(int n, double[] x, double[] y, out double xty)
      {
         lock (this)
         {
            need(x, "dot", "x", n);
            need(y, "dot", "y", n);
            check(MSK_XX_dot(native_env, n, x, y, out xty), "dot");
         }
      }

      /// <summary>
      /// y = alpha op(A) x + beta y, A m x n row-major; x has n entries and y m (swapped when
      /// transa is yes).
      /// </summary>
      public void gemv(transpose transa, int m, int n, double alpha, double[] a, double[] x, double beta, double[] y)
      {
         lock (this)
         {
            bool tr = transa == transpose.yes;
            need(a, "gemv", "a", (long)m * n);
            need(x, "gemv", "x", tr ? m : n);
            need(y, "gemv", "y", tr ? n : m);
            check(MSK_XX_gemv(native_env, transa, m, n, alpha, a, x, beta, y), "gemv");
         }
      }

      /// <summary>
      /// C = alpha op(A) op(B) + beta C, with op(A) m x k, op(B) k x n and C m x n, row-major.
      /// </summary>
      public void gemm(transpose transa, transpose transb, int m, int n, int k, double alpha, double[] a, double[] b, double beta, double[] c)
      {
         lock (this)
         {
            need(a, "gemm", "a", (long)m * k);
            need(b, "gemm", "b", (long)k * n);
            need(c, "gemm", "c", (long)m * n);
            check(MSK_XX_gemm(native_env, transa, transb, m, n, k, alpha, a, b, beta, c), "gemm");
         }
      }

      /// <summary>
      /// C = alpha A A' + beta C (A n x k) or alpha A' A + beta C (A k x n); only the uplo
      /// triangle of the n x n C is written.
      /// </summary>
      public void syrk(uplo uplo, transpose trans, int n, int k, double alpha, double[] a, double beta, double[] c)
      {
         lock (this)
         {
            need(a, "syrk", "a", (long)n * k);
            need(c, "syrk", "c", (long)n * n);
            check(MSK_XX_syrk(native_env, uplo, trans, n, k, alpha, a, beta, c), "syrk");
         }
      }

      /// <summary>
      /// Eigenvalues (ascending) of the symmetric n x n A given by its uplo triangle.
      /// </summary>
      public void syeig(uplo uplo, int n, double[] a, double[] w)
      {
         lock (this)
         {
            need(a, "syeig", "a", (long)n * n);
            need(w, "syeig", "w", n);
            check(MSK_XX_syeig(native_env, uplo, n, a, w), "syeig");
         }
      }

      /// <summary>
      /// As syeig, and a is overwritten with the eigenvectors.
      /// </summary>
      public void syevd(uplo uplo, int n, double[] a, double[] w)
      {
         lock (this)
         {
            need(a, "syevd", "a", (long)n * n);
            need(w, "syevd", "w", n);
            check(MSK_XX_syevd(native_env, uplo, n, a, w), "syevd");
         }
      }

      /// <summary>
      /// Cholesky factor of the n x n A, in place in its uplo triangle; a matrix that is not
      /// positive definite throws Error.
      /// </summary>
      public void potrf(uplo uplo, int n, double[] a)
      {
         lock (this)
         {
            need(a, "potrf", "a", (long)n * n);
            check(MSK_XX_potrf(native_env, uplo, n, a), "potrf");
         }
      }
   }
}
