/*
 * Sends a direct message (twitterDirectMessageSend): text to recipient_id, with the media that
 * mediaid names or that mediafilepath uploads. Answers with the row of the sent message.
 */
namespace CodeBuilders
{
	/// <summary>
	/// The direct stored procedure.
	/// </summary>
	internal sealed class SendDirectMessage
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
			this.RequireAttribute("recipient_id");
			this.RequireAttribute("text");
			this.InitializeAuthentication();

			// The message event goes as a JSON body.
			JsonBuilder body = new JsonBuilder();
			body.Set("/json/event/type", "message_create", OptionSet<PathFormat>.Text);
			body.Set("/json/event/message_create/target/recipient_id", this.Context.GetInput("recipient_id"), OptionSet<PathFormat>.Text);
			body.Set("/json/event/message_create/message_data/text", this.Context.GetInput("text"), OptionSet<PathFormat>.Text);
			string mediaId = this.GetMediaIds();
			if (mediaId.Length > 0)
			{
				body.Set("/json/event/message_create/message_data/attachment/type", "media", OptionSet<PathFormat>.Text);
				body.Set("/json/event/message_create/message_data/attachment/media/id", mediaId, OptionSet<PathFormat>.Text);
			}
			requestClient.SetBody(body.ToString());
			requestClient.SetOption("ContentType", "application/json");

			this.SendRequest(requestClient, "POST", "https://api.twitter.com/1.1/direct_messages/events/new.json", new ParameterCollection());
			this.GetPage(requestClient.GetResponseText(), "/json/event");
		}

		public string GetDescription()
		{
			return null;
		}
	}
}
