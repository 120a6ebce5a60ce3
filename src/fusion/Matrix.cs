using System;
namespace evnerel.fusion
{
	/// <summary> ``A matrix object.``
	/// 
	/// This class implement common methods for manipulation of dense and
	/// sparse matrices.
	/// 
	/// .. Important::
	/// 
	/// Matrices are immutable after construction.
	/// 
	/// .. Note::
	/// 
	/// Dense and sparse matrices can be mixed freely when used in Fusion
	/// expressions.
	/// </summary>
	
	public abstract class Matrix
	{
		
		/// <param name="i">A row index. 
		/// </param>
		/// <summary> ``Get alement of matrix.``
		/// 
		/// Returns a single value from given row and column.
		/// </summary>
		public   abstract double  Get(int i, int j);
		
		/// <summary> ``True of the matrix is sparse.``
		/// 
		/// .. Note::
		/// 
		/// Sparse and dense matrices may be mixed freely in Fusion.
		/// </summary>
		public   abstract bool IsSparse();
		
		/// <summary>
		/// Column count. Set once by the constructor and only changed afterwards by SwitchDims.
		/// </summary>
		protected internal int Dimj;
		/// <summary> ``The number of columns in the matrix``
		/// 
		/// :returns:
		/// The numver of columns
		/// 
		/// .. Note::
		/// 
		/// Usable during model population, as long as all matrices of shape
		/// ``(null,N)`` have at least one value. Afterwards
		/// :atm:`NumColumns()` is always valid.
		/// 
		/// </summary>
		public virtual int NumColumns()
		{
			return Dimj;
		}
		
		public   abstract double[] GetDataAsArray();
		
		
		/// <param name="subi">The row indexes of nonzero entries. 
		/// </param>
		/// <param name="subj">The column indexes of nonzero entries. 
		/// </param>
		/// <param name="val">The values of nonzero entries. 
		/// </param>
		/// <summary> ``Get matrix data in triplet format.``
		/// 
		/// Writes all non-zero entries to the output arguments.
		/// </summary>
		public   abstract void  GetDataAsTriplets(int[] subi, int[] subj, double[] val);
		
		public   abstract Matrix Transpose();
		
		protected internal int Dimi;
		/// <summary> ``The number of rows in the matrix``
		/// 
		/// :returns:
		/// The numver of rows
		/// 
		/// .. Note::
		/// 
		/// Usable during model population, as long as all matrices of shape
		/// ``(null,N)`` have at least one value. Afterwards
		/// :atm:`NumRows()` is always valid.
		/// 
		/// </summary>
		public virtual int NumRows()
		{
			return Dimi;
		}
		
		/// <summary> ``Returns the number of non-zeros in the matrix``
		/// 
		/// :returns:
		/// The number of non-zero values in the matrix. Note that for dense
		/// matrices the result may be equal to the matrix size.
		/// </summary>
		public   abstract long NumNonzeros();
		
		
		
