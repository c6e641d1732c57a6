/*
 * Reads the trends of a place (twitterTrends): the place woeid names, or else the place closest to
 * latitude and longitude. Each trend is a row whose ID is the date of the trends and its number.
 */
namespace CodeBuilders
{
	/// <summary>
	/// The direct stored procedure.
	/// </summary>
	internal sealed class GetTrends
		: TwitterOperationBase, IApiProcedure, IResponseListener
	{
		private ApiResponse place;
		private int number;

		public void Execute(IProcedureContext connection)
		{
			this.ExecuteQuery(connection, this.RunQuery);
		}

		/// <summary>
		/// Executes the stored procedure.
		/// </summary>
		private void RunQuery(HttpRequestSender requestClient)
		{
			this.InitializeAuthentication();
			this.place = new ApiResponse();
			this.place.mm("woeid", this.Context.GetInput("woeid"));

			if (ConnectorUtils.IsNullOrEmpty(this.place.GetValue("woeid")))
			{
				if (ConnectorUtils.IsNullOrEmpty(this.Context.GetInput("latitude")) || ConnectorUtils.IsNullOrEmpty(this.Context.GetInput("longitude")))
				{
					throw ApiErrorFactory.Create("Trends", "The WoeId, or the Latitude and Longitude, must be specified.");
				}
				ParameterCollection closest = new ParameterCollection();
				closest.Set("lat", this.Context.GetInput("latitude"));
				closest.Set("long", this.Context.GetInput("longitude"));
				this.SendRequest(requestClient, "GET", "https://api.twitter.com/1.1/trends/closest.json", closest);
				AggregateQuery places = new AggregateQuery(this.Context);
				places.Load(requestClient.GetResponseText(), "/json");
				this.place = places.GetRows().ItemAt(0);
			}

			ParameterCollection urlParams = new ParameterCollection();
			urlParams.Set("id", this.place.GetValue("woeid"));
			this.SendRequest(requestClient, "GET", "https://api.twitter.com/1.1/trends/place.json", urlParams);

			ParameterCollection columnMap = new ParameterCollection();
			columnMap.Set("/json/as_of", "date");
			this.GetMappedResults(requestClient.GetResponseText(), "/json/trends", this, columnMap);
		}

		/// <summary>
		/// This is called for each row of data returned from the response.
		/// </summary>
		public void MapRow(IProcedureContext connection)
		{
			ApiResponse row = connection.CurrentRow();
			connection.SetOutput("id", row.GetValue("date") + " | " + (++this.number));
			connection.SetOutput("topic", row.GetValue("name"));
			connection.SetOutput("search_terms", row.GetValue("query"));
			connection.SetOutput("woeid", this.place.GetValue("woeid"));
			connection.SetOutput("country", this.place.GetValue("country"));
			connection.SetOutput("countrycode", this.place.GetValue("countryCode"));
			connection.SetOutput("latitude", this.Context.GetInput("latitude"));
			connection.SetOutput("longitude", this.Context.GetInput("longitude"));
			connection.PushRow();
		}

		public void Finish(ItemList<ApiResponse> rows)
		{
		}

		public string GetDescription()
		{
			return null;
		}
	}
}
