/*
 * Reads users (twitterUserLookup): the users that id or user_id and screen_name name, each a
 * comma-separated list, or the users found by searchterms, a page at a time with the page number
 * as the page token.
 */
namespace CodeBuilders
{
	using System;

	/// <summary>
	/// The direct stored procedure.
	/// </summary>
	internal sealed class UserLookup
		: TwitterOperationBase, IApiProcedure, IResponseListener
	{
		private int count;
		private int page;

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
			string ids = ConnectorUtils.ValueOrDefault(this.Context.GetInput("id"), this.Context.GetInput("user_id"));
			string screenNames = this.Context.GetInput("screen_name");
			string searchTerms = this.Context.GetInput("searchterms");
			ParameterCollection urlParams = new ParameterCollection();
			string url;

			if (!ConnectorUtils.IsNullOrEmpty(ids) || !ConnectorUtils.IsNullOrEmpty(screenNames))
			{
				url = "https://api.twitter.com/1.1/users/lookup.json";
				if (!ConnectorUtils.IsNullOrEmpty(ids))
				{
					urlParams.Set("user_id", ids);
				}
				if (!ConnectorUtils.IsNullOrEmpty(screenNames))
				{
					urlParams.Set("screen_name", screenNames);
				}
			}
			else if (!ConnectorUtils.IsNullOrEmpty(searchTerms))
			{
				// The search returns at most 20 users a page.
				url = "https://api.twitter.com/1.1/users/search.json";
				this.count = Math.Min(ConnectorUtils.ParseInt(this.Context.GetInput("limit"), 20), 20);
				this.page = ConnectorUtils.ParseInt(this.Context.GetInput("nextpagetoken"), 1);
				urlParams.Set("q", searchTerms);
				urlParams.Set("count", "" + this.count);
				urlParams.Set("page", "" + this.page);
			}
			else
			{
				throw ApiErrorFactory.Create("User Lookup", "The ID, Screen_Name or SearchTerms must be specified.");
			}

			this.SendRequest(requestClient, "GET", url, urlParams);
			this.GetMappedResults(requestClient.GetResponseText(), "/json", this, new ParameterCollection());
		}

		/// <summary>
		/// This is called for each row of data returned from the response.
		/// </summary>
		public void MapRow(IProcedureContext connection)
		{
			connection.SetOutput("searchterms", this.Context.GetInput("searchterms"));
			connection.PushRow();
		}

		/// <summary>
		/// A full page of a search has the next page number behind it.
		/// </summary>
		public void Finish(ItemList<ApiResponse> rows)
		{
			if (this.page > 0 && rows.Size() >= this.count)
			{
				this.Context.GetRows().ItemAt(this.Context.GetRows().Size() - 1).mm("nextpage", "" + (this.page + 1));
			}
		}

		public string GetDescription()
		{
			return null;
		}
	}
}
