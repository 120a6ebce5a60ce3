namespace evnerel.fusion
{
    using System;
    using evnerel.fusion.Utils;

    /// <summary>
    /// Memory container class, for storage of linear and semidefinite constraint data.
    /// </summary>
    public class ConNZStruct
    {
        /// <summary>
        /// All arrays are stored by reference, with no copy or validation.
        /// </summary>
        public int[]    Barmidx;
        public int[]    Barsubj;
        public int[]    Barsubi;
        public double[] Bfix;
        public double[] Cof;
        public int[]    Subj;
        public long[]   Ptrb;

        /// <summary>
        /// Constructor.
        /// @param ptrb_ Constraint begin/end-pointers. Points into subj_.
        /// @param subj_ Coefficient variable indexes. Scalar (linear) variables.
        /// @param cof_ Non-zeros corresponding to variable indexes in subj_.
        /// @param bfix_ Fixed terms of the constraints.
        /// @param barsubi_ Constraint-linear semi-definite variable indexes. Semidefinite variables.
        /// @param barsubj_ Constraint-linear semi-definite variable indexes. Semidefinite variables.
        /// @param barmidx_ Constraint-linear semi-definite constraint begin/end-pointers. Points into barsubj_ and barsubi_.
        /// </summary>
        public ConNZStruct(long[] ptrb_, int[] subj_, double[] cof_, double[] bfix_, int[] barsubi_, int[] barsubj_, int[] barmidx_)
        {
            // Ptrb gives begin/end positions into Subj and Cof, and Barmidx gives positions into
            // Barsubi and Barsubj. The arrays must stay consistent with one another.
            Ptrb    = ptrb_;
            Subj    = subj_;
            Cof     = cof_;
            Bfix    = bfix_;
            Barsubi = barsubi_;
            Barsubj = barsubj_;
            Barmidx = barmidx_;
        }
    }
}
