// A small linear model with Fusion:
//   maximize 3x + 2y  subject to  x + y <= 4,  x + 3y <= 6,  0 <= x <= 3,  y >= 0.
using System;
using evnerel.fusion;

class Program
{
  static void Main()
  {
    using (Model M = new Model("lo1"))
    {
      Variable x = M.Variable("x", Domain.InRange(0.0, 3.0));
      Variable y = M.Variable("y", Domain.GreaterThan(0.0));
      M.Constraint("c1", Expr.Add(x, y), Domain.LessThan(4.0));
      M.Constraint("c2", Expr.Add(x, Expr.Mul(3.0, y)), Domain.LessThan(6.0));
      M.Objective("obj", ObjectiveSense.Maximize, Expr.Add(Expr.Mul(3.0, x), Expr.Mul(2.0, y)));
      M.Solve();
      Console.WriteLine("x = {0}", x.Level()[0]);
      Console.WriteLine("y = {0}", y.Level()[0]);
      Console.WriteLine("objective = {0}", M.PrimalObjValue());
    }
  }
}