		/// <param name="di">An integer, nonnegative dimension. 
		/// </param>
		/// <param name="dj">An integer, nonnegative dimension. 
		/// </param>
		/// <throws>DimensionError If `di` or `dj` is negative. </throws>
		/// <summary> ``Create a matrix with given dimensionalities.``
		/// 
		/// Creates a new, unspecified matrix.
		/// </summary>
		protected internal Matrix(int di, int dj)
		{
			// Zero is accepted for either dimension, so 0xN and Nx0 matrices are valid; only
			// negative values are rejected.
			if (di < 0 || dj < 0)
				throw new DimensionError("Invalid dimensions");
			Dimi = di;
			Dimj = dj;
		}
		
		
		public  override System.String ToString()
		{
			return "";
		}
		
		
		/// <summary>
		/// Swaps the stored row and column counts only, so a 3x5 becomes 5x3. The data itself is
		/// not touched.
		/// </summary>
		protected internal virtual void  SwitchDims()
		{
			int tmp = Dimi;
			Dimi = Dimj;
			Dimj = tmp;
		}
		
		
		/// <param name="num">The number of diagonals. 
		/// </param>
		/// <param name="mv">A matrix. 
		/// </param>
		/// <summary> ``Create a block diagonal matrix``
		/// 
		/// Stacks a number of copies of the matrix :math:`\mathbf{M}` such that
		/// the matrices are placed diagonally.
		/// 
		/// </summary>
		public static Matrix Diag(int num, Matrix mv)
		{
			
			// A negative count is treated as zero copies, so Diag(-2, m) gives the same 0x0 result
			// as Diag on an empty array.
			Matrix[] matrices = new Matrix[num < 0 ? 0 : num];
			for (int i = 0; i < num; i++)
				matrices[i] = mv;
			
			return Matrix.Diag(matrices);
		}
		
		
		/// <param name="md">A list of matrices. 
		/// </param>
		/// <summary> ``Create a block diagonal matrix``
		/// 
		/// Stacks the argument matrices into a single, square matrix with the
		/// arguments on the diagonal, the remaining entries being 0.
		/// </summary>
		public static Matrix Diag(Matrix[] md)
		{
			// The first pass sums the block dimensions and nonzero counts so the output triplet
			// arrays are allocated only once.
			long nnz = 0;
			int dimj = 0;
			int dimi = 0;
			for (int i = 0,
			 n = md.Length; i < n; ++i)
			{
				dimi += md[i].Dimi;
				dimj += md[i].Dimj;
				nnz += md[i].NumNonzeros();
			}
			
			int[] subi = new int[nnz];
			int[] subj = new int[nnz];
			double[] val = new double[nnz];
			int offsetj = 0;
			int offseti = 0;
			long totalnnz = 0;
			
			// The second pass shifts each block's triplets by the summed dimensions of the blocks
			// before it. Example: a 2x3 block followed by a 4x1 block puts the second block's
			// entries at row offset 2 and column offset 3, giving a 6x4 result.
			for (int k = 0,
			 n = md.Length; k < n; ++k)
			{
				long blocknnz = md[k].NumNonzeros();
				// A block with no nonzeros adds no triplets, but the offsets below still move past
				// its rows and columns.
				if (blocknnz > 0)
				{
					double[] val_block = new double[(int) blocknnz];
					int[] subi_block = new int[(int) blocknnz];
					int[] subj_block = new int[(int) blocknnz];
					md[k].GetDataAsTriplets(subi_block, subj_block, val_block);
					
					// Values are copied unchanged; only the row and column indices are shifted.
					Utils.Tools.Arraycopy(val_block, 0, val, totalnnz, blocknnz);
					for (long kk = 0; kk < blocknnz; kk++)
					{
						subi[(int) (totalnnz + kk)] = (int) (subi_block[(int) kk] + offseti);
						subj[(int) (totalnnz + kk)] = (int) (subj_block[(int) kk] + offsetj);
					}
					totalnnz += blocknnz;
				}
				offseti += md[k].Dimi;
				offsetj += md[k].Dimj;
			}
			
			return new SparseMatrix(dimi, dimj, subi, subj, val);
		}
		
