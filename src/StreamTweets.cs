/*
 * Reads tweets from the streaming API (twitterStatusStreaming): the filter stream when follow (or
 * from_user_id), track or locations is given, with language, filter_level and backfillcount; else
 * the sample stream. The stream is read to its end and gives at most limit rows; the script's
 * relativexpath columns (From_User_ and the entities) come from the paths the engine hands on.
 */
namespace CodeBuilders
{
	using System;

	/// <summary>
	/// The direct stored procedure.
	/// </summary>
	internal sealed class StreamTweets
		: TwitterOperationBase, IApiProcedure, IResponseListener
	{
		private int limit;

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
			this.limit = ConnectorUtils.ParseInt(this.Context.GetInput("limit"), int.MaxValue);
			ParameterCollection urlParams = new ParameterCollection();
			bool filtered = this.SetParameter(urlParams, "follow", "follow") | this.SetParameter(urlParams, "track", "track") | this.SetParameter(urlParams, "locations", "locations");
			if (!urlParams.ContainsKey("follow"))
			{
				filtered |= this.SetParameter(urlParams, "follow", "from_user_id");
			}
			this.SetParameter(urlParams, "language", "language");
			this.SetParameter(urlParams, "filter_level", "filter_level");
			this.SetParameter(urlParams, "count", "backfillcount");

			if (filtered)
			{
				this.SendRequest(requestClient, "POST", "https://stream.twitter.com/1.1/statuses/filter.json", urlParams);
			}
			else
			{
				this.SendRequest(requestClient, "GET", "https://stream.twitter.com/1.1/statuses/sample.json", urlParams);
			}

			// The stream holds one tweet per line.
			string[] lines = requestClient.GetResponseText().Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
			this.GetMappedResults("[" + string.Join(",", lines) + "]", "/json", this, new ParameterCollection());
		}

		/// <summary>
		/// This is called for each row of data returned from the response.
		/// </summary>
		public void MapRow(IProcedureContext connection)
		{
			if (connection.GetRows().Size() >= this.limit)
			{
				return;
			}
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
