/*
 * Builds script-driven query iterators for a request and collects their rows into a list.
 * PageQueryRunner and ListQueryRunner follow the same steps: Execute asks QueryFactory for a
 * configured ResultBuilder and the schema, picks a source (procedure, raw token, qualified name or
 * schema script), and builds the iterator. FetchResults then drains that iterator. The page runner
 * also wraps this in a throttle: Execute blocks on a semaphore shared by all runners of the same
 * connection and query, and takes a slot number from a per-connection IteratorSlotPool.
 * FetchResults gives both back in its finally block, so each Execute must be followed by
 * FetchResults. HashtableValueComparer orders string keys by the integers stored against them.
 */
using System;
using System.Collections;
using System.Reflection;
using rtdsrs;
using rtds;

namespace CodeBuilders
{
	/// <summary>
	/// Provides buffering and streaming iteration of a partial page.
	/// </summary>
	internal sealed class PageQueryRunner : nm
	{
		/// <summary>
		/// Callback passed to the iterator builder; when it is also an oY it is attached to the
		/// finished iterator.
		/// </summary>
		private op callback;
		/// <summary>
		/// Iterator built by Execute; stays null when Execute reports an invalid object name, and
		/// FetchResults then returns an empty list.
		/// </summary>
		private xWx iterator;
		/// <summary>
		/// Query id used in the semaphore key; "" when the request carries no query, so all such
		/// requests on one connection share one semaphore.
		/// </summary>
		private string queryId;
		/// <summary>
		/// Slot number taken in Execute and handed back in FetchResults.
		/// </summary>
		private int slot;

		public PageQueryRunner(QueryFactory itr, QueryRequest req, op fn)
			: base(itr, req)
		{
			callback = fn;
			if (req.GetQuery() != null)
				queryId = req.GetQuery().GetQueryId();
			else
				queryId = "";
		}

		/// <summary>
		/// Takes the semaphore and slot before any building, so the invalid-object early return
		/// still holds both until FetchResults releases them.
		/// </summary>
		public override void Execute()
		{
			PathMap prop = base.a.GetContext();
			if (prop == null)
				prop = new PathMap();
			// Blocks for up to 120 seconds; the slot number is also written into prop under
			// "iterator@key", and prop is then given to the builder.
			this.slot = AcquireIterator(P, this.queryId, prop);

			IApiProcedure procedure = this.g();
			ScriptRegistry schema = j.GetSchema();
			ResultBuilder builder = j.CreateQuery(base.a, null);

			if (procedure != null)
			{
				iterator = CreateFromSource(builder, procedure, prop, this.callback);
			}
			else
			{
				string token = (string)base.a.GetQueryIdValue();
				// A default query type, or a token that StringUtil.IsScriptFile accepts, is handed to the
				// builder as is, with no schema lookup.
				if (base.a.GetQueryType() == default(jU) || StringUtil.IsScriptFile(token))
				{
					iterator = CreateFromSource(builder, token, prop, this.callback);
				}
				else
				{
					string catalog = P.B(P.Cw(), false);
					string tableName = StringUtil.GetScriptName(builder, token);
					string objectName = StringUtil.GetObjectName(builder, token);
					string qualifiedName = StringUtil.Combine(catalog, tableName);

					// A name that StringUtil.IsScriptFile accepts skips the schema and has no callback
					// attached.
					if (StringUtil.IsScriptFile(qualifiedName))
					{
						//expand fully qualified name
						iterator = CreateFromQualifiedName(builder, qualifiedName, prop);
					}
					else
					{
						string script = schema.GetScript(tableName);
						// No usable script for the table: reports the error at level 2 and builds
						// nothing. For example, catalog "db" and name "Users" give "Invalid object
						// name 'db.Users'.".
						if (StringUtil.IsNullOrEmpty(script))
						{
							string actualTableName = objectName;
							string catalogName = P.CJ();
							if (catalogName != null && catalogName.Length > 0)
							{
								actualTableName = catalogName + "." + actualTableName;
							}
							P.vr(ga.h("Invalid object name \'{0}\'.", new object[] { actualTableName }), 2);
							return;
						}
						else
						{
							iterator = CreateFromTable(builder, script, tableName, catalog, prop, this.callback);
						}
					}
				}
			}

			if (iterator != null)
			{
				iterator.l(1);
				iterator.N(-1);
				if (callback is oY pa)
					iterator.V(pa);
			}
		}

