/*
 * Reads the rate limits (twitterRateLimitStatus) of the comma-separated resources input: one row
 * per endpoint with its limit, the requests left and when they reset.
 */
namespace CodeBuilders
{
	/// <summary>
	/// The direct stored procedure.
	/// </summary>
	internal sealed class GetRateLimitStatus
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
			this.InitializeAuthentication();
			ParameterCollection urlParams = new ParameterCollection();
			this.SetParameter(urlParams, "resources", "resources");
			this.SendRequest(requestClient, "GET", "https://api.twitter.com/1.1/application/rate_limit_status.json", urlParams);
			// Each endpoint of each resource is one record, named by the endpoint.
			this.GetMappedResults(requestClient.GetResponseText(), "/json/resources/*/*", this, new ParameterCollection());
		}

		/// <summary>
		/// This is called for each row of data returned from the response.
		/// </summary>
		public void MapRow(IProcedureContext connection)
		{
			ApiResponse row = connection.CurrentRow();
			connection.SetOutput("api_request", row.GetValue("repeatelementname"));
			connection.SetOutput("remaining_requests", row.GetValue("remaining"));
			connection.SetOutput("reset_time_seconds", row.GetValue("reset"));
			connection.SetOutput("reset_time", DateValue.FromUnixTime(ConnectorUtils.ParseLong(row.GetValue("reset"), 0), true).ToString());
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
