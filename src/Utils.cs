/*
 * Converts between .NET strings and zero-terminated UTF-8 byte buffers, and defines the integer
 * constants and exception types of the evnerel namespace. String_to_UTF8 appends a terminating
 * zero byte, and both UTF8_to_String overloads stop at the first zero, so a buffer made by one can
 * be read back by the other. The pointer overload copies into an array and passes it to the array
 * overload. Each small constant class forwards its members to Val, which alone holds the literal
 * numbers, and Exception builds its message from a result code and optional text, with Error
 * adding only shorter constructors.
 */
using System;

using System.Text;

namespace evnerel
{
    /// <summary>
    /// Holds only static conversion helpers; the empty instance constructor has no state to set up.
    /// </summary>
    public class Utils
    {

        public Utils()
        {
        }

        // Uses UTF-8
        public static byte[] String_to_UTF8(string s)
        {
            // A new UTF8Encoding is made per call, and GetByteCount and GetBytes below both use
            // it, so the counted size matches the bytes actually written.
            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            // One extra byte is reserved for the terminator; for example "é" needs two UTF-8
            // bytes, so r has length 3. A null s makes these encoder calls throw rather than
            // return.
            byte[] r = new byte[encoding.GetByteCount(s) + 1];
            int bytes = encoding.GetBytes(s, 0, s.Length, r, 0);
            // bytes is the index of the spare last slot, which receives the zero that
            // UTF8_to_String scans for. A '\0' char inside s also encodes as a zero byte, so
            // reading the buffer back stops there and drops the rest.
            r[bytes] = 0;

            return r;
        }

        /// <summary>
        /// Decodes the bytes before the first zero byte and ignores anything after it. The array
        /// must contain a zero; otherwise the scan indexes past the end and throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static string UTF8_to_String(byte[] b)
        {
            // For {0x41, 0x42, 0, 0x43} the loop stops with i = 2 and the result is "AB"; a zero
            // at index 0 gives i = 0 and an empty string.
            int i = 0;
            while (b[i] != 0) i++;

            System.Text.Decoder decoder = System.Text.Encoding.UTF8.GetDecoder();

            // GetCharCount sizes the char array exactly for the first i bytes and GetChars fills
            // it, so the string needs no trimming.
            int len = decoder.GetCharCount(b, 0, i);
            char[] chars = new char[len];
            decoder.GetChars(b, 0, i, chars, 0);

            return new String(chars);
        }


        /// <summary>
        /// Reads a zero-terminated UTF-8 string from unmanaged memory; the memory must hold a
        /// terminating zero byte for the length scan to end.
        /// </summary>
        public unsafe static string UTF8_to_String(byte* s)
        {
            // A null pointer yields the literal text "(null)" instead of an exception.
            if (s == null)
                return "(null)";

            // Count string length
            int i = 0;
            while (s[i] != 0)
                i++;

            // UTF8 is a byte-encoding, so just copy bytes
            byte[] b = new byte[i + 1];
            // i + 1 bytes are copied so the terminator comes along, which the array overload needs
            // to stop its scan. For "Hi", i is 2 and b holds 'H', 'i', 0.
            for (int j = 0; j < i + 1; j++)
                b[j] = s[j];

            return UTF8_to_String(b);
        }

    }

    /// <summary>
    /// Each constant class like this re-exports a group of Val numbers under short names, so
    /// optimizertype.free and Val.optimizer_free are the same value, 2.
    /// </summary>
    public class optimizertype
    {
        public const int conic = Val.optimizer_conic;
        public const int dual_simplex = Val.optimizer_dual_simplex;
        public const int free = Val.optimizer_free;
        public const int free_simplex = Val.optimizer_free_simplex;
        public const int intpnt = Val.optimizer_intpnt;
        public const int mixed_int = Val.optimizer_mixed_int;
        public const int primal_simplex = Val.optimizer_primal_simplex;
    }

    public class value
    {
        public const int license_buffer_length = Val.license_buffer_length;
        public const int max_str_len = Val.max_str_len;
    }

    public class mpsformat
    {
        public const int strict = Val.mps_format_strict;
        public const int relaxed = Val.mps_format_relaxed;
        public const int free = Val.mps_format_free;
        public const int cplex = Val.mps_format_cplex;
    }

    public class mionodeseltype
    {
        public const int free = Val.mio_node_selection_free;
        public const int first = Val.mio_node_selection_first;
        public const int best = Val.mio_node_selection_best;
        public const int pseudo = Val.mio_node_selection_pseudo;
    }

    public class miocontsoltype
    {
        public const int none = Val.mio_cont_sol_none;
        public const int root = Val.mio_cont_sol_root;
        public const int itg = Val.mio_cont_sol_itg;
        public const int itg_rel = Val.mio_cont_sol_itg_rel;
    }

