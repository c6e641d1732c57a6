/*
 * Lists the audiences available to an ads account. After authenticating, RunQuery resolves the
 * account id and sends a GET to the account's available_audiences endpoint. The paged parser then
 * calls MapRow for each record under data, and MapRow adds the account id as a column to that row.
 */
namespace CodeBuilders
{
	using System;

	/// <summary>
	/// The direct stored procedure.
	/// </summary>
	internal sealed class ListAvailableAudiences
		: TwitterOperationBase, IApiProcedure, IResponseListener
	{
		private string accountId;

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
			// The account id is kept in a field because MapRow, called later by the parser, writes
			// it into every row.
			this.accountId = ResolveAccountId(this.Context);

			string url = "https://ads-api.twitter.com/3/insights/accounts/" + this.accountId + "/available_audiences";
			this.SendRequest(requestClient, "GET", url, new ParameterCollection());

			// Reads the record elements from the JSON response
			this.GetPagedResults(requestClient.GetResponseText(), "/json/data", (IResponseListener)this);
		}

		/// <summary>
		/// This is called for each row of data returned from the response.
		/// </summary>
		public void MapRow(IProcedureContext connection)
		{
			// The parser has already placed the record's fields in the current row; this only adds
			// the account id before pushing.
			connection.SetOutput("accountId", accountId);
			connection.PushRow();
		}

		public void Finish(ItemList<ApiResponse> schemas)
		{
		}

		public string GetDescription()
		{
			// No description text exists; an empty string is returned.
			string infoXml = "";

			return infoXml;
		}
	}
}
