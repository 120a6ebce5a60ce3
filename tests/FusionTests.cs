/*
 * Exercises the evnerel.fusion modeling layer with xUnit. Each test builds a Model from variables,
 * domains, constraints and an objective, calls Solve, and checks levels, duals, statuses or thrown
 * errors against values worked out by hand in the comments. SmallLp supplies a small linear
 * program that several tests share, and Round normalizes solution vectors so that exact array
 * comparisons hold despite solver rounding. Some tests read the native task through GetTask to
 * check what the model wrote there. Every Model is disposed by a using block.
 */
using System;
using System.IO;
using evnerel;
using evnerel.fusion;
using Xunit;

public class FusionTests
{
  const double Tol = 1e-6;

  // maximize 3x + 2y  s.t.  x + y <= 4,  x + 3y <= 6,  x, y >= 0:  optimum (4, 0), value 12.
  static Model SmallLp(out Variable x, out Variable y, out Constraint c1, out Constraint c2)
  {
    // The out parameters hand back the variable and constraint handles so that callers can read
    // levels and duals, or update constraints, after solving. The caller owns the returned model
    // and must dispose it. At the optimum (4, 0), c1 binds at 4 and c2 evaluates to 4 against its
    // bound of 6.
    Model M = new Model("lp");
    x = M.Variable("x", Domain.GreaterThan(0.0));
    y = M.Variable("y", Domain.GreaterThan(0.0));
    c1 = M.Constraint("c1", Expr.Add(x, y), Domain.LessThan(4.0));
    c2 = M.Constraint("c2", Expr.Add(x, Expr.Mul(3.0, y)), Domain.LessThan(6.0));
    M.Objective("obj", ObjectiveSense.Maximize, Expr.Add(Expr.Mul(3.0, x), Expr.Mul(2.0, y)));
    return M;
  }

  [Fact]
  public void LinearModelGivesLevelsDualsAndObjectives()
  {
    Variable x, y; Constraint c1, c2;
    using (Model M = SmallLp(out x, out y, out c1, out c2))
    {
      M.Solve();
      Assert.Equal(4.0, x.Level()[0], 6);
      Assert.Equal(0.0, y.Level()[0], 6);
      // A constraint's level is the value of its expression, not its slack. That is why c2 reads 4
      // (x + 3y = 4 + 0) even though its bound is 6.
      Assert.Equal(4.0, c1.Level()[0], 6);
      Assert.Equal(4.0, c2.Level()[0], 6);
      Assert.Equal(12.0, M.PrimalObjValue(), 6);
      // The dual objective is 4·3 + 6·0 = 12, which equals the primal value, so the reported duals
      // are consistent.
      Assert.Equal(12.0, M.DualObjValue(), 6);
      // The shadow price of c1 is 3, c2 is slack, and y has reduced cost 2 - 3 = -1.
      Assert.Equal(3.0, c1.Dual()[0], 6);
      Assert.Equal(0.0, c2.Dual()[0], 6);
      Assert.Equal(-1.0, y.Dual()[0], 6);
      Assert.Equal(SolutionStatus.Optimal, M.GetPrimalSolutionStatus());
      Assert.Equal(ProblemStatus.PrimalAndDualFeasible, M.GetProblemStatus());
    }
  }

  [Fact]
  public void EqualityRangeAndFreeDomainsBoundTheModel()
  {
    using (Model M = new Model())
    {
      // All three entries are free, so only the constraints below bound them.
      Variable x = M.Variable("x", 3, Domain.Unbounded());
      M.Constraint(x.Index(0), Domain.EqualsTo(2.0));
      M.Constraint(x.Index(1), Domain.InRange(-1.0, 5.0));
      M.Constraint(Expr.Sub(x.Index(2), x.Index(0)), Domain.GreaterThan(1.5));
      // x0 is fixed at 2, so x2 ≥ 3.5. Minimizing x2 − x1 drives x2 down to 3.5 and x1 up to its
      // range limit 5, giving 3.5 − 5 = −1.5.
      M.Objective(ObjectiveSense.Minimize, Expr.Sub(x.Index(2), x.Index(1)));
      M.Solve();
      Assert.Equal(new[] { 2.0, 5.0, 3.5 }, Round(x.Level()));
      Assert.Equal(-1.5, M.PrimalObjValue(), 6);
    }
  }

