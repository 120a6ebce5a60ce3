/*
 * Builds a sparse matrix from triplets: it checks each position, sorts the triplets by row-major
 * key and merges repeated positions. The accessors then work on the merged arrays. Transpose
 * passes the swapped rows and columns back through the constructor, so the result is sorted again
 * for its own row order.
 */
namespace evnerel.fusion
{
  /// <summary>
  /// A sparse matrix in triplet form. The first Nnz entries of Subi, Subj and Val are kept sorted
  /// by row and then column, with duplicate positions added together.
  /// </summary>
  public class SparseMatrix : Matrix
  {
    protected internal int[] Subi;
    protected internal int[] Subj;
    protected internal double[] Val;
    protected internal long Nnz;

    public SparseMatrix(int dimi, int dimj, int[] subi, int[] subj, double[] val)
      : this(dimi, dimj, subi, subj, val, val.Length)
    {
    }

    public SparseMatrix(int dimi, int dimj, int[] subi, int[] subj, double[] val, long nelm)
      : base(dimi, dimj)
    {
      // nelm sets how many leading triplets are read; the arrays may be longer.
      int n = (int)nelm;
      int[] perm = new int[n];
      long[] keys = new long[n];
      for (int k = 0; k < n; ++k)
      {
        if (subi[k] < 0 || subi[k] >= dimi || subj[k] < 0 || subj[k] >= dimj)
          throw new IndexError("Sparse matrix index out of bounds");
        perm[k] = k;
        // The key i*dimj + j orders by row, then column; with dimj 3, positions (2,1) and (0,2)
        // give 7 and 2.
        keys[k] = (long)subi[k] * dimj + subj[k];
      }
      // Sorts a copy of the keys with perm carried along, so perm then lists triplet numbers in
      // key order.
      System.Array.Sort((long[])keys.Clone(), perm);
      Subi = new int[n]; Subj = new int[n]; Val = new double[n];
      int m = 0;
      for (int p = 0; p < n; ++p)
      {
        int k = perm[p];
        // Equal positions are adjacent after sorting, so comparing with the last kept entry merges
        // all repeats: (2,1,1.5) and (2,1,0.5) become 2.0.
        if (m > 0 && Subi[m - 1] == subi[k] && Subj[m - 1] == subj[k])
          Val[m - 1] += val[k];
        else
        {
          Subi[m] = subi[k]; Subj[m] = subj[k]; Val[m] = val[k]; ++m;
        }
      }
      // Only the first m slots hold entries; the arrays keep length n.
      Nnz = m;
    }

    public override double Get(int i, int j)
    {
      if (i < 0 || i >= Dimi || j < 0 || j >= Dimj)
        throw new IndexError("Matrix index out of bounds");
      // Scans the stored entries in turn; an unstored position reads as 0.
      for (int k = 0; k < Nnz; ++k)
        if (Subi[k] == i && Subj[k] == j) return Val[k];
      return 0.0;
    }

    public override bool IsSparse()
    {
      return true;
    }

    public override double[] GetDataAsArray()
    {
      double[] data = new double[Dimi * Dimj];
      for (int k = 0; k < Nnz; ++k) data[Subi[k] * Dimj + Subj[k]] = Val[k];
      return data;
    }

    public override void GetDataAsTriplets(int[] subi, int[] subj, double[] val)
    {
      // Copies Nnz entries, so the caller's arrays need at least that length.
      System.Array.Copy(Subi, subi, Nnz);
      System.Array.Copy(Subj, subj, Nnz);
      System.Array.Copy(Val, val, Nnz);
    }

    public override Matrix Transpose()
    {
      return new SparseMatrix(Dimj, Dimi, Subj, Subi, Val, Nnz);
    }

    public override long NumNonzeros()
    {
      return Nnz;
    }
  }
}
