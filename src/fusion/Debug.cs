/*
 * Writes values to standard output through chained calls. O creates an instance, and each P or Lf
 * call writes one value or a line break, then returns the same object, so calls can be strung
 * together as O().P(x).Lf(). Nothing is stored, so output appears in call order.
 */
using System;



namespace evnerel.fusion
{
  public class Debug
  {
    public Debug()
    {
    }

    public static Debug O()
    {
       return new Debug();
    }

    public Debug P(string val)
    {
      System.Console.Write("{0}", val);
      return this;
    }

    public Debug P(int val)
    {
      System.Console.Write("{0}", val);
      return this;
    }

    public Debug P(long val)
    {
      System.Console.Write("{0}", val);
      return this;
    }

    public Debug P(double val)
    {
      System.Console.Write("{0}", val);
      return this;
    }

    public Debug P(bool val)
    {
      // Writes lowercase "true" or "false" instead of the capitalized text that default bool
      // formatting would give.
      System.Console.Write(val ? "true" : "false");
      return this;
    }

    public Debug Lf()
    {
      Console.WriteLine(String.Empty);
      return this;
    }

    /// <summary>
    /// Prints an array as "[ 1,2,3 ]", with a space only just inside the brackets, an empty array
    /// as "[]" and null as "&lt;null&gt;". The int[] and long[] overloads below use the same
    /// layout.
    /// </summary>
    public Debug P(double[] val)
    {
      if (val == null)
      {
        System.Console.Write("<null>");
      }
      else if (val.Length > 0)
      {
        System.Console.Write("[ {0}", val[0]);
        for (int i=1; i < val.Length; ++i)
        {
          System.Console.Write(",{0}", val[i]);
        }
        System.Console.Write(" ]");
      }
      else
      {
        System.Console.Write("[]");
      }
      return this;
    }

    public Debug P(int[] val)
    {
      if (val == null)
      {
        System.Console.Write("<null>");
      }
      else if (val.Length > 0)
      {
        System.Console.Write("[ {0}", val[0]);
        for (int i=1; i < val.Length; ++i)
        {
          System.Console.Write(",{0}", val[i]);
        }
        System.Console.Write(" ]");
      }
      else
      {
        System.Console.Write("[]");
      }
      return this;
    }

    public Debug P(long[] val)
    {
      if (val == null)
      {
        System.Console.Write("<null>");
      }
      else if (val.Length > 0)
      {
        System.Console.Write("[ {0}", val[0]);
        for (int i=1; i < val.Length; ++i)
        {
          System.Console.Write(",{0}", val[i]);
        }
        System.Console.Write(" ]");
      }
      else
      {
        System.Console.Write("[]");
      }
      return this;
    }
  }
}