		/// <param name="n">The size of matrix. A positive integer. 
		/// </param>
		/// <param name="val">The value of all entries on the antidiagonal. 
		/// </param>
		/// <param name="k">Determines which diagonal is filled. 0 is the main diagonal, positive numbers are above the main diagonal and
		/// negative ones are below. Only |`k`| < `n` is allowed. 
		/// </param>
		/// <returns> Returns a matrix. 
		/// </returns>
		/// <throws>FusionRuntimeException If |`k`| >= `n`. </throws>
		/// <summary> ``A matrix with given number in given diagonal``
		/// 
		/// Returns a sparse `n` x `n` matrix where the `k`-th antidiagonal has `val`
		/// and zeros elsewhere.
		/// </summary>
		public static Matrix Antidiag(int n, double val, int k)
		{
			// Only |k| < n is accepted. The vector is shortened by |k| because Antidiag(double[],
			// k) adds |k| back. Example: n=4, k=1 gives 3 values and a 4x4 result.
			if (k < n && k >= 0)
				return Antidiag(Utils.Tools.Makevector(val, n - k), k);
			else if (k > - n && k < 0)
				return Antidiag(Utils.Tools.Makevector(val, n + k), k);
			else
				throw new DimensionError("Diagonal index out of bounds");
		}
		
		
		/// <param name="n">The size of matrix. A positive integer. 
		/// </param>
		/// <param name="val">The value of entries on the antidiagonal. 
		/// </param>
		/// <returns> Returns a matrix. 
		/// </returns>
		/// <summary> ``A matrix with given number on the diagonal``
		/// 
		/// Returns a sparse `n` x `n` matrix where the secondary diagonal is
		/// `val` and zeros elsewhere.
		/// </summary>
		public static Matrix Antidiag(int n, double val)
		{
			return Antidiag(Utils.Tools.Makevector(val, n), 0);
		}
		
		
		/// <param name="n">The size of matrix. A positive integer. 
		/// </param>
		/// <param name="val">The value of all entries on the diagonal. 
		/// </param>
		/// <param name="k">Determines which diagonal is filled. 0 is the main diagonal, positive numbers are above the main diagonal and
		/// negative ones are below. Only |`k`| < `n` is allowed. 
		/// </param>
		/// <returns> Returns a matrix. 
		/// </returns>
		/// <throws>FusionRuntimeException If |`k`| >= `n`. </throws>
		/// <summary> ``A matrix with given number on the diagonal``
		/// 
		/// Returns a sparse `n` x `n` matrix where the `k`-th diagonal has `val`
		/// and zeros elsewhere.
		/// </summary>
		public static Matrix Diag(int n, double val, int k)
		{
			// Same bounds as Antidiag: n=4, k=-2 gives 2 values, and Diag(double[], k) pads the
			// result back to 4x4. Any |k| >= n throws DimensionError.
			if (k < n && k >= 0)
				return Diag(Utils.Tools.Makevector(val, n - k), k);
			else if (k > - n && k < 0)
				return Diag(Utils.Tools.Makevector(val, n + k), k);
			else
				throw new DimensionError("Diagonal index out of bounds");
		}
		
		
		/// <param name="n">The size of matrix. A positive integer. 
		/// </param>
		/// <param name="val">The value of entries on the diagonal. 
		/// </param>
		/// <returns> Returns a matrix. 
		/// </returns>
		/// <summary> ``A matrix with given number on the diagonal``
		/// 
		/// Returns a sparse `n` x `n` matrix where the main diagonal is `val` and zeros elsewhere.
		/// </summary>
		public static Matrix Diag(int n, double val)
		{
			return Diag(Utils.Tools.Makevector(val, n), 0);
		}
		
		
		/// <param name="d">A list of numbers. 
		/// </param>
		/// <param name="k">If `k` is 0 then returns with the specified antidiagonal otherwise `k` up or down antidiagonals.
		/// 
		/// </param>
		/// <summary> ``Construct a matrix out of given antidiagonal``
		/// 
		/// Returns a sparse matrix with the elements of `d` on the selected
		/// antidiagonal, zeros elsewhere. The size of the matrix is determined by the length
		/// of `d`.
		/// </summary>
		public static Matrix Antidiag(double[] d, int k)
		{
			// The square size is the length of d plus |k|. Example: 3 values with k=2 give a 5x5
			// matrix.
			int absk = k <= 0?- k:k;
			
			int nd = d.Length + absk;
			int nb = d.Length;
			
			if (k < 0)
			{
				// For k < 0 (below), rows run |k|..|k|+nb-1 while columns run downward from
				// nb+|k|-1 to |k|. Example: nb=3, k=-1 places entries at (1,3), (2,2) and (3,1) in
				// a 4x4 matrix.
				int[] sijs = Utils.Tools.Range(absk, nb + absk);
				int[] sjs = new int[nb + 1 - 1];
				{
					for (int itemp = 1, jtemp = nb + 1; itemp < jtemp; itemp++)
					{
						sjs[itemp - 1] = nb + absk - itemp;
					}
				}
				return new SparseMatrix(nd, nd, sijs, sjs, d);
			}
			else
			{
				// For k >= 0 (above), rows run 0..nb-1 and columns run from nb-1 down to 0.
				// Example: nb=3, k=1 places entries at (0,2), (1,1) and (2,0) in a 4x4 matrix.
				int[] sijs = Utils.Tools.Range(0, nb);
				int[] sjs = new int[nb + 1 - 1];
				{
					for (int itemp = 1, jtemp = nb + 1; itemp < jtemp; itemp++)
					{
						sjs[itemp - 1] = nb - itemp;
					}
				}
				return new SparseMatrix(nd, nd, sijs, sjs, d);
			}
		}
		
		
		/// <param name="d">A list of numbers. 
		/// </param>
		/// <summary> ``Construct a matrix out of given antidiagonal``
		/// 
		/// Returns a sparse matrix with the elements of `d` on the
		/// antidiagonal, zeros elsewhere. The size of the matrix is determined by the length
		/// of `d`.
		/// </summary>
		public static Matrix Antidiag(double[] d)
		{
			return Antidiag(d, 0);
		}
		
		
		/// <param name="d">A list of numbers. 
		/// </param>
		/// <param name="k">If `k` is 0 then returns with the specified diagonal otherwise `k` up or down diagonals. 
		/// </param>
		/// <what>Construct a matrix out of given diagonal</what>
		/// <returns> Returns a sparse matrix with the elements of `d` on the selected diagonal, zeros elsewhere. The size of the matrix is determined by the length of `d`. 
		/// </returns>
		public static Matrix Diag(double[] d, int k)
		{
			int absk = k <= 0?- k:k;
			
			int nd = d.Length + absk;
			int nb = d.Length;
			
			// For k >= 0, entry r goes to (r, r+k). Example: 2 values with k=1 fill (0,1) and
			// (1,2) of a 3x3 matrix.
			if (k >= 0)
			{
				int[] sis = Utils.Tools.Range(0, nb);
				int[] sjs = Utils.Tools.Range(absk, nb + absk);
				return new SparseMatrix(nd, nd, sis, sjs, d);
			}
			else
			{
				// For k < 0, entry r goes to (r+|k|, r), which is below the main diagonal.
				int[] sis = Utils.Tools.Range(absk, nb + absk);
				int[] sjs = Utils.Tools.Range(0, nb);
				return new SparseMatrix(nd, nd, sis, sjs, d);
				
			}
		}
		
		
		/// <param name="d">A vector of values. 
		/// </param>
		/// <summary> ``A matrix with the given diagonal``
		/// 
		/// Constructs a diagonal matrix with the vector :math:`d` on the main
		/// diagonal.
		/// </summary>
		public static Matrix Diag(double[] d)
		{
			return Diag(d, 0);
		}
		
		
		/// <param name="n">The dimension of the matrix, a nonnegative integer. 
		/// </param>
		/// <param name="m">The dimension of the matrix, a nonnegative integer. 
		/// </param>
		/// <summary> ``Create a matrix of ones``
		/// 
		/// Creates a matrix of size `n` x `m` where elements are all equal to
		/// one.
		/// </summary>
		public static Matrix Ones(int n, int m)
		{
			return Matrix.Dense(n, m, 1.0);
		}
		
		
		/// <param name="n">The dimension of the matrix, a nonnegative integer. 
		/// </param>
		/// <summary> ``Identity matrix``
		/// 
		/// Constructs an `n` x `n` identity matrix as a sparse matrix.
		/// </summary>
		public static Matrix Eye(int n)
		{
			// Builds a vector of n ones. With n=0 the vector is empty and the result is 0x0.
			double[] diag = new double[n + 1 - 1];
			{
				for (int itemp = 1, jtemp = n + 1; itemp < jtemp; itemp++)
				{
					diag[itemp - 1] = 1.0;
				}
			}
			return Matrix.Diag(diag);
		}
		
		
		/// <param name="other">A matrix (sparse or dense). 
		/// </param>
		/// <summary> ``Copy matrix to dense``
		/// 
		/// Creates a new `dense` matrix from existing matrix data.
		/// </summary>
		public static Matrix Dense(Matrix other)
		{
			return new DenseMatrix(other);
		}
		
		
		/// <param name="dimi">A nonnegative integer. 
		/// </param>
		/// <param name="dimj">A nonnegative integer. 
		/// </param>
		/// <param name="value">A double value. 
		/// </param>
		/// <summary> ``Create dense matrix filled with value``
		/// 
		/// Create a new dense matrix of specified dimensions with all entries
		/// being the same.
		/// </summary>
		public static Matrix Dense(int dimi, int dimj, double value)
		{
			return new DenseMatrix(dimi, dimj, value);
		}
		
		
		/// <param name="dimi">A nonnegative integer. 
		/// </param>
		/// <param name="dimj">A nonnegative integer. 
		/// </param>
		/// <param name="data">A one dimension array (a vector) of double values. 
		/// </param>
		/// <returns> Returns a dense matrix. 
		/// </returns>
		/// <summary> ``Create a dense matrix from data``
		/// 
		/// Reshapes the 1-dim array into a 2-dim dense matrix of given
		/// dimensions.
		/// </summary>
		public static Matrix Dense(int dimi, int dimj, double[] data)
		{
			return new DenseMatrix(dimi, dimj, data);
		}
		
		
		/// <param name="data">A 2-dim array (a matrix of doubles). 
		/// </param>
		/// <summary> ``Create a dense matrix.``
		/// 
		/// Create a new dense matrix with given 2-dimensional data in row-major
		/// order.
		/// </summary>
		public static Matrix Dense(double[,] data)
		{
			return new DenseMatrix(data);
		}
		
		
		/// <param name="mx">A matrix (sparse or dense). 
		/// </param>
		/// <returns> Returns a sparse matrix. 
		/// </returns>
		/// <summary> ``Create sparse copy``
		/// 
		/// Creates a sparse copy of any matrix.
		/// </summary>
		public static Matrix Sparse(Matrix mx)
		{
			// The nonzero count is cast to int for each array, so all three arrays get the same
			// length.
			int[] subi = new int[(int) mx.NumNonzeros()];
			int[] subj = new int[(int) mx.NumNonzeros()];
			double[] val = new double[(int) mx.NumNonzeros()];
			mx.GetDataAsTriplets(subi, subj, val);
			return new SparseMatrix(mx.NumRows(), mx.NumColumns(), subi, subj, val);
		}
		
		
		/// <param name="blocks">Lists of matrices. 
		/// </param>
		/// <summary> ``Stack matrices into a single, sparse matrix``
		/// 
		/// Takes a list of lists, stacks each lists to create rows and stacks
		/// the rows on each other to create a matrix.
		/// </summary>
		public static Matrix Sparse(Matrix[][] blocks)
		{
			// The column count is taken from the first row of blocks, so every row is read as
			// having that many entries. An empty outer array fails at blocks[0].
			int M = blocks.Length;
			int N = blocks[0].Length;
			
			int[] ms = new int[M];
			int[] ns = new int[N];
			long nnz = 0;
			
			for (int i = 0; i < M; ++i)
			{
				for (int j = 0; j < N; ++j)
				{
					Matrix Mij = blocks[i][j];
					if (Mij != null)
					{
						// A zero in ns or ms means the size is still unknown. Null blocks, or
						// blocks with a zero dimension, do not fix it, and a block column that
						// stays unknown contributes zero width.
						if (ns[j] == 0)
							ns[j] = Mij.Dimj;
						else if (ns[j] != Mij.Dimj)
							throw new SparseFormatError("Sparse matrix construction blocks are not aligned");
						if (ms[i] == 0)
							ms[i] = Mij.Dimi;
						else if (ms[i] != Mij.Dimi)
							throw new SparseFormatError("Sparse matrix construction blocks are not aligned");
						
						nnz += Mij.NumNonzeros();
					}
				}
			}
			
			// The block pass above counted every nonzero, so these arrays hold the whole result.
			double[] val = new double[nnz];
			int[] subi = new int[nnz];
			int[] subj = new int[nnz];
			
			int nval = 0;
			int rowOffset = 0;
			
			for (int i = 0; i < M; ++i)
			{
				// offsets[j] remembers how far block j's data has been read. Each output row
				// therefore resumes where the previous row of the same block stopped.
				int[] offsets = new int[N];
				for (int row = 0; row < ms[i]; ++row)
				{
					int colOffset = 0;
					for (int j = 0; j < N; ++j)
					{
						Matrix Bij = blocks[i][j];
						if (Bij != null)
						{
							Matrix mat = Bij;
							// Dense blocks are read row-major, and every entry, zeros included,
							// becomes a triplet.
							if (mat is DenseMatrix)
							{
								DenseMatrix dmat = (DenseMatrix) mat;
								int nn = offsets[j];
								for (int col = 0; col < dmat.Dimj; ++col)
								{
									val[nval] = dmat.Data[nn];
									subi[nval] = rowOffset + row;
									subj[nval] = colOffset + col;
									nn++;
									nval++;
								}
								offsets[j] = nn;
							}
							else if (mat is SparseMatrix)
							{
								SparseMatrix smat = (SparseMatrix) mat;
								int nn = offsets[j];
								// This takes the run of entries whose row index equals the current
								// row. It relies on the block's entries being ordered by row.
								while (nn < smat.Nnz && smat.Subi[nn] == row)
								{
									val[nval] = smat.Val[nn];
									subj[nval] = smat.Subj[nn] + colOffset;
									subi[nval] = rowOffset + row;
									++nval;
									++nn;
								}
								offsets[j] = nn;
							}
							else
							{
								throw new MatrixError("Unknown matrix type.");
							}
						}
						// The column offset advances by the block column width even when the block
						// is null.
						colOffset += ns[j];
					}
				}
				rowOffset += ms[i];
			}
			
			// The total size is the sum of the resolved block-row heights and block-column widths.
			int totalColumns = 0, totalRows = 0;
			for (int i = 0; i < M; ++i)
				totalRows += ms[i];
			for (int j = 0; j < N; ++j)
				totalColumns += ns[j];
			return new SparseMatrix(totalRows, totalColumns, subi, subj, val);
		}
		
		
		/// <param name="data">A 2-dim array (a matrix of doubles). 
		/// </param>
		/// <returns> Returns a sparse matrix. 
		/// </returns>
		/// <summary> ``Construct a sparse matrix.``
		/// 
		/// Create a new sparse matrix with nonzero elements equal to the elements of the argument.
		/// </summary>
		public static Matrix Sparse(double[,] data)
		{
			int M = data.GetLength(0);
			int N = data.GetLength(1);
			
			// Every entry is stored, zeros included, so the triplet count is always M*N.
			int nnz = M * N;
			int n = 0;
			int[] subi = new int[nnz];
			int[] subj = new int[nnz];
			double[] val = new double[nnz];
			
			for (int i = 0; i < M; ++i)
			{
				for (int j = 0; j < N; ++j)
				{
					subi[n] = i; subj[n] = j;
					val[n] = data[i, j];
					++n;
				}
			}
			return new SparseMatrix(M, N, subi, subj, val);
		}

