/*
 * Base of the code builders: collects generated source text in output and names the variables it
 * declares. Strings are written as quoted literals (WriteString), other code as it is (WriteCode).
 */
using System.Collections.Generic;

namespace CodeBuilders {
  internal abstract class CodeBuilder {
    protected internal TextBuilder output = new TextBuilder();
    private readonly Dictionary<string, int> variableCounts = new Dictionary<string, int>();

    public abstract string DisplayName();

    /// <summary>Returns a variable name not yet used by this builder: foo, then foo2, foo3...</summary>
    protected internal string NewVariableName(string baseName) {
      int count;
      variableCounts.TryGetValue(baseName, out count);
      variableCounts[baseName] = ++count;
      return count == 1 ? baseName : baseName + count;
    }

    /// <summary>Writes raw code.</summary>
    protected internal CodeBuilder WriteCode(string code) {
      output.Append(code);
      return this;
    }

    /// <summary>Writes a string as a double-quoted literal, escaping backslashes and quotes.</summary>
    protected internal CodeBuilder WriteString(string value) {
      output.Append("\"").Append(value.Replace("\\", "\\\\").Replace("\"", "\\\"")).Append("\"");
      return this;
    }

    public override string ToString() {
      return output.ToString();
    }
  }

  /// <summary>Code text that is written as it is, never quoted.</summary>
  internal sealed class RawCode {
    private readonly string code;

    public RawCode(string code) {
      this.code = code;
    }

    public override string ToString() {
      return code;
    }
  }

  /// <summary>A value whose source form is written as it is.</summary>
  internal sealed class ValueLiteral {
    public string SourceForm;

    public ValueLiteral(string sourceForm) {
      SourceForm = sourceForm;
    }
  }
}