		/// <summary>
		/// Reads rows until g() turns true or M(-1) returns false. The finally block releases the
		/// semaphore and slot even when reading throws, and also when iterator is null.
		/// </summary>
		public override ItemList<ResultItem> FetchResults()
		{
			try
			{
				ItemList<ResultItem> rows = new ItemList<ResultItem>();
				if (iterator != null)
				{
					while (iterator.g() == false && iterator.M(-1))
					{
						rows.Add(iterator.W());
					}
				}

				return rows;
			}
			finally
			{
				ReleaseIterator(this.P, this.queryId, this.slot);
			}
		}

		private xWx CreateFromQualifiedName(ResultBuilder yb, string ds, PathMap prop)
		{
			xdz yge = (xdz)yb;
			xja xd = yge.s();
			xjU wxw = new xjU(ds);
			xd.BB().J = true;
			xd.BB().f = P.CO();
			wxw.d();
			return xWx.G(yge, wxw, null, prop, null, true);
		}

		private xWx CreateFromSource(ResultBuilder yb, object ds, PathMap prop, op fn)
		{
			xdz yge = (xdz)yb;
			return xWx.G(yge, ds, null, prop, fn, true);
		}

		private xWx CreateFromTable(ResultBuilder yb, string ds, string tableName, string catalog, PathMap prop, op fn)
		{
			xdz yge = (xdz)yb;
			xja xd = yge.s();
			xjU wxw = new xjU(null);
			xd.BB().J = true;
			xd.BB().f = P.CO();
			wxw.t(catalog, tableName, ds, null, null);
			return xWx.G(yge, wxw, null, prop, fn, true);
		}

		/// <summary>
		/// Falls back to 5 both when StringUtil.ParseInt gets 5 as its default and when it throws
		/// XmlStreamException.
		/// </summary>
		private static int GetMaxThreads(EvdeFen.Sql.IDataConnection dc)
		{
			int def = 5;
			string pmt = dc.GetConnectionProperty("MaxThreads");
			try
			{
				def = StringUtil.ParseInt(pmt, def);
			}
			catch (XmlStreamException)
			{
				def = 5;
			}
			return def;
		}

		/// <summary>
		/// The semaphore key joins the user connection and the query id with ':', so connection "A"
		/// with query "Q" gives "A:Q". The semaphore's capacity is fixed from MaxThreads when the
		/// key is first seen. Later changes to the property have no effect until RemoveSemaphore or
		/// ClearConnectionCaches drops that key. Any exception from the wait is rethrown as the
		/// "Failed to acquire" error.
		/// </summary>
		private static int AcquireIterator(EvdeFen.Sql.IDataConnection dc, string query, PathMap prop)
		{
			int result = 0;

			System.Threading.Semaphore sm = null;

			string rsbconn = dc.GetConnectionProperty("_userconnection");

			if (StringUtil.IsNullOrEmpty(rsbconn))
			{//we should never reach here if there is a missing connection string.
				throw gI.P("rsb:pageresult:acquire page", "Unknown connection: _userconnection is not defined", new object[0]);
			}

			string key = rsbconn + ":" + query;

			// Check and insert happen under one lock, so concurrent first callers share a single
			// semaphore for the key.
			lock (Semaphores)
			{
				if (!Semaphores.ContainsKey(key))
				{
					int mt = GetMaxThreads(dc);//max threads
					sm = new System.Threading.Semaphore(mt, mt);
					Semaphores.Put(key, sm);
				}
				else
				{
					sm = Semaphores.Get(key);
				}
			}

			IteratorSlotPool itr = null;
			// Pools are keyed by connection alone, so slot numbers are unique across all queries
			// of one connection.
			lock (IteratorPools)
			{
				if (!IteratorPools.ContainsKey(rsbconn))
				{
					itr = new IteratorSlotPool();
					IteratorPools.Put(rsbconn, itr);
				}
				else
				{
					itr = IteratorPools.Get(rsbconn);
				}
			}

			try
			{
				// 120 * 1000 ms is a two-minute wait.
				if (!sm.WaitOne(120 * 1000))
				{
					throw gI.P("rsb:iterator", "Timeout when acquiring iterator semaphore.", new object[0]);
				}
			}
			catch (SystemException)
			{
				throw gI.P("rsb:iterator", "Failed to acquire iterator semaphore.", new object[0]);
			}

			// The slot is taken only after the wait succeeds, so a caller that fails or times out
			// holds no slot.
			result = itr.Acquire();
			prop.Set("iterator@key", "" + result);

			return result;
		}

