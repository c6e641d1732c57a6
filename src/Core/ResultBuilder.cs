/*
 * The procedure context: named inputs in, output rows out. A procedure reads its inputs, fills
 * the current row (CurrentRow/SetOutput) and pushes it (PushRow); the caller reads GetRows().
 */
using System.Collections.Generic;

namespace CodeBuilders {
  /// <summary>A stored procedure: Execute fills the context's rows; GetDescription lists its
  /// inputs and outputs.</summary>
  internal interface IApiProcedure {
    void Execute(IProcedureContext context);
    string GetDescription();
  }

  /// <summary>Receives each mapped row (MapRow) and then the rows of the page (Finish).</summary>
  internal interface IResponseListener {
    void MapRow(IProcedureContext context);
    void Finish(ItemList<ApiResponse> rows);
  }

  /// <summary>One row: named string columns in the order they were first set.</summary>
  /// <summary>The values of one row, in column order.</summary>
  internal sealed class ValueRow : List<object> {
  }

  internal class ResultItem {
    private readonly List<string> names = new List<string>();
    private readonly List<string> values = new List<string>();
    private ParameterCollection columns = new ParameterCollection();

    /// <summary>Column names paired with their positions in the rows AddRow gets.</summary>
    public void SetColumns(ParameterCollection namesToPositions) {
      columns = namesToPositions;
    }

    /// <summary>Sets each column from its position in the row.</summary>
    public void AddRow(ValueRow row) {
      foreach (System.Collections.DictionaryEntry column in columns) mm((string)column.Key, row[(int)column.Value]);
    }

    public string GetValue(string name) {
      int index = qu(name);
      return index < 0 ? null : values[index];
    }

    public string qk(string name) {
      return GetValue(name);
    }

    /// <summary>Index of the column, matched without regard to case, or -1.</summary>
    public int qu(string name) {
      return names.FindIndex(column => string.Equals(column, name, System.StringComparison.OrdinalIgnoreCase));
    }

    public void mm(string name, object value) {
      int index = qu(name);
      if (index < 0) {
        names.Add(name);
        values.Add(null);
        index = names.Count - 1;
      }
      mm(index, value);
    }

    public void mm(int index, object value) {
      values[index] = value == null ? null : value.ToString();
    }

    /// <summary>With true, removes every column.</summary>
    public void qr(bool clear) {
      if (clear) Remove(null);
    }

    /// <summary>Adds the named columns, then qb sets their values in the same order.</summary>
    public void qL(string[] columnNames) {
      foreach (string name in columnNames) mm(name, null);
    }

    public void qb(string[] columnValues) {
      for (int index = 0; index < columnValues.Length; index++) mm(index, columnValues[index]);
    }

    public string[] GetKeys() {
      return names.ToArray();
    }

    /// <summary>Removes the column, or every column for null or "*".</summary>
    public void qX(string name) {
      Remove(name);
    }

    public void Remove(string name) {
      int index = qu(name);
      if (name == null || name == "*") {
        names.Clear();
        values.Clear();
      } else if (index >= 0) {
        values.RemoveAt(index);
        names.RemoveAt(index);
      }
    }
  }

  internal class ResultBuilder {
    private readonly ResultItem inputs;
    private ResultItem current = new ResultItem();
    private readonly ItemList<ResultItem> rows = new ItemList<ResultItem>();

    public ResultBuilder() : this(new ResultItem()) {
    }

    public ResultBuilder(ResultItem inputs) {
      this.inputs = inputs;
    }

    public ResultItem GetInputs() {
      return inputs;
    }

    public ResultItem Ci() {
      return inputs;
    }

    public string GetInput(string name) {
      return inputs.GetValue(name);
    }

    public string Ci(string name) {
      return GetInput(name);
    }

    /// <summary>Number of values of a multi-valued input, given as name#1, name#2, ... or as a
    /// single name.</summary>
    public int CH(string name) {
      int count = 0;
      while (inputs.qu(name + "#" + (count + 1)) >= 0) count++;
      return count == 0 && inputs.qu(name) >= 0 ? 1 : count;
    }

    public string nw(string name, int index) {
      string value = inputs.GetValue(name + "#" + (index + 1));
      return value == null && index == 0 ? inputs.GetValue(name) : value;
    }

    public ResultItem CurrentRow() {
      return current;
    }

    public ResultItem CA() {
      return current;
    }

    /// <summary>The current row after removing the column (every column for "*").</summary>
    public ResultItem CurrentRow(string remove) {
      current.Remove(remove);
      return current;
    }

    public void SetOutput(string name, object value) {
      current.mm(name, value);
    }

    public void nC(string name, object value) {
      SetOutput(name, value);
    }

    /// <summary>Adds a copy of the current row; the current row keeps its columns and values.</summary>
    public void PushRow() {
      ResultItem row = new ResultItem();
      StringUtil.CopyValues(current, row, true);
      rows.Add(row);
    }

    public void qv() {
      PushRow();
    }

    public ResultItem CreateItem() {
      return new ResultItem();
    }

    public ResultItem qy() {
      return CreateItem();
    }

    /// <summary>A new item naming the script file a query runs.</summary>
    public ResultItem qy(string script) {
      ResultItem item = CreateItem();
      item.mm("script", script);
      return item;
    }

    public ItemList<ResultItem> GetRows() {
      return rows;
    }

    /// <summary>Runs another procedure with the given inputs and returns its rows.</summary>
    public ResultItem[] ExecuteProcedure(IApiProcedure procedure, ResultItem inputs) {
      ResultBuilder context = new ResultBuilder(inputs);
      procedure.Execute(context);
      return new List<ResultItem>(context.rows).ToArray();
    }

    public ResultItem[] nS(IApiProcedure procedure, ResultItem inputs) {
      return ExecuteProcedure(procedure, inputs);
    }
  }
}
