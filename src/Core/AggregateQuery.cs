/*
 * Reads a JSON response (or an XML one, see XmlErrorReader) into rows. The records are the nodes
 * at a root path such as /json/data (each array item), /json/event (the object) or /json/data/*
 * (each property of the object). A record's scalar fields become columns, and a nested object's
 * fields parent_child columns; arrays of scalars are joined with commas; arrays of objects are
 * written as aggregates (XML, or JSON when SetAggregateFormat asks for it) unless SetAggregate flattens them. Each row goes to the listener's MapRow, or is pushed to the context.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Web.Script.Serialization;

namespace CodeBuilders {
  internal class AggregateQuery {
    /// <summary>The document kind that SetDocumentKind selects for JSON text.</summary>
    public static readonly string Json = "JSON";

    private readonly ResultBuilder context;
    private readonly ItemList<ResultItem> rows = new ItemList<ResultItem>();
    private ParameterCollection aggregates = new ParameterCollection();
    private ParameterCollection elementMaps = new ParameterCollection();
    private IResponseListener listener;
    private string documentKind = Json;
    private string aggregateFormat = "XML";
    private bool flatten, indexFromZero, metaPrefix;

    public AggregateQuery(ResultBuilder context) {
      this.context = context;
    }

    /// <summary>Paths whose whole subtree is written as text under the given column.</summary>
    public void SetAggregates(ParameterCollection pathsToNames) {
      aggregates = pathsToNames;
    }

    /// <summary>Paths whose value is written under the given column.</summary>
    public void SetElementMaps(ParameterCollection pathsToNames) {
      elementMaps = pathsToNames;
    }

    /// <summary>JSON or XML (the default) text for the aggregate columns.</summary>
    public void SetAggregateFormat(string format) {
      aggregateFormat = format;
    }

    public void SetDocumentKind(string kind) {
      documentKind = kind;
    }

    /// <summary>The items of an array of objects become name_child, name_1_child,
    /// name_2_child, ... columns.</summary>
    public void SetAggregate(bool value) {
      flatten = value;
    }

    /// <summary>Flattened array items are numbered from the first: name_0_child.</summary>
    public void SetIndexFromZero(bool value) {
      indexFromZero = value;
    }

    /// <summary>The record columns repeatelementname/repeatelementorder get a json: prefix, and
    /// repeatelementorder is written.</summary>
    public void SetMetaPrefix(bool value) {
      metaPrefix = value;
    }

    public void SetListener(IResponseListener value) {
      listener = value;
    }

    public ItemList<ResultItem> GetRows() {
      return rows;
    }

    /// <summary>Reads the records under root into GetRows() only.</summary>
    public void Load(string text, string root) {
      Run(text, null, root, false);
    }

    /// <summary>Reads the records under root. extraMappings pairs document paths, such as
    /// /json/next_cursor, with columns written on every row. With toContext each row goes to
    /// the listener, or is pushed to the context when there is none.</summary>
    public void Run(string text, ParameterCollection extraMappings, string root, bool toContext) {
      object document = Parse(text);
      List<KeyValuePair<string, object>> records = new List<KeyValuePair<string, object>>();
      Select(document, Steps(root), 0, null, records);
      for (int order = 0; order < records.Count; order++) {
        ResultItem row = toContext ? context.CurrentRow() : new ResultItem();
        foreach (string column in row.GetKeys()) row.mm(column, null);
        string prefix = metaPrefix ? "json:" : "";
        if (records[order].Key != null) row.mm(prefix + "repeatelementname", records[order].Key);
        if (metaPrefix) row.mm(prefix + "repeatelementorder", order);
        AddColumns(row, "", records[order].Value);
        MapPaths(row, elementMaps, root, document, records[order].Value, false);
        MapPaths(row, aggregates, root, document, records[order].Value, true);
        if (extraMappings != null) MapPaths(row, extraMappings, null, document, null, false);
        ResultItem copy = new ResultItem();
        StringUtil.CopyValues(row, copy, true);
        rows.Add(copy);
        if (!toContext) continue;
        if (listener != null) listener.MapRow(context);
        else context.PushRow();
      }
      if (toContext && listener != null) listener.Finish(rows);
    }

    /// <summary>The document as nested dictionaries (objects), lists (arrays) and scalars, under
    /// a top node named json.</summary>
    private object Parse(string text) {
      Dictionary<string, object> top = new Dictionary<string, object>();
      if (documentKind == "XML") {
        System.Xml.XmlDocument document = new System.Xml.XmlDocument();
        document.LoadXml(text);
        top[document.DocumentElement.Name] = Node(document.DocumentElement);
      } else {
        top["json"] = new JavaScriptSerializer { MaxJsonLength = int.MaxValue }.DeserializeObject(text);
      }
      return top;
    }

    /// <summary>An XML element: attributes as @name, child elements by name (repeated ones as a
    /// list), and its text as #text; an element with neither is its text.</summary>
    private static object Node(System.Xml.XmlElement element) {
      Dictionary<string, object> map = new Dictionary<string, object>();
      foreach (System.Xml.XmlAttribute attribute in element.Attributes) map["@" + attribute.Name] = attribute.Value;
      foreach (System.Xml.XmlNode child in element.ChildNodes) {
        System.Xml.XmlElement item = child as System.Xml.XmlElement;
        if (item == null) continue;
        object value = Node(item);
        if (!map.ContainsKey(item.Name)) map[item.Name] = value;
        else if (map[item.Name] is List<object>) ((List<object>)map[item.Name]).Add(value);
        else map[item.Name] = new List<object> { map[item.Name], value };
      }
      if (map.Count == 0) return element.InnerText;
      if (element.HasChildNodes && element.SelectNodes("*").Count == 0) map["#text"] = element.InnerText;
      return map;
    }

    private static string[] Steps(string path) {
      return path.Trim('/').Split(new char[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>The nodes at the path, each item of an array at its end (the whole array with
    /// whole).</summary>
    private static void Select(object node, string[] steps, int index, string name, List<KeyValuePair<string, object>> found, bool whole = false) {
      if (node == null) return;
      if (node is IList && !(node is string) && !(whole && index == steps.Length)) {
        foreach (object item in (IList)node) Select(item, steps, index, name, found, whole);
        return;
      }
      if (index == steps.Length) {
        found.Add(new KeyValuePair<string, object>(name, node));
        return;
      }
      IDictionary map = node as IDictionary;
      if (map == null) return;
      if (steps[index] == "*") {
        foreach (DictionaryEntry entry in map) Select(entry.Value, steps, index + 1, (string)entry.Key, found, whole);
      } else if (map.Contains(steps[index])) {
        Select(map[steps[index]], steps, index + 1, name, found, whole);
      }
    }

    private void MapPaths(ResultItem row, ParameterCollection paths, string root, object document, object record, bool aggregate) {
      foreach (DictionaryEntry entry in paths) {
        string path = (string)entry.Key;
        object start = document;
        if (root != null && path.StartsWith(root + "/")) {
          path = path.Substring(root.Length);
          start = record;
        }
        List<KeyValuePair<string, object>> found = new List<KeyValuePair<string, object>>();
        string[] steps = Steps(path);
        Select(start, steps, 0, null, found, aggregate);
        if (found.Count == 0) continue;
        object value = found[0].Value;
        row.mm((string)entry.Value, aggregate ? Aggregate(value, steps[steps.Length - 1]) : Scalar(value));
      }
    }

    private void AddColumns(ResultItem row, string prefix, object node) {
      IDictionary map = node as IDictionary;
      if (map == null) {
        row.mm(prefix.Length == 0 ? "value" : prefix.TrimEnd('_'), Scalar(node));
        return;
      }
      foreach (DictionaryEntry entry in map) {
        string key = (string)entry.Key;
        if (key.StartsWith("@")) {
          row.mm(prefix.TrimEnd('_') + key, Scalar(entry.Value));
        } else if (key == "#text") {
          row.mm(prefix.TrimEnd('_'), Scalar(entry.Value));
        } else if (entry.Value is IDictionary) {
          AddColumns(row, prefix + key + "_", entry.Value);
        } else if (entry.Value is IList && !IsScalarList((IList)entry.Value)) {
          IList items = (IList)entry.Value;
          for (int i = 0; i < items.Count; i++) {
            if (!flatten) {
              row.mm(prefix + key, Aggregate(entry.Value, key));
              break;
            }
            string number = indexFromZero || i > 0 ? i + "_" : "";
            AddColumns(row, prefix + key + "_" + number, items[i]);
          }
        } else {
          row.mm(prefix + key, Scalar(entry.Value));
        }
      }
    }


    private static bool IsScalarList(IList items) {
      foreach (object item in items) {
        if (item is IDictionary || (item is IList && !(item is string))) return false;
      }
      return true;
    }

    private static string Scalar(object value) {
      if (value == null) return null;
      if (value is bool) return (bool)value ? "true" : "false";
      if (value is IList && !(value is string)) {
        List<string> parts = new List<string>();
        foreach (object item in (IList)value) parts.Add(Scalar(item));
        return string.Join(",", parts.ToArray());
      }
      if (value is IDictionary) return new JavaScriptSerializer().Serialize(value);
      return System.Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    /// <summary>The value as JSON, or as XML with an element of the given name for it (for each
    /// item of an array).</summary>
    private string Aggregate(object value, string name) {
      if (StringUtil.EqualsIgnoreCase(aggregateFormat, "JSON")) return new JavaScriptSerializer().Serialize(value);
      TextBuilder xml = new TextBuilder();
      WriteXml(xml, name, value);
      return xml.ToString();
    }

    private static void WriteXml(TextBuilder xml, string name, object value) {
      if (value is IList && !(value is string)) {
        foreach (object item in (IList)value) WriteXml(xml, name, item);
        return;
      }
      xml.Append("<" + name + ">");
      if (value is IDictionary) {
        foreach (DictionaryEntry entry in (IDictionary)value) WriteXml(xml, (string)entry.Key, entry.Value);
      } else {
        xml.Append(System.Security.SecurityElement.Escape(Scalar(value)));
      }
      xml.Append("</" + name + ">");
    }
  }

  /// <summary>Reads an XML document (an error reply) into rows the same way: attributes give
  /// name@attr columns, and an element's text the column of its name.</summary>
  internal sealed class XmlErrorReader : AggregateQuery {
    public XmlErrorReader(ResultBuilder context) : base(context) {
      SetDocumentKind("XML");
    }
  }
}
