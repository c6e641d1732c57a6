/*
 * Stand-in for the host's SQL library (namespace EvdeFen.Sql): the data-access interfaces that the
 * chain of src/Core/DataAccess.cs implements, the connection options and their names, and the
 * statement types QueryFactory reads. It holds only the members the component calls.
 */
using System.Collections.Generic;

namespace EvdeFen.Sql {
  internal interface IDataNode {
    IDataNode GetParent();
  }

  internal interface IDataAccess : IDataNode {
    CodeBuilders.ItemList<CodeBuilders.ResultItem> Query(CodeBuilders.QueryRequest request);
  }

  internal interface IDataConnection {
    string GetConnectionProperty(string name);
  }

  internal sealed class DataAccessOptions {
    public static readonly DataAccessOptions EnhancedQuery = new DataAccessOptions();
  }

  /// <summary>Names of the connection options.</summary>
  internal static class DbOptions {
    public const string UseOAuth = "UseOAuth";
    public const string XAuthProperties = "XAuthProperties";
    public const string HasEmbeddedOAuthToken = "HasEmbeddedOAuthToken";
    public const string NormalizationOptions = "NormalizationOptions";
    public const string TimeColumnFormat = "TimeColumnFormat";
    public const string SupportsAccessMultipleIdSelect = "SupportsAccessMultipleIdSelect";
    public const string SupportsMultipleSchemas = "SupportsMultipleSchemas";
  }

  internal static class NormalizationOption {
    public const string Default = "Default";

    /// <summary>The default normalizations with the given changes, such as "-CriteriaWithSubQuery".</summary>
    public static string AddToDefaultNormalizations(string changes) {
      return Default + "," + changes;
    }
  }

  internal sealed class DbOptionBuilder {
    private readonly Dictionary<string, object> options = new Dictionary<string, object>();

    public void Config(string name, object value) {
      options[name] = value;
    }

    public bool GetConfigAsBoolean(string name) {
      object value;
      return options.TryGetValue(name, out value) && CodeBuilders.StringUtil.ParseBoolean(value.ToString(), false);
    }
  }

  /// <summary>A parsed statement.</summary>
  internal sealed class SqlParser {
    public readonly string Text;

    public SqlParser(string text) {
      Text = text;
    }

    public object Clone() {
      return new SqlParser(Text);
    }
  }

  internal sealed class SQLQuery {
    private readonly SqlParser query;
    private readonly string queryId;

    public SQLQuery(string text, string queryId) {
      query = new SqlParser(text);
      this.queryId = queryId;
    }

    public SqlParser GetQuery() {
      return query;
    }

    public string GetQueryId() {
      return queryId;
    }
  }

  internal sealed class QueryParameterCollection : CodeBuilders.ParameterCollection {
  }
}
