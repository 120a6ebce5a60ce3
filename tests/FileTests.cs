/*
 * Tests how tasks and models round-trip through text files. A model written with WriteTask is read
 * into a fresh task, and a parameter file and a solution file are loaded. Task data is written,
 * read and written again, and a malformed file is rejected. Each test makes uniquely named
 * temporary files through Temp and deletes them at its end. Several cases check that a failing
 * read throws Error with a result code, names the failing line between colons in its message, and
 * leaves the task as it was.
 */
using System.IO;
using System.Text;
using evnerel;
using evnerel.fusion;
using Xunit;

/* Jobs 12 (WriteTask), 14 (readparamfile), 16 (readsolution) and 18 (writedata, readdata,
 * readdataformat, readsummary): the stand-in's own text file formats. */
public class FileTests
{
  /// <summary>
  /// Appends every message sent to the stream to Text, so a test can search the log after
  /// readsummary writes to it.
  /// </summary>
  class Collect : evnerel.Stream
  {
    public readonly StringBuilder Text = new StringBuilder();
    public override void streamCB(string msg) { Text.Append(msg); }
  }

  /// <summary>
  /// A fresh GUID makes the name unique, so tests do not share files; text is written only when
  /// given, otherwise the code under test creates the file.
  /// </summary>
  static string Temp(string name, string text = null)
  {
    string p = Path.Combine(Path.GetTempPath(), "evnerel-" + System.Guid.NewGuid().ToString("N") + "-" + name);
    if (text != null) File.WriteAllText(p, text);
    return p;
  }

  [Fact]
  public void FusionModelWrittenWithWriteTaskReadsBackAsTheSameProblem()
  {
    string path = Temp("model.task");
    using (Model M = new Model())
    {
      Variable x = M.Variable("x", 2, Domain.GreaterThan(0.0));
      M.Constraint("c", Expr.Sum(x), Domain.LessThan(1.0));
      M.Objective(ObjectiveSense.Maximize, Expr.Dot(new double[] { 1.0, 2.0 }, x));
      M.WriteTask(path);
      // The model's own task gives the counts to compare, because the reread task is built only
      // from the file.
      Task mt = M.GetTask();
      using (Task t = new Task(new Env(), 0, 0))
      {
        t.readdata(path);
        Assert.Equal(mt.getnumvar(), t.getnumvar());
        Assert.Equal(mt.getnumcon(), t.getnumcon());
        // Equal counts of variables, constraints and cones show the file carries the whole
        // structure, and solving it checks the numbers.
        Assert.Equal(mt.getnumcone(), t.getnumcone());
        // max x0 + 2 x1, x0 + x1 <= 1, x >= 0: optimum 2 at x = (0, 1).
        t.optimize();
        double obj;
        t.getprimalobj(soltype.bas, out obj);
        Assert.Equal(2.0, obj, 6);
      }
    }
    File.Delete(path);
  }

  [Fact]
  public void ReadparamfileSetsParametersAndRefusesUnknownNames()
  {
    // Holds comment lines starting with % and #, a blank line, and a value with inner and trailing
    // spaces; "my stat" shows that trailing spaces are dropped and inner ones kept.
    string good = Temp("good.par", "% a comment\n\n# another\nMSK_SPAR_STAT_NAME   my stat  \nMSK_IPAR_LOG 0\n");
    // The first line is valid and the second names an unknown parameter.
    string bad = Temp("bad.par", "MSK_SPAR_STAT_NAME x\nMSK_IPAR_NO_SUCH_PARAM 1\n");
    using (Task t = new Task(new Env(), 0, 0))
    {
      t.readparamfile(good);
      int len;
      Assert.Equal("my stat", t.getstrparam(sparam.stat_name, out len));
      Error e = Assert.Throws<Error>(() => t.readparamfile(bad));
      Assert.Equal(rescode.err_param_name, e.Code);
      Assert.Contains(":2:", e.Message);
      // The failed file set nothing, not even its valid first line.
      Assert.Equal("my stat", t.getstrparam(sparam.stat_name, out len));
    }
    File.Delete(good); File.Delete(bad);
  }

  [Fact]
  public void ReadsolutionLoadsStatusesAndValues()
  {
    // Each var line gives an index, a status key and the level first (xx = 1 and 2); the
    // constraint's two trailing numbers, 0 and 1.5, give y = 0 - 1.5 = -1.5.
    string sol = Temp("s.sol", "prosta prim_and_dual_feas\nsolsta optimal\n" +
                               "con 0 upr 3 0 1.5\nvar 0 bas 1 0 0 0\nvar 1 low 2 0.5 0 0\n");
    using (Task t = new Task(new Env(), 0, 0))
    {
      // The task must already have as many variables and constraints as the file indexes.
      t.appendvars(2);
      t.appendcons(1);
      t.readsolution(soltype.bas, sol);
      double[] xx = new double[2], y = new double[1];
      stakey[] skx = new stakey[2];
      t.getxx(soltype.bas, xx);
      t.gety(soltype.bas, y);
      t.getskx(soltype.bas, skx);
      Assert.Equal(new[] { 1.0, 2.0 }, xx);
      Assert.Equal(new[] { -1.5 }, y);          // y = slc - suc
      Assert.Equal(new[] { stakey.bas, stakey.low }, skx);
      Assert.Equal(prosta.prim_and_dual_feas, t.getprosta(soltype.bas));
    }
    File.Delete(sol);
  }

