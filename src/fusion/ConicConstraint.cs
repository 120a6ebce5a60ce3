/*
 * Describes a conic constraint block. It keeps the cone domain, cone id, shape, name, row indexes
 * and one slack variable index per element. It extends the base naming step so that the slack
 * variables are named after the constraint too. Both constructors keep the given arrays by
 * reference, and Clone rebinds a copy to another model through the copying constructor.
 */
using System;
using evnerel.fusion.Utils;

namespace evnerel.fusion {
  public class ConicConstraint: ModelConstraint
  {
    private int[] Nativeslack;
    private int[] Nativeidxs;
    private bool Names_flushed;
    private string Name;
    private int[] Shape;
    private ConeDomain Dom;
    private int Conid;

    protected internal ConicConstraint(ConicConstraint c, Model m)
      : base(c, m) {
      Dom = c.Dom;
      Conid = c.Conid;
      Shape = c.Shape;
      Name = c.Name;
      Nativeidxs = c.Nativeidxs;
      Nativeslack = c.Nativeslack;
      Names_flushed = c.Names_flushed;
    }

    protected internal ConicConstraint(Model model, string name,
      ConeDomain dom, int[] shape, int conid, 
      int[] nativeidxs, int[] nativeslack)
      : base(model, name, shape, nativeidxs) {

      Dom = dom;
      Shape = shape;
      Name = name;
      Nativeidxs = nativeidxs;
      Nativeslack = nativeslack;
      Conid = conid;
      Names_flushed = false;
    }

    protected internal override void FlushNames() {
      base.FlushNames();
      int size = Nativeslack.Length;
      Model mt = GetModel();
      // Runs once per object and only for a non-empty name. Slack i is named
      // Name[index].coneslack, with the index text built from Shape by Set.IndexToString. This
      // flag is kept apart from the base class's own flag.
      if (!Names_flushed && Name.Length > 0) {
        //Non-empty name String
        StringBuffer sb = new StringBuffer();
        for (int i = 0; i < size; ++i) {
          mt.Task_var_name(Nativeslack[i], sb.Clear()
            .A(Name)
            .A("[").A(Set.IndexToString(Shape, i)).A("].coneslack")
            .ToString());
        }
        Names_flushed = true;
      }

    }

    public override string ToString() {
      StringBuffer sb = new StringBuffer();
      sb.A("ConicConstraint('").A(Name).A("')");
      return sb.ToString();
    }

    protected internal virtual void DomainToString(long i, StringBuffer sb) {
      throw new UnimplementedError("ConicConstraint.domainToString");
    }

    protected internal override ModelConstraint Clone(Model m) {
      return new ConicConstraint(this,m);
    }
    
  }
}