  [Fact]
  public void MixedIntegerModelGivesTheIntegerSolution()
  {
    using (Model M = new Model("knapsack"))
    {
      Variable b = M.Variable("b", 3, Domain.Binary());
      // The weights are 2, 3, 1 with capacity 5 and values 5, 4, 3. Items {0,1} weigh 5 and score
      // 9, {0,2} score 8 and {1,2} score 7. Taking all three weighs 6, so {0,1} wins.
      Constraint c = M.Constraint(Expr.Dot(new[] { 2.0, 3.0, 1.0 }, b), Domain.LessThan(5.0));
      Variable z = M.Variable("z", Domain.InRange(0.0, 2.5));
      // The integer z in [0, 2.5] can reach at most 2, so the objective is 9 + 2 = 11.
      z.MakeInteger();
      M.Objective(ObjectiveSense.Maximize, Expr.Add(Expr.Dot(new[] { 5.0, 4.0, 3.0 }, b), z));
      M.Solve();
      Assert.Equal(new[] { 1.0, 1.0, 0.0 }, Round(b.Level()));
      Assert.Equal(2.0, z.Level()[0], 6);
      Assert.Equal(11.0, M.PrimalObjValue(), 6);
      Assert.Equal(SolutionStatus.Optimal, M.GetPrimalSolutionStatus(SolutionType.Integer));
      Assert.Equal(5.0, c.Level()[0], 6);
      // An integer solution carries no duals, so asking for one raises SolutionError.
      Assert.Throws<SolutionError>(() => b.Dual());

      // Once z is continuous again it reaches 2.5. The added constraint Σb ≤ 0 forces every binary
      // to 0. The earlier constraints stay in the model across the re-solve.
      z.MakeContinuous();
      M.Constraint(Expr.Sum(b), Domain.LessThan(0.0));
      M.Solve();
      Assert.Equal(2.5, z.Level()[0], 6);
    }
  }

  [Fact]
  public void QuadraticConeModelsOnVariablesAndConstraints()
  {
    using (Model M = new Model())
    {
      // min t  s.t.  (t, x1, x2) in Q,  x1 + x2 = 1:  t = 1/sqrt(2)
      Variable t = M.Variable("t", Domain.Unbounded());
      Variable x = M.Variable("x", 2, Domain.Unbounded());
      // Vstack puts t first, so t is the cone's leading member and bounds the norm of x. The norm
      // of (x1, x2) with x1 + x2 = 1 is smallest at (0.5, 0.5).
      M.Constraint("q", Expr.Vstack(t, x), Domain.InQCone());
      M.Constraint(Expr.Sum(x), Domain.EqualsTo(1.0));
      M.Objective(ObjectiveSense.Minimize, t);
      M.Solve();
      Assert.Equal(Math.Sqrt(0.5), t.Level()[0], 4);
      Assert.Equal(0.5, x.Level()[0], 4);
      Assert.Equal(Math.Sqrt(0.5), M.DualObjValue(), 4);
    }
    using (Model M = new Model())
    {
      // r = (r0, r1, r2) in rotated Q:  2 r0 r1 >= r2^2;  r1 = 1, r2 = 2:  min r0 = 2
      Variable r = M.Variable("r", Domain.InRotatedQCone(3));
      M.Constraint(r.Index(1), Domain.EqualsTo(1.0));
      M.Constraint(r.Index(2), Domain.EqualsTo(2.0));
      M.Objective(ObjectiveSense.Minimize, r.Index(0));
      M.Solve();
      Assert.Equal(2.0, r.Level()[0], 4);
      Assert.Equal(SolutionStatus.Optimal, M.GetPrimalSolutionStatus());
    }
    using (Model M = new Model())
    {
      // Two cones of size 3 on the last axis of W, two of size 3 on axis 0 of V; the members
      // other than the first are fixed to 1, so each first member is sqrt(2).
      Variable W = M.Variable("W", Domain.InQCone(2, 3));
      Variable V = M.Variable("V", new[] { 3, 2 }, Domain.Axis(Domain.InQCone(), 0));
      M.Constraint(W.Slice(new[] { 0, 1 }, new[] { 2, 3 }), Domain.EqualsTo(1.0));
      M.Constraint(V.Slice(new[] { 1, 0 }, new[] { 3, 2 }), Domain.EqualsTo(1.0));
      // Each cone head must be at least √(1 + 1) = √2, and minimizing the total sum pushes each
      // head down to exactly that.
      M.Objective(ObjectiveSense.Minimize, Expr.Add(Expr.Sum(W), Expr.Sum(V)));
      M.Solve();
      // Two cones from W plus two from V give four cones in the native task.
      Assert.Equal(4, M.GetTask().getnumcone());
      // Levels are read row-major. W's rows each start with their head. V's first row holds both
      // heads, because its cones run down the columns.
      Assert.Equal(new[] { 1.4142, 1, 1, 1.4142, 1, 1 }, Round(W.Level(), 4));
      Assert.Equal(new[] { 1.4142, 1.4142, 1, 1, 1, 1 }, Round(V.Level(), 4));
    }
  }

