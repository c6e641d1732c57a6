/*
 * Deletes one direct message by id. RunQuery checks that an id was given before authenticating,
 * then normalizes the id and sends a DELETE to the destroy endpoint with the id as a parameter.
 * The response is not parsed here. Errors are rethrown as ConnectorException, and the client is
 * closed afterwards.
 */
namespace CodeBuilders
{
	using System;

	/// <summary>
	/// The direct stored procedure.
	/// </summary>
	internal sealed class DestroyDirectMessage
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

			// The endpoint takes the message id as a request parameter, not as part of the path.
			string url = "https://api.twitter.com/1.1/direct_messages/events/destroy.json";

			// Request Input
			ParameterCollection urlParams = new ParameterCollection();
			// The id was trimmed and normalized above, so surrounding spaces in the input never
			// reach the request.
			urlParams.Set("id", id);

			// Request the data.
			this.SendRequest(requestClient, "DELETE", url, urlParams);
		}

		/// <summary>
		/// Describes this stored procedure.
		/// </summary>
		public string GetDescription()
		{
			TextBuilder infoXml = new TextBuilder();

			// The description reuses the shared direct message output columns.
			infoXml.Append("<rsb:info desc='Destroys the direct message matching the specified id.'>");
			infoXml.Append(AuthInputSchema);
			infoXml.Append("<input name='id' desc='The id of the direct message to destroy.' required='true' />");
			infoXml.Append(ConnectionInputSchema);
			infoXml.Append(CreateDirectMessageOutput(""));
			infoXml.Append("</rsb:info>");

			string infoXmlStr = infoXml.ToString();

			return infoXmlStr;
		}
	}
}
