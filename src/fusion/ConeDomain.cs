namespace evnerel.fusion
{
    /// <summary>
    /// Defines a conic quadratic domain.
    /// </summary>
    public class ConeDomain
    {
        /// <summary>
        /// Conic quadratic domain factor.
        /// </summary>
        protected internal double Alpha;
        /// <summary>
        /// Conic quadratic domain shape.
        /// </summary>
        protected internal int[] Shape;
        /// <summary>
        /// Whether domain is integral.
        /// </summary>
        protected internal bool Int_flag;
        /// <summary>
        /// Whether domain has non-default axis index.
        /// </summary>
        protected internal bool Axisset;
        /// <summary>
        /// Conic quadratic domain axis index.
        /// </summary>
        protected internal int Axisidx;
        /// <summary>
        /// Conic quadratic domain key.
        /// </summary>
        protected internal QConeKey Key;

        /// <summary>
        /// Internal constructor.
        /// </summary>
        /// <param name="k">Conic quadratic key.</param>
        /// <param name="alpha">Conic quadratic factor.</param>
        /// <param name="d">Conic quadratic shape.</param>
        protected internal ConeDomain(QConeKey k, double alpha, int[] d)
        {
            // A null shape means the domain takes any shape (see Match_shape); otherwise the shape
            // is copied so later caller changes do not reach the domain.
            Shape = (d == null) ? null : Set.Make(d);
            Alpha = alpha;
            Key = k;
            Axisidx = 0;
            Axisset = false;
            Int_flag = false;
            // Alpha is assigned twice with the same value.
            Alpha = alpha;
        }

        /// <summary>
        /// Internal constructor. Sets alpha factor to default 1.
        /// </summary>
        /// <param name="k">Conic quadratic key.</param>
        /// <param name="d">Conic quadratic shape.</param>
        protected internal ConeDomain(QConeKey k, int[] d) : this(k, 1.0, d) { }

        /// <summary>
        /// Check shape match.
        /// </summary>
        /// <param name="shp">Shape to check.</param>
        /// <returns>Whether shape matches.</returns>
        protected internal virtual bool Match_shape(int[] shp)
        {
          // A domain without a shape matches every shape; otherwise the shape must match exactly.
          return ((Shape == null) || (Set.Match(shp, Shape)));
        }

        /// <summary>
        /// Marks domain as integral.
        /// </summary>
        /// <returns>ConeDomain with marker integral flag.</returns>
        public virtual ConeDomain Integral()
        {
          // Changes this instance and returns it, so calls can be chained; every holder of the
          // same domain sees the flag.
          Int_flag = true;
          return this;
        }

        /// <summary>
        /// Check if domain has non-default axis index.
        /// </summary>
        /// <returns>Whether domain has non-default axis index.</returns>
        public virtual bool AxisIsSet()
        {
            return Axisset;
        }

        /// <summary>
        /// Returns current Domain axis index.
        /// </summary>
        /// <returns>Current domain axis index.</returns>
        public virtual int GetAxis()
        {
            return Axisidx;
        }

        /// <summary>
        /// Marks domain with axis.
        /// </summary>
        /// <param name="a">Domain axis index.</param>
        /// <returns>ConeDomain with marker axis set.</returns>
        public virtual ConeDomain Axis(int a)
        {
            // The axis value is stored without any check against the shape.
            Axisidx = a;
            Axisset = true;
            return this;
        }
    }
}