  [Fact]
  public void SemidefiniteModelsOnVariablesAndConstraints()
  {
    using (Model M = new Model())
    {
      // min <C, X>, trace X = 1, X PSD:  lambda_min(C) = 1 at X = [[.5,-.5],[-.5,.5]]
      Variable X = M.Variable("X", Domain.InPSDCone(2));
      M.Constraint(Expr.Add(X.Index(0, 0), X.Index(1, 1)), Domain.EqualsTo(1.0));
      // Dotting a matrix with X sums the elementwise products, i.e. the trace inner product ⟨C,
      // X⟩.
      M.Objective(ObjectiveSense.Minimize, Expr.Dot(new double[,] { { 2, 1 }, { 1, 2 } }, X));
      M.Solve();
      Assert.Equal(1.0, M.PrimalObjValue(), 4);
      // The level lists all four entries of the symmetric matrix row-major, not just a triangle.
      Assert.Equal(new[] { 0.5, -0.5, -0.5, 0.5 }, Round(X.Level(), 4));
    }
    using (Model M = new Model())
    {
      // [[t, 1], [1, t]] PSD (as a constraint) with min t:  t = 1
      Variable t = M.Variable("t", Domain.Unbounded());
      // The constant entries sit beside t in the same matrix. Its eigenvalues are t ± 1, so the
      // PSD requirement means t ≥ 1.
      Expression m = Expr.Vstack(Expr.Hstack(t, 1.0), Expr.Hstack(1.0, t));
      M.Constraint(m, Domain.InPSDCone(2));
      M.Objective(ObjectiveSense.Minimize, t);
      M.Solve();
      Assert.Equal(1.0, t.Level()[0], 4);
    }
    using (Model M = new Model())
    {
      // lower triangle (a, b, c) of [[a, b], [b, c]] PSD, a = c = 1: max b = 1
      Variable v = M.Variable("v", 3, Domain.Unbounded());
      // PSD on a 2×2 matrix with a = c = 1 needs a·c − b² ≥ 0, so |b| ≤ 1.
      M.Constraint(v, Domain.IsLinPSD(2));
      M.Constraint(v.Index(0), Domain.EqualsTo(1.0));
      M.Constraint(v.Index(2), Domain.EqualsTo(1.0));
      M.Objective(ObjectiveSense.Maximize, v.Index(1));
      M.Solve();
      Assert.Equal(1.0, v.Level()[1], 4);
    }
    using (Model M = new Model())
    {
      // After a PSD variable: a 3x3 LinPSD variable fixed to the lower triangle, row by row, of
      // [[2,1,0],[1,2,1],[0,1,2]]; two 2x2 LinPSD matrices along axis 0 of w, max w(1,0) + w(1,1)
      // with diagonals (1,1) and (4,1): 1 + 2; (s-2, -1, s-2) LinPSD with max -s: s = 3.
      Variable X = M.Variable("X", Domain.InPSDCone(2));
      M.Constraint(Expr.Add(X.Index(0, 0), X.Index(1, 1)), Domain.EqualsTo(1.0));
      Variable v = M.Variable("v", Domain.IsLinPSD(3));
      // The six values are the lower triangle taken row by row: (2), (1, 2), (0, 1, 2). That
      // matrix has eigenvalues 2 and 2 ± √2, so fixing v to it is feasible.
      M.Constraint(v, Domain.EqualsTo(new[] { 2.0, 1, 2, 0, 1, 2 }));
      Variable w = M.Variable("w", new[] { 3, 2 }, Domain.Unbounded());
      // With no size given, each column of the 3×2 variable w is read as the lower triangle of one
      // 2×2 matrix.
      M.Constraint(w, Domain.IsLinPSD());
      // The picked entries are the diagonals of the two column matrices. The off-diagonals are
      // then limited by √(1·1) = 1 and √(4·1) = 2.
      M.Constraint(w.Pick(new int[,] { { 0, 0 }, { 2, 0 }, { 0, 1 }, { 2, 1 } }), Domain.EqualsTo(new[] { 1.0, 1, 4, 1 }));
      Variable s = M.Variable("s", Domain.Unbounded());
      // The matrix [[s−2, −1], [−1, s−2]] needs s − 2 ≥ 1, so maximizing −s settles at s = 3.
      Constraint c = M.Constraint(Expr.Vstack(Expr.Sub(s, 2.0), Expr.ConstTerm(-1.0), Expr.Sub(s, 2.0)), Domain.IsLinPSD(2));
      // At the optimum the objective is 1 + 2 − 3 = 0.
      M.Objective(ObjectiveSense.Maximize, Expr.Sub(Expr.Add(w.Index(1, 0), w.Index(1, 1)), s));
      M.Solve();
      Assert.Equal(new[] { 2.0, 1, 2, 0, 1, 2 }, Round(v.Level(), 4));
      Assert.Equal(new[] { 1.0, 2.0 }, Round(w.Slice(new[] { 1, 0 }, new[] { 2, 2 }).Level(), 4));
      Assert.Equal(3.0, s.Level()[0], 4);
      Assert.Equal(new[] { 1.0, -1, 1 }, Round(c.Level(), 4));
      Assert.Equal(new[] { -0.5, -1, -0.5 }, Round(c.Dual(), 4));
      // IsLinPSD(2, 2) stacks two 2×2 triangles of 3 entries each along axis 0, giving shape (3,
      // 2).
      Assert.Equal(new[] { 3, 2 }, M.Variable("u", Domain.IsLinPSD(2, 2)).GetShape());
      // Five is not a triangular number (1, 3, 6, …), so no matrix size fits and DimensionError is
      // raised.
      Assert.Throws<DimensionError>(() => M.Variable("z", new[] { 5 }, Domain.IsLinPSD()));
    }
    using (Model M = new Model())
    {
      // two PSD blocks of different scale, X(1,0) = -1 and Y(1,0) = 3: min trace X + trace Y = 2 + 6
      Variable X = M.Variable("X", Domain.InPSDCone(2));
      Variable Y = M.Variable("Y", Domain.InPSDCone(2));
      // With off-diagonal −1 the diagonal product must be at least 1, so the smallest trace is 1 +
      // 1 = 2. For Y the off-diagonal is 3, so the diagonal product must be at least 9 and the
      // smallest trace is 3 + 3 = 6.
      M.Constraint(X.Index(1, 0), Domain.EqualsTo(-1.0));
      M.Constraint(Y.Index(1, 0), Domain.EqualsTo(3.0));
      M.Objective(ObjectiveSense.Minimize, Expr.Add(Expr.Sum(X.Diag()), Expr.Sum(Y.Diag())));
      M.Solve();
      Assert.Equal(8.0, M.PrimalObjValue(), 4);
      Assert.Equal(new[] { 3.0, 3, 3, 3 }, Round(Y.Level(), 4));
    }
    using (Model M = new Model())
    {
      // sparse expressions in the PSD cone are symmetrized: 20x20 blocks on the last two axes, the
      // first [[w00, 1], [1, w11]] from w10 = 2, and t*I + C with C ones off the diagonal, so
      // min t + w00 + w11 = 1 + 2
      Variable W = M.Variable("W", new[] { 20, 20, 2, 2 }, Domain.Unbounded());
      // The linear indices 0, 2, 3 fall in the first block at (0,0), (1,0) and (1,1), so only its
      // lower triangle survives the mask. Every other block is all zero.
      M.Constraint(Expr.MulElm(new NDSparseArray { Dims = new[] { 20, 20, 2, 2 }, Inst = new long[] { 0, 2, 3 }, Cof = new[] { 1.0, 1, 1 } }, W), Domain.InPSDCone());
      M.Constraint(W.Index(new[] { 0, 0, 1, 0 }), Domain.EqualsTo(2.0));
      Variable t = M.Variable("t", Domain.Unbounded());
      // t is reshaped to 1×1 and then repeated three times along each axis, giving a 3×3 matrix
      // filled with t.
      Expression T = Expr.Repeat(Expr.Repeat(Expr.Reshape(t, 1, 1), 3, 0), 3, 1);
      // The identity mask keeps t only on the diagonal. The sparse constant fills the strict lower
      // triangle with 2, which symmetrizes to ones off the diagonal. The resulting matrix has
      // eigenvalues t − 1 (twice) and t + 2, so t ≥ 1.
      M.Constraint(Expr.Add(Expr.MulElm(Matrix.Eye(3), T), Expr.ConstTerm(Matrix.Sparse(3, 3, new[] { 1, 2, 2 }, new[] { 0, 0, 1 }, new[] { 2.0, 2, 2 }))), Domain.InPSDCone(3));
      M.Objective(ObjectiveSense.Minimize, Expr.Add(t, Expr.Add(W.Index(new[] { 0, 0, 0, 0 }), W.Index(new[] { 0, 0, 1, 1 }))));
      M.Solve();
      Assert.Equal(1.0, t.Level()[0], 4);
      Assert.Equal(3.0, M.PrimalObjValue(), 4);
    }
  }

