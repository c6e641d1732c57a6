/*
 * Gets a request token for callbackurl (twitterGetUserAuthorizationURL) and gives it as token and
 * secret_key, with the url where the user authorizes it.
 */
namespace CodeBuilders
{
	/// <summary>
	/// The direct stored procedure.
	/// </summary>
	internal sealed class GetAuthorizationUrl
		: IApiProcedure
	{
		public void Execute(IProcedureContext context)
		{
			ApiClient client = new ApiClient(context);
			client.SetCallbackUrl(ConnectorUtils.ValueOrDefault(context.GetInput("callbackurl"), "oob"));
			context.SetOutput("url", AuthHeaderBuilder.RequestToken(client, context));
			context.SetOutput("token", client.GetToken());
			context.SetOutput("secret_key", client.GetTokenSecret());
			context.PushRow();
		}

		public string GetDescription()
		{
			return null;
		}
	}
}
