/*
 * Collects ads statistics for an account or for a list of entities over a bounded time window.
 * Unless an account id is given with HOUR granularity, RunQuery first runs a nested accounts
 * procedure to fill in the account and its time zone. It then builds entity ids, time window,
 * granularity and metric groups as query parameters and sends one GET. The mapped parser calls
 * MapRow once per entity record, and MapRow splits each metric's comma-separated series into one
 * buffered row per interval. RunQuery writes those rows out only after parsing, so requestParams,
 * metrics and granularity must be set before the parser runs.
 */
namespace CodeBuilders
{
	using System;
	using System.IO;
	using System.Collections.Generic;

	/// <summary>
	/// The direct stored procedure.
	/// </summary>
	internal sealed class GetAccountStats
		: TwitterOperationBase, IApiProcedure, IResponseListener
	{
		private ParameterCollection requestParams;
		private string[] metrics;
		private string granularity;
		private string accountId;

		public void Execute(IProcedureContext connection)
		{
			this.Context = connection;
			HttpRequestSender requestClient = new HttpRequestSender(this.Context.GetInputs());
			try
			{
				try
				{
					this.RunQuery(requestClient);
				}
				catch (Exception ex)
				{
					throw new ConnectorException(ConnectorUtils.GetErrorMessage(ex));
				}
			}
			finally
			{
				if (!requestClient.IsClosed())
				{
					requestClient.Close();
				}
			}
		}

		/// <summary>
		/// Runs the accounts procedure with the same inputs; getting no accounts back is treated as
		/// a missing account id. If no account id was given, the first account's id is stored in
		/// the field, so the URL built later uses it.
		/// </summary>
		private string GetTimeZone()
		{
			// Get the account's timezone.
			ApiResponse[] accounts = this.Context.ExecuteProcedure(new AccountsOperation(), this.Context.GetInputs());
			if (accounts.Length == 0)
			{
				throw ApiErrorFactory.Create("500", "You must specify the AccountID connection property.");
			}
			else if (ConnectorUtils.IsNullOrEmpty(accountId))
			{
				accountId = (string)accounts[0].GetValue("id");
			}

			// With HOUR granularity no zone is returned, though the account id may have been
			// filled in above. With exactly one account, its zone is used without comparing ids.
			// Otherwise the account whose id equals accountId is searched for, and no match
			// returns an empty string.
			if (!ConnectorUtils.EqualsIgnoreCase(this.granularity, "HOUR"))
			{
				if (accounts.Length == 1)
				{
					return (string)accounts[0].GetValue("timezone");
				}
				else
				{
					for (int index = 0; index < accounts.Length; ++index)
					{
						if (!ConnectorUtils.IsNullOrEmpty(accounts[index].GetValue("id")) && accounts[index].GetValue("id").Equals(accountId))
						{
							return (string)accounts[index].GetValue("timezone");
						}
					}
				}
			}

			return "";
		}

		private void RunQuery(HttpRequestSender requestClient)
		{
			this.InitializeAuthentication();

			var timeZone = "";

			// Initialization.
			this.granularity = this.Context.GetInput("granularity");
			accountId = this.Context.GetInput("accountId");

			// Extra request to compute timezone if needed
			if (!(!ConnectorUtils.IsNullOrEmpty(accountId) && ConnectorUtils.EqualsIgnoreCase(granularity, "HOUR")))
			{
				timeZone = GetTimeZone();
			}

			// Construct URL and input json.
			string url = "https://ads-api.twitter.com/3/stats/accounts/" + accountId;

			// Request inputs.
			requestParams = new ParameterCollection();
			// These metric names are the response fields that MapRow later splits into
			// per-interval values.
			this.metrics = ConnectorUtils.Split(this.Context.GetInput("metrics"), ",");

			// Entity IDs.
			string entityIds = this.Context.GetInput("entityId");
			string entity = this.Context.GetInput("entity");
			// When neither entity nor entity ids are given, the account itself is queried as an
			// ACCOUNT entity; giving only one of the two is an error.
			if (ConnectorUtils.IsNullOrEmpty(entityIds) && ConnectorUtils.IsNullOrEmpty(entity))
			{
				entityIds = accountId;
				entity = "ACCOUNT";
			}
			else if (ConnectorUtils.IsNullOrEmpty(entityIds) || ConnectorUtils.IsNullOrEmpty(entity))
			{
				throw ApiErrorFactory.Create("500", "You must specify the Entity and EntityId fields.");
			}

			var nextPage = new TextBuilder();
			// A rows@next value from a previous call replaces the entity ids with its part before
			// the first |.
			if (!ConnectorUtils.IsNullOrEmpty(this.Context.GetInput("rows@next")))
			{
				entityIds = ConnectorUtils.Split(this.Context.GetInput("rows@next"), "|")[0];
			}

			// Multiple for loop if result associated to all ids exceed 19
			if (entityIds.StartsWith("("))
			{
				var entityList = ConnectorUtils.Split(StringHelper.Slice(entityIds, 1, entityIds.Length - 1), ",");
				var currentEntities = new TextBuilder();
				for (int i = 0; i < entityList.Length; ++i)
				{
					string entityValue = entityList[i].Substring(1, entityList[i].Length - 2);
					if (i < 19)
					{
						currentEntities.Append(currentEntities.Length() == 0 ? entityValue : "," + entityValue);
					}
					else
					{
						nextPage.Append(nextPage.Length() == 0 ? entityList[i] : "," + entityList[i]);
					}
				}

				// Only the first batch is sent; the rest stays in the bracketed form for the next
				// page. A value that does not start with a bracket is passed through unchanged.
				entityIds = currentEntities.ToString();
			}

			requestParams.Set("entity_ids", entityIds);
			requestParams.Set("entity", entity);

			// Start and end time.
			DateValue startTime = this.GetTimeWindow(timeZone);

			requestParams.Set("granularity", this.granularity);

			// compute metric groups from the specific entity
			requestParams.Set("metric_groups", this.GetMetricGroups(entity, startTime));
			requestParams.Set("placement", this.Context.GetInput("placement"));

			// Request data.
			this.SendRequest(requestClient, "GET", url, requestParams);

			// Create a parser config for the output
			ParameterCollection columnMap = new ParameterCollection();
			// These request parameters, echoed back in the response, are copied to each record
			// under the given names, and MapRow reads start_time and end_time from them.
			columnMap.Set("/json/request/params/start_time", "start_time");
			columnMap.Set("/json/request/params/end_time", "end_time");
			columnMap.Set("/json/request/params/entity", "entitytype");
			columnMap.Set("/json/request/params/placement", "placement");

			// Create a JSON parser to read out the normal data responses
			this.GetMappedResults(requestClient.GetResponseText(), "/json/data", this, columnMap);

			// Clear the values of the current row
			this.Context.CurrentRow().Remove(null);

			// Process results per item and metric
			for (int id = 0; id < this.results.Size(); ++id)
			{
				ApiResponse resultRow = this.results.ItemAt(id);
				string[] resultRowValues = resultRow.GetKeys();
				for (int index = 0; index < resultRowValues.Length; ++index)
				{
					if (ConnectorUtils.EqualsIgnoreCase(resultRowValues[index], "json:repeatelementorder") == false)
					{
						this.Context.SetOutput(resultRowValues[index], resultRow.GetValue(resultRowValues[index]));
					}
				}

				// Output element for next page
				if (id == (this.results.Size() - 1) && (nextPage.Length() > 0))
				{
					this.Context.SetOutput("nextpage", "(" + nextPage.ToString() + ")");
				}

				this.Context.PushRow();
			}
		}

		/// <summary>
		/// Returns the time window to query
		/// </summary>
		private DateValue GetTimeWindow(string timeZone)
		{
			// With neither bound given, the window is the seven days up to now; with one bound,
			// the other is placed seven days away; with both, they are used as given. AddDays is
			// called without using a return value, so these windows rely on it shifting the value
			// itself.
			string startTime = this.Context.GetInput("starttime");
			string endTime = this.Context.GetInput("endtime");
			DateValue start, end;

			if (ConnectorUtils.IsNullOrEmpty(startTime) && ConnectorUtils.IsNullOrEmpty(endTime))
			{
				end = DateValue.Now();
				start = DateValue.Now();
				start.AddDays(-7);
			}
			else if ((!ConnectorUtils.IsNullOrEmpty(startTime) && ConnectorUtils.IsNullOrEmpty(endTime)))
			{
				start = DateValue.Parse(startTime, false, true);
				end = DateValue.Parse(startTime, false, true);
				end.AddDays(7);
			}
			else if ((ConnectorUtils.IsNullOrEmpty(startTime) && !ConnectorUtils.IsNullOrEmpty(endTime)))
			{
				end = DateValue.Parse(endTime, false, true);
				start = DateValue.Parse(endTime, false, true);
				start.AddDays(-7);
			}
			else
			{
				start = DateValue.Parse(startTime, false, true);
				end = DateValue.Parse(endTime, false, true);
			}

			// Windows over the limit are refused before any request is made; the check uses the
			// bounds before any time zone conversion.
			if (end.Difference(start, 0) > (long)7)
			{
				throw ApiErrorFactory.Create("500", "Time window must not exceed 7 days. Please correct the values of StartTime and EndTime fields.");
			}

			// With a zone, both bounds are re-expressed in it through their Unix time, so the
			// formatted values carry the account's offset. For HOUR granularity the zone is always
			// empty, so no conversion happens.
			if (!ConnectorUtils.IsNullOrEmpty(timeZone))
			{
				start = DateValue.InTimeZone(start.ToUnixTime(), timeZone);
				end = DateValue.InTimeZone(end.ToUnixTime(), timeZone);
			}

			this.requestParams.Set("start_time", start.Format(this.timeFormat));
			this.requestParams.Set("end_time", end.Format(this.timeFormat));

			// When a zone applied, the returned start is the converted one.
			DateValue retval = start;
			return retval;
		}

		private string GetMetricGroups(string entity, DateValue time)
		{
			// Lifetime value metrics are only included for times after the cutoff.
			DateValue startDateLimit = DateValue.FromUnixTime(1436832000L, false);
			bool includeLifeTimeValues = false;
			if (time.CompareTo(startDateLimit) > 0)
			{
				includeLifeTimeValues = true;
			}

			string metricGroups;
			// Entity names match ignoring case. ACCOUNT gets ENGAGEMENT and FUNDING_INSTRUMENT
			// adds BILLING. CAMPAIGN, LINE_ITEM and PROMOTED_TWEET get six groups, plus the
			// lifetime group after the cutoff. ORGANIC_TWEET gets ENGAGEMENT and VIDEO, and any
			// other entity is an error.
			if (ConnectorUtils.EqualsIgnoreCase(entity, "ACCOUNT"))
			{
				metricGroups = "ENGAGEMENT";
			}
			else if (ConnectorUtils.EqualsIgnoreCase(entity, "FUNDING_INSTRUMENT"))
			{
				metricGroups = "ENGAGEMENT,BILLING";
			}
			else if (ConnectorUtils.EqualsIgnoreCase(entity, "CAMPAIGN"))
			{
				metricGroups = "ENGAGEMENT,BILLING,VIDEO,MEDIA,WEB_CONVERSION,MOBILE_CONVERSION" + (includeLifeTimeValues == true ? ",LIFE_TIME_VALUE_MOBILE_CONVERSION" : "");
			}
			else if (ConnectorUtils.EqualsIgnoreCase(entity, "LINE_ITEM"))
			{
				metricGroups = "ENGAGEMENT,BILLING,VIDEO,MEDIA,WEB_CONVERSION,MOBILE_CONVERSION" + (includeLifeTimeValues == true ? ",LIFE_TIME_VALUE_MOBILE_CONVERSION" : "");
			}
			else if (ConnectorUtils.EqualsIgnoreCase(entity, "PROMOTED_TWEET"))
			{
				metricGroups = "ENGAGEMENT,BILLING,VIDEO,MEDIA,WEB_CONVERSION,MOBILE_CONVERSION" + (includeLifeTimeValues == true ? ",LIFE_TIME_VALUE_MOBILE_CONVERSION" : "");
			}
			else if (ConnectorUtils.EqualsIgnoreCase(entity, "ORGANIC_TWEET"))
			{
				metricGroups = "ENGAGEMENT,VIDEO";
			}
			else
			{
				throw ApiErrorFactory.Create("500", "You have specified an invalid entity. Please refer to documentation for available entities.");
			}

			return metricGroups;
		}

		/// <summary>
		/// Called once per entity record. Except with TOTAL granularity, each metric named in the
		/// metrics input holds one comma-separated value per interval, and one result row is
		/// buffered per interval.
		/// </summary>
		public void MapRow(IProcedureContext connection)
		{
			// Consume input parameters
			string startTime = connection.CurrentRow().GetValue("start_time");
			string endTime = connection.CurrentRow().GetValue("end_time");
			if (!ConnectorUtils.EqualsIgnoreCase(this.granularity, "TOTAL"))
			{
				ApiResponse rowIn = connection.CurrentRow();
				ParameterCollection rowResult = new ParameterCollection();
				string[] metricGroups = this.metrics;
				for (int index = 0; index < metricGroups.Length; ++index)
				{
					string metricGroupName = metricGroups[index];
					string metricList = rowIn.GetValue(metricGroupName);
					if (!ConnectorUtils.IsNullOrEmpty(metricList))
					{
						string[] metricValues = ConnectorUtils.Split(rowIn.GetValue(metricGroupName), ",");
						rowResult.Set(metricGroupName, metricValues);
						rowIn.Remove(metricGroupName);
						// intervalCount is a field set from the first non-empty series and never
						// reset, so later records use the same count; seven daily values give
						// seven rows per entity.
						if (intervalCount == 0)
						{
							intervalCount = metricValues.Length;
						}
					}
				}

				string entityId = rowIn.GetValue("id");

				// Split the list of metric measures into one row per interval
				for (int index = 0; index < this.intervalCount; ++index)
				{
					foreach (string metricGroup in this.metrics)
					{
						// Metrics absent from this record were never stored; they come back null
						// here and are left out of the row.
						string[] metricResults = (string[])rowResult.Get(metricGroup);
						if (metricResults != null)
						{
							connection.SetOutput(metricGroup, metricResults[index]);
						}
					}

					// Add the entity ID for each row
					connection.SetOutput("id", entityId);

					// StartTime should be the given start and then followed by the granularity increments.
					DateValue processStart = DateValue.Parse(startTime);
					DateValue processEnd = DateValue.Parse(startTime);

					if (ConnectorUtils.EqualsIgnoreCase(this.granularity, "DAY"))
					{
						processStart.AddDays(index);
						processEnd.AddDays(index + 1);
					}
					else
					{
						processStart.AddHours(index);
						processEnd.AddHours(index + 1);
					}

					connection.SetOutput("StartTime", processStart.ToString());
					connection.SetOutput("EndTime", processEnd.ToString());

					// The request inputs are set before the current row is copied into results, so
					// every buffered row carries account, entity, placement and granularity.
					this.SetRequestInputs(connection);
					this.AddResultRow();
				}
			}
			else
			{
				// For TOTAL granularity, emit the requested start and end time.
				connection.SetOutput("StartTime", startTime);
				connection.SetOutput("EndTime", endTime);

				this.SetRequestInputs(connection);
				this.AddResultRow();
			}
		}

		/// <summary>
		/// Populates in-and-out arguments from input.
		/// </summary>
		private void SetRequestInputs(IProcedureContext connection)
		{
			connection.SetOutput("AccountId", this.accountId);
			connection.SetOutput("Entity", (string)requestParams.Get("entity"));
			connection.SetOutput("Placement", (string)requestParams.Get("placement"));
			connection.SetOutput("Granularity", (string)requestParams.Get("granularity"));
		}

		/// <summary>
		/// Adds a copy of the current row to the results.
		/// </summary>
		private void AddResultRow()
		{
			// A copy is needed because the current row is reused for the next interval and record;
			// results keeps a separate item for each row.
			ApiResponse row = this.Context.CreateItem();
			ConnectorUtils.CopyValues(this.Context.CurrentRow(), row, false);
			this.results.Add(row);
		}

		public void Finish(ItemList<ApiResponse> schemas)
		{
		}

		public string GetDescription()
		{
			// Place holder for info
			string retval = "";

			return retval;
		}

		/// <summary>
		/// The format keeps only the hour, writing zero minutes and seconds, and appends the zone
		/// offset.
		/// </summary>
		private string timeFormat = "yyyy-MM-dd'T'HH:00:00zzz";
		/// <summary>
		/// Number of intervals per entity, taken from the first metric series that MapRow sees.
		/// </summary>
		private int intervalCount = 0;
		/// <summary>
		/// Rows buffered by MapRow and written out by RunQuery once parsing ends.
		/// </summary>
		private ItemList<ApiResponse> results = new ItemList<ApiResponse>();
	}
}
