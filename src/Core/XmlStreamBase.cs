/*
 * The base of the XML stream writers and the helpers they use: the element depth tracker, the
 * record output, the parser options (which also carry the current element's attributes), the
 * aggregate capture cursor and the pending array item. XmlStreamReader feeds a writer the events
 * of a document read with System.Xml.XmlReader.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace CodeBuilders {
  internal interface IXmlStream {
    void Initialize(StringCollection<string> items);
    void Finish();
    StringMap<string, string> GetFlattenedValues();
    StringMap<string, string> GetFlattenedNames();
    void SetFlattenPaths(PathMap paths);
    void SetAggregateMode(bool enabled);
    void SetAggregatePaths(PathMap paths);
    void AppendText(string text);
    void WriteStartElement(string info, string name, string namespaceUri, bool isContainer);
    void WriteEndElement(string info, string name, string namespaceUri, bool isContainer);
  }

  internal abstract class XmlStreamBase {
    /// <summary>The charset of the document.</summary>
    protected internal string Charset = "UTF-8";
    /// <summary>The first error an event met; later events are skipped and Finish throws it.</summary>
    protected internal Exception Error;
    /// <summary>The path prefix configured paths are relative to.</summary>
    protected internal string PathPrefix = "";

    /// <summary>A configured path in its stored form: it starts with "/" and has no trailing "/";
    /// with prefix, it is put under PathPrefix.</summary>
    protected internal string NormalizePath(string item, bool prefix) {
      string path = item.Trim();
      if (prefix && !string.IsNullOrEmpty(PathPrefix) && !path.StartsWith(PathPrefix)) path = PathPrefix.TrimEnd('/') + "/" + path.TrimStart('/');
      if (!path.StartsWith("/")) path = "/" + path;
      return path.Length > 1 ? path.TrimEnd('/') : path;
    }

    /// <summary>The paths in stored form with their column names; with fillMissing a path
    /// without a name is named after its last step.</summary>
    protected internal PathMap NormalizePaths(PathMap paths, string prefix, bool fillMissing) {
      PathMap result = new PathMap();
      if (paths == null) return result;
      foreach (System.Collections.DictionaryEntry entry in paths) {
        string path = NormalizePath((string)entry.Key, true);
        string name = entry.Value as string;
        if (string.IsNullOrEmpty(name) && fillMissing) name = path.Substring(path.LastIndexOfAny(new char[] { '/', '@' }) + 1);
        result.Set(path, name);
      }
      return result;
    }

    /// <summary>Throws the error an event met, if any.</summary>
    protected internal void ThrowError() {
      if (Error != null) {
        Exception error = Error;
        Error = null;
        throw new XmlStreamException("XmlStream", error.Message);
      }
    }

    /// <summary>The open elements, each with its index among the same-named children of its
    /// parent.</summary>
    internal sealed class DepthTracker {
      private readonly List<int> indexes = new List<int>();
      private readonly List<Dictionary<string, int>> children = new List<Dictionary<string, int>> { new Dictionary<string, int>() };

      public void Push(string name) {
        Dictionary<string, int> siblings = children[children.Count - 1];
        int index;
        siblings.TryGetValue(name, out index);
        siblings[name] = index + 1;
        indexes.Add(index);
        children.Add(new Dictionary<string, int>());
      }

      public void Pop() {
        if (indexes.Count == 0) return;
        indexes.RemoveAt(indexes.Count - 1);
        children.RemoveAt(children.Count - 1);
      }

      /// <summary>The number of open elements.</summary>
      public int Depth() {
        return indexes.Count;
      }

      /// <summary>The index of the open element at a level (0 is the document element).</summary>
      public int IndexAt(int level) {
        return level < 0 || level >= indexes.Count ? 0 : indexes[level];
      }

      /// <summary>The index of the innermost open element.</summary>
      public int CurrentIndex() {
        return IndexAt(indexes.Count - 1);
      }
    }
  }

  /// <summary>Collects the columns of the open record and hands out finished records.</summary>
  internal sealed class XmlOutput {
    public static int DefaultMode = 0;
    public static int FallbackMode = 1;

    private string recordPath = "";
    private List<string> names = new List<string>();
    private List<string> values = new List<string>();
    private readonly Queue<KeyValuePair<string[], string[]>> finished = new Queue<KeyValuePair<string[], string[]>>();
    private KeyValuePair<string[], string[]> current;

    /// <summary>Drops the open record.</summary>
    public void Clear() {
      recordPath = "";
      names = new List<string>();
      values = new List<string>();
    }

    /// <summary>Opens a record at the path.</summary>
    public void Open(string path) {
      Clear();
      recordPath = path;
    }

    /// <summary>True while a record is open.</summary>
    public bool IsOpen() {
      return recordPath.Length > 0;
    }

    public string RecordPath() {
      return recordPath;
    }

    /// <summary>Closes the open record and queues it.</summary>
    public void Close() {
      if (!IsOpen()) return;
      finished.Enqueue(new KeyValuePair<string[], string[]>(names.ToArray(), values.ToArray()));
      Clear();
    }

    /// <summary>Sets a column; without a name it is named by its path below the record.</summary>
    public void SetColumn(string path, string name, string value) {
      if (string.IsNullOrEmpty(name)) name = NameOf(path);
      int index = names.IndexOf(name);
      if (index < 0) {
        names.Add(name);
        values.Add(value);
      } else {
        values[index] = value;
      }
    }

    public void SetColumn(string path, string value) {
      SetColumn(path, null, value);
    }

    /// <summary>Removes the column of a path, whose value is written later as a whole.</summary>
    public void RemoveColumn(string path) {
      int index = names.IndexOf(NameOf(path));
      if (index < 0) return;
      names.RemoveAt(index);
      values.RemoveAt(index);
    }

    /// <summary>Takes the next finished record; false when there is none.</summary>
    public bool Next() {
      if (finished.Count == 0) return false;
      current = finished.Dequeue();
      return true;
    }

    public string[] Names() {
      return current.Key;
    }

    public string[] Values() {
      return current.Value;
    }

    private string NameOf(string path) {
      string name = path.StartsWith(recordPath) && recordPath != "/" ? path.Substring(recordPath.Length) : path;
      name = name.TrimStart('/', '@').Replace("/*", "").Replace('/', '_');
      return name.Length == 0 ? "value" : name;
    }
  }

  /// <summary>Parser settings, and the attributes of the element being opened.</summary>
  internal sealed class ParserOptions {
    private readonly List<string> settings = new List<string>();
    private readonly List<KeyValuePair<string, string>> attributes = new List<KeyValuePair<string, string>>();
    private bool validate, namespaces;

    public ParserOptions(IXmlStream stream) {
    }

    public void SetValidate(bool value) {
      validate = value;
    }

    public void SetNamespaces(bool value) {
      namespaces = value;
    }

    public void AddSetting(string setting) {
      settings.Add(setting);
    }

    public void SetAttributes(List<KeyValuePair<string, string>> values) {
      attributes.Clear();
      attributes.AddRange(values);
    }

    public int AttributeCount() {
      return attributes.Count;
    }

    public string AttributeName(int index) {
      return attributes[index].Key;
    }

    public string AttributeValue(int index) {
      return attributes[index].Value;
    }
  }

  /// <summary>Takes each record the writer flushes instead of pushing it.</summary>
  internal abstract class ResultHandler {
    public abstract void Handle(ResultBuilder results);
  }

  /// <summary>Captures the XML text of the elements below a configured aggregate path.</summary>
  internal sealed class PathCursor {
    private sealed class Element {
      public string Name;
      public readonly TextBuilder Attributes = new TextBuilder();
      public readonly TextBuilder Content = new TextBuilder();
    }

    private string path;
    private readonly List<Element> open = new List<Element>();
    private readonly Queue<KeyValuePair<string, string>> done = new Queue<KeyValuePair<string, string>>();
    private bool active;

    /// <summary>True when nothing is being captured.</summary>
    public bool IsIdle() {
      return !active;
    }

    /// <summary>True when the capture is for this path.</summary>
    public bool IsCapturing(string value) {
      return active && path == value;
    }

    /// <summary>Starts capturing for a path.</summary>
    public void Start(string value) {
      path = value;
      open.Clear();
      active = true;
    }

    /// <summary>Opens an element; depth is where its attributes go (see AddAttribute).</summary>
    public void OpenElement(string name, int depth) {
      Open(name);
    }

    public void AddAttribute(string name, string value, int depth) {
      Element element = open[Math.Max(0, Math.Min(depth + 1, open.Count - 1))];
      element.Attributes.Append(" " + name + "=\"" + System.Security.SecurityElement.Escape(value) + "\"");
    }

    /// <summary>The number of open elements.</summary>
    public int Depth() {
      return open.Count;
    }

    public void Open(string name) {
      open.Add(new Element { Name = name });
    }

    public void AddAttribute(string name, string value) {
      AddAttribute(name, value, open.Count - 1);
    }

    public void AppendText(string text) {
      if (open.Count > 0 && open[open.Count - 1].Content.Length() == 0) open[open.Count - 1].Content.Append(System.Security.SecurityElement.Escape(text));
    }

    /// <summary>Closes the innermost element; closing the last finishes the capture.</summary>
    public void Close() {
      Element element = open[open.Count - 1];
      open.RemoveAt(open.Count - 1);
      string xml = "<" + element.Name + element.Attributes + ">" + element.Content + "</" + element.Name + ">";
      if (open.Count > 0) {
        open[open.Count - 1].Content.Append(xml);
      } else {
        done.Enqueue(new KeyValuePair<string, string>(path, xml));
        active = false;
      }
    }

    public bool HasCaptured() {
      return done.Count > 0;
    }

    public string CapturedPath() {
      return done.Peek().Key;
    }

    public string CapturedXml() {
      return done.Peek().Value;
    }

    public void RemoveCaptured() {
      done.Dequeue();
    }
  }

  /// <summary>One item of an array that is aggregated into its path's value.</summary>
  internal sealed class PendingGroup {
    private readonly string path;
    private readonly bool wrap;
    private string name;
    private readonly TextBuilder attributes = new TextBuilder();
    private string text = "";
    private bool closed;

    public PendingGroup(string path, bool wrap) {
      this.path = path;
      this.wrap = wrap;
    }

    public string Path() {
      return path;
    }

    public void SetName(string value) {
      name = value;
    }

    public void AddAttribute(string attribute, string value) {
      attributes.Append(" " + attribute + "=\"" + System.Security.SecurityElement.Escape(value) + "\"");
    }

    public void SetText(string value) {
      if (!closed) text = value;
    }

    public void Close() {
      closed = true;
    }

    /// <summary>Drops the item.</summary>
    public void Drop() {
      name = null;
    }

    public override string ToString() {
      if (name == null) return "";
      string xml = "<" + name + attributes + ">" + System.Security.SecurityElement.Escape(text) + "</" + name + ">";
      return wrap ? "<item>" + xml + "</item>" : xml;
    }
  }

  /// <summary>Feeds a writer the events of a document.</summary>
  internal static class XmlStreamReader {
    public static void Read(XmlStreamWriter writer, XmlReader reader) {
      while (reader.Read()) {
        switch (reader.NodeType) {
          case XmlNodeType.Element:
            List<KeyValuePair<string, string>> attributes = new List<KeyValuePair<string, string>>();
            bool empty = reader.IsEmptyElement;
            string name = reader.Name;
            while (reader.MoveToNextAttribute()) attributes.Add(new KeyValuePair<string, string>(reader.Name, reader.Value));
            writer.ParseOptions.SetAttributes(attributes);
            writer.WriteStartElement(null, name, null, false);
            if (empty) writer.WriteEndElement(null, name, null, false);
            break;
          case XmlNodeType.Text:
          case XmlNodeType.CDATA:
            writer.AppendText(reader.Value);
            break;
          case XmlNodeType.EndElement:
            writer.WriteEndElement(null, reader.Name, null, false);
            break;
        }
      }
      writer.Finish();
    }
  }
}
