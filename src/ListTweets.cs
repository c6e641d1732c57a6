/*
 * Reads tweets, as the operationname input says: the home timeline (twitterStatusHomeTimeline),
 * the mentions (twitterStatusMentions), the user's tweets that others retweeted
 * (twitterStatusRetweetsOfMe) and the liked tweets (twitterFavoritesGet). For the home timeline,
 * searchterms searches (the premium search of envtype when devenvironment is given), from_user_id
 * or from_user_screen_name reads that user's timeline, and list_id, or slug with owner_user_id or
 * owner_screen_name, reads a list's tweets. A full page of a timeline or the standard search hands
 * on the id below its last tweet as nextpage; the premium search hands on its next token.
 */
namespace CodeBuilders
{
	using System;

	/// <summary>
	/// The direct stored procedure.
	/// </summary>
	internal sealed class ListTweets
		: TwitterOperationBase, IApiProcedure, IResponseListener
	{
		private int count;
		private bool pagedById = true;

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
			string searchTerms = this.Context.GetInput("searchterms");
			string url = "https://api.twitter.com/1.1/";
			string root = "/json";
			ParameterCollection urlParams = new ParameterCollection();
			ParameterCollection nextPage = new ParameterCollection();
			this.count = ConnectorUtils.ParseInt(this.Context.GetInput("limit"), 20);

			if (ConnectorUtils.EqualsIgnoreCase(operation, "twitterStatusMentions"))
			{
				url += "statuses/mentions_timeline.json";
			}
			else if (ConnectorUtils.EqualsIgnoreCase(operation, "twitterStatusRetweetsOfMe"))
			{
				url += "statuses/retweets_of_me.json";
			}
			else if (ConnectorUtils.EqualsIgnoreCase(operation, "twitterFavoritesGet"))
			{
				url += "favorites/list.json";
			}
			else if (!ConnectorUtils.IsNullOrEmpty(searchTerms) && !ConnectorUtils.IsNullOrEmpty(this.Context.GetInput("devenvironment")))
			{
				// The premium search pages with its own next token and takes 10 to 100 results.
				url += "tweets/search/" + ConnectorUtils.ValueOrDefault(this.Context.GetInput("envtype"), "30day") + "/" + this.Context.GetInput("devenvironment") + ".json";
				root = "/json/results";
				this.pagedById = false;
				nextPage.Set("/json/next", "nextpage");
				urlParams.Set("query", searchTerms);
				urlParams.Set("maxResults", "" + Math.Min(Math.Max(this.count, 10), 100));
				this.SetParameter(urlParams, "next", "nextpagetoken");
			}
			else if (!ConnectorUtils.IsNullOrEmpty(searchTerms))
			{
				url += "search/tweets.json";
				root = "/json/statuses";
				urlParams.Set("q", searchTerms);
				this.SetParameter(urlParams, "result_type", "result_type");
				this.SetParameter(urlParams, "geocode", "geocode");
			}
			else if (!ConnectorUtils.IsNullOrEmpty(this.Context.GetInput("from_user_id")) || !ConnectorUtils.IsNullOrEmpty(this.Context.GetInput("from_user_screen_name")))
			{
				url += "statuses/user_timeline.json";
				this.SetParameter(urlParams, "user_id", "from_user_id");
				this.SetParameter(urlParams, "screen_name", "from_user_screen_name");
			}
			else if (!ConnectorUtils.IsNullOrEmpty(this.Context.GetInput("list_id")) || !ConnectorUtils.IsNullOrEmpty(this.Context.GetInput("slug")))
			{
				url += "lists/statuses.json";
				this.SetParameter(urlParams, "list_id", "list_id");
				this.SetParameter(urlParams, "slug", "slug");
				this.SetParameter(urlParams, "owner_id", "owner_user_id");
				this.SetParameter(urlParams, "owner_screen_name", "owner_screen_name");
			}
			else
			{
				url += "statuses/home_timeline.json";
			}

			if (this.pagedById)
			{
				urlParams.Set("count", "" + this.count);
				this.SetParameter(urlParams, "since_id", "min_id");
				// A page token is the highest id of its page, and takes the place of max_id.
				this.SetParameter(urlParams, "max_id", ConnectorUtils.IsNullOrEmpty(this.Context.GetInput("nextpagetoken")) ? "max_id" : "nextpagetoken");
				this.SetParameter(urlParams, "include_entities", "include_entities");
				this.SetParameter(urlParams, "include_rts", "include_retweets");
				urlParams.Set("tweet_mode", "extended");
			}

			this.SendRequest(requestClient, "GET", url, urlParams);
			this.GetMappedResults(requestClient.GetResponseText(), root, this, nextPage);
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
		/// A full page of a timeline or the standard search has more behind it: the next page ends
		/// below its last tweet.
		/// </summary>
		public void Finish(ItemList<ApiResponse> rows)
		{
			if (this.pagedById && rows.Size() >= this.count)
			{
				ApiResponse last = this.Context.GetRows().ItemAt(this.Context.GetRows().Size() - 1);
				last.mm("nextpage", "" + (long.Parse(last.GetValue("id")) - 1));
			}
		}

		public string GetDescription()
		{
			return null;
		}
	}
}
