/*
 * Builds small tasks, puts basic or interior-point solutions into them by hand through
 * whole-solution, per-item, per-index and slice calls, and checks what the getters return. The
 * checks cover the stored parts, derived violations and norms, objective values, reduced costs and
 * solution info, and the errors for an undefined solution or a slice past the end. Later puts
 * overwrite only the entries they name, so the order of the calls in each test fixes the expected
 * values.
 */
using evnerel;
using Xunit;

/* Jobs 15 (reading a solution: objectives, reduced costs, solution info), 16 (putting a solution)
 * and 17 (violations and norms), on solutions put by hand. Sign convention of the stand-in:
 * y = slc - suc, c - A'y = slx - sux + snx, for both objective senses. */
public class SolutionTests
{
  /// <summary>
  /// Passed as the bound on whichever side the bound key leaves unbounded: -Inf below for fr and
  /// up, Inf above for fr and lo.
  /// </summary>
  const double Inf = 1e30;

  [Fact]
  public void PutSolutionPartsAreReadBack()
  {
    using (Task t = new Task(new Env(), 0, 0))
    {
      t.appendcons(2);
      t.appendvars(3);
      t.appendbarvars(new int[] { 2 });
      // The status keys go in as null here and are put separately below; the arrays give xc, xx,
      // y, slc, suc, slx, sux, snx in that order, sized by constraints or by variables.
      t.putsolution(soltype.itr, null, null, null, new double[] { 1, 2 }, new double[] { 3, 4, 5 },
                    new double[] { 6, 7 }, new double[] { 8, 9 }, new double[] { 10, 11 },
                    new double[] { 12, 13, 14 }, new double[] { 15, 16, 17 }, new double[] { 18, 19, 20 });
      t.putskc(soltype.itr, new stakey[] { stakey.bas, stakey.low });
      t.putskx(soltype.itr, new stakey[] { stakey.low, stakey.bas, stakey.upr });
      // Slice [1,3) is half-open: xx[1] and xx[2] become 40 and 50, and xx[0] is set again by
      // putvarsolutionj below.
      t.putxxslice(soltype.itr, 1, 3, new double[] { 40, 50 });
      // Only snx[2] changes, to 200.
      t.putsnxslice(soltype.itr, 2, 3, new double[] { 200 });
      // Overwrites constraint 1 except y: skc[1], xc[1], slc[1], suc[1] become fix, 21, 91, 111,
      // while y[1] stays 7, so y is not recomputed from slc - suc.
      t.putconsolutioni(1, soltype.itr, stakey.fix, 21, 91, 111);
      // Runs after putskx and putxxslice, so its values win for variable 0: skx[0] goes from low
      // to supbas, xx[0] becomes 30, and 120, 150, 180 go to slx, sux, snx.
      t.putvarsolutionj(0, soltype.itr, stakey.supbas, 30, 120, 150, 180);
      t.putsolutionyi(0, soltype.itr, -6);
      // A 2x2 bar variable is passed as its packed lower triangle of 2*3/2 = 3 values.
      t.putbarxj(soltype.itr, 0, new double[] { 1, 2, 3 });
      t.putbarsj(soltype.itr, 0, new double[] { 4, 5, 6 });

      int def;
      // Only the itr solution was put, so bas stays undefined (0) while itr is defined (1).
      t.solutiondef(soltype.bas, out def);
      Assert.Equal(0, def);
      t.solutiondef(soltype.itr, out def);
      Assert.Equal(1, def);

      prosta ps; solsta ss;
      var skc = new stakey[2]; var skx = new stakey[3];
      double[] xc = new double[2], xx = new double[3], y = new double[2], slc = new double[2], suc = new double[2];
      double[] slx = new double[3], sux = new double[3], snx = new double[3];
      // The expected values trace the overwrites, e.g. slc = {8, 91} takes 8 from putsolution and
      // 91 from putconsolutioni.
      t.getsolution(soltype.itr, out ps, out ss, skc, skx, null, xc, xx, y, slc, suc, slx, sux, snx);
      Assert.Equal(new[] { stakey.bas, stakey.fix }, skc);
      Assert.Equal(new[] { stakey.supbas, stakey.bas, stakey.upr }, skx);
      Assert.Equal(new double[] { 1, 21 }, xc);
      Assert.Equal(new double[] { 30, 40, 50 }, xx);
      Assert.Equal(new double[] { -6, 7 }, y);
      Assert.Equal(new double[] { 8, 91 }, slc);
      Assert.Equal(new double[] { 10, 111 }, suc);
      Assert.Equal(new double[] { 120, 13, 14 }, slx);
      Assert.Equal(new double[] { 150, 16, 17 }, sux);
      Assert.Equal(new double[] { 180, 19, 200 }, snx);

      var v = new double[2];
      // Reads over the half-open range [1,3): snx[1] = 19 from putsolution and snx[2] = 200 from
      // putsnxslice.
      t.getsolutionslice(soltype.itr, solitem.snx, 1, 3, v);
      Assert.Equal(new double[] { 19, 200 }, v);
      t.getxxslice(soltype.itr, 0, 2, v);
      Assert.Equal(new double[] { 30, 40 }, v);
      var sk1 = new stakey[1];
      t.getskcslice(soltype.itr, 1, 2, sk1);
      Assert.Equal(stakey.fix, sk1[0]);
      var bar = new double[3];
      t.getbarxj(soltype.itr, 0, bar);
      Assert.Equal(new double[] { 1, 2, 3 }, bar);
      // Reads bar variable 0 over the range [0,1) into a buffer of 3 packed values, giving the S
      // put by putbarsj.
      t.getbarsslice(soltype.itr, 0, 1, 3, bar);
      Assert.Equal(new double[] { 4, 5, 6 }, bar);
    }
  }

