/*
 * Converts a sparse expression result into a dense one with the same nonzero terms. Eval evaluates
 * the inner expression into rs and reads its header with Peek_expr; a result that is already dense
 * is left untouched. For a sparse result it rebuilds the per-element offsets and constants for
 * every element of the shape, using xs to hold the old arrays, pushes a header with the sparsity
 * flag 0, and calls Peek_expr again so the header fields describe the rebuilt stack.
 */
using evnerel.fusion.Utils;
namespace evnerel.fusion
{
    public class ExprDense : BaseExpression
    {
        private Expression Expr;
        public ExprDense(Expression expr) : base(expr.GetShape())
        {
            this.Expr = expr;
        }
        public override void Eval(WorkStack rs, WorkStack ws, WorkStack xs)
        {
            this.Expr.Eval(rs, ws, xs);
            rs.Peek_expr();
            if (rs.Hassp)
            {
                int nd = rs.Nd, nnz = rs.Nnz, n = rs.Nelem, sp = rs.Sp_base;
                int j = 0;
                int ifirst = 0;
                int N = nd;
                // Copies the shape out before the header is popped; tnn is the full element count,
                // e.g. 6 for shape [2,3].
                int[] tmp = new int[N <= ifirst ? 0 : N - ifirst];
                int ido;
                for (ido = ifirst; ido < N; ido++)
                {
                    tmp[j] = rs.I32[rs.Shape_base + ido];
                    j++;
                }
                int[] shape = tmp;
                int tnn = (int)Set.Size(shape);
                // clean up rs
                rs.Popi32(4 + nd);
                // A sparse result that already lists every element keeps its offsets and
                // constants; only its index list on the i64 stack is dropped.
                if (tnn == n)
                {
                    // do not expand
                    rs.Popi64(n);
                    // do not touch other fields
                    rs.Pushi32(0);
                    rs.Pushi32(nnz);
                    rs.Pushi32(n);
                    int sp_shape = rs.Alloci32(nd);
                    for (int i = 0, i_ = nd; i < i_; i++)
                    {
                        rs.I32[sp_shape + i] = shape[i];
                    }
                    rs.Pushi32(nd);
                    // get everything back on the stack to please the interface
                    rs.Peek_expr();
                }
                else
                {
                    // The old offsets and constants are copied to xs because the new, larger
                    // arrays are allocated at the same place on rs once the old ones are popped.
                    int xsptr = xs.Alloci32(tnn + 1);
                    int xsfix = xs.Allocf64(tnn);

                    int[] i32 = xs.I32;
                    double[] f64 = xs.F64;
                    Tools.Arraycopy(rs.F64, rs.Bfix_base, f64, xsfix, n);
                    Tools.Arraycopy(rs.I32, rs.Ptr_base, i32, xsptr, n + 1);
                    rs.Popi32(n + 1);
                    rs.Popf64(n);
                    // Apply
                    int ptr = rs.Alloci32(tnn + 1);
                    int fix = rs.Allocf64(tnn);

                    int[] i32W = rs.I32;
                    long[] i64W = rs.I64;
                    double[] f64W = rs.F64;
                    i32W[ptr] = 0;
                    int icmp = 0;
                    if (n > 0)
                    {
                        for (int i = 0, i_ = tnn; i < i_; i++)
                        {
                            // A cursor moves through the ascending index list. A matched position
                            // takes the next constant and any other position gets 0, and each end
                            // offset repeats the old offset at the cursor. E.g. tnn=4, index {1,3}
                            // and old offsets {0,2,5} give {0,0,2,2,5}.
                            if (icmp < n && i64W[sp + icmp] == i)
                            {
                                f64W[fix + i] = f64[xsfix + icmp];
                                ++icmp;
                            }
                            else
                            {
                                f64W[fix + i] = 0.0;
                            }
                            i32W[ptr + i + 1] = i32[xsptr + icmp];
                        }
                    }
                    else
                    {
                        // assuming everything is zero here
                        for (int i = 0, i_ = tnn; i < i_; i++)
                        {
                            f64W[fix + i] = 0.0;
                            i32W[ptr + i + 1] = 0;
                        }
                    }
                    // done
                    rs.Popi64(n);
                    // The index list is popped only after the loop above has read it.
                    rs.Pushi32(0);
                    rs.Pushi32(nnz);
                    rs.Pushi32(tnn);
                    for (int i = 0, i_ = nd; i < i_; i++)
                    {
                        rs.Pushi32(shape[i]);
                    }
                    rs.Pushi32(nd);
                    // The last rebuilt offset must equal the nonzero count from the old header.
                    if (rs.I32[ptr + tnn] != nnz) { throw new evnerel.fusion.FatalError("Internal: Mismatching ptr and nnz"); }
                }
                // get everything back on the stack to please the interface
                rs.Peek_expr();
            }
            // xs held only the copies made above.
            xs.Clear();
        }
        public override string ToString()
        {
            return new evnerel.fusion.Utils.StringBuffer().A("ExprDense(").A(this.Expr.ToString()).A(")").ToString();
        }
    }
}
