namespace evnerel.fusion
{
  /// <summary>
  /// An expression: anything with a shape that can be evaluated onto the work stacks, and viewed
  /// by index, pick and slice.
  /// </summary>
  public interface Expression
  {
    void Eval(WorkStack rs, WorkStack ws, WorkStack xs);
    FlatExpr Eval();
    Expression Index(int[] indexes);
    Expression Index(int i);
    Expression Pick(int[,] indexrows);
    Expression Pick(int[] indexes);
    Expression Slice(int[] firsta, int[] lasta);
    Expression Slice(int first, int last);
    long GetSize();
    int GetND();
    int GetDim(int d);
    int[] GetShape();
  }
}
