namespace evnerel {
    using System;
    /// <summary>
    /// <para>The <c>Task</c> class represents the most fundamental concept in <c>EVNEREL</c>, namely an <c>Optimization Task</c>, i.e. a problem instance together with space for problem date and solution information and functions operating on this data.</para>
    /// </summary>
    public partial class Task  : IDisposable {
        /// <summary>
        /// <para>Queries result of an asynchronous optimization call.</para>
        /// </summary>
        /// <param name="server">Server name.</param>
        /// <param name="port">Server port.</param>
        /// <param name="token">Task token.</param>
        /// <param name="respavailable">If the value is nonzero, the server has a response for the task specified by token.</param>
        /// <param name="resp">The response code. Only valid if respavailable is non-zero.</param>
        /// <param name="trm">The termination code. Only valid if <c>respavailable</c> is non-zero.</param>
        public void asyncgetresult(   string server,
                                      string port,
                                      string token,
                                      out int    respavailable,
                                      out rescode resp,
                                      out rescode trm) { lock (this) {
            {
                rescode res_ = rescode.ok;
                unsafe {
                    IntPtr task_ = Native;
                    byte[] _tmp_server = null;
                    byte[] _tmp_port = null;
                    byte[] _tmp_token = null;
                    if ( server == null )
                        throw new NullArrayException("Array argument \"server\" cannot be null");
                    if ( server != null ) {
                        _tmp_server = Utils.String_to_UTF8(server);
                    } /* if */
                    if ( port == null )
                        throw new NullArrayException("Array argument \"port\" cannot be null");
                    if ( port != null ) {
                        _tmp_port = Utils.String_to_UTF8(port);
                    } /* if */
                    if ( token == null )
                        throw new NullArrayException("Array argument \"token\" cannot be null");
                    if ( token != null ) {
                        _tmp_token = Utils.String_to_UTF8(token);
                    } /* if */
                    res_ = (rescode)MSK_XX_asyncgetresult(task_,_tmp_server,_tmp_port,_tmp_token,out  respavailable,out resp,out trm);
                } /* unsafe */
                handle_res(res_);
            }
        }}

        /* inf item array size 
          DO NOT EDIT 
        */
        private static int num_dinfitem  = 90;
        private static int num_iinfitem  = 101;
        private static int num_liinfitem = 13;

        /* Private definition Solver call-backs */
        private unsafe delegate int CallbackType(IntPtr ignore_task,
                                                 IntPtr handle,
                                                 callbackcode caller,
                                                 double *dinf, int* iinf, long *linf);

        // A type defn for the response callback c
        private unsafe delegate rescode ResponseCallbackType(IntPtr handle, rescode r, byte* msg);

        // A type defn for stream call-backs
        private unsafe delegate void StreamCBType(IntPtr handle, byte* msg);
    }
} // end namespace evnerel
/* End class Task */

namespace evnerel {
    public sealed class LinAlg {
        public LinAlg() { }
        public static void axpy(int n,double alpha,double[] x,double[] y) {
            env.axpy(n,alpha,x,y);
        }
        public static double dot(int n,double[] x,double[] y)
        {
            double res;
            env.dot(n,x,y,out res);
            return res;
        }
        public static void gemv(transpose transa,int m,int n,double alpha,double[] a,double[] x,double beta,double[] y) {
            env.gemv(transa,m,n,alpha,a,x,beta,y);
        }
        public static  void gemm(transpose transa,transpose transb,
			   int m,int n,int k,
			   double alpha,double[] a,double[] b,
			   double beta,double[] c) {
            env.gemm(transa,transb,m,n,k,alpha,a,b,beta,c);
        }
        public static void syrk(uplo ul,transpose transa,int n,int k,double alpha,double[] a,double beta,double[] c) {
            env.syrk(ul,transa,n,k,alpha,a,beta,c);
        }
        public static void syeig(uplo ul,int n,double[] a,double[] w) { env.syeig(ul,n,a,w); }
        public static void syevd(uplo ul,int n,double[] a,double[] w) { env.syevd(ul,n,a,w); }
        public static void potrf(uplo ul,int n,double[] a) {
            env.potrf(ul,n,a); }
        private static Env env=new Env();
    }
}