  [Fact]
  public void WritedataReaddataRoundTripsTheTask()
  {
    string p1 = Temp("a.task"), p2 = Temp("b.task");
    using (Env env = new Env())
    using (Task a = new Task(env, 0, 0))
    using (Task b = new Task(env, 0, 0))
    {
      a.puttaskname("round trip");
      a.appendvars(4);
      a.appendcons(2);
      // Covers several bound keys, with 1e30 as infinity and 1/3 as a value whose text must read
      // back to the same text.
      a.putvarboundlist(new[] { 0, 1, 2, 3 }, new[] { boundkey.lo, boundkey.fr, boundkey.ra, boundkey.lo },
                        new[] { 0.0, -1e30, -1.0, 0.0 }, new[] { 1e30, 1e30, 1.0 / 3.0, 1e30 });
      a.putconboundlist(new[] { 0, 1 }, new[] { boundkey.up, boundkey.fx }, new[] { -1e30, 2.0 }, new[] { 4.0, 2.0 });
      a.putaijlist(new[] { 0, 0, 1 }, new[] { 0, 2, 1 }, new[] { 1.0, 2.0, -0.1 });
      a.putclist(new[] { 0, 2 }, new[] { 1.0, -3.0 });
      a.putcfix(0.5);
      a.putobjsense(objsense.maximize);
      a.putvartype(3, variabletype.type_int);
      a.appendconeseq(conetype.quad, 0.0, 3, 0);
      a.appendbarvars(new[] { 2 });
      long[] idx = new long[1];
      // One 2x2 symmetric matrix with lower entries (0,0)=1 and (1,0)=0.5; idx receives its index,
      // which the next call uses.
      a.appendsparsesymmatlist(new[] { 2 }, new long[] { 2 }, new[] { 0, 1 }, new[] { 0, 0 }, new[] { 1.0, 0.5 }, idx);
      a.putbaraijlist(new[] { 1 }, new[] { 0 }, new long[] { 0 }, new long[] { 1 }, idx, new[] { 2.0 });
      a.putvarname(0, "x 0");
      // A space and a double quote in names exercise the writer's quoting.
      a.putvarname(1, "q\"uote");
      a.putconname(0, "c0");
      a.putconename(0, "k");
      a.putbarvarname(0, "X");

      a.writedata(p1);
      b.readdata(p1);
      Assert.Equal(4, b.getnumvar());
      Assert.Equal(2, b.getnumcon());
      Assert.Equal(1, b.getnumcone());
      Assert.Equal(2, b.getdimbarvarj(0));
      Assert.Equal("round trip", b.gettaskname());
      Assert.Equal(variabletype.type_int, b.getvartype(3));
      int[] si = new int[2], sj = new int[2];
      double[] sv = new double[2];
      b.getsparsesymmat(0, si, sj, sv);
      Assert.Equal(new[] { 1.0, 0.5 }, sv);
      // Everything else (bounds, A, c, names, cones, bar terms, parameters): b writes the same file.
      b.writedata(p2);
      // Identical text shows that reading kept everything the first write put in the file.
      Assert.Equal(File.ReadAllText(p1), File.ReadAllText(p2));

      // Reading this file with format code 1 is refused.
      Error e = Assert.Throws<Error>(() => b.readdataformat(p1, 1 /* mps */, 0));
      Assert.Equal(rescode.err_invalid_format_type, e.Code);
      // A file name ending in .lp makes writedata fail on the extension.
      Assert.Equal(rescode.err_data_file_ext, Assert.Throws<Error>(() => a.writedata(Temp("a.lp"))).Code);

      Collect log = new Collect();
      // Messages of type msg go to log, so the summary text can be searched.
      b.set_Stream(streamtype.msg, log);
      b.readsummary(streamtype.msg);
      string s = log.Text.ToString();
      Assert.Contains(p1, s);
      // The summary names the file read and counts the variables with the integer ones.
      Assert.Contains("4 (integer: 1)", s);
    }
    File.Delete(p1); File.Delete(p2);
  }

  [Fact]
  public void ReaddataRefusesABrokenFileAndKeepsTheTask()
  {
    // Line 3 refers to constraint 0, which the file never defines.
    string p = Temp("broken.task", "evnerel-task 1\nvar lo 0 1 cont 1 \"x\"\na 0 0 1\nend\n");
    using (Task t = new Task(new Env(), 0, 0))
    {
      // The task holds 2 variables before the read; the file defines only 1, so the final count of
      // 2 shows nothing was replaced.
      t.appendvars(2);
      Error e = Assert.Throws<Error>(() => t.readdata(p));
      Assert.Equal(rescode.err_read_format, e.Code);
      Assert.Contains(":3:", e.Message);
      Assert.Equal(2, t.getnumvar());
    }
    File.Delete(p);
  }
}
