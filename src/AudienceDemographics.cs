/*
 * Reads audience demographics for an ads account and turns them into rows. It builds a JSON body
 * from the audience definition and targeting inputs, posts it to the account's demographics
 * endpoint, and lets the parser call MapRow once per element under data. MapRow only buffers
 * entries in the rows list. After parsing ends, RunQuery declares eight columns and emits the
 * buffered entries. ReadInputs has to run before BuildRequestBody, because the URL and body use
 * the account id and audience definition it stores.
 */
namespace CodeBuilders
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// The direct stored procedure.
	/// </summary>
	internal sealed class AudienceDemographics
		: TwitterOperationBase, IApiProcedure, IResponseListener
	{
		private string audienceDefinition;
		private string accountId;

		public void Execute(IProcedureContext connection)
		{
			// The context is stored first because the base class helpers and every later step read
			// inputs and write rows through it.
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
					// Whatever RunQuery throws, including input validation errors, reaches the
					// caller only as a ConnectorException carrying the message from
					// GetErrorMessage.
					throw new ConnectorException(ConnectorUtils.GetErrorMessage(ex));
				}
			}
			finally
			{
				// The close check runs on success and failure alike; a client that is already
				// closed is left alone.
				if (!requestClient.IsClosed())
				{
					requestClient.Close();
				}
			}
		}

		/// <summary>
		/// Executes the stored procedure.
		/// </summary>
		private void RunQuery(HttpRequestSender requestClient)
		{
			this.InitializeAuthentication();
			this.ReadInputs();

			// Format the request body.
			string inputXml = this.BuildRequestBody();
			requestClient.SetBody(inputXml);

			// Send the request.
			string url = ConnectorUtils.Format("https://ads-api.twitter.com/3/accounts/{0}/audience_intelligence/demographics", new string[] { this.accountId });
			// The account id fills the {0} slot of the URL; the targeting data travels in the
			// body, so no query parameters are sent.
			this.SendRequest(requestClient, "POST", url, new ParameterCollection());

			// Read the rows of the response.
			this.GetCursorPages(requestClient.GetResponseText(), "/json/data/*", this, true);

			// Create columns in the computed output.
			ParameterCollection columns = new ParameterCollection();
			// Column positions 0 to 7 must match the order of the Add calls below; moving one
			// without the other shifts values into the wrong columns.
			columns.Set("accountid", 0);
			columns.Set("category", 1);
			columns.Set("match_rate", 2);
			columns.Set("name", 3);
			columns.Set("percentage", 4);
			columns.Set("value", 5);
			columns.Set("source", 6);
			columns.Set("audiencedefinition", 7);

			this.Context.CurrentRow().SetColumns(columns);

			using (var results = this.rows.GetEnumerator())
			{
				while (results.MoveNext())
				{
					DemographicEntry row = results.Current;
					ValueRow rowData = new ValueRow();
					// accountid and audiencedefinition come from the inputs and repeat on every
					// row; the other six values come from the buffered entry, and entries made for
					// an empty result leave name, value and percentage null.
					rowData.Add(this.accountId);
					rowData.Add(row.ElementName);
					rowData.Add(row.MatchRate);
					rowData.Add(row.Name);
					rowData.Add(row.Percentage);
					rowData.Add(row.Value);
					rowData.Add(row.Source);
					rowData.Add(this.audienceDefinition);
					this.Context.CurrentRow().AddRow(rowData);
					this.Context.PushRow();
				}
			}
		}

		private string BuildRequestBody()
		{
			ApiResponse inputs = this.Context.GetInputs();
			JsonBuilder rss = new JsonBuilder();

			// Works for only audience_definition = KEYWORD_AUDIENCE, TARGETING_CRITERIA.
			rss.Set("/json/audience_definition", this.audienceDefinition, OptionSet<PathFormat>.Text);
			// index counts the targeting_inputs entries written so far and advances only when an
			// input is present, so the array has no gaps: with gender and geo given but no
			// agebucket, GENDER lands at [0] and GEO at [1].
			int index = 0;
			// Equals is case-sensitive here; any other audience definition leaves the body holding
			// only audience_definition.
			if (this.audienceDefinition.Equals("TARGETING_CRITERIA"))
			{
				string gender = (string)inputs.GetValue("gender");
				if (!ConnectorUtils.IsNullOrEmpty(gender))
				{
					this.AddTargetingInput(rss, index++, "GENDER", gender);
				}
				string age = (string)inputs.GetValue("agebucket");
				if (!ConnectorUtils.IsNullOrEmpty(age))
				{
					this.AddTargetingInput(rss, index++, "AGEBUCKET", age);
				}
				string geo = (string)inputs.GetValue("geo");
				if (!ConnectorUtils.IsNullOrEmpty(geo))
				{
					// GEO is the last criterion, so its index is not advanced.
					this.AddTargetingInput(rss, index, "GEO", geo);
				}
			}
			else if (this.audienceDefinition.Equals("KEYWORD_AUDIENCE"))
			{
				string broadMatchKeyword = (string)inputs.GetValue("broadmatchkeyword");
				// Without a broad match keyword no targeting entry is written, even when start or
				// end times are given.
				if (!ConnectorUtils.IsNullOrEmpty(broadMatchKeyword))
				{
					string startTime = (string)inputs.GetValue("starttime");
					// Only a null time is skipped; a supplied start or end time is parsed and
					// reduced to its date in yyyy-MM-dd form.
					if (!(startTime == null))
					{
						startTime = DateValue.Parse(startTime).Format("yyyy-MM-dd");
					}

					string endTime = (string)inputs.GetValue("endtime");
					if (!(endTime == null))
					{
						endTime = DateValue.Parse(endTime).Format("yyyy-MM-dd");
					}

					this.AddTargetingInput(rss, index, "BROAD_MATCH_KEYWORD", broadMatchKeyword, startTime, endTime);
				}
			}

			string body = rss.ToString();
			return body;
		}

		private void AddTargetingInput(JsonBuilder rss, int index, string targetingType, string targetingValue)
		{
			// The short form writes an entry with no start or end time by passing both as null.
			this.AddTargetingInput(rss, index, targetingType, targetingValue, null, null);
		}

		private void AddTargetingInput(JsonBuilder rss, int index, string targetingType, string targetingValue, string startTime, string endTime)
		{
			rss.Set(string.Concat("/json/targeting_inputs[", index, "]/targeting_type"), targetingType, OptionSet<PathFormat>.Text);
			rss.Set(string.Concat("/json/targeting_inputs[", index, "]/targeting_value"), targetingValue, OptionSet<PathFormat>.Text);
			// start_time and end_time are written only when not null, so an entry carries just the
			// keys it has values for.
			if (startTime != null)
			{
				rss.Set(string.Concat("/json/targeting_inputs[", index, "]/start_time"), startTime, OptionSet<PathFormat>.Text);
			}

			if (endTime != null)
			{
				rss.Set(string.Concat("/json/targeting_inputs[", index, "]/end_time"), endTime, OptionSet<PathFormat>.Text);
			}
		}

		private void ReadInputs()
		{
			this.accountId = ResolveAccountId(this.Context);
			// Unlike the optional targeting inputs, audiencedefinition must be present, so a
			// missing value stops the run before any request is sent.
			this.audienceDefinition = this.GetRequiredInput("audiencedefinition");
		}

		private string GetRequiredInput(string name)
		{
			// Null and empty values are rejected alike.
			if (ConnectorUtils.IsNullOrEmpty(this.Context.GetInput(name)))
			{
				throw new ApiErrorException("", "A valid non-empty value must be supplied for " + name + ".");
			}

			return this.Context.GetInput(name);
		}

		/// <summary>
		/// This is called for each row of data returned from the response. It will
		/// format a new row and add it to the list
		/// </summary>
		public void MapRow(IProcedureContext connection)
		{
			ApiResponse data = connection.CurrentRow();
			string matchRate = (string)data.GetValue("match_rate");
			string audienceSource = (string)data.GetValue("source");
			// These three values belong to the element itself and are copied into every entry
			// built from its results.
			string repeatElem = (string)data.GetValue("json:repeatelementname");

			int index = 0;
			string name;
			// The results array arrives flattened into numbered keys results_0_name,
			// results_1_name and so on; the loop walks them until a name is missing, so names at 0
			// and 1 give two entries and the loop stops at index 2.
			while ((name = (string)data.GetValue(string.Concat("results_", index, "_name"))) != null)
			{
				string value = (string)data.GetValue(string.Concat("results_", index, "_value"));
				string percentage = (string)data.GetValue(string.Concat("results_", index, "_percentage"));
				var temp = new DemographicEntry(repeatElem, matchRate, audienceSource, name, value, percentage);
				this.rows.Add(temp);
				++index;
			}

			if (index == 0)
			{
				// Empty result, add one row for the repeat element.
				var temp = new DemographicEntry(repeatElem, matchRate, audienceSource);
				this.rows.Add(temp);
			}
		}

		public void Finish(ItemList<ApiResponse> schemas)
		{
		}

		public string GetDescription()
		{
			// No description is offered for this procedure, so null is returned.
			string infoXml = null;
			return infoXml;
		}

		/// <summary>
		/// List of rows to be returned when endpoint is executed.
		/// </summary>
		private ItemList<DemographicEntry> rows = new ItemList<DemographicEntry>();

		/// <summary>
		/// Represents a row of results data.
		/// </summary>
		private sealed class DemographicEntry
		{
			/// <summary>
			/// Used for elements without results; Name, Value and Percentage stay null.
			/// </summary>
			public DemographicEntry(string elementName, string matchRate, string source)
			{
				this.ElementName = elementName;
				this.MatchRate = matchRate;
				this.Source = source;
			}

			public DemographicEntry(string elementName, string matchRate, string source, string name, string value, string percentage)
			{
				this.ElementName = elementName;
				this.MatchRate = matchRate;
				this.Source = source;
				this.Name = name;
				this.Value = value;
				this.Percentage = percentage;
			}

			public string ElementName;
			public string MatchRate;
			public string Source;
			public string Name;
			public string Value;
			public string Percentage;
		}
	}
}
