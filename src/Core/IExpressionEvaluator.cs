namespace CodeBuilders {
  /// <summary>Evaluates an expression: M tells whether it can, A evaluates it, G gives the
  /// result text.</summary>
  internal interface IExpressionEvaluator {
    bool M(string expression);
    void A(string expression);
    string G();
  }
}
