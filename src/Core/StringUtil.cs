/*
 * String helpers shared by the builders.
 */
namespace CodeBuilders {
  internal static class StringUtil {
    /// <summary>Turns a type name into a variable base name: "System.Text.StringBuilder" gives
    /// "stringBuilder", "List&lt;int&gt;" gives "list".</summary>
    public static string SX(string typeName) {
      string name = typeName;
      int generic = name.IndexOf('<');
      if (generic >= 0) name = name.Substring(0, generic);
      name = name.Substring(name.LastIndexOf('.') + 1);
      return name.Length == 0 ? "value" : char.ToLowerInvariant(name[0]) + name.Substring(1);
    }
  }
}
