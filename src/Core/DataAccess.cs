/*
 * The data-access chain that TwitterOperationFactory.CreateDataAccess builds, and the SQL-side
 * types QueryFactory reads. A query goes in at the outer DataAccess and down the chain:
 * CacheLayer answers a repeated query from its cache, RetryLayer runs a failed query once more,
 * RequestPipeline runs it through a PageQueryRunner, and ConnectionSource holds the connection.
 */
using System.Collections.Generic;
using rtds;
using rtdsrs;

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

namespace CodeBuilders {
  using EvdeFen.Sql;

  internal abstract class DataLayer : IDataAccess {
    protected readonly IDataAccess Inner;

    protected DataLayer(IDataAccess inner) {
      Inner = inner;
    }

    public IDataNode GetParent() {
      return Inner;
    }

    public virtual ItemList<ResultItem> Query(QueryRequest request) {
      return Inner.Query(request);
    }
  }

  /// <summary>Holds the connection; a null one is a connection named "default".</summary>
  internal sealed class ConnectionSource : DataLayer {
    public readonly pY Connection;

    public ConnectionSource(pY connection) : base(null) {
      Connection = connection ?? new pY("default");
    }

    public override ItemList<ResultItem> Query(QueryRequest request) {
      throw new ConnectorException("The connection source runs no query.");
    }
  }

  /// <summary>Runs a query through a PageQueryRunner on the source's connection.</summary>
  internal sealed class RequestPipeline : DataLayer {
    public RequestPipeline(IDataAccess inner) : base(inner) {
    }

    public override ItemList<ResultItem> Query(QueryRequest request) {
      QueryFactory factory = new QueryFactory(((ConnectionSource)Inner).Connection, this);
      PageQueryRunner runner = new PageQueryRunner(factory, request, null);
      runner.Execute();
      return runner.FetchResults();
    }
  }

  /// <summary>Answers a query whose id was seen before from the rows it gave then.</summary>
  internal sealed class CacheLayer : DataLayer {
    private readonly Dictionary<string, ItemList<ResultItem>> cache = new Dictionary<string, ItemList<ResultItem>>();

    public CacheLayer(IDataAccess inner) : base(inner) {
    }

    public override ItemList<ResultItem> Query(QueryRequest request) {
      string key = request.GetQuery() == null ? null : request.GetQuery().GetQueryId();
      ItemList<ResultItem> rows;
      lock (cache) {
        if (!string.IsNullOrEmpty(key) && cache.TryGetValue(key, out rows)) return rows;
      }
      rows = Inner.Query(request);
      if (!string.IsNullOrEmpty(key)) lock (cache) cache[key] = rows;
      return rows;
    }
  }

  /// <summary>Runs a query that failed once more.</summary>
  internal sealed class RetryLayer : DataLayer {
    public RetryLayer(IDataAccess inner) : base(inner) {
    }

    public override ItemList<ResultItem> Query(QueryRequest request) {
      try {
        return Inner.Query(request);
      } catch (ApiErrorException) {
        return Inner.Query(request);
      }
    }
  }

  internal sealed class DataAccess : DataLayer {
    public DataAccess(IDataAccess inner) : base(inner) {
    }
  }
}
