namespace CodeBuilders {
  /// <summary>Evaluates an expression: CanEvaluate tells whether it can, Evaluate evaluates
  /// it, GetResult gives the result text.</summary>
  internal interface IExpressionEvaluator {
    bool CanEvaluate(string expression);
    void Evaluate(string expression);
    string GetResult();
  }
}
