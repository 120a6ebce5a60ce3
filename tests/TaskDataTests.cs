/*
 * Exercises task data besides solutions: problem data put in and read back, including symmetric
 * matrices and barA and barC entries, then copied into an independent task; variable removal with
 * its renumbering and cone guard; parameters set by enum, by name and from text; error codes and
 * messages delivered both in the thrown Error and to a linked stream; and the asynchronous result
 * query with nothing to fetch. A small Stream subclass collects streamed text so the error test
 * can inspect it.
 */
using System.Text;
using evnerel;
using Xunit;

public class TaskDataTests
{
  /// <summary>
  /// Stream whose callback appends each message to Text, so everything sent to the linked stream
  /// can be checked as one string.
  /// </summary>
  class Collect : Stream
  {
    public StringBuilder Text = new StringBuilder();
    public override void streamCB(string msg) { Text.Append(msg); }
  }

  // Job 13: problem data goes in and comes back out; a copied task is independent.
  [Fact]
  public void ProblemDataIsStoredAndReadBack()
  {
    using (Task t = new Task(new Env(), 0, 0))
    {
      t.puttaskname("demo");
      t.appendvars(3);
      t.appendcons(2);
      t.putclist(new[] { 0, 2 }, new[] { 1.0, -2.0 });
      t.putcfix(0.5);
      t.putobjsense(objsense.maximize);
      t.putaijlist(new[] { 0, 1 }, new[] { 1, 2 }, new[] { 3.0, 4.0 });
      t.putvarboundlist(new[] { 0 }, new[] { boundkey.ra }, new[] { 0.0 }, new[] { 1.0 });
      t.putmaxnumcone(5);
      // Quadratic cone of size 3 starting at variable 0.
      t.appendconeseq(conetype.quad, 0.0, 3, 0);
      t.putvartype(1, variabletype.type_int);
      t.putmaxnumqnz(10);
      // One off-diagonal Q entry, (1,0) = 2.
      t.putqobj(new[] { 1 }, new[] { 0 }, new[] { 2.0 });
      t.appendbarvars(new[] { 2 });

      // Two 2x2 matrices; the repeated (1,1) of the second one adds up to 3.
      long[] idx = new long[2];
      // Dimensions {2,2} and nz counts {2,2} split the four triplets: (1,0) = 0.5 and (0,0) = 1
      // for matrix 0, two (1,1) entries for matrix 1; idx receives the new indices 0 and 1.
      t.appendsparsesymmatlist(new[] { 2, 2 }, new long[] { 2, 2 }, new[] { 1, 0, 1, 1 }, new[] { 0, 0, 1, 1 },
                               new[] { 0.5, 1.0, 1.0, 2.0 }, idx);
      Assert.Equal(new long[] { 0, 1 }, idx);
      // Constraint 1, bar variable 0: the alpha range [0,2) picks matrices 0 and 1 with weights 2
      // and 3, making one barA entry.
      t.putbaraijlist(new[] { 1 }, new[] { 0 }, new long[] { 0 }, new long[] { 2 }, new long[] { 0, 1 }, new[] { 2.0, 3.0 });
      // (0,1) is the upper twin of (1,0) and is stored as (1,0).
      t.putbarcblocktriplet(2, new[] { 0, 0 }, new[] { 0, 1 }, new[] { 1, 1 }, new[] { 1.5, 2.0 });

      long nsym;
      t.getnumsymmat(out nsym);
      Assert.Equal(2L, nsym);
      int dim; long nz; symmattype type;
      t.getsymmatinfo(1, out dim, out nz, out type);
      Assert.Equal(2, dim);
      // The two (1,1) entries of matrix 1 are merged into one stored entry.
      Assert.Equal(1L, nz);
      int[] si = new int[2], sj = new int[2];
      double[] sv = new double[2];
      // Entries come back sorted, (0,0) before (1,0), not in the order they were put.
      t.getsparsesymmat(0, si, sj, sv);
      Assert.Equal(new[] { 0, 1 }, si);
      Assert.Equal(new[] { 0, 0 }, sj);
      Assert.Equal(new[] { 1.0, 0.5 }, sv);
      t.getsparsesymmat(1, si, sj, sv);
      Assert.Equal(3.0, sv[0]);

      Assert.Equal(1L, t.getnumbaranz());
      int ai, aj;
      long[] sub = new long[2];
      double[] w = new double[2];
      // Returns the number of weighted matrices, 2, for barA entry 0.
      Assert.Equal(2L, t.getbaraidx(0, out ai, out aj, sub, w));
      Assert.Equal((1, 0), (ai, aj));
      Assert.Equal(new long[] { 0, 1 }, sub);
      Assert.Equal(new[] { 2.0, 3.0 }, w);

      int[] cj = new int[2], ck = new int[2], cl = new int[2];
      double[] cv = new double[2];
      Assert.Equal(2L, t.getbarcblocktriplet(cj, ck, cl, cv));
      Assert.Equal(new[] { 1, 1 }, ck);
      Assert.Equal(new[] { 0, 1 }, cl);
      Assert.Equal(new[] { 1.5, 2.0 }, cv);

      Assert.Equal(variabletype.type_int, t.getvartype(1));
      variabletype[] vt = new variabletype[2];
      // Variable 2 was never typed and reads as continuous.
      t.getvartypelist(new[] { 2, 1 }, vt);
      Assert.Equal(new[] { variabletype.type_cont, variabletype.type_int }, vt);
      int maxcone; long maxqnz;
      t.getmaxnumcone(out maxcone);
      t.getmaxnumqnz(out maxqnz);
      Assert.Equal(5, maxcone);
      Assert.Equal(10L, maxqnz);
      Assert.Equal(2, t.getdimbarvarj(0));
      Assert.Equal("demo", t.gettaskname());

      // List arguments of different lengths are refused before anything reaches the task.
      Assert.Throws<ArrayLengthException>(() => t.putvartypelist(new[] { 2, 3 }, new[] { variabletype.type_int }));
      Assert.Throws<ArrayLengthException>(() => t.putqobj(new[] { 0, 1 }, new[] { 0, 1 }, new[] { 1.0 }));
      // putqcon is refused in both overloads: a one-element list against three lists of three.
      Assert.Throws<ArrayLengthException>(() => t.putqcon(3, new[] { 0 }, new[] { 0, 1, 1 }, new[] { 0, 0, 1 }, new[] { 1.0, 1.0, 1.0 }));
      Assert.Throws<ArrayLengthException>(() => t.putqcon(new[] { 0 }, new[] { 0, 1, 1 }, new[] { 0, 0, 1 }, new[] { 1.0, 1.0, 1.0 }));
      // Two dimensions but only one nz count.
      Assert.Throws<ArrayLengthException>(() => t.appendsparsesymmatlist(new[] { 2, 2 }, new long[] { 1 }, new[] { 0 }, new[] { 0 }, new[] { 1.0 }, new long[2]));
      // c has 3 entries while the column pointer lists and the variable bound lists have 2.
      Assert.Throws<ArrayLengthException>(() => t.inputdata(0, 0, new[] { 1.0, 2.0, 3.0 }, 0.0, new[] { 0, 0 }, new[] { 0, 0 }, new int[0], new double[0],
                                                            new boundkey[0], new double[0], new double[0], new[] { boundkey.fr, boundkey.fr }, new double[2], new double[2]));

      // The copy constructor gives c its own data: the changes to c below leave the variable
      // count, type and name of t as before, while the barA entry comes across.
      using (Task c = new Task(t))
      {
        c.puttaskname("copy");
        c.appendvars(1);
        c.putvartype(1, variabletype.type_cont);
        Assert.Equal(4, c.getnumvar());
        Assert.Equal(1L, c.getnumbaranz());
        Assert.Equal(3, t.getnumvar());
        Assert.Equal(variabletype.type_int, t.getvartype(1));
        Assert.Equal("demo", t.gettaskname());
      }
    }
  }