		/// <summary>
		/// Looks the semaphore up again by key. If it was removed since acquisition, only the slot
		/// is returned. If the pool was reset meanwhile, its list is empty and Release throws.
		/// </summary>
		private static void ReleaseIterator(EvdeFen.Sql.IDataConnection dc, string query, int itr)
		{
			System.Threading.Semaphore t = null;

			string rsbconn = dc.GetConnectionProperty("_userconnection");
			string key = rsbconn + ":" + query;

			lock (Semaphores)
			{
				if (Semaphores.ContainsKey(key))
				{
					t = Semaphores.Get(key);
				}
			}

			lock (IteratorPools)
			{
				if (IteratorPools.ContainsKey(rsbconn))
				{
					IteratorSlotPool nsi = IteratorPools.Get(rsbconn);
					nsi.Release(itr);
				}
			}

			if (t != null)
			{
				// Runs after the slot is freed, so a woken waiter can reuse it.
				t.Release(1);
			}
		}

		/// <summary>
		/// Drops every semaphore whose key starts with this connection plus ':', so the next
		/// AcquireIterator for those queries creates a fresh one with the current MaxThreads.
		/// </summary>
		public static void ClearConnectionCaches(EvdeFen.Sql.IDataConnection dc)
		{
			string rsbconn = dc.GetConnectionProperty("_userconnection");

			lock (Semaphores)
			{
				KeyEnumerator enu = Semaphores.Keys();
				while (enu.MoveNext())
				{
					string key = (string)enu.Current();
					if (key.StartsWith(rsbconn + ":"))
					{
						Semaphores.Remove(key);
					}
				}
			}

			lock (IteratorPools)
			{
				KeyEnumerator enu = IteratorPools.Keys();
				while (enu.MoveNext())
				{
					string key = (string)enu.Current();
					if (key.StartsWith(rsbconn + ":"))
					{
						IteratorSlotPool pad = IteratorPools.Get(key);
						pad.Reset();
					}
				}
			}
		}

		/// <summary>
		/// After removal, the next acquirer for this key gets a new semaphore with full capacity.
		/// </summary>
		public static void RemoveSemaphore(EvdeFen.Sql.IDataConnection dc, string query)
		{
			string rsbconn = dc.GetConnectionProperty("_userconnection");
			string key = rsbconn + ":" + query;

			lock (Semaphores)
			{
				if (Semaphores.ContainsKey(key))
				{
					Semaphores.Remove(key);
				}
			}
		}

		/// <summary>
		/// Static maps shared by every PageQueryRunner in the process, guarded by locking the map
		/// objects themselves.
		/// </summary>
		private static LookupTable<string, IteratorSlotPool> IteratorPools = new LookupTable<string, IteratorSlotPool>();
		private static LookupTable<string, System.Threading.Semaphore> Semaphores = new LookupTable<string, System.Threading.Semaphore>();
	}