  [Fact]
  public void ExponentialAndPowerConeModelsAreBuiltButLeftUnsolved()
  {
    using (Model M = new Model())
    {
      Variable e = M.Variable("e", 3, Domain.InPExpCone());
      Variable p = M.Variable("p", 3, Domain.InPPowerCone(0.3));
      Variable E = M.Variable("E", Domain.InPExpCone(2));
      M.Constraint(Expr.Vstack(e.Index(0), p.Index(0), 1.0), Domain.InDExpCone());
      M.Constraint(Expr.Vstack(1.0, e.Index(1), p.Index(2)), Domain.InDPowerCone(0.6));
      M.Objective(ObjectiveSense.Minimize, Expr.Add(e.Index(0), p.Index(0)));
      // One cone from e, one from p, two from E and two from the constraints make six.
      Assert.Equal(6, M.GetTask().getnumcone());
      M.Solve();
      int defined;
      // Solve returns without raising, yet none of the interior, basic or integer solutions is
      // defined afterwards.
      foreach (soltype s in new[] { soltype.itr, soltype.bas, soltype.itg })
      {
        M.GetTask().solutiondef(s, out defined);
        Assert.Equal(0, defined);
      }
      Assert.NotEqual(SolutionStatus.Optimal, M.GetPrimalSolutionStatus());
      // With no accepted solution, reading a level raises SolutionError.
      Assert.Throws<SolutionError>(() => e.Level());
    }
  }