    public class presolvemode
    {
        public const int off = Val.presolve_mode_off;
        public const int on = Val.presolve_mode_on;
        public const int free = Val.presolve_mode_free;
    }

    public class miomode
    {
        public const int ignored = Val.mio_mode_ignored;
        public const int satisfied = Val.mio_mode_satisfied;
    }

    public class scalingmethod
    {
        public const int pow2 = Val.scaling_method_pow2;
        public const int free = Val.scaling_method_free;
    }

    public class startpointtype
    {
        public const int free = Val.starting_point_free;
        public const int guess = Val.starting_point_guess;
        public const int constant = Val.starting_point_constant;
        public const int satisfy_bounds = Val.starting_point_satisfy_bounds;
    }

    public class compresstype
    {
        public const int none = Val.compress_none;
        public const int free = Val.compress_free;
        public const int gzip = Val.compress_gzip;
        public const int zstd = Val.compress_zstd;
    }

    public class sensitivitytype
    {
        public const int basis = Val.sensitivity_type_basis;
    }

    public class basindtype
    {
        public const int never = Val.bi_never;
        public const int always = Val.bi_always;
        public const int no_error = Val.bi_no_error;
        public const int if_feasible = Val.bi_if_feasible;
        public const int reservered = Val.bi_reservered;
    }

    public class branchdir
    {
        public const int free = Val.branch_dir_free;
        public const int up = Val.branch_dir_up;
        public const int down = Val.branch_dir_down;
        public const int near = Val.branch_dir_near;
        public const int far = Val.branch_dir_far;
        public const int root_lp = Val.branch_dir_root_lp;
        public const int guided = Val.branch_dir_guided;
        public const int pseudocost = Val.branch_dir_pseudocost;
    }

    public class iomode
    {
        public const int read = Val.iomode_read;
        public const int write = Val.iomode_write;
        public const int readwrite = Val.iomode_readwrite;
    }

    public class checkconvexitytype
    {
        public const int none = Val.check_convexity_none;
        public const int simple = Val.check_convexity_simple;
        public const int full = Val.check_convexity_full;
    }

    public class scalingtype
    {
        public const int free = Val.scaling_free;
        public const int none = Val.scaling_none;
        public const int moderate = Val.scaling_moderate;
        public const int aggressive = Val.scaling_aggressive;
    }

    public class onoffkey
    {
        public const int off = Val.off;
        public const int on = Val.on;
    }

    public class solveform
    {
        public const int free = Val.solve_free;
        public const int primal = Val.solve_primal;
        public const int dual = Val.solve_dual;
    }

    public class orderingtype
    {
        public const int free = Val.order_method_free;
        public const int appminloc = Val.order_method_appminloc;
        public const int experimental = Val.order_method_experimental;
        public const int try_graphpar = Val.order_method_try_graphpar;
        public const int force_graphpar = Val.order_method_force_graphpar;
        public const int none = Val.order_method_none;
    }

    public class dataformat
    {
        public const int extension = Val.data_format_extension;
        public const int mps = Val.data_format_mps;
        public const int lp = Val.data_format_lp;
        public const int op = Val.data_format_op;
        public const int free_mps = Val.data_format_free_mps;
        public const int task = Val.data_format_task;
        public const int ptf = Val.data_format_ptf;
        public const int cb = Val.data_format_cb;
        public const int json_task = Val.data_format_json_task;

    }

    public class simseltype
    {
        public const int free = Val.sim_selection_free;
        public const int full = Val.sim_selection_full;
        public const int ase = Val.sim_selection_ase;
        public const int devex = Val.sim_selection_devex;
        public const int se = Val.sim_selection_se;
        /// <summary>
        /// The @ prefix lets the contextual keyword partial serve as the member name; callers still
        /// write simseltype.partial.
        /// </summary>
        public const int @partial = Val.sim_selection_partial;

    }

