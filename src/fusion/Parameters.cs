/*
 * Declares the partial Parameters class with a public parameterless constructor that does nothing.
 */
namespace evnerel.fusion
{
    public partial class Parameters
    {
        public Parameters()
        {

        }

    }
}