  [Fact]
  public void ExpressionsAndVariableViewsEvaluateToTheirValues()
  {
    using (Model M = new Model())
    {
      // x fixed to [[1, 2], [3, 4]]; every expression below is read back as a constraint level.
      Variable x = M.Variable("x", new[] { 2, 2 }, Domain.EqualsTo(new double[,] { { 1, 2 }, { 3, 4 } }));
      Variable y = M.Variable("y", 2, Domain.EqualsTo(new[] { 5.0, 6.0 }));
      var cases = new System.Collections.Generic.List<Tuple<double[], Constraint>>();
      // An unbounded domain makes each constraint impose nothing. It only exposes its expression's
      // value as a level after the solve.
      Action<double[], Expression> check = (v, e) => cases.Add(Tuple.Create(v, M.Constraint(e, Domain.Unbounded())));
      check(new double[] { 2, 3, 4, 5 }, Expr.Add(x, Matrix.Ones(2, 2)));
      check(new double[] { 0, 1, 2, 3 }, Expr.Sub(x, new double[,] { { 1, 1 }, { 1, 1 } }));
      // Left-multiplying by the swap matrix exchanges the rows: [[3, 4], [1, 2]].
      check(new double[] { 3, 4, 1, 2 }, Expr.Mul(Matrix.Dense(new double[,] { { 0, 1 }, { 1, 0 } }), x));
      check(new double[] { 1, 0, 6, 12 }, Expr.MulElm(new double[,] { { 1, 0 }, { 2, 3 } }, x));
      // MulDiag returns only the diagonal of the product, here the diagonal of x itself: (1, 4).
      check(new double[] { 1, 4 }, Expr.MulDiag(x, Matrix.Eye(2)));
      check(new double[] { -1 }, Expr.Dot(new[] { 1.0, -1.0 }, y));
      check(new double[] { 5, 6, 10, 12 }, Expr.Outer(new[] { 1.0, 2.0 }, y));
      // Putting the vector second gives y·aᵀ = [[5, 10], [6, 12]], the transpose of the previous
      // case.
      check(new double[] { 5, 10, 6, 12 }, Expr.Outer(Expr.Mul(1.0, y), new[] { 1.0, 2.0 }));
      check(new double[] { 5, 6, 10, 12, 15, 18 }, Expr.Outer(new[] { 1.0, 2.0, 3.0 }, Expr.Add(y, 0.0)));
      // The sparse matrix is [[1, 0], [3, 2]], so x·B = [[1+6, 4], [3+12, 8]].
      check(new double[] { 7, 4, 15, 8 }, Expr.Mul(Expr.Add(x, 0.0), Matrix.Sparse(2, 2, new[] { 0, 1, 1 }, new[] { 0, 0, 1 }, new[] { 1.0, 3.0, 2.0 })));
      check(new double[] { 5, 5, 6, 6 }, Expr.Stack(new Expression[][] { new Expression[] { y, y } }));
      check(new double[] { 5, 6, -5, -6 }, Expr.Vstack(y, Expr.Neg(y)));
      // A 2×2 joined with a 2×1 gives a 2×3 matrix, read row-major as (1, 2, 5, 3, 4, 6).
      check(new double[] { 1, 2, 5, 3, 4, 6 }, Expr.Hstack(x, Expr.Reshape(y, 2, 1)));
      check(new double[] { 5, 6, 5, 6 }, Expr.Repeat(y, 2, 0));
      check(new double[] { 1, 2, 3, 4 }, Expr.Reshape(x, 4));
      check(new double[] { 1, 3, 2, 4 }, Expr.Flatten(Expr.Transpose(x)));
      check(new double[] { 4, 6 }, Expr.Sum(x, 0));
      check(new double[] { 5, 16 }, Expr.Add(y, Expr.ConstTerm(new NDSparseArray { Dims = new[] { 2 }, Inst = new long[] { 1 }, Cof = new[] { 10.0 } })));
      // Linear indices 1 and 2 of a 2×2 are (0,1) and (1,0), so the dot product is 2 + 3 = 5.
      check(new double[] { 5 }, Expr.Dot(new NDSparseArray { Dims = new[] { 2, 2 }, Inst = new long[] { 1, 2 }, Cof = new[] { 1.0, 1.0 } }, x));
      check(new double[] { 5, 6 }, Expr.Add(y, Expr.Zeros(2)));
      check(new double[] { 11 }, Expr.Sum(Expr.Add(Expr.Ones(2), Expr.Sub(y, Expr.Ones(2)))));
      check(new double[] { 10, 12 }, Expr.Condense(Expr.Mul(2.0, y)));
      check(new double[] { 1, 4 }, x.Diag());
      check(new double[] { 2, 3 }, x.Antidiag());
      check(new double[] { 3, 2 }, x.Pick(new int[,] { { 1, 0 }, { 0, 1 } }));
      check(new double[] { 3, 4 }, x.Slice(new[] { 1, 0 }, new[] { 2, 2 }));
      check(new double[] { 1, 3, 2, 4 }, x.Transpose());
      check(new double[] { 2, 3 }, x.Reshape(new[] { 4 }).Slice(1, 3));
      check(new double[] { 5, 5, 6, 6 }, Var.Hstack(Var.Reshape(y, 2, 1), Var.Reshape(y, 2, 1)));
      check(new double[] { 5, 6, 5, 6 }, Var.Vstack(y, y));
      check(new double[] { 5, 6, 5, 6 }, Var.Repeat(y, 2));
      check(new double[] { 5, 6 }, Var.Flatten(Var.Promote(y, 2)));
      check(new double[] { 5, 6 }, Var.Compress(Var.Reshape(y, 1, 2)));
      // x + xᵀ = [[2, 5], [5, 8]]. The diagonal of A times it is 1·2 + 2·5 = 12 and 3·5 + 4·8 =
      // 47.
      check(new double[] { 12, 47 }, Expr.MulDiag(Matrix.Dense(new double[,] { { 1, 2 }, { 3, 4 } }), Expr.Add(x, x.Transpose())));
      // The stacked matrix [[5, 7], [8, 6]] times the swap matrix is [[7, 5], [6, 8]], whose
      // diagonal is (7, 8).
      check(new double[] { 7, 8 }, Expr.MulDiag(Expr.Vstack(Expr.Hstack(y.Index(0), Expr.ConstTerm(7.0)), Expr.Hstack(Expr.ConstTerm(8.0), y.Index(1))),
                                                Matrix.Sparse(2, 2, new[] { 0, 1 }, new[] { 1, 0 }, new[] { 1.0, 1.0 })));
      // The product of the two sparse constants has a single entry, 5·2 = 10, at (1,1). Adding x
      // gives 4 + 10 = 14 there.
      check(new double[] { 1, 2, 3, 14 }, Expr.Add(x, Expr.Mul(Expr.ConstTerm(Matrix.Sparse(2, 2, new[] { 1 }, new[] { 0 }, new[] { 5.0 })), Matrix.Sparse(2, 2, new[] { 0 }, new[] { 1 }, new[] { 2.0 }))));
      // The sparse indices are given out of order (1, 0), and each value still lands at its own
      // index: y + (20, 10).
      check(new double[] { 25, 16 }, Expr.Add(y, Expr.ConstTerm(new NDSparseArray { Dims = new[] { 2 }, Inst = new long[] { 1, 0 }, Cof = new[] { 10.0, 20.0 } })));
      // X is fixed to (1, 0, 2). Its product with the 1×2 matrix holding 5 at (0,1) is [[0, 5],
      // [0, 0], [0, 10]], and the slice keeps the 5.
      check(new double[] { 5 }, Expr.Mul(M.Variable("X", new[] { 3, 1 }, Domain.EqualsTo(Matrix.Sparse(3, 1, new[] { 0, 2 }, new[] { 0, 0 }, new[] { 1.0, 2.0 }))),
                                         Matrix.Sparse(1, 2, new[] { 0 }, new[] { 1 }, new[] { 5.0 })).Slice(new[] { 0, 1 }, new[] { 1, 2 }));
      check(new double[] { 15 }, Expr.Mul(Matrix.Sparse(2, 3, new[] { 0, 1 }, new[] { 1, 2 }, new[] { 3.0, 4.0 }), y.Index(0)).Index(new[] { 0, 1 }));
      check(new double[] { 1, 4, 2, 5, 3, 6 }, new ExprPermuteDims(new[] { 1, 0 }, Expr.ConstTerm(new double[,] { { 1, 2, 3 }, { 4, 5, 6 } })));
      // With permutation [1, 2, 0], the old entry (i, j, k) moves to (j, k, i). For example, index
      // 9 = (1,1,1) stays at (1,1,1), which is new index 7 in shape 3×2×2.
      check(new double[] { 0, 0, 1, 0, 0, 0, 0, 3, 2, 0, 0, 0 }, new ExprPermuteDims(new[] { 1, 2, 0 }, Expr.ConstTerm(new NDSparseArray { Dims = new[] { 2, 3, 2 }, Inst = new long[] { 1, 4, 9 }, Cof = new[] { 1.0, 2.0, 3.0 } })));
      // The matrix has 65536·65537 elements, more than 2³². Its entry 3 at (40000, 5) times y0 = 5
      // gives 15 in the sliced pair.
      check(new double[] { 0, 15 }, Expr.Mul(Matrix.Sparse(65536, 65537, new[] { 0, 40000 }, new[] { 0, 5 }, new[] { 1.0, 3.0 }), y.Index(0)).Slice(new[] { 40000, 4 }, new[] { 40001, 6 }));
      M.Solve();
      // Mismatches are gathered into one string, so a single assertion reports every failing case
      // index and its actual values.
      string bad = "";
      for (int i = 0; i < cases.Count; ++i)
        if (!System.Linq.Enumerable.SequenceEqual(cases[i].Item1, Round(cases[i].Item2.Level())))
          bad += "case " + i + ": " + string.Join(",", Round(cases[i].Item2.Level())) + "; ";
      Assert.Equal("", bad);
    }
  }

