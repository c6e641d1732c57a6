/*
 * Stand-in for the host script engine that loads this component (namespaces rtds and rtdsrs). It
 * is not the engine: it holds only the members QueryFactory and the query runners call, and runs
 * the parts of the script language that the scripts of ScriptRegistry use: the top-level steps and
 * the rsb:script block of the context's "@x-http-method" (GET when none); the default or
 * other:default of an input or attr for an input the query does not give; rsb:set (an "item."
 * prefix names the item, _input the inputs) with [item.attr | def('x')] values; rsb:call
 * op="twitteradoX", which runs MELMETRO.TWITTERADOOPS.X of TwitterOperationFactory.OperationTypes
 * and its body once per row, that row in the item its output/out attribute names, then again for
 * the next page while the last row's nextpage names one (as rows@next and nextpagetoken); rsb:push
 * of an item (the query's rows), where an attr's column takes the value of its other:outputname;
 * rsb:check; rsb:throw; and the engine operations of rsb:push op. Like the host, it hands the
 * operations what the attrs declare: each other:relativexpath with the attr's name as
 * aggregatexpaths#n/aggregatenames#n (other:isaggregate="true") or elementmapxpaths#n/
 * elementmapnames#n, and the other:outputnames of the other:metric attrs as metrics.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using CodeBuilders;

namespace rtds {
  /// <summary>A query callback handed to an iterator.</summary>
  internal interface op {
  }

  /// <summary>A callback that sees each row the iterator returns.</summary>
  internal interface oY : op {
    void OnRow(ResultItem row);
  }

  /// <summary>The kind of query: 0 a plain token, 1 a table or procedure name.</summary>
  internal enum jU {
    Token = 0,
    Table = 1
  }

  /// <summary>The statement a data-access chain belongs to.</summary>
  internal interface YQ {
  }

  /// <summary>Query information a prepared query fills.</summary>
  internal sealed class jL {
  }

  internal sealed class xBK {
    public readonly jL Info;

    public xBK(jL info) {
      Info = info;
    }
  }

  /// <summary>Engine settings.</summary>
  internal sealed class BL {
  }

  internal static class Bh {
    public static BL d() {
      return new BL();
    }
  }

  /// <summary>Message formatting.</summary>
  internal static class ga {
    public static string h(string format, object[] args) {
      return string.Format(format, args);
    }
  }

  /// <summary>Engine errors.</summary>
  internal static class gI {
    public static Exception P(string code, string message, object[] args) {
      return new ApiErrorException(code, string.Format(message, args));
    }
  }

  /// <summary>A value provider registered with a query's configuration.</summary>
  internal abstract class pj {
  }

  internal sealed class pW : pj {
    public readonly pY Connection;

    public pW(pY connection) {
      Connection = connection;
    }
  }

  internal sealed class YU : pj {
    public YU(EvdeFen.Sql.SqlParser query, EvdeFen.Sql.QueryParameterCollection parameters, int behavior) {
    }
  }

  /// <summary>The engine's connection: its properties, catalog, script folder and errors.</summary>
  internal class pY : EvdeFen.Sql.IDataConnection {
    private readonly Dictionary<string, string> properties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

    public pY(string connectionName) {
      properties["_userconnection"] = connectionName;
    }

    public void SetConnectionProperty(string name, string value) {
      properties[name] = value;
    }

    public string GetConnectionProperty(string name) {
      string value;
      return properties.TryGetValue(name, out value) ? value : null;
    }

    /// <summary>The catalog property name.</summary>
    public string Cw() {
      return "Location";
    }

    /// <summary>The value of a property, or "" (null when allowNull).</summary>
    public string B(string name, bool allowNull) {
      return GetConnectionProperty(name) ?? (allowNull ? null : "");
    }

    /// <summary>The catalog the query names.</summary>
    public string CJ() {
      return B("Catalog", false);
    }

    /// <summary>The script location on disk.</summary>
    public string CO() {
      return B("Location", false);
    }

    /// <summary>Reports an error of the given level; level 2 and above ends the query.</summary>
    public void vr(string message, int level) {
      if (level >= 2) throw new ConnectorException(message);
    }

    public object GetLogger() {
      return null;
    }

    public string GetSchemaName() {
      return B("Schema", true);
    }
  }

  /// <summary>A query's configuration.</summary>
  internal sealed class xja {
    public sealed class Flags {
      public bool J;
      public string f;
      public bool F;
      public bool bgv;
    }

    private readonly Flags flags = new Flags();
    public readonly Flags bmn = new Flags();
    public readonly PathMap Values = new PathMap();
    public PathMap Context = new PathMap();
    public xjU Script;
    public xBK Info;

    public Flags BB() {
      return flags;
    }

    public void h(string name, object value) {
      Values.Set(name, value);
    }

    public void xL(xBK info) {
      Info = info;
    }
  }

  /// <summary>The query context the engine hands to the runners.</summary>
  internal sealed class xdz : ResultBuilder {
    private readonly xja configuration = new xja();

    public xja s() {
      return configuration;
    }
  }

  /// <summary>A script source: a file (d loads it) or a script text for a table (t).</summary>
  internal sealed class xjU {
    private readonly string path;
    public string Text;
    public string Name;

    public xjU(string path) {
      this.path = path;
    }

    public void d() {
      Text = File.ReadAllText(path);
      Name = Path.GetFileName(path);
    }

    public void t(string catalog, string name, string text, object unused1, object unused2) {
      Name = name;
      Text = text;
    }

    public void qC(xja configuration) {
      configuration.Script = this;
    }
  }

  internal static class xjI {
    public static void h(xja configuration, PathMap context) {
      configuration.Context = context;
    }
  }

  /// <summary>The engine: hands out query contexts.</summary>
  internal sealed class EjW {
    public object p;

    public EjW(object host, string libraryPath, BL settings) {
    }

    public xdz V() {
      return new xdz();
    }

    public xdz T() {
      return new xdz();
    }

    public static void W(xja configuration, pj[] providers) {
      foreach (pj provider in providers) configuration.h(provider.GetType().Name, provider);
    }
  }

  /// <summary>Orders keys by a comparison; A holds the keys.</summary>
  internal abstract class gY<T> : IComparer<T> {
    protected internal readonly List<T> A;

    protected gY(T[] keys) {
      A = new List<T>(keys);
    }

    public abstract int Compare(T x, T y);

    protected internal abstract T NormalizeKey(T key);
  }
}

namespace rtdsrs {
  using rtds;

  /// <summary>A query runner: Execute builds the iterator, FetchResults drains it.</summary>
  internal abstract class nm {
    protected internal readonly QueryRequest a;
    protected internal readonly QueryFactory j;
    protected internal readonly pY P;

    protected nm(QueryFactory factory, QueryRequest request) {
      j = factory;
      a = request;
      P = factory.GetConnection();
    }

    /// <summary>The procedure the query names: an IApiProcedure, or a name registered in
    /// TwitterOperationFactory.OperationTypes.</summary>
    protected internal IApiProcedure g() {
      object id = a.GetQueryIdValue();
      if (id is IApiProcedure) return (IApiProcedure)id;
      string name = id as string;
      if (name != null && TwitterOperationFactory.OperationTypes.ContainsKey(name.ToUpperInvariant())) {
        return (IApiProcedure)Activator.CreateInstance(TwitterOperationFactory.OperationTypes.Get(name.ToUpperInvariant()));
      }
      return null;
    }

    public abstract void Execute();

    public abstract ItemList<ResultItem> FetchResults();
  }

  /// <summary>Runs a procedure or a script into rows and returns them one at a time.</summary>
  internal sealed class xWx {
    private readonly xdz context;
    private readonly object source;
    private readonly PathMap inputs;
    private ItemList<ResultItem> rows;
    private int position = -1;
    private int maxRows = -1;
    private oY rowCallback;
    private readonly Dictionary<string, string> outputNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

    private xWx(xdz context, object source, PathMap inputs) {
      this.context = context;
      this.source = source;
      this.inputs = inputs;
    }

    public static xWx G(xdz context, object source, object unused, PathMap inputs, op callback, bool start) {
      return new xWx(context, source, inputs);
    }

    /// <summary>Rows fetched per step (always all of them here).</summary>
    public void l(int batch) {
    }

    public void N(int max) {
      maxRows = max;
    }

    public void V(oY callback) {
      rowCallback = callback;
    }

    /// <summary>True once every row was returned.</summary>
    public bool g() {
      return rows != null && position >= rows.Size() - 1;
    }

    /// <summary>Moves to the next row; false when there is none.</summary>
    public bool M(int timeout) {
      if (rows == null) rows = Run();
      if (position + 1 >= rows.Size() || (maxRows >= 0 && position + 1 >= maxRows)) return false;
      position++;
      if (rowCallback != null) rowCallback.OnRow(rows.ItemAt(position));
      return true;
    }

    public ResultItem W() {
      return rows.ItemAt(position);
    }

    private ItemList<ResultItem> Run() {
      ResultItem values = new ResultItem();
      foreach (System.Collections.DictionaryEntry entry in inputs) values.mm((string)entry.Key, entry.Value);
      IApiProcedure procedure = source as IApiProcedure;
      if (procedure != null) return Execute(procedure, values);
      xjU script = source as xjU;
      if (script == null) {
        script = new xjU((string)source);
        script.d();
      }
      string text = Regex.Replace(script.Text, "<!--.*?-->", "", RegexOptions.Singleline);
      List<string> metrics = new List<string>();
      foreach (Match field in Regex.Matches(text, "<(input|attr)((?:\\s+[^\\s=/>]+" + Value + ")*)\\s*/?>")) {
        Dictionary<string, string> attributes = Attributes(field.Groups[2].Value);
        string name, value, path, flag;
        if (!attributes.TryGetValue("name", out name)) continue;
        if (values.GetValue(name) == null && (attributes.TryGetValue("default", out value) || attributes.TryGetValue("other:default", out value))) values.mm(name, value);
        if (field.Groups[1].Value != "attr") continue;
        attributes.TryGetValue("other:outputname", out value);
        if (!string.IsNullOrEmpty(value)) outputNames[name] = value;
        if (attributes.TryGetValue("other:metric", out flag) && flag == "true") metrics.Add(value);
        if (attributes.TryGetValue("other:relativexpath", out path)) {
          string kind = attributes.TryGetValue("other:isaggregate", out flag) && flag == "true" ? "aggregate" : "elementmap";
          int n = 1;
          while (values.GetValue(kind + "xpaths#" + n) != null) n++;
          values.mm(kind + "xpaths#" + n, path);
          values.mm(kind + "names#" + n, name);
        }
      }
      if (metrics.Count > 0 && values.GetValue("metrics") == null) values.mm("metrics", string.Join(",", metrics.ToArray()));
      Dictionary<string, ResultItem> items = new Dictionary<string, ResultItem>(StringComparer.OrdinalIgnoreCase);
      items["_input"] = values;
      ItemList<ResultItem> result = new ItemList<ResultItem>();
      string method = (string)context.s().Context.Get("@x-http-method") ?? "GET";
      RunSteps(Parse(text).Body, items, method, null, result);
      return result;
    }

    /// <summary>A script element: rsb:script, info, set, call, push, check or throw.</summary>
    private sealed class Step {
      public string Name;
      public Dictionary<string, string> Attributes;
      public readonly List<Step> Body = new List<Step>();
    }

    private const string Value = "(?:\\s*=\\s*(?:\"[^\"]*\"|'[^']*'|[^\\s\"'>]+?(?=\\s|/?>|$)))";

    private static Dictionary<string, string> Attributes(string text) {
      Dictionary<string, string> attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
      foreach (Match pair in Regex.Matches(text, "([^\\s=/>]+)\\s*=\\s*(?:\"([^\"]*)\"|'([^']*)'|([^\\s\"'>]+?)(?=\\s|/?>|$))")) {
        attributes[pair.Groups[1].Value] = pair.Groups[2].Success ? pair.Groups[2].Value : pair.Groups[3].Success ? pair.Groups[3].Value : pair.Groups[4].Value;
      }
      return attributes;
    }

    private static Step Parse(string text) {
      Step root = new Step();
      Stack<Step> open = new Stack<Step>();
      open.Push(root);
      foreach (Match tag in Regex.Matches(text, "<(/?)rsb:(\\w+)((?:\\s+[^\\s=/>]+" + Value + ")*)\\s*(/?)>")) {
        if (tag.Groups[1].Value == "/") {
          if (open.Count > 1) open.Pop();
          continue;
        }
        Step step = new Step { Name = tag.Groups[2].Value.ToLowerInvariant(), Attributes = Attributes(tag.Groups[3].Value) };
        open.Peek().Body.Add(step);
        if (tag.Groups[4].Value != "/") open.Push(step);
      }
      return root;
    }

    /// <summary>Runs the steps in order: a method block only for the query's method, and a call's
    /// body once for each row of the operation, with that row in the call's output item.</summary>
    private void RunSteps(List<Step> steps, Dictionary<string, ResultItem> items, string method, string output, ItemList<ResultItem> result) {
      foreach (Step step in steps) {
        string attribute = Attribute(step, "attr");
        switch (step.Name) {
          case "script":
            string block = Attribute(step, "method");
            if (block == null || block.Equals(method, StringComparison.OrdinalIgnoreCase)) RunSteps(step.Body, items, method, output, result);
            break;
          case "set":
            Item(items, ref attribute).mm(attribute, Resolve(Attribute(step, "value") ?? "", items));
            break;
          case "check":
            if (Attribute(step, "item") != null) attribute = Attribute(step, "item") + "." + attribute;
            if (!string.IsNullOrEmpty(Item(items, ref attribute).GetValue(attribute))) RunSteps(step.Body, items, method, output, result);
            break;
          case "throw":
            throw new ApiErrorException(Attribute(step, "code"), Attribute(step, "desc"));
          case "push":
            if (Attribute(step, "op") != null) {
              EngineOperation(Attribute(step, "op"));
            } else {
              ResultItem row = new ResultItem();
              StringUtil.CopyValues(Item(items, Attribute(step, "item") ?? output), row, true);
              foreach (KeyValuePair<string, string> column in outputNames) {
                if (row.GetValue(column.Key) == null && row.GetValue(column.Value) != null) row.mm(column.Key, row.GetValue(column.Value));
              }
              result.Add(row);
            }
            break;
          case "call":
            string name = Regex.Replace(Attribute(step, "op"), "^twitterado", "", RegexOptions.IgnoreCase);
            string key = "MELMETRO.TWITTERADOOPS." + name.ToUpperInvariant();
            if (!TwitterOperationFactory.OperationTypes.ContainsKey(key)) throw new ConnectorException("Unknown operation: " + name);
            string into = Attribute(step, "output") ?? Attribute(step, "out") ?? "_out";
            ResultItem values = items["_input"];
            // The page the query names, then each next page that the last row names, goes to the
            // operation as both rows@next and nextpagetoken.
            for (string next = values.GetValue("rows@next") ?? values.GetValue("nextpagetoken"); ; ) {
              if (!string.IsNullOrEmpty(next)) {
                values.mm("rows@next", next);
                values.mm("nextpagetoken", next);
              }
              ItemList<ResultItem> page = Execute((IApiProcedure)Activator.CreateInstance(TwitterOperationFactory.OperationTypes.Get(key)), values);
              foreach (ResultItem row in page) {
                items[into] = row;
                RunSteps(step.Body, items, method, into, result);
              }
              next = page.Size() == 0 ? null : page.ItemAt(page.Size() - 1).GetValue("nextpage");
              if (string.IsNullOrEmpty(next) || next == "0") break;
            }
            break;
        }
      }
    }

    private static string Attribute(Step step, string name) {
      string value;
      return step.Attributes.TryGetValue(name, out value) ? value : null;
    }

    /// <summary>The item an "item.attr" name addresses (the inputs, _input, when it has no item);
    /// the name is left as the attribute's.</summary>
    private static ResultItem Item(Dictionary<string, ResultItem> items, ref string name) {
      int dot = name.IndexOf('.');
      string item = dot < 0 ? "_input" : name.Substring(0, dot);
      name = name.Substring(dot + 1);
      return Item(items, item);
    }

    private static ResultItem Item(Dictionary<string, ResultItem> items, string item) {
      ResultItem found;
      if (!items.TryGetValue(item ?? "_input", out found)) items[item ?? "_input"] = found = new ResultItem();
      return found;
    }

    /// <summary>Replaces each [item.attr] or [item.attr | def('x')] in a value.</summary>
    private static string Resolve(string value, Dictionary<string, ResultItem> items) {
      return Regex.Replace(value, "\\[\\s*([^\\]|\\s]+)\\s*(?:\\|\\s*def\\('([^']*)'\\)\\s*)?\\]", match => {
        string name = match.Groups[1].Value;
        return Item(items, ref name).GetValue(name) ?? match.Groups[2].Value;
      });
    }

    /// <summary>The engine's own operations: no licence is ever installed here; the metadata cache
    /// clear empties the chain's query cache and the connection's iterator caches.</summary>
    private void EngineOperation(string name) {
      if (name.Equals("coreInstallLicense", StringComparison.OrdinalIgnoreCase)) {
        throw new ApiErrorException("License", "No license can be installed.");
      }
      if (!name.Equals("coreClearMetadataCache", StringComparison.OrdinalIgnoreCase)) throw new ConnectorException("Unknown operation: " + name);
      for (EvdeFen.Sql.IDataNode node = context.s().Values.Get("dataaccess") as EvdeFen.Sql.IDataNode; node != null; node = node.GetParent()) {
        if (node is CacheLayer) ((CacheLayer)node).Clear();
      }
      PageQueryRunner.ClearConnectionCaches((pY)context.s().Values.Get("connection"));
    }

    private static ItemList<ResultItem> Execute(IApiProcedure procedure, ResultItem values) {
      ItemList<ResultItem> result = new ItemList<ResultItem>();
      foreach (ResultItem row in new ResultBuilder(values).ExecuteProcedure(procedure, values)) result.Add(row);
      return result;
    }
  }
}
