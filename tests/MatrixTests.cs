/*
 * Checks the Matrix factories for dense, sparse, diagonal, antidiagonal, identity, ones and block
 * matrices against expected row-major arrays, and checks the Set helpers for shape size, linear
 * index and index key.
 */
using evnerel.fusion;
using Xunit;

public class MatrixTests
{
  [Fact]
  public void DenseAndSparseMatricesHoldTheirData()
  {
    Matrix d = Matrix.Dense(new double[,] { { 1, 2, 3 }, { 4, 5, 6 } });
    Assert.False(d.IsSparse());
    // Row 1, column 2 of [1 2 3; 4 5 6] is 6.
    Assert.Equal(6, d.Get(1, 2));
    Assert.Equal(6L, d.NumNonzeros());
    Matrix dt = d.Transpose();
    // The transpose is 3x2, so its row-major data lists the columns of d.
    Assert.Equal(new double[] { 1, 4, 2, 5, 3, 6 }, dt.GetDataAsArray());
    Assert.Equal(3, dt.NumRows());

    // Unsorted triplets with a repeated position come back sorted by row, the repeat summed.
    Matrix s = Matrix.Sparse(3, 3, new int[] { 2, 0, 2 }, new int[] { 1, 2, 1 }, new double[] { 1.5, 7.0, 0.5 });
    Assert.True(s.IsSparse());
    Assert.Equal(2L, s.NumNonzeros());
    int[] si = new int[2], sj = new int[2];
    double[] sv = new double[2];
    s.GetDataAsTriplets(si, sj, sv);
    Assert.Equal(new[] { 0, 2 }, si);
    Assert.Equal(new[] { 2, 1 }, sj);
    Assert.Equal(new[] { 7.0, 2.0 }, sv);
    Assert.Equal(2.0, s.Get(2, 1));
    Assert.Equal(0.0, s.Get(1, 1));
    // Transposing moves the merged value from (2,1) to (1,2).
    Assert.Equal(2.0, s.Transpose().Get(1, 2));
    Assert.Equal(new double[] { 0, 0, 7, 0, 0, 0, 0, 2, 0 }, Matrix.Dense(s).GetDataAsArray());

    // Index 1 puts the values one place above the diagonal, at positions 1 and 5.
    Assert.Equal(new double[] { 0, 2, 0, 0, 0, 2, 0, 0, 0 }, Matrix.Diag(3, 2.0, 1).GetDataAsArray());
    Assert.Equal(new double[] { 0, 0, 5, 0, 5, 0, 5, 0, 0 }, Matrix.Antidiag(3, 5.0).GetDataAsArray());
    // Offset 1 puts the antidiagonal one place up, at (0,1) and (1,0); offset -1 puts it one place
    // down, at (1,2) and (2,1).
    Assert.Equal(new double[] { 0, 1, 0, 2, 0, 0, 0, 0, 0 }, Matrix.Antidiag(new double[] { 1, 2 }, 1).GetDataAsArray());
    Assert.Equal(new double[] { 0, 0, 0, 0, 0, 1, 0, 2, 0 }, Matrix.Antidiag(new double[] { 1, 2 }, -1).GetDataAsArray());
    Assert.Equal(new double[] { 1, 0, 0, 1 }, Matrix.Eye(2).GetDataAsArray());
    Assert.Equal(4L, Matrix.Ones(2, 2).NumNonzeros());

    // Blocks: [[d, null], [null, eye(2)]] is 4x5.
    Matrix b = Matrix.Sparse(new Matrix[][] { new Matrix[] { d, null }, new Matrix[] { null, Matrix.Eye(2) } });
    Assert.Equal(4, b.NumRows());
    Assert.Equal(5, b.NumColumns());
    Assert.Equal(6.0, b.Get(1, 2));
    Assert.Equal(1.0, b.Get(3, 4));
    // Three values cannot fill 2x2, so the length check throws.
    Assert.Throws<DimensionError>(() => Matrix.Dense(2, 2, new double[] { 1, 2, 3 }));
  }

  [Fact]
  public void SetsGiveSizesAndIndexes()
  {
    int[] shape = Set.Make(2, 3);
    Assert.Equal(6L, Set.Size(shape));
    // Row-major index of (1,2) in a 2x3 shape is 1*3 + 2 = 5.
    Assert.Equal(5L, Set.Linearidx(shape, new[] { 1, 2 }));
    // Position 3 in a 2x3 shape maps back to (1,0).
    Assert.Equal(new[] { 1, 0 }, Set.Idxtokey(shape, 3));
    Assert.Equal(new[] { 2, 3, 4 }, Set.Make(new[] { 2, 3 }, new[] { 4 }));
  }
}