  [Fact]
  public void SolutionSelectionStatusesAndInitialLevels()
  {
    using (Model M = new Model())
    {
      Variable x = M.Variable("x", 2, Domain.GreaterThan(0.0));
      // x ≥ 0 with Σx ≤ −1 has no feasible point.
      Constraint c = M.Constraint(Expr.Sum(x), Domain.LessThan(-1.0));
      M.Objective(ObjectiveSense.Minimize, Expr.Sum(x));
      x.SetLevel(new[] { 0.25, 0.75 });
      // FlushSolutions writes the set levels into the task before any solve. The task slice starts
      // at index 1 because native variable 0 is the fixed column described in the NamedModel test.
      M.FlushSolutions();
      double[] xx = new double[2];
      M.GetTask().getxxslice(soltype.bas, 1, 3, xx);
      Assert.Equal(new[] { 0.25, 0.75 }, xx);
      M.SelectedSolution(SolutionType.Basic);
      M.Solve();
      Assert.Equal(ProblemStatus.PrimalInfeasible, M.GetProblemStatus());
      // The primal solution is not optimal, so the default acceptance rule refuses to return
      // levels.
      Assert.Throws<SolutionError>(() => x.Level());
      // Accepting certificates lets the infeasibility certificate be read through the dual: −1 on
      // c.
      M.AcceptedSolutionStatus(AccSolutionStatus.Certificate);
      Assert.Equal(-1.0, c.Dual()[0], 6);
      M.AcceptedSolutionStatus(AccSolutionStatus.Anything);
      Assert.Equal(2, x.Level().Length);
      // Only the basic solution was selected, so the interior solution stays undefined.
      Assert.Equal(SolutionStatus.Undefined, M.GetPrimalSolutionStatus(SolutionType.Interior));
    }
  }

