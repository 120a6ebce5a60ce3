/*
 * Scales an expression by C in place: the operand is evaluated straight onto rs, and its top float
 * blocks are multiplied, leaving the structure unchanged.
 */
using System;

namespace evnerel.fusion
{

    public class ExprMulScalarConst : BaseExpression
    {
        private Expression Expr;
        private Double C;
        public ExprMulScalarConst(Double c, Expression expr)
            : base(expr.GetShape())
        {
            this.C = c;
            this.Expr = expr;
        }

        public override void Eval(WorkStack rs, WorkStack ws, WorkStack xs)
        {
            Expr.Eval(rs, ws, xs);

            int nd = rs.Peeki32(0);
            int fixnum = rs.Peeki32(nd + 1);
            int cofnum = rs.Peeki32(nd + 2);

            // The fixnum block is on top of the float stack with the cofnum block just below it,
            // so one loop from cptr covers both.
            int bptr = rs.Pf64 - fixnum;
            int cptr = bptr - cofnum;

            double[] wf = rs.F64;

            for (int i = 0, len = cofnum + fixnum; i < len; ++i)
                wf[cptr + i] *= C;
        }

        public override string ToString()
        {
            return "ExprMulScalarConst()";
        }

    }
} // namespace evnerel.fusion
