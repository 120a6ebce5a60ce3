namespace evnerel.fusion
{
  /// <summary>
  /// A variable: an expression made of model variables, whose native indexes it can list, with
  /// its solution values and its views (index, pick, slice, diagonals, transpose, reshape).
  /// </summary>
  public interface Variable : Expression
  {
    Model GetModel();
    Expression AsExpr();
    int NumInst();
    int Inst(int spoffset, long[] sparsity, int nioffset, long[] nativeidxs);
    void Inst(int offset, long[] nindex);
    Variable Reshape(int[] shape);
    Variable Reshape(int dim0, int dim1);

    double[] Level();
    double[] Dual();
    void SetLevel(double[] v);
    void MakeInteger();
    void MakeContinuous();

    new Variable Index(int index);
    new Variable Index(int[] index);
    Variable Index(int i0, int i1);
    new Variable Pick(int[] idxs);
    new Variable Pick(int[,] midxs);
    new Variable Slice(int first, int last);
    new Variable Slice(int[] first, int[] last);
    Variable Diag();
    Variable Diag(int index);
    Variable Antidiag();
    Variable Antidiag(int index);
    Variable Transpose();
  }
}