  [Fact]
  public void SolverParametersReachTheTaskAndBadOnesAreRefused()
  {
    using (Model M = new Model())
    {
      // Parameters are set by name from int, double or string values.
      M.SetSolverParam("numThreads", 2);
      M.SetSolverParam("optimizerMaxTime", 100.0);
      M.SetSolverParam("dataFileName", "model.txt");
      int len;
      Assert.Equal("model.txt", M.GetTask().getstrparam(sparam.data_file_name, out len));
      // An out-of-range value and strings that do not parse are refused with ParameterError.
      // Numeric strings that do parse are accepted by the next two calls.
      Assert.Throws<ParameterError>(() => M.SetSolverParam("numThreads", -1));
      Assert.Throws<ParameterError>(() => M.SetSolverParam("numThreads", "four"));
      Assert.Throws<ParameterError>(() => M.SetSolverParam("intpntTolRelGap", "small"));
      M.SetSolverParam("numThreads", "4");
      M.SetSolverParam("intpntTolRelGap", "1e-8");
      Assert.Throws<ParameterError>(() => M.SetSolverParam("noSuchParameter", 1));
    }
  }

  [Fact]
  public void SolverInformationItemsAreReadByName()
  {
    Variable x, y; Constraint c1, c2;
    using (Model M = SmallLp(out x, out y, out c1, out c2))
    {
      M.Solve();
      Assert.True(M.GetSolverDoubleInfo("optimizerTime") >= 0.0);
      // The basic primal objective item matches the optimum 12 of SmallLp.
      Assert.Equal(12.0, M.GetSolverDoubleInfo("solBasPrimalObj"), 6);
      Assert.Equal(2, M.GetSolverIntInfo("optNumcon"));
      Assert.True(M.GetSolverLIntInfo("rdNumanz") >= 0);
      Assert.Throws<NameError>(() => M.GetSolverDoubleInfo("noSuchItem"));
      Assert.Throws<NameError>(() => M.GetSolverIntInfo("noSuchItem"));
    }
  }

  class Stop : Progress
  {
    public int Calls;
    /// <summary>
    /// Returns 1 on every call. The test below shows that this ends the solve before any solution
    /// is accepted.
    /// </summary>
    public override int progressCB(callbackcode caller) { Calls++; return 1; }
  }