	/// <summary>
	/// Each list entry is one slot number, and true marks it free. Acquire returns the lowest free
	/// index or appends one: for [false, true, false] it returns 1, and for three taken slots it
	/// returns 3.
	/// </summary>
	internal sealed class IteratorSlotPool
	{
		public IteratorSlotPool()
		{
			freeSlots = new ItemList<bool>();
		}

		public int Acquire()
		{
			lock (syncRoot)
			{
				int p = -1;
				for (int i = 0; i < freeSlots.Size(); i++)
				{
					if (freeSlots.ItemAt(i))
					{
						p = i;
						break;
					}
				}

				if (p < 0)
				{
					freeSlots.Add(false);
					p = freeSlots.Size() - 1;
				}
				else
				{
					freeSlots.Set(p, false);
				}

				return p;
			}
		}

		/// <summary>
		/// Freeing an already free slot just sets true again; an index outside the list throws.
		/// </summary>
		public void Release(int a)
		{
			lock (syncRoot)
			{
				if (a < 0 || a >= freeSlots.Size()) throw new XmlStreamException("RSBIterator", "Should not happen.");
				freeSlots.Set(a, true);
			}
		}

		/// <summary>
		/// Forgets all slots. Numbers acquired earlier cannot be released afterwards, because the
		/// new list is empty.
		/// </summary>
		public void Reset()
		{
			lock (syncRoot)
			{
				freeSlots = new ItemList<bool>();
			}
		}

		private ItemList<bool> freeSlots;
		private object syncRoot = new object();
	}

	/// <summary>
	/// Provides buffering and streaming iteration of a partial page.
	/// </summary>
	internal sealed class ListQueryRunner : nm
	{
		/// <summary>
		/// Same build path as PageQueryRunner, without the semaphore, slot or "iterator@key" entry.
		/// </summary>
		private op callback;
		private xWx iterator;
		public ListQueryRunner(QueryFactory factory, QueryRequest request, op fn)
			: base(factory, request)
		{
			callback = fn;
		}
		public override void Execute()
		{
			PathMap prop = a.GetContext();
			if (prop == null)
				prop = new PathMap();
			IApiProcedure procedure = this.g();
			ScriptRegistry schema = j.GetSchema();
			ResultBuilder builder = j.CreateQuery(a, null);
			if (procedure != null)
			{
				iterator = CreateFromSource(builder, procedure, prop, callback);
			}
			else
			{
				string token = (string)a.GetQueryIdValue();
				if (a.GetQueryType() == default(jU) || StringUtil.IsScriptFile(token))
				{
					iterator = CreateFromSource(builder, token, prop, callback);
				}
				else
				{
					string catalog = P.B(P.Cw(), false);
					string tableName = StringUtil.GetScriptName(builder, token);
					string objectName = StringUtil.GetObjectName(builder, token);
					string qualifiedName = StringUtil.Combine(catalog, tableName);
					if (StringUtil.IsScriptFile(qualifiedName))
					{
						iterator = CreateFromQualifiedName(builder, qualifiedName, prop);
					}
					else
					{
						string script = schema.GetScript(tableName);
						if (StringUtil.IsNullOrEmpty(script))
						{
							var actualTableName = objectName;
							var catalogName = P.CJ();
							if (catalogName != null && catalogName.Length > 0)
							{
								actualTableName = catalogName + "." + actualTableName;
							}
							P.vr(ga.h("Invalid object name \'{0}\'.", new object[] { actualTableName }), 2);
							return;
						}
						iterator = CreateFromTable(builder, script, tableName, catalog, prop, callback);
					}
				}
			}
			if (iterator != null)
			{
				iterator.l(1);
				iterator.N(-1);
				if (callback is oY)
					iterator.V((oY)callback);
			}
		}
		/// <summary>
		/// Returns an empty list when Execute built nothing. This runner has no finally block
		/// because it holds no shared resources.
		/// </summary>
		public override ItemList<ResultItem> FetchResults()
		{
			ItemList<ResultItem> rows = new ItemList<ResultItem>();
			if (iterator == null)
			{
				return rows;
			}
			while (iterator.g() == false && iterator.M(-1))
			{
				rows.Add(iterator.W());
			}
			return rows;
		}
		private xWx CreateFromQualifiedName(ResultBuilder yb, string ds, PathMap prop)
		{
			xdz yge = (xdz)yb;
			xja xd = yge.s();
			xjU wxw = new xjU(ds);
			xd.BB().J = true;
			xd.BB().f = P.CO();
			wxw.d();
			return xWx.G(yge, wxw, null, prop, null, true);
		}
		private xWx CreateFromSource(ResultBuilder yb, object ds, PathMap prop, op fn)
		{
			xdz yge = (xdz)yb;
			return xWx.G(yge, ds, null, prop, fn, true);
		}
		private xWx CreateFromTable(ResultBuilder yb, string ds, string tableName, string catalog, PathMap prop, op fn)
		{
			xdz yge = (xdz)yb;
			xja xd = yge.s();
			xjU wxw = new xjU(null);
			xd.BB().J = true;
			xd.BB().f = P.CO();
			wxw.t(catalog, tableName, ds, null, null);
			return xWx.G(yge, wxw, null, prop, fn, true);
		}
	}