  /* min x0 + x1 + x2 + <diag(1,-4), X>, 1 <= x0 + x1 + x2 <= 7, x0 free, 0 <= x1 <= 2, x2 >= 0,
   * (x0, x1, x2) in the quadratic cone, X 2x2 PSD; a put solution that breaks each kind of
   * condition once. */
  [Fact]
  public void ViolationsAndNormsOfAPutSolution()
  {
    using (Task t = new Task(new Env(), 0, 0))
    {
      t.appendcons(1);
      t.appendvars(3);
      t.appendbarvars(new int[] { 2 });
      t.putclist(new int[] { 0, 1, 2 }, new double[] { 1, 1, 1 });
      t.putvarboundlist(new int[] { 0, 1, 2 }, new[] { boundkey.fr, boundkey.ra, boundkey.lo },
                        new double[] { -Inf, 0, 0 }, new double[] { Inf, 2, Inf });
      t.putconboundlist(new int[] { 0 }, new[] { boundkey.ra }, new double[] { 1 }, new double[] { 7 });
      t.putaijlist(new int[] { 0, 0, 0 }, new int[] { 0, 1, 2 }, new double[] { 1, 1, 1 });
      // Quadratic cone of size 3 starting at variable 0, so its head is x0 = 3 in the put solution
      // and its tail is (x1, x2) = (3, 4).
      t.appendconeseq(conetype.quad, 0, 3, 0);
      // Entries (0,0) and (1,1) of bar variable 0; no barA is put, so the dual residual for S is
      // Cbar - S.
      t.putbarcblocktriplet(2, new int[] { 0, 0 }, new int[] { 0, 1 }, new int[] { 0, 1 }, new double[] { 1, -4 });

      // Ax = 3 + 3 + 4 = 10 equals xc, so the constraint violation comes only from the bound 7;
      // the dual part puts slc negative, sux on the infinite upper bound of x0 and slx1 negative.
      t.putsolution(soltype.itr, null, null, null, new double[] { 10 }, new double[] { 3, 3, 4 },
                    new double[] { -1 }, new double[] { -0.5 }, new double[] { 1 },
                    new double[] { 0, -1, 0 }, new double[] { 0.5, 0, 0 }, new double[] { 2, 3, 4 });
      t.putbarxj(soltype.itr, 0, new double[] { 1, 2, 1 });   // [[1,2],[2,1]]: eigenvalues -1, 3
      t.putbarsj(soltype.itr, 0, new double[] { 1, 0, -4 });  // = Cbar, eigenvalues 1, -4

      int[] one = { 0 }, all = { 0, 1, 2 };
      double[] v1 = new double[1], v3 = new double[3];
      t.getpviolcon(soltype.itr, one, v1); Assert.Equal(3, v1[0], 12);          // xc = 10 > 7
      t.getpviolvar(soltype.itr, all, v3); Assert.Equal(new double[] { 0, 1, 0 }, v3);  // x1 = 3 > 2
      t.getpviolcones(soltype.itr, one, v1); Assert.Equal(2, v1[0], 12);        // |(3,4)| - 3
      t.getpviolbarvar(soltype.itr, one, v1); Assert.Equal(1, v1[0], 12);       // -lambda_min
      // Both causes give 0.5: -slc = 0.5, and y - (slc - suc) = -1 - (-0.5 - 1) = 0.5.
      t.getdviolcon(soltype.itr, one, v1); Assert.Equal(0.5, v1[0], 12);        // slc < 0, y != slc - suc
      // x0: sux on an infinite bound and residual 2 - (0 - 0.5 + 2); x1: slx = -1; x2: 2 - 4.
      t.getdviolvar(soltype.itr, all, v3); Assert.Equal(new double[] { 0.5, 1, 2 }, v3);
      t.getdviolcones(soltype.itr, one, v1); Assert.Equal(3, v1[0], 12);        // |(3,4)| - 2
      t.getdviolbarvar(soltype.itr, one, v1); Assert.Equal(4, v1[0], 12);       // -lambda_min(S)

      double nxc, nxx, nbarx, ny, nslc, nsuc, nslx, nsux, nsnx, nbars;
      // Norms are the largest absolute values: nxc = 10, nxx = 4, nbarx = 2 from the packed {1, 2,
      // 1}.
      t.getprimalsolutionnorms(soltype.itr, out nxc, out nxx, out nbarx);
      Assert.Equal(new double[] { 10, 4, 2 }, new[] { nxc, nxx, nbarx });
      // Same rule on the dual side: ny = |-1|, nslx = |-1|, nsnx = 4 from {2, 3, 4}, nbars = |-4|
      // from {1, 0, -4}.
      t.getdualsolutionnorms(soltype.itr, out ny, out nslc, out nsuc, out nslx, out nsux, out nsnx, out nbars);
      Assert.Equal(new double[] { 1, 0.5, 1, 1, 0.5, 4, 4 }, new[] { ny, nslc, nsuc, nslx, nsux, nsnx, nbars });
    }
  }

