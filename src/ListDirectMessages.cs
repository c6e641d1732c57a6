/*
 * Lists direct message events with one GET to the events list endpoint, then pushes one row per
 * element under /json/events. Optional filters and paging inputs become query parameters. A
 * nextpagetoken from an earlier page continues the listing through the cursor parameter. MapRow
 * only pushes, because the parser has already filled the current row with the event's fields.
 */
namespace CodeBuilders
{
	using System;

	/// <summary>
	/// The direct stored procedure.
	/// </summary>
	internal sealed class ListDirectMessages
		: TwitterOperationBase, IApiProcedure, IResponseListener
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
			this.InitializeAuthentication();
			string url = "https://api.twitter.com/1.1/direct_messages/events/list.json";
			ParameterCollection urlParams = new ParameterCollection();

			if (!ConnectorUtils.IsNullOrEmpty(this.Context.GetInput("min_id")))
			{
				// The min_id input is sent under the name since_id.
				urlParams.Set("since_id", this.Context.GetInput("min_id"));
			}

			// A page token takes precedence, and max_id is then not sent; max_id applies only when
			// no token is given.
			if (!ConnectorUtils.IsNullOrEmpty(this.Context.GetInput("nextpagetoken")))
			{
				urlParams.Set("cursor", this.Context.GetInput("nextpagetoken"));
			}
			else
			{
				if (!ConnectorUtils.IsNullOrEmpty(this.Context.GetInput("max_id")))
				{
					urlParams.Set("max_id", this.Context.GetInput("max_id"));
				}
			}

			// include_entities and skip_status are forwarded as given, and only when present.
			if (!ConnectorUtils.IsNullOrEmpty(this.Context.GetInput("include_entities")))
			{
				urlParams.Set("include_entities", this.Context.GetInput("include_entities"));
			}

			if (!ConnectorUtils.IsNullOrEmpty(this.Context.GetInput("skip_status")))
			{
				urlParams.Set("skip_status", this.Context.GetInput("skip_status"));
			}

			// The page size is fixed at 50 and cannot be changed through the inputs.
			urlParams.Set("count", "50");

			this.SendRequest(requestClient, "GET", url, urlParams);

			// Reads the record elements from the JSON response
			this.GetPagedResults(requestClient.GetResponseText(), "/json/events", this);
		}

		/// <summary>
		/// This is called for each row of data returned from the response.
		/// </summary>
		public void MapRow(IProcedureContext connection)
		{
			// No mapping is needed; the parsed event is pushed as it stands.
			connection.PushRow();
		}

		public void Finish(ItemList<ApiResponse> schemas)
		{
		}

		public string GetDescription()
		{
			TextBuilder infoXml = new TextBuilder();

			infoXml.Append("<rsb:info desc='Retrieves direct messages that have been received by the authenticated author.'>");
			infoXml.Append(AuthInputSchema);
			infoXml.Append("<input name='min_id' desc='Returns results with an ID greater than (that is, more recent than) the specified ID. There are limits to the number of Tweets which can be accessed through the API.' />");
			infoXml.Append("<input name='max_id' desc='Returns results with an ID less than (that is, older than) or equal to the specified ID.' />");
			infoXml.Append("<input name='nextpagetoken' desc='A universal token representing the next page of results. In this instance we use max_id.' />");
			infoXml.Append("<input name='include_entities' desc='Whether or not to include entries.' values='true,false'/>");
			infoXml.Append("<input name='skip_status' desc='When set to either true, t or 1 statuses will not be included in the returned user objects.' />");
			infoXml.Append(ConnectionInputSchema);
			infoXml.Append(CreateDirectMessageOutput(""));
			infoXml.Append(CreateUserOutput("sender_"));
			infoXml.Append(CreateUserOutput("recipient_"));
			infoXml.Append(CreateEntityOutput(""));
			infoXml.Append("</rsb:info>");

			string infoXmlStr = infoXml.ToString();
			return infoXmlStr;
		}
	}
}
