/*
 * Stores a matrix as one row-major array, entry (i, j) at i*Dimj + j, and answers the Matrix
 * queries for entries, conversions and transpose from that array; GetDataAsArray hands out a copy.
 */
namespace evnerel.fusion
{
  /// <summary>
  /// A dense matrix; Data holds all Dimi*Dimj entries in row-major order.
  /// </summary>
  public class DenseMatrix : Matrix
  {
    protected internal double[] Data;

    public DenseMatrix(int dimi, int dimj, double[] data) : base(dimi, dimj)
    {
      // The product is taken as long, so a size beyond int range cannot wrap around and slip past
      // the check.
      if (data.Length != (long)dimi * dimj)
        throw new DimensionError("Data length does not match the dimensions");
      // Cloned so later writes to the caller's array do not reach the matrix.
      Data = (double[])data.Clone();
    }

    public DenseMatrix(int dimi, int dimj, double value) : base(dimi, dimj)
    {
      Data = new double[dimi * dimj];
      for (int k = 0; k < Data.Length; ++k) Data[k] = value;
    }

    public DenseMatrix(double[,] data) : base(data.GetLength(0), data.GetLength(1))
    {
      Data = new double[Dimi * Dimj];
      for (int i = 0; i < Dimi; ++i)
        for (int j = 0; j < Dimj; ++j)
          Data[i * Dimj + j] = data[i, j];
    }

    public DenseMatrix(Matrix other) : base(other.NumRows(), other.NumColumns())
    {
      // Takes the other matrix's entries as a row-major array, which for a sparse source fills in
      // the zeros.
      Data = other.GetDataAsArray();
    }

    public override double Get(int i, int j)
    {
      if (i < 0 || i >= Dimi || j < 0 || j >= Dimj)
        throw new IndexError("Matrix index out of bounds");
      return Data[i * Dimj + j];
    }

    public override bool IsSparse()
    {
      return false;
    }

    public override double[] GetDataAsArray()
    {
      return (double[])Data.Clone();
    }

    /// <summary>Writes every entry, zeros included, row by row.</summary>
    public override void GetDataAsTriplets(int[] subi, int[] subj, double[] val)
    {
      // k follows the row-major position, so each of the caller's arrays needs Dimi*Dimj slots; a
      // 2x3 matrix writes 6 triplets.
      for (int i = 0, k = 0; i < Dimi; ++i)
        for (int j = 0; j < Dimj; ++j, ++k)
        {
          subi[k] = i; subj[k] = j; val[k] = Data[k];
        }
    }

    public override Matrix Transpose()
    {
      double[] t = new double[Data.Length];
      // Entry (i, j) moves to (j, i) of a Dimj x Dimi array: [1 2 3; 4 5 6] gives 1 4 2 5 3 6.
      for (int i = 0; i < Dimi; ++i)
        for (int j = 0; j < Dimj; ++j)
          t[j * Dimi + i] = Data[i * Dimj + j];
      return new DenseMatrix(Dimj, Dimi, t);
    }

    public override long NumNonzeros()
    {
      // Counts every stored entry, so zeros count too.
      return Data.Length;
    }
  }
}