	/// <summary>
	/// Holds one connection and data access. The engine and schema are created lazily under
	/// syncRoot and then shared by every query built here.
	/// </summary>
	internal class QueryFactory
	{
		private EvdeFen.Sql.IDataAccess dataAccess;
		private EjW engine;
		private ScriptRegistry schema;
		private object syncRoot = new object();
		private pY connection;

		public QueryFactory(pY prot, EvdeFen.Sql.IDataAccess da)
		{
			connection = prot;
			dataAccess = da;
		}

		/// <summary>
		/// The first call creates the engine and takes its builder from engine.V(), then clears
		/// engine.p. Later calls, and a racing thread that finds the engine already set inside the
		/// lock, take engine.T() instead. info2 is non-null only when PrepareQuery calls this.
		/// </summary>
		public ResultBuilder CreateQuery(QueryRequest req, jL info2)
		{
			ResultBuilder da = null;
			if (engine == null)
			{
				bool locked = false;
				try
				{
					System.Threading.Monitor.Enter(syncRoot, ref locked);
					if (engine == null)
					{
						engine = CreateEngine(connection);
						da = engine.V();
						engine.p = null;
					}
				}
				finally
				{
					if (locked)
					{
						System.Threading.Monitor.Exit(syncRoot);
					}
				}
			}

			if (da == null)
			{
				da = engine.T();
			}

			xja conf = ((xdz)da).s();
			conf.bmn.F = true;
			conf.bmn.bgv = true;
			EvdeFen.Sql.SQLQuery q = req.GetQuery();
			// The builder is given a clone of the parsed query, not the request's own instance.
			EvdeFen.Sql.SqlParser tq = q == null ? null : (EvdeFen.Sql.SqlParser)q.GetQuery().Clone();
			conf.h("connection", connection);
			conf.h("statement", this.FindStatement());
			conf.h("dataaccess", dataAccess);
			conf.h("query", tq);
			conf.h("parameters", req.GetParameters());
			conf.h("behavior", req.GetBehavior());
			conf.h("queryid", q == null ? "" : q.GetQueryId());
			conf.h("logger", connection == null ? null : connection.GetLogger());

			// Passed to EjW.W together with conf: one object built from the connection, one from
			// the query, parameters and behavior.
			pj[] ain = new pj[2];
			ain[0] = new pW(GetConnection());
			ain[1] = new YU(tq, req.GetParameters(), req.GetBehavior());
			EjW.W(conf, ain);

			if (info2 != null)
			{
				conf.xL(new xBK(info2));
			}

			PathMap ys = req.GetContext();
			if (ys == null)
			{
				ys = new PathMap();
			}

			// Method codes 0 to 4 become "@x-http-method" values; any other code leaves that key
			// unset.
			switch (req.GetMethod())
			{
				case 0:
					ys.Set("@x-http-method", "GET");
					break;
				case 1:
					ys.Set("@x-http-method", "POST");
					break;
				case 2:
					ys.Set("@x-http-method", "MERGE");
					break;
				case 3:
					ys.Set("@x-http-method", "DELETE");
					break;
				case 4:
					ys.Set("@x-http-method", "GETDELETED");
					break;
			}
			xjI.h(conf, ys);

			return da;
		}