  // removevars: later variables move down with their data; a cone member cannot be removed.
  [Fact]
  public void RemoveVarsShiftsLaterVariables()
  {
    using (Task t = new Task(new Env(), 0, 0))
    {
      t.appendvars(5);
      t.putvartypelist(new[] { 2, 4 }, new[] { variabletype.type_int, variabletype.type_int });
      // Cone of size 2 starting at variable 3: members x3 and x4.
      t.appendconeseq(conetype.quad, 0.0, 2, 3);
      t.putxx(soltype.itr, new[] { 10.0, 11.0, 12.0, 13.0, 14.0 });

      // The indices need not be sorted; old variables 2, 3, 4 become 0, 1, 2 and keep their types
      // and xx values.
      t.removevars(new[] { 1, 0 });

      Assert.Equal(3, t.getnumvar());
      variabletype[] vt = new variabletype[3];
      t.getvartypelist(new[] { 0, 1, 2 }, vt);
      Assert.Equal(new[] { variabletype.type_int, variabletype.type_cont, variabletype.type_int }, vt);
      double[] xx = new double[3];
      t.getxx(soltype.itr, xx);
      Assert.Equal(new[] { 12.0, 13.0, 14.0 }, xx);

      // The cone moved with its members, so new index 2 is still guarded, and the failed call
      // leaves the task at 3 variables.
      Error e = Assert.Throws<Error>(() => t.removevars(new[] { 2 }));   // old variable 4, in the cone
      Assert.Equal(rescode.err_remove_cone_variable, e.Code);
      Assert.Equal(3, t.getnumvar());
    }
  }

