using System.Collections.Generic;
using evnerel;
using evnerel.fusion;
using Xunit;

/* Job 15 (optimize and read the solution) and the optimize paths of the stand-in: the simplex
 * (GLPK) for a linear problem, the conic solver (DSDP) for a quadratic cone and an unbounded
 * semidefinite problem, and the callback stop. Expected values are computed by hand. */
public class OptimizeTests
{
  const double Inf = 1e30;

  class StopAt : Progress
  {
    public List<callbackcode> Seen = new List<callbackcode>();
    public override int progressCB(callbackcode caller) { Seen.Add(caller); return 1; }
  }

  [Fact]
  public void LinearProblemGivesBasicSolutionWithDuals()
  {
    // min -x0 - x1 + 1  s.t.  x0 + 2 x1 <= 4,  3 x0 + x1 <= 6,  x >= 0
    // vertex x = (1.6, 1.2), objective -1.8; duals y = (-0.4, -0.2) since c - A'y = 0
    using (Task t = new Task(new Env(), 0, 0))
    {
      t.appendvars(2);
      t.appendcons(2);
      t.putaijlist(new[] { 0, 0, 1, 1 }, new[] { 0, 1, 0, 1 }, new double[] { 1, 2, 3, 1 });
      t.putclist(new[] { 0, 1 }, new double[] { -1, -1 });
      t.putcfix(1);
      t.putvarboundlist(new[] { 0, 1 }, new[] { boundkey.lo, boundkey.lo }, new double[] { 0, 0 }, new double[] { Inf, Inf });
      t.putconboundlist(new[] { 0, 1 }, new[] { boundkey.up, boundkey.up }, new double[] { -Inf, -Inf }, new double[] { 4, 6 });

      Assert.Equal(rescode.ok, t.optimize());

      int def;
      t.solutiondef(soltype.bas, out def);
      Assert.Equal(1, def);
      t.solutiondef(soltype.itr, out def);
      Assert.Equal(0, def);

      prosta ps; solsta ss;
      var skc = new stakey[2]; var skx = new stakey[2];
      double[] xc = new double[2], xx = new double[2], y = new double[2], slc = new double[2], suc = new double[2];
      double[] slx = new double[2], sux = new double[2], snx = new double[2];
      t.getsolution(soltype.bas, out ps, out ss, skc, skx, null, xc, xx, y, slc, suc, slx, sux, snx);
      Assert.Equal(prosta.prim_and_dual_feas, ps);
      Assert.Equal(solsta.optimal, ss);
      Assert.Equal(new[] { stakey.upr, stakey.upr }, skc);
      Assert.Equal(new[] { stakey.bas, stakey.bas }, skx);
      Assert.Equal(4, xc[0], 9); Assert.Equal(6, xc[1], 9);
      Assert.Equal(0.4, suc[0], 9); Assert.Equal(0.2, suc[1], 9);

      t.getxx(soltype.bas, xx);
      Assert.Equal(1.6, xx[0], 9); Assert.Equal(1.2, xx[1], 9);
      t.gety(soltype.bas, y);
      Assert.Equal(-0.4, y[0], 9); Assert.Equal(-0.2, y[1], 9);
      double pobj;
      t.getprimalobj(soltype.bas, out pobj);
      Assert.Equal(-1.8, pobj, 9);
      Assert.Equal(-1.8, t.getdouinf(dinfitem.sol_bas_primal_obj), 9);
      Assert.Equal((int)solsta.optimal, t.getintinf(iinfitem.sol_bas_solsta));
      Assert.True(t.getintinf(iinfitem.sim_primal_iter) >= 2);
      Assert.True(t.getdouinf(dinfitem.optimizer_time) >= 0);
    }
  }

  [Fact]
  public void QuadraticConeGoesToInteriorSolution()
  {
    // min x0  s.t.  x0 >= |(x1, x2)|,  x1 + x2 = 1:  x = (1/sqrt2, 1/2, 1/2);
    // dual: max y with (1, -y, -y) in the cone, so y = 1/sqrt2
    using (Task t = new Task(new Env(), 0, 0))
    {
      t.appendvars(3);
      t.appendcons(1);
      t.putvarboundlist(new[] { 0, 1, 2 }, new[] { boundkey.fr, boundkey.fr, boundkey.fr },
                        new double[] { -Inf, -Inf, -Inf }, new double[] { Inf, Inf, Inf });
      t.putaijlist(new[] { 0, 0 }, new[] { 1, 2 }, new double[] { 1, 1 });
      t.putconboundlist(new[] { 0 }, new[] { boundkey.fx }, new double[] { 1 }, new double[] { 1 });
      t.putclist(new[] { 0 }, new double[] { 1 });
      t.appendconeseq(conetype.quad, 0, 3, 0);

      Assert.Equal(rescode.ok, t.optimize());
      int def;
      t.solutiondef(soltype.itr, out def);
      Assert.Equal(1, def);
      t.solutiondef(soltype.bas, out def);
      Assert.Equal(0, def);
      prosta ps; solsta ss;
      double[] xx = new double[3], y = new double[1];
      t.getsolution(soltype.itr, out ps, out ss, null, null, null, null, xx, null, null, null, null, null, null);
      Assert.Equal(prosta.prim_and_dual_feas, ps);
      Assert.Equal(solsta.optimal, ss);
      Assert.Equal(0.70711, xx[0], 4);
      Assert.Equal(0.5, xx[1], 4);
      Assert.Equal(0.5, xx[2], 4);
      t.gety(soltype.itr, y);
      Assert.Equal(0.70711, y[0], 4);
      Assert.True(t.getintinf(iinfitem.intpnt_iter) > 0);
    }
  }

  [Fact]
  public void UnboundedSemidefiniteProblemGivesRayNotOptimum()
  {
    // min X10  s.t.  X00 = 1, X PSD: X10^2 <= X11 is unbounded below. DSDP stops on its artificial
    // bound on y; that is no optimum. A ray has X00 = 0, X10 < 0, X11 > 0 (PSD up to tolerance).
    using (Model M = new Model("unb"))
    {
      Variable X = M.Variable("X", Domain.InPSDCone(2));
      M.Constraint(X.Index(0, 0), Domain.EqualsTo(1.0));
      M.Objective(ObjectiveSense.Minimize, X.Index(1, 0));
      M.AcceptedSolutionStatus(AccSolutionStatus.Anything);
      M.Solve();
      Assert.Equal(ProblemStatus.DualInfeasible, M.GetProblemStatus());
      Assert.Equal(SolutionStatus.Certificate, M.GetPrimalSolutionStatus());
      double[] x = X.Level();
      Assert.Equal(0, x[0], 6);
      Assert.True(x[2] < 0 && x[3] > 0);
    }
  }

  [Fact]
  public void CallbackReturningNonZeroStopsWithoutSolution()
  {
    using (Task t = new Task(new Env(), 0, 0))
    {
      t.appendvars(1);
      t.appendcons(1);
      t.putaijlist(new[] { 0 }, new[] { 0 }, new double[] { 1 });
      t.putconboundlist(new[] { 0 }, new[] { boundkey.lo }, new double[] { 1 }, new double[] { Inf });
      t.putclist(new[] { 0 }, new double[] { 1 });
      var cb = new StopAt();
      t.set_Progress(cb);

      Assert.Equal(rescode.trm_user_callback, t.optimize());
      Assert.Equal(new[] { callbackcode.begin_optimizer }, cb.Seen);
      foreach (soltype s in new[] { soltype.itr, soltype.bas, soltype.itg })
      {
        int def;
        t.solutiondef(s, out def);
        Assert.Equal(0, def);
      }
    }
  }
}
