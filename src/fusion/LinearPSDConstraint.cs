/*
 * A model constraint whose elements lie in a positive semi-definite cone, holding the cone id,
 * shape, cone dimension and the native and slack index arrays given at construction. Clone
 * rebuilds it for another model through the copy constructor, which shares those arrays by
 * reference rather than copying them. DomainToString writes one element's multi-index and the cone
 * size, and Dual reads the default solution's y values at the native indices.
 */
using evnerel;
using evnerel.fusion.Utils;

namespace evnerel.fusion
{
	public class LinearPSDConstraint : ModelConstraint
	{
		private int Conid;
		private long[] Slackidxs;
		private int[] Nativeidxs;
		
		private int Conedim;
		private int[] Shape;
		
		protected internal LinearPSDConstraint(LinearPSDConstraint c, Model m)
			: base(c,m)
		{
			this.Conid = c.Conid;
			this.Slackidxs = c.Slackidxs;
			this.Nativeidxs = c.Nativeidxs;
			this.Conedim = c.Conedim;
			this.Shape = c.Shape;
		}
		
		protected internal LinearPSDConstraint(Model model,
						   string name,
						   int conid,
						   int[] shape,
						   int conedim,
						   int[] nativeidxs,
						   long[] slackidxs)
			: base(model,name,shape,nativeidxs)
		{
			this.Conid = conid;
			this.Slackidxs = slackidxs;
			this.Nativeidxs = nativeidxs;
			this.Conedim = conedim;
			this.Shape = shape;
		}
		
		protected internal virtual void DomainToString(long i, StringBuffer sb)
		{
			// v is the multi-index of element i; its length also bounds the loop that prints the
			// cone size.
			int[] v = Set.Idxtokey(this.Shape, i);
			sb.A(" : element (").A(v[0]);
			for (int j = 1, ej = (v).Length; j < ej; ++j)
				sb.A(",").A(v[j]);
			sb.A(") in a positive semi-definite cone of size (").A(this.Shape[0]);
			for (int j = 1, ej = (v).Length; j < ej; ++j)
				sb.A(",").A(this.Shape[j]);
			sb.A(")");
		}
		
		protected internal override ModelConstraint Clone(Model m)
		{
			return new LinearPSDConstraint(this,m);
		}

		/// <summary>
		/// The dual of the vector constraint is the row dual y: the slack entries that Level reads
		/// hold half of it off the diagonal.
		/// </summary>
		public override double[] Dual()
		{
			double[] y = GetModel().GetSolution_y(SolutionType.Default);
			double[] result = new double[this.Nativeidxs.Length];
			// Entry i of the result is y at Nativeidxs[i], so the dual has one value per native
			// index, in that order.
			for (int i = 0; i < result.Length; ++i)
				result[i] = y[this.Nativeidxs[i]];
			return result;
		}
	}
}