    /// <summary>
    /// Holds the literal numbers behind every wrapper class above, and several Parameters lookups
    /// return them directly. As these are const, their values are compiled into the code that reads
    /// them, so changing one means rebuilding that code as well.
    /// </summary>
    public class Val
    {
        public const int optimizer_conic = 0;
        public const int optimizer_dual_simplex = 1;
        public const int optimizer_free = 2;
        public const int optimizer_free_simplex = 3;
        public const int optimizer_intpnt = 4;
        public const int optimizer_mixed_int = 5;
        public const int optimizer_primal_simplex = 6;
        /// <summary>
        /// Unlike the groups around them, these two values are not part of a sequence counted from
        /// 0.
        /// </summary>
        public const int license_buffer_length = 21;
        public const int max_str_len = 1024;
        public const int mps_format_strict = 0;
        public const int mps_format_relaxed = 1;
        public const int mps_format_free = 2;
        public const int mps_format_cplex = 3;
        public const int mio_node_selection_free = 0;
        public const int mio_node_selection_first = 1;
        public const int mio_node_selection_best = 2;
        public const int mio_node_selection_pseudo = 3;
        public const int mio_cont_sol_none = 0;
        public const int mio_cont_sol_root = 1;
        public const int mio_cont_sol_itg = 2;
        public const int mio_cont_sol_itg_rel = 3;
        public const int presolve_mode_off = 0;
        public const int presolve_mode_on = 1;
        public const int presolve_mode_free = 2;
        public const int mio_mode_ignored = 0;
        public const int mio_mode_satisfied = 1;
        public const int scaling_method_pow2 = 0;
        public const int scaling_method_free = 1;
        public const int starting_point_free = 0;
        public const int starting_point_guess = 1;
        public const int starting_point_constant = 2;
        public const int starting_point_satisfy_bounds = 3;
        public const int compress_none = 0;
        public const int compress_free = 1;
        public const int compress_gzip = 2;
        public const int compress_zstd = 3;
        public const int sensitivity_type_basis = 0;
        public const int bi_never = 0;
        public const int bi_always = 1;
        public const int bi_no_error = 2;
        public const int bi_if_feasible = 3;
        public const int bi_reservered = 4;
        public const int branch_dir_free = 0;
        public const int branch_dir_up = 1;
        public const int branch_dir_down = 2;
        public const int branch_dir_near = 3;
        public const int branch_dir_far = 4;
        public const int branch_dir_root_lp = 5;
        public const int branch_dir_guided = 6;
        public const int branch_dir_pseudocost = 7;
        public const int iomode_read = 0;
        public const int iomode_write = 1;
        public const int iomode_readwrite = 2;
        public const int check_convexity_none = 0;
        public const int check_convexity_simple = 1;
        public const int check_convexity_full = 2;
        public const int scaling_free = 0;
        public const int scaling_none = 1;
        public const int scaling_moderate = 2;
        public const int scaling_aggressive = 3;
        public const int off = 0;
        public const int on = 1;
        public const int solve_free = 0;
        public const int solve_primal = 1;
        public const int solve_dual = 2;
        public const int order_method_free = 0;
        public const int order_method_appminloc = 1;
        public const int order_method_experimental = 2;
        public const int order_method_try_graphpar = 3;
        public const int order_method_force_graphpar = 4;
        public const int order_method_none = 5;
        public const int data_format_extension = 0;
        public const int data_format_mps = 1;
        public const int data_format_lp = 2;
        public const int data_format_op = 3;
        public const int data_format_free_mps = 4;
        public const int data_format_task = 5;
        public const int data_format_ptf = 6;
        public const int data_format_cb = 7;
        public const int data_format_json_task = 8;
        public const int sim_selection_free = 0;
        public const int sim_selection_full = 1;
        public const int sim_selection_ase = 2;
        public const int sim_selection_devex = 3;
        public const int sim_selection_se = 4;
        public const int sim_selection_partial = 5;

    }

    /// <summary>
    /// Base of the exceptions here; its parent is written System.Exception because inside this
    /// namespace the bare name Exception refers to the evnerel class below.
    /// </summary>
    public class EvnerelException : System.Exception
    {
        public EvnerelException(string msg) : base(msg)
        {
        }

        public EvnerelException()
        {
        }
    }

    /// <summary>
    /// Carries a result code beside the message: the inherited Message holds the combined text,
    /// while msg keeps the caller's text as given, possibly null.
    /// </summary>
    public class Exception : EvnerelException
    {
        protected rescode code;
        protected string msg;

        /// <summary>
        /// makemessage runs before the fields are assigned, since base constructor arguments are
        /// evaluated first, and it is static so it can be called at that point.
        /// </summary>
        public Exception(rescode code, string msg) : base(makemessage(code, msg))
        {
            this.code = code;
            this.msg = msg;
        }

        /// <summary>
        /// With code text X and msg "bad" the message is "X: bad"; with msg null it is just "X". An
        /// empty msg still adds the ": " separator.
        /// </summary>
        private static string makemessage(rescode res, string msg)
        {
            if (msg != null)
                return res.ToString() + ": " + msg;
            return res.ToString();
        }

        public rescode Code
        {
            get { return code; }
        }

        /// <summary>
        /// Gives the same text that begins the exception message.
        /// </summary>
        public string Name
        {
            get { return code.ToString(); }
        }
    }

    /// <summary>
    /// Adds no state; the one-argument form passes null, so its message is only the code's text.
    /// </summary>
    public class Error : Exception
    {
        public Error(rescode _code) : base(_code, null)
        {
        }

        public Error(rescode _code, string msg) : base(_code, msg)
        {
        }
    }
}
