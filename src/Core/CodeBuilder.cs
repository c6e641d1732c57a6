/*
 * Base of the code builders: collects generated source text in c and names the variables it
 * declares. Strings are written as quoted literals (d), other code as it is (j).
 */
using System.Collections.Generic;

namespace CodeBuilders {
  internal abstract class CodeBuilder {
    protected internal TextBuilder c = new TextBuilder();
    private readonly Dictionary<string, int> variableCounts = new Dictionary<string, int>();

    public abstract string DisplayName();

    /// <summary>Returns a variable name not yet used by this builder: foo, then foo2, foo3...</summary>
    protected internal string Y(string baseName) {
      int count;
      variableCounts.TryGetValue(baseName, out count);
      variableCounts[baseName] = ++count;
      return count == 1 ? baseName : baseName + count;
    }

    /// <summary>Writes raw code.</summary>
    protected internal CodeBuilder j(string code) {
      c.Append(code);
      return this;
    }

    /// <summary>Writes a string as a double-quoted literal, escaping backslashes and quotes.</summary>
    protected internal CodeBuilder d(string value) {
      c.Append("\"").Append(value.Replace("\\", "\\\\").Replace("\"", "\\\"")).Append("\"");
      return this;
    }

    public override string ToString() {
      return c.ToString();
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

  /// <summary>A value whose source form J is written as it is.</summary>
  internal sealed class ValueLiteral {
    public string J;

    public ValueLiteral(string sourceForm) {
      J = sourceForm;
    }
  }
}
