/*
 * A plain linear constraint block. It adds a constraint id and a name to the base data, shows its
 * name in ToString, and Clone rebinds a copy to another model through the copying constructor.
 */
using evnerel.fusion.Utils;

namespace evnerel.fusion
{
  public class LinearConstraint : ModelConstraint
  {

    private string Name;
    private int Conid;
    protected internal LinearConstraint(LinearConstraint c, Model m)
      : base(c, m)
    {
      Conid = c.Conid;
      Name = c.Name;

    }
    protected internal LinearConstraint(Model model, string name,
       int conid, int[] shape, int[] nidxs)
      : base(model, name, shape, nidxs)
    {
      Conid = conid;
      Name = name;
    }

    public override string ToString()
    {
      StringBuffer sb = new StringBuffer();
      sb.A("LinearConstraint('").A(Name).A("')");
      return sb.ToString();
    }

    /// <summary>
    /// Writes nothing, for any row.
    /// </summary>
    protected internal virtual void DomainToString(long i, StringBuffer sb) {
    }

    protected internal override ModelConstraint Clone(Model m)
    {
      return new LinearConstraint(this,m);
    }
  }
}