		public EvdeFen.Sql.IDataAccess GetDataAccess()
		{
			return dataAccess;
		}

		public pY GetConnection()
		{
			return connection;
		}

		/// <summary>
		/// Starts from the data access's parent, not the data access itself, and returns the
		/// nearest YQ ancestor, or null.
		/// </summary>
		public YQ FindStatement()
		{
			EvdeFen.Sql.IDataNode node = GetDataAccess();
			if (node != null)
			{
				while (node.GetParent() != null)
				{
					node = node.GetParent();
					if (node is YQ)
					{
						return (YQ)node;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Double-checked creation as in CreateQuery. With multiple schemas supported it always
		/// uses "Twitter". Otherwise the connection's schema name replaces "Twitter" when
		/// StringUtil.IsNullOrEmpty returns false for it.
		/// </summary>
		public ScriptRegistry GetSchema()
		{
			if (schema != null)
			{
				return schema;
			}
			else
			{
				bool locked = false;
				try
				{
					System.Threading.Monitor.Enter(syncRoot, ref locked);
					if (schema == null)
					{
						if (TwitterOperationFactory.OptionBuilder.GetConfigAsBoolean(EvdeFen.Sql.DbOptions.SupportsMultipleSchemas))
						{
							schema = ScriptRegistry.GetForConnection("Twitter");
						}
						else
						{
							string def = "Twitter";
							string ib = GetConnection().GetSchemaName();
							if (!StringUtil.IsNullOrEmpty(ib))
							{
								def = ib;
							}
							schema = ScriptRegistry.GetForConnection(def);
						}
					}
					return schema;
				}
				finally
				{
					if (locked)
					{
						System.Threading.Monitor.Exit(syncRoot);
					}
				}
			}
		}

		/// <summary>
		/// Runs the runners' table resolution without building an iterator and returns info2 as
		/// registered with the builder. Returns null after reporting an invalid object name, whose
		/// name comes from StringUtil.StripExtension(r) here.
		/// </summary>
		public jL PrepareQuery(pY t, QueryRequest req)
		{
			jL info2 = new jL();
			ScriptRegistry m = this.GetSchema();

			ResultBuilder da = CreateQuery(req, info2);
			string r = (string)req.GetQueryIdValue();

			string azv = t.B(t.Cw(), false);//catalog
			string tn = StringUtil.GetScriptName(da, r);//table name
			string fq = StringUtil.Combine(azv, tn);//fully qualified name

			if (StringUtil.IsScriptFile(fq))
			{
				//expand fully qualified name
				da.qy(fq);
				return info2;
			}

			string af = m.GetScript(tn);
			if (StringUtil.IsNullOrEmpty(af))
			{
				string cn = StringUtil.StripExtension(r);
				string actualTableName = cn;
				string catalog = t.CJ();
				if (catalog != null && catalog.Length > 0)
				{
					actualTableName = catalog + "." + actualTableName;
				}
				t.vr(ga.h("Invalid object name \'{0}\'.", new object[] { actualTableName }), 2);
				return null;
			}
			ConfigureTable(da, af, tn, azv, t);

			return info2;
		}

		/// <summary>
		/// Same setup as the runners' CreateFromTable, but the result is applied to the builder's
		/// configuration through qC instead of producing an iterator.
		/// </summary>
		private static void ConfigureTable(ResultBuilder yb, string ds, string tn, string azv, pY c)
		{
			xdz yge = (xdz)yb;
			xja xd = yge.s();
			xjU wxw = new xjU(null);
			xd.BB().J = true;
			xd.BB().f = c.CO();
			wxw.t(azv, tn, ds, null, null);
			wxw.qC(xd);
		}

		/// <summary>
		/// Looks for a DLL folder: the path from StringUtil.GetDirectoryName(c.CO()) when StringUtil.GetFiles finds
		/// "*.dll" entries there, else its "bin" subpath. Any exception leaves fp null.
		/// </summary>
		private static EjW CreateEngine(pY c)
		{
			string fp = null;
			try
			{
				string mg = StringUtil.GetDirectoryName(c.CO());
				if (!StringUtil.IsNullOrEmpty(mg))
				{
					string sb = StringUtil.Combine(mg, "bin");
					if (StringUtil.GetFiles(mg, "*.dll").Length > 0)
					{
						fp = mg;
					}
					else if (StringUtil.DirectoryExists(sb) && StringUtil.GetFiles(sb, "*.dll").Length > 0)
					{
						fp = sb;
					}
				}
			}
			catch (Exception)
			{
			}
			return new EjW(null, fp, GetDefaultSettings());
		}

		private static BL GetDefaultSettings()
		{
			BL d = Bh.d();
			return d;
		}
	}

	/// <summary>
	/// Immutable request data. CreateQuery reads the method code, and the runners read the query id
	/// value and query type.
	/// </summary>
	internal class QueryRequest
	{
		public QueryRequest(EvdeFen.Sql.SQLQuery q, EvdeFen.Sql.QueryParameterCollection q2, int f, object obj2, int f2, jU md, PathMap prop)
		{
			query = q;
			parameters = q2;
			behavior = f;
			queryIdValue = obj2;
			method = f2;
			queryType = md;
			context = prop;
		}

		public EvdeFen.Sql.SQLQuery GetQuery()
		{
			return query;
		}

		public EvdeFen.Sql.QueryParameterCollection GetParameters()
		{
			return parameters;
		}

		public int GetBehavior()
		{
			return behavior;
		}

		public object GetQueryIdValue()
		{
			return queryIdValue;
		}

		public int GetMethod()
		{
			return method;
		}

		public jU GetQueryType()
		{
			return queryType;
		}

		public PathMap GetContext()
		{
			return context;
		}

		private readonly EvdeFen.Sql.SQLQuery query;
		private readonly EvdeFen.Sql.QueryParameterCollection parameters;
		private readonly int behavior;
		private readonly object queryIdValue;
		private readonly int method;
		private readonly jU queryType;
		private readonly PathMap context;
	}

	/// <summary>
	/// Loads every hashtable key into A and ranks keys by their integer values, so with {a: 2, b:
	/// 5}, Compare("a", "b") returns -1. Both keys must map to int values, or the casts throw.
	/// </summary>
	internal sealed class HashtableValueComparer : gY<string>
	{
		public HashtableValueComparer(Hashtable e) : base(new string[0])
		{
			IEnumerator i = e.Keys.GetEnumerator();
			while (i.MoveNext())
			{
				A.Add((string)i.Current);
			}

			this.ranks = e;
		}

		public override int Compare(string e, string f)
		{
			object vb = ranks[e];
			object pf = ranks[f];
			if ((int)vb > (int)pf)
			{
				return 1;
			}

			if ((int)vb < (int)pf)
			{
				return -1;
			}
			return 0;

		}

		/// <summary>
		/// Always returns null, whatever key is given.
		/// </summary>
		protected internal override string NormalizeKey(string e)
		{
			string fp = null;
			return fp;
		}

		private Hashtable ranks = null;
	}
}