  class Data : DataCallback
  {
    public int Calls;
    public Model M;
    public override int callback(callbackcode caller, double[] dinf, int[] iinf, long[] liinf)
    {
      Calls++;
      // Each callback asks the model to break off solving. The test shows that this, too, leaves
      // no readable level.
      if (M != null) M.BreakSolver();
      return 0;
    }
  }

  [Fact]
  public void LogHandlerAndCallbacksAreCalledAndCanStopTheSolve()
  {
    Variable x, y; Constraint c1, c2;
    using (Model M = SmallLp(out x, out y, out c1, out c2))
    {
      StringWriter log = new StringWriter();
      M.SetLogHandler(log);
      Stop stop = new Stop();
      M.SetCallbackHandler(stop);
      M.Solve();
      Assert.True(stop.Calls > 0);
      Assert.NotEqual("", log.ToString());
      Assert.Throws<SolutionError>(() => x.Level());
    }
    using (Model M = SmallLp(out x, out y, out c1, out c2))
    {
      Data data = new Data { M = M };
      M.SetDataCallbackHandler(data);
      M.Solve();
      Assert.True(data.Calls > 0);
      Assert.Throws<SolutionError>(() => x.Level());
    }
  }

  [Fact]
  public void ModelManagementNamesCloneUpdateAndTask()
  {
    Variable x, y; Constraint c1, c2;
    using (Model M = SmallLp(out x, out y, out c1, out c2))
    {
      Assert.True(M.HasVariable("x"));
      Assert.False(M.HasVariable("w"));
      Assert.True(M.HasConstraint("c2"));
      Assert.Same(c1, M.GetConstraint("c1"));
      // Index 1 resolves to the second constraint created, c2.
      Assert.Same(c2, M.GetConstraint(1));
      Assert.Equal(1, M.GetVariable("y").GetSize());
      Assert.Equal("9.0.0", Model.GetVersion());
      Model.Putlicensewait(true);
      Model.Putlicensepath("no-licence-file");
      Model.Putlicensecode(new[] { 1, 2, 3, 4 });
      // The task holds x, y and the fixed column at native index 0.
      Assert.Equal(3, M.GetTask().getnumvar());

      M.Solve();
      using (Model C = M.Clone())
      {
        // Tighten c1 in the clone only: its constant becomes 2, so x + y + 2 <= 4 and the optimum is (2, 0), value 6.
        C.GetConstraint("c1").Update(new[] { 2.0 });
        C.Solve();
        Assert.Equal(6.0, C.PrimalObjValue(), 6);
      }
      // c2 becomes x + y <= 6 when y's coefficient changes to 1; the objective becomes 3x + 5y.
      c2.Update(Expr.Add(x, y), y);
      // With c1 still x + y ≤ 4 and the new objective 3x + 5y, the optimum moves to (0, 4), giving
      // 5·4 = 20.
      M.UpdateObjective(Expr.Mul(5.0, y), y);
      M.Solve();
      Assert.Equal(20.0, M.PrimalObjValue(), 6);
      Assert.Equal(4.0, y.Level()[0], 6);
    }
    using (var M = new NamedModel())
    {
      // Native variable 0 is the model's fixed 1.0 column, so x starts at native index 1.
      M.Variable("x", 2, Domain.GreaterThan(0.0));
      M.Variable("r", new[] { 2 }, Domain.InRange(0.0, 1.0));
      M.Variable("q", 3, Domain.InQCone());
      M.Variable("s", new[] { 2, 2 }, Domain.GreaterThan(0.0).Sparse(new int[,] { { 0, 1 }, { 1, 0 } }));
      // x takes native indices 1–2 and r takes 3–4, then q takes 5–7. The sparse s has only the
      // two listed entries, (0,1) at 8 and (1,0) at 9. That maps the queried indices 2, 3, 7, 9 to
      // these names.
      Assert.Equal("x[1] r[0] q[2] s[1,0]", M.Name(2) + " " + M.Name(3) + " " + M.Name(7) + " " + M.Name(9));
    }
  }

  class NamedModel : Model
  {
    /// <summary>
    /// Exposes NativeVarToStr, inherited from Model, so a native index can be turned into the name
    /// of the variable element at that index.
    /// </summary>
    public string Name(int nidx) { var sb = new evnerel.fusion.Utils.StringBuffer(); NativeVarToStr(nidx, sb); return sb.ToString(); }
  }

  /// <summary>
  /// Rounds each entry to the given number of digits. Adding 0.0 turns a negative zero into
  /// positive zero, so zero results print as 0 in failure messages.
  /// </summary>
  static double[] Round(double[] v, int digits = 6)
  {
    double[] r = new double[v.Length];
    for (int i = 0; i < v.Length; ++i) r[i] = Math.Round(v[i], digits) + 0.0;
    return r;
  }
}