		/// <param name="nrow">
		/// </param>
		/// <param name="ncol">
		/// </param>
		/// <summary> ``Create an empty sparse matrix``
		/// </summary>
		public static Matrix Sparse(int nrow, int ncol)
		{
			// An nrow x ncol matrix with no stored entries.
			return new SparseMatrix(nrow, ncol, new int[]{ }, new int[]{ }, new double[]{ }, 0);
		}

        /// <param name="nrow">
        /// </param>
        /// <param name="ncol">
        /// </param>
        /// <param name="subi">A vector of nonnegative integers. 
        /// </param>
        /// <param name="subj">A vector of nonnegative integers. 
        /// </param>
        /// <param name="val">Vector containing values (double). 
        /// </param>
        /// <returns>
        /// </returns>
        /// <summary> ``Create a sparse matrix``
        /// </summary>
        public static Matrix Sparse(int nrow, int ncol, int[] subi, int[] subj, double val) {
            // The length is taken from subi, or from subj when subi is null. If both are null the
            // length is 0 and the value vector is empty.
            int l = 0;
            if (subi != null) l = subi.Length;
            else if (subj != null) l = subj.Length;
            return Matrix.Sparse(nrow, ncol, subi, subj, evnerel.fusion.Utils.Tools.Makevector(val, l));
        }

