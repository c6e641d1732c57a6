/*
 * Fetches audience insights for an ads account and outputs one row per result in each returned
 * category. RunQuery records the inputs to echo in QueryPairs and checks the ORGANIC requirements.
 * It then sends a GET with the audience parameters and runs an aggregating JSON parser over the
 * elements under data. For each element, MapRow writes the echoed pairs, the category and each
 * result's type and percentage, pushing one row per result. QueryPairs must be filled before the
 * parser runs, because MapRow reads it.
 */
namespace CodeBuilders
{
	using System;
	using System.IO;

	/// <summary>
	/// The direct stored procedure.
	/// </summary>
	internal sealed class GetAudienceInsights
		: TwitterOperationBase, IApiProcedure, IResponseListener
	{
		/// <summary>
		/// Executes the stored procedure for given connection.
		/// </summary>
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

			// Initialize the variables.
			string accountId = ResolveAccountId(this.Context);
			string audienceType = this.Context.GetInput("audiencetype");
			string audienceValue = this.Context.GetInput("audiencevalue");
			string interactionType = this.Context.GetInput("interactiontype");

			string url = "https://ads-api.twitter.com/3/insights/accounts/" + accountId;

			// These pairs are written unchanged into every output row, so each row shows the
			// inputs it answers.
			QueryPairs.Add(new string[] { "accountid", accountId });
			QueryPairs.Add(new string[] { "audiencetype", audienceType });

			ParameterCollection urlParams = new ParameterCollection();

			urlParams.Set("audience_type", audienceType);
			// ORGANIC audiences need both an audience value and an interaction type, which then
			// also join the echoed pairs; other types send only audience_type.
			if (ConnectorUtils.EqualsIgnoreCase(audienceType, "ORGANIC"))
			{
				if (!ConnectorUtils.IsNullOrEmpty(audienceValue) && !ConnectorUtils.IsNullOrEmpty(interactionType))
				{
					urlParams.Set("audience_value", audienceValue);
					urlParams.Set("interaction_type", interactionType);
					QueryPairs.Add(new string[] { "audiencevalue", audienceValue });
					QueryPairs.Add(new string[] { "interactiontype", interactionType });
				}
				else
				{
					throw ApiErrorFactory.Create("500", "AudienceValue and InteractionType fields are required for audience type of 'ORGANIC'.");
				}
			}

			this.SendRequest(requestClient, "GET", url, urlParams);

			// Create a parser for the response
			AggregateQuery jsonParser = new AggregateQuery(this.Context);
			jsonParser.SetListener(this);
			jsonParser.SetAggregate(true);
			jsonParser.Run(requestClient.GetResponseText(), null, "/json/data/*", true);
		}

		/// <summary>
		/// This is called for each row of data returned from the response. It will
		/// output one row per result
		/// </summary>
		public void MapRow(IProcedureContext connection)
		{
			// The current row is copied into a separate item before CurrentRow("*") is called, and
			// all reads below use the copy.
			ApiResponse rowIn = connection.CreateItem();

			// append the parameters to the row
			ConnectorUtils.CopyValues(connection.CurrentRow(), rowIn, true);

			connection.CurrentRow("*");

			string category = (string)rowIn.GetValue("repeatelementname");
			string type = (string)rowIn.GetValue("results_name");
			string percent = (string)rowIn.GetValue("results_percentage");
			string value = (string)rowIn.GetValue("results_value");
			// The first result uses the unsuffixed keys results_name and results_percentage, and
			// later ones use results_1_, results_2_ and so on, which is why index starts at 1. The
			// loop ends once a name or percentage is missing or empty, so three results yield
			// three rows.
			int index = 1;
			while (!ConnectorUtils.IsNullOrEmpty(type) && !ConnectorUtils.IsNullOrEmpty(percent))
			{
				for (int pair = 0; pair < QueryPairs.Size(); ++pair)
				{
					// Each pair holds a column name at [0] and its value at [1].
					connection.SetOutput(QueryPairs.ItemAt(pair)[0], QueryPairs.ItemAt(pair)[1]);
				}

				connection.SetOutput("Category", category);
				connection.SetOutput("Type", type);
				connection.SetOutput("Percentage", percent);
				connection.SetOutput("TypeValue", value);

				connection.PushRow();

				type = (string)rowIn.GetValue(string.Concat("results_", index, "_name"));
				percent = (string)rowIn.GetValue(string.Concat("results_", index, "_percentage"));
				value = (string)rowIn.GetValue(string.Concat("results_", index, "_value"));
				++index;
			}
		}

		public void Finish(ItemList<ApiResponse> schemas)
		{
		}

		/// <summary>
		/// Describes this stored procedure.
		/// </summary>
		public string GetDescription()
		{
			// The description wraps the listed inputs in the shared auth and connection schemas,
			// followed by the columns of each row.
			TextBuilder infoXml = new TextBuilder();

			infoXml.Append("<rsb:info desc='Gets insights on an ads audience, one row per result of each category.'>");
			infoXml.Append(AuthInputSchema);
			infoXml.Append("<input name='accountId' desc='The Id of the advertising account to work with. The first account of the user when not given.' />");
			infoXml.Append("<input name='audiencetype' desc='The type of the audience: ALL_ON_TWITTER, ORGANIC or CAMPAIGN.' />");
			infoXml.Append("<input name='audiencevalue' desc='The Id of the available audience set requested. Required for ORGANIC.' />");
			infoXml.Append("<input name='interactiontype' desc='The type of interaction captured for the audience set requested. Required for ORGANIC.' />");
			infoXml.Append(ConnectionInputSchema);
			infoXml.Append("<output name='accountid' desc='The Id of the advertising account.' />");
			infoXml.Append("<output name='audiencetype' desc='The type of the audience.' />");
			infoXml.Append("<output name='audiencevalue' desc='The audience value given for ORGANIC.' />");
			infoXml.Append("<output name='interactiontype' desc='The interaction type given for ORGANIC.' />");
			infoXml.Append("<output name='Category' desc='The top level category of the insight.' />");
			infoXml.Append("<output name='Type' desc='The type of insight within the category.' />");
			infoXml.Append("<output name='Percentage' desc='The percentage of the audience which is part of this category type.' />");
			infoXml.Append("<output name='TypeValue' desc='The internal API value of the type.' />");
			infoXml.Append("</rsb:info>");

			string retval = infoXml.ToString();
			return retval;
		}

		/// <summary>
		/// Two-item arrays of column name and value, added in RunQuery and written into every row
		/// by MapRow.
		/// </summary>
		internal ItemList<string[]> QueryPairs = new ItemList<string[]>();
	}
}
