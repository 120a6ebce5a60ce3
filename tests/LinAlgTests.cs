/*
 * Checks the dense linear-algebra routines on small row-major arrays against results worked by
 * hand, including the error for a matrix that is not positive definite, and checks that the
 * environment reports its version and accepts licence settings without throwing.
 */
using System;
using evnerel;
using Xunit;

public class LinAlgTests
{
  /// <summary>
  /// Compares element by element to 9 decimal places, after the lengths match.
  /// </summary>
  static void Near(double[] expected, double[] actual)
  {
    Assert.Equal(expected.Length, actual.Length);
    for (int i = 0; i < expected.Length; ++i) Assert.Equal(expected[i], actual[i], 9);
  }

  // Job 21: row-major BLAS/LAPACK results computed by hand.
  [Fact]
  public void LinAlgGivesHandComputedResults()
  {
    double[] a = { 1, 2, 3, 4, 5, 6 };   // 2x3: [1 2 3; 4 5 6]

    double[] y = { 1, 1, 1 };
    // y becomes 2*(1,2,3) + (1,1,1) = (3,5,7).
    LinAlg.axpy(3, 2.0, new double[] { 1, 2, 3 }, y);
    Near(new double[] { 3, 5, 7 }, y);
    Assert.Equal(32.0, LinAlg.dot(3, new double[] { 1, 2, 3 }, new double[] { 4, 5, 6 }));

    double[] yv = { 1, 1 };
    // A*(1,1,1) = (6,15), plus 2*(1,1), gives (8,17).
    LinAlg.gemv(transpose.no, 2, 3, 1.0, a, new double[] { 1, 1, 1 }, 2.0, yv);
    Near(new double[] { 8, 17 }, yv);
    double[] yt = new double[3];
    // A'*(1,2) = (1+8, 2+10, 3+12) = (9,12,15).
    LinAlg.gemv(transpose.yes, 2, 3, 1.0, a, new double[] { 1, 2 }, 0.0, yt);
    Near(new double[] { 9, 12, 15 }, yt);

    double[] c = new double[4];
    // B is the 3x2 [7 8; 9 10; 11 12], so C00 = 7 + 18 + 33 = 58.
    LinAlg.gemm(transpose.no, transpose.no, 2, 2, 3, 1.0, a, new double[] { 7, 8, 9, 10, 11, 12 }, 0.0, c);
    Near(new double[] { 58, 64, 139, 154 }, c);
    double[] ct = new double[4];
    LinAlg.gemm(transpose.no, transpose.yes, 2, 2, 3, 1.0, a, a, 0.0, ct);   // A A'
    Near(new double[] { 14, 32, 32, 77 }, ct);

    double[] s = { 0, -1, 0, 0 };   // only the lower triangle is written
    LinAlg.syrk(uplo.lo, transpose.no, 2, 3, 1.0, a, 0.0, s);
    Near(new double[] { 14, -1, 32, 77 }, s);

    double[] m = { 2, 0, 1, 2 };    // lower triangle of [2 1; 1 2]
    double[] w = new double[2];
    LinAlg.syeig(uplo.lo, 2, m, w);
    Near(new double[] { 1, 3 }, w);
    // m is overwritten with the eigenvectors in its columns, which the next check reads.
    LinAlg.syevd(uplo.lo, 2, m, w);
    Near(new double[] { 1, 3 }, w);
    double r = Math.Sqrt(0.5);     // column 0 is +-(r,-r) for 1, column 1 is +-(r,r) for 3
    // Column 0 is (r,-r) up to sign, so m[0] + m[2] = 0; column 1 has equal entries, so m[1] -
    // m[3] = 0.
    Near(new[] { r, r, 0.0, 0.0 }, new[] { Math.Abs(m[0]), Math.Abs(m[1]), m[0] + m[2], m[1] - m[3] });

    double[] p = { 4, 9, 2, 5 };    // lower triangle of [4 2; 2 5] = L L', L = [2 0; 1 2]
    LinAlg.potrf(uplo.lo, 2, p);
    // The upper slot 9 is left untouched, and L's lower entries 2, 1, 2 replace the rest.
    Near(new double[] { 2, 9, 1, 2 }, p);

    // The lower triangle gives [1 2; 2 1], whose determinant is -3, so the factorisation fails.
    Error e = Assert.Throws<Error>(() => LinAlg.potrf(uplo.lo, 2, new double[] { 1, 0, 2, 1 }));
    Assert.Equal(rescode.err_lau_not_positive_definite, e.Code);
  }

  // Job 22: the environment, its version and the stored licence settings.
  [Fact]
  public void EnvGivesVersionAndAcceptsLicenceSettings()
  {
    int major, minor, revision;
    Env.getversion(out major, out minor, out revision);
    Assert.Equal((9, 0, 0), (major, minor, revision));
    using (Env env = new Env())
    {
      env.putlicensecode(new[] { 1, 2, 3, 4 });
      // A null licence code is accepted as well.
      env.putlicensecode(null);
      env.putlicensepath("/tmp/licence.lic");
      env.putlicensewait(1);
    }
  }
}
