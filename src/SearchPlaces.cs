/*
 * Finds places, as the operationname input says: twitterGeoSearch searches around lat and long,
 * ip or query; twitterGeoReverseGeocode finds the places around lat and long. Each place is a row
 * with the lat and long of its centroid.
 */
namespace CodeBuilders
{
	/// <summary>
	/// The direct stored procedure.
	/// </summary>
	internal sealed class SearchPlaces
		: TwitterOperationBase, IApiProcedure, IResponseListener
	{
		public void Execute(IProcedureContext connection)
		{
			this.ExecuteQuery(connection, this.RunQuery);
		}

		/// <summary>
		/// Executes the stored procedure.
		/// </summary>
		private void RunQuery(HttpRequestSender requestClient)
		{
			bool reverse = ConnectorUtils.EqualsIgnoreCase(this.Context.GetInput("operationname"), "twitterGeoReverseGeocode");
			if (reverse)
			{
				this.RequireAttribute("lat");
				this.RequireAttribute("long");
			}
			else if ((ConnectorUtils.IsNullOrEmpty(this.Context.GetInput("lat")) || ConnectorUtils.IsNullOrEmpty(this.Context.GetInput("long")))
				&& ConnectorUtils.IsNullOrEmpty(this.Context.GetInput("ip")) && ConnectorUtils.IsNullOrEmpty(this.Context.GetInput("query")))
			{
				throw ApiErrorFactory.Create("Geo Search", "The Latitude and Longitude, the IP or the Query must be specified.");
			}
			this.InitializeAuthentication();

			ParameterCollection urlParams = new ParameterCollection();
			foreach (string name in new string[] { "lat", "long", "ip", "query", "accuracy", "granularity", "max_results", "contained_within" })
			{
				this.SetParameter(urlParams, name, name);
			}
			string url = "https://api.twitter.com/1.1/geo/" + (reverse ? "reverse_geocode.json" : "search.json");
			this.SendRequest(requestClient, "GET", url, urlParams);
			this.GetMappedResults(requestClient.GetResponseText(), "/json/result/places", this, new ParameterCollection());
		}

		/// <summary>
		/// The centroid is given as longitude, latitude.
		/// </summary>
		public void MapRow(IProcedureContext connection)
		{
			string[] centroid = ConnectorUtils.Split(connection.CurrentRow().GetValue("centroid") ?? ",", ",");
			connection.SetOutput("long", centroid[0]);
			connection.SetOutput("lat", centroid[1]);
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
