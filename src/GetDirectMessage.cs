/*
 * Fetches one direct message event by id. RunQuery requires the id before authenticating, trims
 * and normalizes it, and sends a GET to the show endpoint with the id and an optional
 * include_entities flag. The event object under /json/event is then read as one page.
 * GetDescription lists the inputs plus the message, entity, sender and recipient output columns.
 */
namespace CodeBuilders
{
	using System;

	/// <summary>
	/// The direct stored procedure.
	/// </summary>
	internal sealed class GetDirectMessage
		: TwitterOperationBase, IApiProcedure
	{
		public void Execute(IProcedureContext connection)
		{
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
					throw new ConnectorException(ConnectorUtils.GetErrorMessage(ex));
				}
			}
			finally
			{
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
			// Validate required input
			this.RequireAttribute("id");

			// Initialize the variables.
			this.InitializeAuthentication();

			// Normalize the id of the direct message
			string id = ConnectorUtils.NormalizeId(this.Context.GetInput("id").Trim());
			ParameterCollection urlParams = new ParameterCollection();

			string dirMessageUrl = "https://api.twitter.com/1.1/direct_messages/events/show.json";
			urlParams.Set("id", id);
			// include_entities is forwarded only when given; otherwise the parameter is left out.
			if (!ConnectorUtils.IsNullOrEmpty(this.Context.GetInput("include_entities")))
			{
				urlParams.Set("include_entities", this.Context.GetInput("include_entities"));
			}

			// Send the request
			this.SendRequest(requestClient, "GET", dirMessageUrl, urlParams);

			// Read the response
			this.GetPage(requestClient.GetResponseText(), "/json/event");
		}

		public string GetDescription()
		{
			TextBuilder infoXml = new TextBuilder();

			infoXml.Append("<rsb:info desc='Retrieves direct messages that have been received by the authenticated author.'>");
			infoXml.Append(AuthInputSchema);
			infoXml.Append("<input name='id' desc='The id of the direct message to get.' required='true' />");
			infoXml.Append("<input name='include_entities' desc='Whether or not to include entries.' values='true,false'/>");
			infoXml.Append(ConnectionInputSchema);
			infoXml.Append(CreateDirectMessageOutput(""));
			// Sender and recipient user columns are told apart by their sender_ and recipient_
			// prefixes.
			infoXml.Append(CreateEntityOutput(""));
			infoXml.Append(CreateUserOutput("sender_"));
			infoXml.Append(CreateUserOutput("recipient_"));
			infoXml.Append("</rsb:info>");

			string infoXmlStr = infoXml.ToString();
			return infoXmlStr;
		}
	}
}
