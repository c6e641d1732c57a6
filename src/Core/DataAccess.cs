/*
 * The data-access chain that TwitterOperationFactory.CreateDataAccess builds. A query goes in at
 * the outer DataAccess and down the chain: CacheLayer answers a repeated query from its cache,
 * RetryLayer runs a failed query once more, RequestPipeline runs it through a PageQueryRunner, and
 * ConnectionSource holds the connection. The EvdeFen.Sql types they implement are in
 * stubs/SqlData.cs.
 */
using System.Collections.Generic;
using rtds;
using rtdsrs;

namespace CodeBuilders {
  using EvdeFen.Sql;

  internal abstract class DataLayer : IDataAccess {
    protected readonly IDataAccess Inner;
    private IDataNode parent;

    protected DataLayer(IDataAccess inner) {
      Inner = inner;
      if (inner is DataLayer) ((DataLayer)inner).parent = this;
    }

    /// <summary>The layer that wraps this one.</summary>
    public IDataNode GetParent() {
      return parent;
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

  /// <summary>Answers a query seen before (the same statement, method and inputs) from the rows
  /// it gave then.</summary>
  internal sealed class CacheLayer : DataLayer {
    private readonly Dictionary<string, ItemList<ResultItem>> cache = new Dictionary<string, ItemList<ResultItem>>();

    public CacheLayer(IDataAccess inner) : base(inner) {
    }

    public void Clear() {
      lock (cache) cache.Clear();
    }

    public override ItemList<ResultItem> Query(QueryRequest request) {
      string key = null;
      if (request.GetQuery() != null) {
        key = request.GetQuery().GetQuery().Text + "\n" + request.GetMethod();
        if (request.GetContext() != null) foreach (System.Collections.DictionaryEntry input in request.GetContext()) key += "\n" + input.Key + "=" + input.Value;
      }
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