  /* max 3 x0 + x1 + <C, X> + 1, x0 + 2 x1 <= 10, x0 <= 4 integer, x1 >= 1, C = [[-2,.5],[.5,-1]]:
   * a put solution that is dual feasible under the maximization signs (suc, sux, slx <= 0). */
  [Fact]
  public void ObjectivesReducedCostsAndInfoOfAPutSolution()
  {
    using (Task t = new Task(new Env(), 0, 0))
    {
      t.appendcons(1);
      t.appendvars(2);
      t.appendbarvars(new int[] { 2 });
      // Under maximization S must also be negative semidefinite, which Cbar = [[-2,.5],[.5,-1]] is
      // (trace -3, determinant 1.75).
      t.putobjsense(objsense.maximize);
      t.putcfix(1);
      t.putclist(new int[] { 0, 1 }, new double[] { 3, 1 });
      t.putvarboundlist(new int[] { 0, 1 }, new[] { boundkey.up, boundkey.lo }, new double[] { -Inf, 1 }, new double[] { 4, Inf });
      t.putconboundlist(new int[] { 0 }, new[] { boundkey.up }, new double[] { -Inf }, new double[] { 10 });
      t.putaijlist(new int[] { 0, 0 }, new int[] { 0, 1 }, new double[] { 1, 2 });
      // Only x0 is integer, and the put solution has x0 = 2.5.
      t.putvartype(0, variabletype.type_int);
      // Lower-triangle triplets (0,0) = -2, (1,0) = 0.5, (1,1) = -1 of a 2x2 block.
      t.putbarcblocktriplet(3, new int[] { 0, 0, 0 }, new int[] { 0, 1, 1 }, new int[] { 0, 0, 1 }, new double[] { -2, 0.5, -1 });

      // Ax = 2.5 + 2*3 = 8.5 equals xc, and y = 1 equals slc - suc = 0 - (-1).
      t.putsolution(soltype.bas, null, null, null, new double[] { 8.5 }, new double[] { 2.5, 3 },
                    new double[] { 1 }, new double[] { 0 }, new double[] { -1 },
                    new double[] { 0, -1 }, new double[] { -2, 0 }, new double[] { 0, 0 });
      t.putbarxj(soltype.bas, 0, new double[] { 1, 2, 5 });
      // S equals Cbar, so the residual Cbar - S is 0 with no barA put.
      t.putbarsj(soltype.bas, 0, new double[] { -2, 0.5, -1 });

      // putsolution receives no status, so the problem status reads back unknown.
      Assert.Equal(prosta.unknown, t.getprosta(soltype.bas));
      double pobj, dobj;
      // 3*2.5 + 3 + 1 + (-2*1 + 2*0.5*2 - 1*5) = 6.5
      t.getprimalobj(soltype.bas, out pobj);
      Assert.Equal(6.5, pobj, 12);
      // -suc*10 + slx1*1 - sux0*4 + 1 = 10 - 1 + 8 + 1
      t.getdualobj(soltype.bas, out dobj);
      Assert.Equal(18, dobj, 12);
      var rc = new double[2];
      // Reduced costs are c - A'y: 3 - 1*1 = 2 and 1 - 2*1 = -1, the same as slx - sux + snx = 0 +
      // 2 and -1.
      t.getreducedcosts(soltype.bas, 0, 2, rc);
      Assert.Equal(new double[] { 2, -1 }, rc);

      double po, pc, pv, pb, pk, pi, d, dc, dv, db, dk;
      // Every violation is 0 except the sixth value, 0.5, which matches x0 = 2.5 lying half a unit
      // from an integer; X = [[1,2],[2,5]] has trace 6 and determinant 1, so it is PSD.
      t.getsolutioninfo(soltype.bas, out po, out pc, out pv, out pb, out pk, out pi, out d, out dc, out dv, out db, out dk);
      Assert.Equal(new double[] { 6.5, 0, 0, 0, 0, 0.5, 18, 0, 0, 0, 0 }, new[] { po, pc, pv, pb, pk, pi, d, dc, dv, db, dk });
    }
  }

  [Fact]
  public void UndefinedSolutionAndOutOfRangeSliceAreRefused()
  {
    using (Task t = new Task(new Env(), 0, 0))
    {
      t.appendvars(2);
      var xx = new double[2];
      // Nothing has been put yet; putxx alone below is enough to define the bas solution for the
      // next call.
      Error e = Assert.Throws<Error>(() => t.getxx(soltype.bas, xx));
      Assert.Equal(rescode.err_undef_solution, e.Code);
      t.putxx(soltype.bas, new double[] { 1, 2 });
      // With two variables, last = 3 exceeds numvar = 2, so the half-open slice [1,3) is refused.
      e = Assert.Throws<Error>(() => t.getxxslice(soltype.bas, 1, 3, xx));
      Assert.Equal(rescode.err_lastj, e.Code);
    }
  }
}
