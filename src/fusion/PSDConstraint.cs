/*
 * A model constraint over a shape in which two dimensions, Conedim0 and Conedim1, form a symmetric
 * positive semi-definite matrix. Its constructor hands the base class an index per element, built
 * by Computenidxs from native indices that cover only one triangle of each matrix. Clone copies
 * every field into a constraint for another model, sharing the arrays by reference.
 */
using evnerel;
using evnerel.fusion.Utils;

namespace evnerel.fusion
{
	public class PSDConstraint : ModelConstraint
	{
		private int Conid;
		private string Name;
		private int[] Shape;
		private long[] Slackidxs;
		private int[] Nativeidxs;
		private bool Names_flushed;
		private int Conedim0;
		private int Conedim1;
		
		protected internal PSDConstraint(PSDConstraint c, Model m)
			: base(c,m)
		{
			this.Conid = c.Conid;
			this.Name = c.Name;
			this.Shape = c.Shape;
			this.Slackidxs = c.Slackidxs;
			this.Nativeidxs = c.Nativeidxs;
			this.Names_flushed = c.Names_flushed;
			this.Conedim0 = c.Conedim0;
			this.Conedim1 = c.Conedim1;
		}
		
		protected internal PSDConstraint(Model model,
						 string name,
						 int conid,
						 int[] shape,
						 int conedim0,
						 int conedim1,
						 long[] slackidxs,
						 int[] nativeidxs)
			: base(model,name,shape,Computenidxs(shape,conedim0,conedim1,nativeidxs))
		{
			this.Conid = conid;
			this.Nativeidxs = nativeidxs;
			this.Slackidxs = slackidxs;
			this.Name = name;
			this.Shape = shape;
			this.Conedim0 = conedim0;
			this.Conedim1 = conedim1;
			this.Names_flushed = false;
		}
		
		public override string ToString()
		{
			throw new UnimplementedError("PSDConstraint.toString not implemented");
		}
		
		protected internal override ModelConstraint Clone(Model m)
		{
			return new PSDConstraint(this,m);
		}
        
		/// <summary>
		/// Expands triangle native indices into one index per element of the full shape. Both
		/// mirror positions of an off-diagonal pair get the same native index, and s walks
		/// nativeidxs in loop order.
		/// </summary>
		private static int[] Computenidxs(int[] shape, int d0, int d1, int[] nativeidxs)
		{
			int nd = shape.Length;
			bool transposed = d0 < d1;
			
			// In either order of d0 and d1, dmax ends up as the smaller dimension position and
			// dmin as the larger. The shape then splits into five blocks: before, first cone
			// dimension, between, second cone dimension and after.
			int dmax = !transposed ? d1 : d0;
			int dmin = !transposed ? d0 : d1;
			
			int[] d = new int[]{1, 1, 1, 1, 1};
			int[] o = new int[5];
			int siz = 1;
			for (int i = 0, ei = shape.Length; i < ei; ++i)
				siz *= shape[i];
			for (int i = 0, ei = dmax; i < ei; ++i)
				d[0] *= shape[i];
			d[1] = shape[dmax];
			for (int i = dmax + 1, ei = dmin; i < ei; ++i)
				d[2] *= shape[i];
			d[3] = shape[dmin];
			for (int i = dmin + 1, ei = nd; i < ei; ++i)
				d[4] *= shape[i];
			// o holds the row-major strides of the five blocks. Example: shape {3,3} with d0=0 and
			// d1=1 gives d={1,3,1,3,1} and o={9,3,3,1,1}.
			o[4] = 1;
			for (int i = 1, ei = 5; i < ei; ++i)
				o[5 - i - 1] = o[5 - i] * d[5 - i];
			
			int[] inverseidxs = new int[siz];
			int s = 0;
			// When d0 is less than d1, the native indices run over the upper triangle, with i4
			// going from i2 upward. In the example, pairs (0,0),(0,1),(0,2),(1,1),(1,2),(2,2) use
			// six native indices, and nativeidxs[1] lands at elements 1 and 3.
			if (transposed)
			{
				for (int i1 = 0, ei1 = d[0]; i1 < ei1; ++i1)
				{
					for (int i2 = 0, ei2 = d[1]; i2 < ei2; ++i2)
					{
						for (int i3 = 0, ei3 = d[2]; i3 < ei3; ++i3)
						{
							for (int i4 = i2, ei4 = d[1]; i4 < ei4; ++i4)
							{
								for (int i5 = 0, ei5 = d[4]; i5 < ei5; ++i5)
								{
									inverseidxs[i1 * o[0] + i2 * o[1] + i3 * o[2] + i4 * o[3] + i5 * o[4]] = nativeidxs[s];
									inverseidxs[i1 * o[0] + i4 * o[1] + i3 * o[2] + i2 * o[3] + i5 * o[4]] = nativeidxs[s];
									++s;
								}
							}
						}
					}
				}
			}
			else
			{
				// Otherwise the native indices run over the lower triangle, with i4 going up to
				// and including i2.
				for (int i1 = 0, ei1 = d[0]; i1 < ei1; ++i1)
				{
					for (int i2 = 0, ei2 = d[1]; i2 < ei2; ++i2)
					{
						for (int i3 = 0, ei3 = d[2]; i3 < ei3; ++i3)
						{
							for (int i4 = 0, ei4 = i2 + 1; i4 < ei4; ++i4)
							{
								for (int i5 = 0, ei5 = d[4]; i5 < ei5; ++i5)
								{
									inverseidxs[i1 * o[0] + i2 * o[1] + i3 * o[2] + i4 * o[3] + i5 * o[4]] = nativeidxs[s];
									inverseidxs[i1 * o[0] + i4 * o[1] + i3 * o[2] + i2 * o[3] + i5 * o[4]] = nativeidxs[s];
									++s;
								}
							}
						}
					}
				}
			}
			return inverseidxs;
		}
	}
}
