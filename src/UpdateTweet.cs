/*
 * Writes tweets and likes, as the operationname input says: twitterStatusUpdate posts text with
 * the media that mediaid names or that mediafilepath uploads, or retweets retweetid when given;
 * twitterStatusDelete deletes the tweet id; twitterFavoritesCreate and twitterFavoritesDestroy
 * like the tweet id and take the like back. Each answers with the row of the tweet.
 */
namespace CodeBuilders
{
	/// <summary>
	/// The direct stored procedure.
	/// </summary>
	internal sealed class UpdateTweet
		: TwitterOperationBase, IApiProcedure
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
			string operation = this.Context.GetInput("operationname");
			string retweetId = this.Context.GetInput(ConnectorUtils.EqualsIgnoreCase(operation, "twitterStatusUpdate") ? "retweetid" : "id");
			ParameterCollection urlParams = new ParameterCollection();
			string url = "https://api.twitter.com/1.1/";

			if (ConnectorUtils.EqualsIgnoreCase(operation, "twitterStatusUpdate") && ConnectorUtils.IsNullOrEmpty(retweetId))
			{
				this.RequireAttribute("text");
				this.InitializeAuthentication();
				url += "statuses/update.json";
				urlParams.Set("status", this.Context.GetInput("text"));
				string mediaIds = this.GetMediaIds();
				if (mediaIds.Length > 0)
				{
					urlParams.Set("media_ids", mediaIds);
				}
			}
			else
			{
				this.RequireAttribute(ConnectorUtils.EqualsIgnoreCase(operation, "twitterStatusUpdate") ? "retweetid" : "id");
				this.InitializeAuthentication();
				// The id of the tweet is part of the path for statuses, a parameter for likes.
				string id = ConnectorUtils.NormalizeId(retweetId.Trim());
				if (ConnectorUtils.EqualsIgnoreCase(operation, "twitterStatusUpdate"))
				{
					url += "statuses/retweet/" + id + ".json";
				}
				else if (ConnectorUtils.EqualsIgnoreCase(operation, "twitterStatusDelete"))
				{
					url += "statuses/destroy/" + id + ".json";
				}
				else
				{
					url += ConnectorUtils.EqualsIgnoreCase(operation, "twitterFavoritesCreate") ? "favorites/create.json" : "favorites/destroy.json";
					urlParams.Set("id", id);
				}
			}
			urlParams.Set("tweet_mode", "extended");

			this.SendRequest(requestClient, "POST", url, urlParams);
			this.GetPage(requestClient.GetResponseText(), "/json");
		}

		public string GetDescription()
		{
			return null;
		}
	}
}
