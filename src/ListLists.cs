/*
 * Reads lists and their people, as the operationname input says. twitterListAll gives the lists
 * that subscriber_id or subscriber_screen_name subscribes to, that member_id or member_screen_name
 * is a member of, or that owner_user_id owns; with none of them, the lists of user_id or
 * screen_name (the authenticated user when neither is given). twitterListMembers and
 * twitterListSubscribers give the users of list_id (or slug with owner_user_id or
 * owner_screen_name), each row naming its list. Paged lists hand on their next cursor.
 */
namespace CodeBuilders
{
	/// <summary>
	/// The direct stored procedure.
	/// </summary>
	internal sealed class ListLists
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
			string operation = this.Context.GetInput("operationname");
			string url = "https://api.twitter.com/1.1/lists/";
			string root = "/json/lists";
			ParameterCollection urlParams = new ParameterCollection();

			if (!ConnectorUtils.EqualsIgnoreCase(operation, "twitterListAll"))
			{
				url += ConnectorUtils.EqualsIgnoreCase(operation, "twitterListMembers") ? "members.json" : "subscribers.json";
				root = "/json/users";
				this.SetParameter(urlParams, "list_id", "list_id");
				this.SetParameter(urlParams, "slug", "slug");
				this.SetParameter(urlParams, "owner_id", "owner_user_id");
				this.SetParameter(urlParams, "owner_screen_name", "owner_screen_name");
			}
			else if (this.SetParameter(urlParams, "user_id", "subscriber_id") | this.SetParameter(urlParams, "screen_name", "subscriber_screen_name"))
			{
				url += "subscriptions.json";
			}
			else if (this.SetParameter(urlParams, "user_id", "member_id") | this.SetParameter(urlParams, "screen_name", "member_screen_name"))
			{
				url += "memberships.json";
			}
			else if (this.SetParameter(urlParams, "user_id", "owner_user_id"))
			{
				url += "ownerships.json";
			}
			else
			{
				// The lists of one user come as one array, with no cursor.
				url += "list.json";
				root = "/json";
				this.SetParameter(urlParams, "user_id", "user_id");
				this.SetParameter(urlParams, "screen_name", "screen_name");
			}

			if (root != "/json")
			{
				urlParams.Set("count", ConnectorUtils.ValueOrDefault(this.Context.GetInput("limit"), "20"));
				this.SetParameter(urlParams, "cursor", "nextpagetoken");
			}

			this.SendRequest(requestClient, "GET", url, urlParams);
			this.GetPagedResults(requestClient.GetResponseText(), root, this);
		}

		/// <summary>
		/// This is called for each row of data returned from the response.
		/// </summary>
		public void MapRow(IProcedureContext connection)
		{
			if (!ConnectorUtils.EqualsIgnoreCase(this.Context.GetInput("operationname"), "twitterListAll"))
			{
				connection.SetOutput("list_id", this.Context.GetInput("list_id"));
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
