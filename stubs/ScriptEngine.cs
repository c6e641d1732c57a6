/*
 * Stand-in for the host script engine that loads this component (namespaces rtds and rtdsrs). It
 * is not the engine: it holds only the members QueryFactory and the query runners call, and runs
 * a table or procedure script plainly: the rsb:set values become inputs (an "_input." prefix is
 * dropped) and each rsb:call op="twitteradoX" runs the operation registered as
 * MELMETRO.TWITTERADOOPS.X in TwitterOperationFactory.OperationTypes, whose rows the query returns.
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
      Values.I(name, value);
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
        return (IApiProcedure)Activator.CreateInstance(TwitterOperationFactory.OperationTypes.V(name.ToUpperInvariant()));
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
      return rows != null && position >= rows.T() - 1;
    }

    /// <summary>Moves to the next row; false when there is none.</summary>
    public bool M(int timeout) {
      if (rows == null) rows = Run();
      if (position + 1 >= rows.T() || (maxRows >= 0 && position + 1 >= maxRows)) return false;
      position++;
      if (rowCallback != null) rowCallback.OnRow(rows.mz(position));
      return true;
    }

    public ResultItem W() {
      return rows.mz(position);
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
      ItemList<ResultItem> result = new ItemList<ResultItem>();
      foreach (Match step in Regex.Matches(script.Text, "<rsb:(set|call)\\s+(?:attr=\"([^\"]*)\"\\s+value=\"([^\"]*)\"|op=\"twitterado([^\"]*)\")", RegexOptions.IgnoreCase)) {
        if (step.Groups[1].Value == "set") {
          string name = step.Groups[2].Value;
          if (name.StartsWith("_input.")) name = name.Substring(7);
          if (values.GetValue(name) == null) values.mm(name, step.Groups[3].Value);
          continue;
        }
        string key = "MELMETRO.TWITTERADOOPS." + step.Groups[4].Value.ToUpperInvariant();
        if (!TwitterOperationFactory.OperationTypes.ContainsKey(key)) throw new ConnectorException("Unknown operation: " + step.Groups[4].Value);
        foreach (ResultItem row in Execute((IApiProcedure)Activator.CreateInstance(TwitterOperationFactory.OperationTypes.V(key)), values)) result.Add(row);
      }
      return result;
    }

    private static ItemList<ResultItem> Execute(IApiProcedure procedure, ResultItem values) {
      ItemList<ResultItem> result = new ItemList<ResultItem>();
      foreach (ResultItem row in new ResultBuilder(values).ExecuteProcedure(procedure, values)) result.Add(row);
      return result;
    }
  }
}
