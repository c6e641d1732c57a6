/*
 * Builds a JSON document from path/value pairs such as /json/items[1]/name; the /json root is the
 * document itself. ToString gives the JSON text.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;

namespace CodeBuilders {
  /// <summary>The kind of path a JsonBuilder value is written under.</summary>
  internal sealed class PathFormat {
  }

  /// <summary>A named option of one option kind: Text writes the value as a JSON string.</summary>
  internal sealed class OptionSet<T> {
    public static readonly OptionSet<T> Text = new OptionSet<T>();
  }

  internal sealed class JsonBuilder {
    private readonly Dictionary<string, object> root = new Dictionary<string, object>();

    public void Set(string path, string value, OptionSet<PathFormat> format) {
      string[] steps = path.TrimStart('/').Split('/');
      object node = root;
      for (int i = 1; i < steps.Length; i++) {
        Match step = Regex.Match(steps[i], @"^(.*?)(?:\[(\d+)\])?$");
        string name = step.Groups[1].Value;
        Dictionary<string, object> map = (Dictionary<string, object>)node;
        bool last = i == steps.Length - 1;
        if (!step.Groups[2].Success) {
          if (last) map[name] = value;
          else if (!map.ContainsKey(name)) map[name] = new Dictionary<string, object>();
          node = last ? null : map[name];
          continue;
        }
        if (!map.ContainsKey(name)) map[name] = new List<object>();
        List<object> list = (List<object>)map[name];
        int index = int.Parse(step.Groups[2].Value);
        while (list.Count <= index) list.Add(last ? null : new Dictionary<string, object>());
        if (last) list[index] = value;
        node = list[index];
      }
    }

    public override string ToString() {
      return new JavaScriptSerializer().Serialize(root);
    }
  }
}
