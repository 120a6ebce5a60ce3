namespace evnerel.fusion
{
   using evnerel.fusion.Utils;
   /// <summary>
   /// Holds the primal and dual values of a solution. The Sol_num* fields give the used lengths,
   /// which can be shorter than the arrays' capacity.
   /// </summary>
   public class SolutionStruct 
    {
        public double[] Yx;
        public double[] Snx;
        public double[] Sux;
        public double[] Slx;
        public double[] Bars;
        public double[] Barx;
        public double[] Y;
        public double[] Suc;
        public double[] Slc;
        public double[] Xx;
        public double[] Xc;

        public double Dobj;
        public double Pobj;
        
        public ProblemStatus  Probstatus;
        public SolutionStatus Dstatus;
        public SolutionStatus Pstatus;

        public int Sol_numbarvar;
        public int Sol_numcone  ;
        public int Sol_numvar   ;
        public int Sol_numcon   ;

        /// <summary>SolutionStruct constructor.
        ///
        ///
        ///@param numvar Length of relevant (x) solution arrays to expect - see below.
        ///@param numcon Length of relevant (c) solution arrays to expect - see below.
        ///@param numcone Length of relevant (s/x) solution arrays to expect - see below.
        ///@param numbarvar Length of relevant (barx) solution arrays to expect - see below.</summary>
        public SolutionStruct(int numvar, int numcon, int numcone, int numbarvar)
        {
            Pobj = 0; Dobj = 0;
            Pstatus = SolutionStatus.Unknown;
            Dstatus = SolutionStatus.Unknown; 
            Probstatus = ProblemStatus.Unknown; 

            Sol_numvar = numvar;
            Sol_numcon = numcon;
            Sol_numcone = numcone;
            Sol_numbarvar = numbarvar;
            
            Slx = null; 
            Sux = null; 
            Xx = null;  
            Yx = null;  

            Slc = null; 
            Suc = null; 
            Y = null;  
            Xc = null;  

            Snx = null;
            Barx = null; 
            Bars = null;

            // A count of zero or less leaves the matching arrays null.
            if (numvar > 0)
            {
                Slx =new double[numvar];
                Sux =new double[numvar];
                Xx =new double[numvar];
                Yx =new double[numvar];
            }

            if (numbarvar > 0)
            {
                Barx = new double[numbarvar];
                Bars = new double[numbarvar];
            }

            if (numcon > 0)
            {
                Slc =new double[numcon];
                Suc =new double[numcon];
                Y =new double[numcon];
                Xc =new double[numcon];
            }

            if (numcone > 0)
            {
                // Snx is sized by numvar, not by numcone.
                Snx = new double[numvar];
            }
        }

        /// <summary>Copy Constructor.</summary>
        public SolutionStruct(SolutionStruct that)
        {
            Sol_numcon = that.Sol_numcon;
            Sol_numvar = that.Sol_numvar;
            Sol_numcone = that.Sol_numcone;
            Sol_numbarvar = that.Sol_numbarvar;

            Pstatus = that.Pstatus;
            Dstatus = that.Dstatus;
            Probstatus = that.Probstatus;

            Pobj = that.Pobj;
            Dobj = that.Dobj;

            Xc = (that.Xc == null ? null : Tools.Arraycopy(that.Xc));
            Xx = (that.Xx == null ? null : Tools.Arraycopy(that.Xx));
            Yx = (that.Yx == null ? null : Tools.Arraycopy(that.Yx));

            Slc = (that.Slc == null ? null : Tools.Arraycopy(that.Slc));
            Suc = (that.Suc == null ? null : Tools.Arraycopy(that.Suc));
            Y = (that.Y == null ? null : Tools.Arraycopy(that.Y));

            Barx = (that.Barx == null ? null : Tools.Arraycopy(that.Barx));
            Bars = (that.Bars == null ? null : Tools.Arraycopy(that.Bars));

            Slx = (that.Slx == null ? null : Tools.Arraycopy(that.Slx));
            Sux = (that.Sux == null ? null : Tools.Arraycopy(that.Sux));
            Snx = (that.Snx == null ? null : Tools.Arraycopy(that.Snx));
        }

        /// <summary>
        /// Clone the solution structure.
        /// </summary>
        public virtual SolutionStruct Clone()
        {
            return new SolutionStruct(this);
        }

        /// <summary> Grow the allocation of solution structure.
        /// The counts also decrease if the argument is lower than current value.
        /// <br>{@code
        ///  Notation:
        ///   x = variables - as opposed to slack variables, semidefinite variables etc.
        ///   cone = conic part of the solution.
        ///   c = constraint (i.e. non-bound, non-variable) part of the problem.
        ///}
        ///@param numvar Resized value for: Slx,Sux,Xx,Yx arrays.
        ///@param numcon Resized value for: Slc,Suc,Xc,Y
        ///@param numcone Resized value for: Snx.
        ///@param numbarvar Resized value for: Barx, Bars.</summary>
        public virtual void Resize(int numvar, int numcon, int numcone, int numbarvar)
        {
            // 1. numbarvar
            if (numbarvar < 0)
                /* No-op */;
            else if (numbarvar <= Sol_numbarvar)
               Sol_numbarvar = numbarvar;
            else// numbarvar > m_numbarvar
            {
                // When the capacity already suffices, only the count changes. Unlike the other
                // groups, entries that come back into use are not zeroed.
                if (numbarvar <= Barx.Length)
                    Sol_numbarvar = numbarvar;
                else                  
                {                                     
                    int newsize;                  
                    // Growth is the larger of twice the current count and the request plus 100.
                    // For example, a count of 10 and a request of 50 give a capacity of 150, while
                    // a count of 200 and a request of 250 give 400.
                    if (2*Sol_numbarvar > numbarvar+100)
                        newsize = 2*Sol_numbarvar;   
                    else
                        newsize = numbarvar+100;  
                    
                    Barx =  CommonTools.Resize(Barx,newsize);  
                    Bars =  CommonTools.Resize(Bars,newsize);  
                    Sol_numbarvar = numbarvar;          
                }   
            }

            //2. numvar
            if (numvar < 0)
                /* No-op */;
            else if (numvar <= Sol_numvar)
               Sol_numvar = numvar;
            else if (numvar <= Xx.Length)
            {
                // Entries that come back into use are zeroed because they may hold stale values
                // from an earlier shrink.
                for (int i = Sol_numvar, ci = numvar; i < ci; ++i)
                {
                    Slx[i] = 0; 
                    Sux[i] = 0; 
                    Xx[i] =  0; 
                    Yx[i] =  0;
                }
                Sol_numvar = numvar;
            }
            else  // numvar > x.length
            {

                int newsize;
                if (2*Sol_numvar > numvar+100)
                    newsize = 2*Sol_numvar;
                else
                    newsize = numvar+100;

                double[] tslx = new double[newsize]; 
                Tools.Arraycopy(Slx,0,tslx,0,Slx.Length); 
                Slx = tslx;
                double[] tsux = new double[newsize]; 
                Tools.Arraycopy(Sux,0,tsux,0,Sux.Length); 
                Sux = tsux;
                double[] txx = new double[newsize]; 
                Tools.Arraycopy(Xx,0,txx,0,Xx.Length); 
                Xx = txx;
                double[] tyx = new double[newsize]; 
                Tools.Arraycopy(Yx,0,tyx,0,Yx.Length); 
                Yx = tyx;
                // Yx is not zeroed here. The newly allocated part is already zero, though.
                for (int i = Sol_numvar; i < numvar; ++i)
                {
                    Slx[i] = 0; 
                    Sux[i] = 0; 
                    Xx[i] =  0; 
                }
                Sol_numvar = numvar;
            }

            // 3. numcon
            if (numcon < 0)
                /* No-op */;
            else if (numcon <= Sol_numcon)
               Sol_numcon = numcon;
            else if (numcon <= Xc.Length)
            {
                for (int i = Sol_numcon, ci = numcon; i < ci; ++i)
                {
                    Slc[i] = 0; 
                    Suc[i] = 0; 
                    Xc[i] =  0; 
                    Y[i] =   0;
                }

                Sol_numcon = numcon;
            }
            else
            {

                int newsize;
                if (2*Sol_numcon > numcon+100)
                    newsize = 2*Sol_numcon;
                else
                    newsize = numcon+100;

                double[] tslc = new double[newsize]; 
                Tools.Arraycopy(Slc,0,tslc,0,Slc.Length); 
                Slc = tslc;
                double[] tsuc = new double[newsize]; 
                Tools.Arraycopy(Suc,0,tsuc,0,Suc.Length); 
                Suc = tsuc;
                double[] txc = new double[newsize]; 
                Tools.Arraycopy(Xc,0,txc,0,Xc.Length); 
                Xc = txc;
                double[] tyc = new double[newsize]; 
                Tools.Arraycopy(Y,0,tyc,0,Y.Length); 
                Y = tyc;
                for (int i = Sol_numcon,ci = numcon; i < ci; ++i)
                {
                    Slc[i] = 0; 
                    Suc[i] = 0; 
                    Xc[i] =  0; 
                    Y[i] =   0;
                }
                Sol_numcon = numcon;
            }

            // 4. numcone
            if (numcone < 0)
                /* No-op */;
            else if (numcone <= Sol_numcone)
               Sol_numcone = numcone;
            else if (numcone <= Snx.Length)
            {
                for (int i = Sol_numcone, ci = numcone; i < ci; ++i) 
                    Snx[i] = 0;  
                Sol_numcone = numcone;
            }
            else
            {
                int newsize;
                if (2*Sol_numcone > numcone+100)
                    newsize = 2*Sol_numcone;
                else
                    newsize = numcone+100;
                
                double[] tsnx = new double[newsize]; 
                Tools.Arraycopy(Snx,0,tsnx,0,Snx.Length); 
                Snx = tsnx; 
                
                for (int i = Sol_numcone; i < numcone; ++i) 
                    Snx[i] = 0; 
                
                Sol_numcone = numcone;
            }
        }

        /// <summary>
        /// Check whether the solution has a given dual status.
        /// @param acceptable_sol Solution acceptability status. Defines what is regarded as acceptable.
        /// @return True if the problem has an acceptable dual (i.e. Y) solution.
        /// </summary>
        public virtual bool IsDualAcceptable(AccSolutionStatus acceptable_sol)
        {
            return IsAcceptable(Dstatus,acceptable_sol);
        }

        /// <summary>
        /// Check whether the solution has a given primal status.
        /// @param acceptable_sol Solution acceptability status. Defines what is regarded as acceptable.
        /// @return True if the problem has an acceptable primal (i.e. X) solution.
        /// </summary>
        public virtual bool IsPrimalAcceptable(AccSolutionStatus acceptable_sol)
        {
            return IsAcceptable(Pstatus,acceptable_sol);
        }

        private bool IsAcceptable(SolutionStatus stat, AccSolutionStatus accstat)
        {
            // Each level accepts the levels above it: Feasible also accepts Optimal. Certificate
            // accepts only Certificate, and any other accstat gives false.
            if (accstat == AccSolutionStatus.Anything)
                return true;
            else if (accstat == AccSolutionStatus.Optimal)
                return stat == SolutionStatus.Optimal;
            else if (accstat == AccSolutionStatus.Feasible)
                return (stat == SolutionStatus.Optimal || stat == SolutionStatus.Feasible);
            else
                return (accstat == AccSolutionStatus.Certificate && stat == SolutionStatus.Certificate);

        }
    }
}