		/// <param name="subi">A vector of nonnegative integers. 
		/// </param>
		/// <param name="subj">A vector of nonnegative integers. 
		/// </param>
		/// <param name="val">Vector containing values (double). 
		/// </param>
		/// <returns>
		/// </returns>
		/// <summary> ``Create a sparse matrix``
		/// </summary>
		public static Matrix Sparse(int[] subi, int[] subj, double val)
		{
			// The size is inferred as the largest index plus one, scanning only the first
			// min(subi, subj) entries. Example: subi {0,3} with subj {1,1} gives a 4x2 matrix.
			int dimi = 0;
			int dimj = 0;
			int sz = subi.Length;
			if (sz > subj.Length)
				sz = subj.Length;
			for (int k = 0,
			 sz__1 = sz; k < sz__1; k++)
			{
				if (dimi < subi[k])
					dimi = subi[k];
				if (dimj < subj[k])
					dimj = subj[k];
			}
			return Matrix.Sparse(dimi + 1, dimj + 1, subi, subj, val);
		}
		
		/// <param name="subi">A vector of nonnegative integers. 
		/// </param>
		/// <param name="subj">A vector of nonnegative integers. 
		/// </param>
		/// <param name="val">Vector containing values (double). 
		/// </param>
		/// <returns>
		/// </returns>
		/// <summary> ``Create a sparse matrix``
		/// </summary>
		public static Matrix Sparse(int[] subi, int[] subj, double[] val)
		{
			// Same inference, additionally limited by val's length. Example: subi {2}, subj {5}
			// gives a 3x6 matrix.
			int dimi = 0;
			int dimj = 0;
			int sz = subi.Length;
			if (sz > subj.Length)
				sz = subj.Length;
			if (sz > val.Length)
				sz = val.Length;
			for (int k = 0,
			 sz__1 = sz; k < sz__1; k++)
			{
				if (dimi < subi[k])
					dimi = subi[k];
				if (dimj < subj[k])
					dimj = subj[k];
			}
			return Matrix.Sparse(dimi + 1, dimj + 1, subi, subj, val);
		}

        /// <param name="nrow">
        /// </param>
        /// <param name="ncol">
        /// </param>
        /// <param name="subi">A vector of nonnegative integers. 
        /// </param>
        /// <param name="subj">A vector of nonnegative integers. 
        /// </param>
        /// <param name="val">Vector containing values (double). 
        /// </param>
        /// <returns>
        /// </returns>
        /// <summary> ``Create a sparse matrix``
        /// </summary>
        public static Matrix Sparse(int nrow, int ncol, int[] subi, int[] subj, double[] val) {
            // Null arrays are treated as empty. After that all three lengths must match, or
            // SparseFormatError is thrown.
            double[] vv = (val == null ? new double[0] : val);
            int[] jj = (subj == null ? new int[0] : subj);
            int[] ii = (subi == null ? new int[0] : subi);
            long n = ii.Length;
            if (jj.Length != n || vv.Length != n)
                throw new SparseFormatError("Arrays defining sparse data have different lengths");
            return new SparseMatrix(nrow, ncol, ii, jj, vv, n);
        }
	}
}
