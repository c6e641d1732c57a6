/*
 * String helpers shared by the builders and the procedures.
 */
using System;
using System.Globalization;

namespace CodeBuilders {
  internal static class StringUtil {
    public static bool IsNullOrEmpty(string value) {
      return string.IsNullOrEmpty(value);
    }

    public static string GetErrorMessage(Exception error) {
      return error.Message;
    }

    /// <summary>true/false in any case; anything else gives the default.</summary>
    public static bool ParseBoolean(string value, bool defaultValue) {
      bool result;
      return bool.TryParse(value == null ? null : value.Trim(), out result) ? result : defaultValue;
    }

    public static int ParseInt(string value, int defaultValue) {
      int result;
      return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
    }

    public static long ParseLong(string value, long defaultValue) {
      long result;
      return long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
    }

    /// <summary>The number in the text, or 0.</summary>
    public static int ToInt(string value) {
      return ParseInt(value, 0);
    }

    public static string[] Split(string value, string separator) {
      return value.Split(new string[] { separator }, StringSplitOptions.None);
    }

    public static string Format(string template, params object[] args) {
      return string.Format(CultureInfo.InvariantCulture, template, args);
    }

    public static bool EqualsIgnoreCase(string a, string b) {
      return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
    }

    public static string ValueOrDefault(string value, string defaultValue) {
      return IsNullOrEmpty(value) ? defaultValue : value;
    }

    /// <summary>Undoes the percent-encoding of a token.</summary>
    public static string DecodeToken(string value) {
      return value == null ? null : Uri.UnescapeDataString(value.Replace('+', ' '));
    }

    /// <summary>An id given as a number in exponent or decimal form ("1.5E+3") becomes its
    /// integer digits ("1500"); any other text stays.</summary>
    public static string NormalizeId(string id) {
      decimal number;
      if (id.IndexOfAny(new char[] { '.', 'E', 'e' }) >= 0 && decimal.TryParse(id, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) {
        return decimal.Truncate(number).ToString(CultureInfo.InvariantCulture);
      }
      return id;
    }

    /// <summary>Copies every column of source into target; existing target values are kept
    /// unless overwrite is set.</summary>
    public static void CopyValues(ResultItem source, ResultItem target, bool overwrite) {
      foreach (string name in source.GetKeys()) {
        if (overwrite || target.GetValue(name) == null) target.mm(name, source.GetValue(name));
      }
    }

    public static string Replace(string value, string oldText, string newText) {
      return value.Replace(oldText, newText);
    }

    /// <summary>The characters from start up to, not including, end.</summary>
    public static string Slice(string value, int start, int end) {
      return value.Substring(start, end - start);
    }

    public static string Slice(TextBuilder builder, int start, int end) {
      return Slice(builder.ToString(), start, end);
    }

    public static string Substring(string value, int start) {
      return value.Substring(start);
    }

    /// <summary>Turns a type name into a variable base name: "System.Text.StringBuilder" gives
    /// "stringBuilder", "List&lt;int&gt;" gives "list".</summary>
    public static string ToVariableName(string typeName) {
      string name = typeName;
      int generic = name.IndexOf('<');
      if (generic >= 0) name = name.Substring(0, generic);
      name = name.Substring(name.LastIndexOf('.') + 1);
      return name.Length == 0 ? "value" : char.ToLowerInvariant(name[0]) + name.Substring(1);
    }

    /// <summary>True for the path of an existing script file, which is run as it is.</summary>
    public static bool IsScriptFile(string path) {
      return !IsNullOrEmpty(path) && System.IO.File.Exists(path);
    }

    /// <summary>The script name of a table: "Tweets" gives "Tweets.rsd"; a name with an
    /// extension stays.</summary>
    public static string GetScriptName(ResultBuilder query, string name) {
      return System.IO.Path.HasExtension(name) ? name : name + ".rsd";
    }

    /// <summary>The object name without the script extension.</summary>
    public static string GetObjectName(ResultBuilder query, string name) {
      return StripExtension(name);
    }

    public static string StripExtension(string name) {
      return System.IO.Path.GetFileNameWithoutExtension(name);
    }

    /// <summary>The name in the folder; just the name when there is no folder.</summary>
    public static string Combine(string folder, string name) {
      return IsNullOrEmpty(folder) ? name : System.IO.Path.Combine(folder, name);
    }

    public static string GetDirectoryName(string path) {
      return System.IO.Path.GetDirectoryName(path);
    }

    public static bool DirectoryExists(string folder) {
      return System.IO.Directory.Exists(folder);
    }

    public static string[] GetFiles(string folder, string pattern) {
      return System.IO.Directory.GetFiles(folder, pattern);
    }
  }
}
