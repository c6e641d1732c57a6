/*
 * Lists ad entities of a chosen type, one row per record under data, and passes a page token
 * through as the cursor. The URL depends on EntityType: for accounts it is the bare accounts
 * endpoint; otherwise the resolved account id and the entity type are appended. MapRow adds the
 * account id to each parsed row before pushing it.
 */
namespace CodeBuilders
{
	using System;

	/// <summary>
	/// The direct stored procedure.
	/// </summary>
	internal sealed class ListEntities
		: TwitterOperationBase, IApiProcedure, IResponseListener
	{
		private string accountId;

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
			string strEP = "https://ads-api.twitter.com/3/accounts/";
			string entityType = this.Context.GetInput("EntityType");

			// The comparison ignores case. For accounts no account id is resolved, so the field
			// stays null and the accountId column gets no value.
			if (!ConnectorUtils.EqualsIgnoreCase(entityType, "accounts"))
			{
				this.accountId = ResolveAccountId(this.Context);

				// pass accountid in the url for other entities.
				strEP = strEP + this.accountId + "/" + entityType;
			}

			ParameterCollection urlParams = new ParameterCollection();

			// includedeleted is sent lowercased as with_deleted, so True becomes true.
			urlParams.Set("with_deleted", this.Context.GetInput("includedeleted").ToLower());

			if (!ConnectorUtils.IsNullOrEmpty(this.Context.GetInput("nextpagetoken")))
			{
				urlParams.Set("cursor", this.Context.GetInput("nextpagetoken"));
			}

			this.SendRequest(requestClient, "GET", strEP, urlParams);

			// Read the rows of the response
			this.GetPagedResults(requestClient.GetResponseText(), "/json/data", this);
		}

		/// <summary>
		/// This is called for each row of data returned from the response.
		/// </summary>
		public void MapRow(IProcedureContext connection)
		{
			connection.SetOutput("accountId", this.accountId);
			connection.PushRow();
		}

		public void Finish(ItemList<ApiResponse> schemas)
		{
		}

		/// <summary>
		/// Describes this stored procedure.
		/// </summary>
		public string GetDescription()
		{
			// An empty description is returned.
			string retval = "";

			return retval;
		}
	}
}