  // Job 14: parameters by index, by name and as text.
  [Fact]
  public void ParametersAreSetByIndexAndByName()
  {
    using (Task t = new Task(new Env(), 0, 0))
    {
      t.putintparam(iparam.log, 2);
      t.putdouparam(dparam.optimizer_max_time, 60.0);
      t.putstrparam(sparam.data_file_name, "a.txt");
      // The out length is the string length, 5 for a.txt.
      Assert.Equal("a.txt", t.getstrparam(sparam.data_file_name, out int len));
      Assert.Equal(5, len);
      t.putnastrparam("MSK_SPAR_STAT_NAME", "run1");
      // putparam parses the text for the parameter's type; b.txt replaces a.txt and is also 5
      // long.
      t.putparam("MSK_SPAR_DATA_FILE_NAME", "b.txt");
      Assert.Equal("run1", t.getstrparam(sparam.stat_name, out len));
      Assert.Equal(5, t.getstrparamlen(sparam.data_file_name));
      // Integer and double values come in as text here, including exponent notation such as 1.5e2.
      t.putparam("MSK_IPAR_LOG", "3");
      t.putparam("MSK_DPAR_OPTIMIZER_MAX_TIME", "1.5e2");
      t.putnaintparam("MSK_IPAR_LOG", 1);
      t.putnadouparam("MSK_IPAR_LOG", 4.0);   // a whole double goes to an integer parameter

      Assert.Equal(rescode.err_param_name, Assert.Throws<Error>(() => t.putnaintparam("MSK_IPAR_NO_SUCH", 1)).Code);
      Assert.Equal(rescode.err_param_value_str, Assert.Throws<Error>(() => t.putparam("MSK_IPAR_LOG", "abc")).Code);
      // A fractional double cannot go to an integer parameter, unlike 4.0 above.
      Assert.Equal(rescode.err_param_type, Assert.Throws<Error>(() => t.putnadouparam("MSK_IPAR_LOG", 2.5)).Code);
    }
  }

  // Job 19: a linked stream receives the error text; the Error carries the code and message.
  [Fact]
  public void ErrorsReachTheLinkedStreamAndCarryTheirCode()
  {
    using (Task t = new Task(new Env(), 0, 0))
    {
      Collect err = new Collect();
      // Linking before the failing call lets the error text reach Collect.
      t.set_Stream(streamtype.err, err);
      t.appendvars(2);
      Error e = Assert.Throws<Error>(() => t.putvartype(5, variabletype.type_int));
      Assert.Equal(rescode.err_index_is_too_large, e.Code);
      // The message names the method and the half-open valid range [0,2).
      Assert.Contains("putvartype: variable index 5 is out of range [0,2)", e.Message);
      Assert.Contains("variable index 5", err.Text.ToString());
    }
  }

  // Job 20: there is no remote service, so no response is available.
  [Fact]
  public void AsyncGetResultHasNoResponse()
  {
    using (Task t = new Task(new Env(), 0, 0))
    {
      // The call does not throw; availability 0 with both codes ok means no result is ready.
      t.asyncgetresult("localhost", "30080", "token", out int avail, out rescode resp, out rescode trm);
      Assert.Equal(0, avail);
      Assert.Equal(rescode.ok, resp);
      Assert.Equal(rescode.ok, trm);
    }
  }
}
