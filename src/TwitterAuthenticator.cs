/*
 * Obtains access credentials for the service and returns them as one row with access_token and
 * secret_key. Execute requires a client id and secret and an auth mode of APP or WEB, then takes
 * one of three paths. APP mode authorizes through a callback URL, WEB mode uses a token or user
 * and password, and app-only login uses OAuth 2.0 client credentials. Each path ends in
 * AuthHeaderBuilder.Authorize, after which the token is read back from the client.
 */
namespace CodeBuilders
{
	using System;
	using System.IO;

	/// <summary>
	/// Stored procedure interface implementation.
	/// </summary>
	internal sealed class TwitterAuthenticator
		: IApiProcedure
	{
		/// <summary>
		/// Implement the stored procedure schema interface.
		/// </summary>
		/// <returns>
		/// A string the describes the table in the stored procedure format.
		/// </returns>
		public string GetDescription()
		{
			TextBuilder infoXml = new TextBuilder();

			infoXml.Append("<rsb:info desc='Authenticate to Twitter service. Gets the XAuth Token and Secret key associated with the User and Password provided.'>");
			infoXml.Append(TwitterOperationBase.UserInputSchema);
			infoXml.Append(TwitterOperationBase.PasswordInputSchema);
			infoXml.Append("<input name='callbackurl' desc='The url Twitter should return to after going through the authorization prompt'/>");
			infoXml.Append("<input name='verifier' desc='The verifier code. Only available for OAUTH v1.0.'/>");
			infoXml.Append("<input name='authtoken' desc='The request token. Only available for OAUTH v1.0.'/>");
			infoXml.Append("<input name='secret_key' desc='The request token secret. Only available for OAUTH v1.0.'/>");
			infoXml.Append("<input name='oauth_client_id' desc='The consumer key for your twitter app.'/>");
			infoXml.Append("<input name='oauth_client_secret' desc='The consumer secret key for your twitter app.'/>");
			infoXml.Append("<input name='authmode' desc='Enter either APP or WEB. The mode to get auth request. If you choose the App mode, you do not need specify the verifier, token, secret_key both. It will launch your browser and auth your account. Only available for OAUTH v1.0.' def='APP'/>");
			infoXml.Append("<input name='use_app_only_authentication' desc='Boolean indicating if you retrieving a token for an Application Only Login.' default='false'/>");
			infoXml.Append(TwitterOperationBase.ConnectionInputSchema);
			infoXml.Append(TwitterOperationBase.AuthOutputSchema);
			infoXml.Append("</rsb:info>");

			string retval = infoXml.ToString();

			return retval;
		}

		/// <summary>
		/// Gets called by the service when authentication is required
		/// </summary>
		public void Execute(IProcedureContext auth)
		{
			ApiClient Authnego = new ApiClient(auth);

			// Both client id and client secret are required on every path and are checked before
			// anything is sent.
			if (ConnectorUtils.IsNullOrEmpty(auth.GetInput("oauth_client_id")) || ConnectorUtils.IsNullOrEmpty(auth.GetInput("oauth_client_secret")))
			{
				throw ApiErrorFactory.Create("Auth", "The OAuthClientId and OAuthClientSecret connection properties must be specified.");
			}

			// error if they enter a bad auth mode
			string authMode = ConnectorUtils.ValueOrDefault(auth.GetInput("authmode"), "APP").ToUpper();
			if (!authMode.Equals("APP") && !authMode.Equals("WEB"))
			{
				throw ApiErrorFactory.Create("Auth", "Invalid AuthMode. Set AuthMode to 'Web' or 'App'.");
			}

			Authnego.SetAuthSuccessMessage("Twitter Authorization Successful!");
			Authnego.SetAuthFailureMessage("Twitter Authorization Failed!");

			// What it will do if we are not using application only authentication
			if (!ConnectorUtils.ParseBoolean(auth.GetInput("use_app_only_authentication"), false))
			{
				// For APP, the authorization goes through a callback url
				if (authMode.Equals("APP"))
				{
					if (!ConnectorUtils.IsNullOrEmpty(auth.GetInput("callbackurl")))
					{
						Authnego.SetCallbackUrl(auth.GetInput("callbackurl"));
					}
					else
					{
						// Without a callbackurl input, a fixed local address receives the
						// redirect.
						Authnego.SetCallbackUrl("http://localhost:33333/");
					}

					try
					{
						AuthHeaderBuilder.Authorize(Authnego, auth, true, 1);
					}
					catch (ApiErrorException)
					{
						// After a failed authorization, the last response body decides the parser.
						// A body starting with an XML declaration is read as XML and anything else
						// as JSON. The first error's code and message then replace the original
						// exception.
						if (Authnego.GetLastResponse().StartsWith("<?xml"))
						{
							// an XML error response
							XmlErrorReader errorReader = new XmlErrorReader(auth);
							errorReader.Load(Authnego.GetLastResponse(), "/errors");

							// Set the message from the XML error response
							throw new ApiErrorException(errorReader.GetRows().ItemAt(0).GetValue("error@code"), errorReader.GetRows().ItemAt(0).GetValue("error"));
						}
						else
						{
							AggregateQuery jsonReader = new AggregateQuery(auth);
							jsonReader.Load(Authnego.GetLastResponse(), "/errors");

							// Set the message from the JSON error response
							throw new ApiErrorException(jsonReader.GetRows().ItemAt(0).GetValue("code"), jsonReader.GetRows().ItemAt(0).GetValue("message"));
						}
					}
				}
				else
				{
					// Without an auth token, user and password are required
					if (ConnectorUtils.IsNullOrEmpty(auth.GetInput("authtoken")))
					{
						// This fails only when user and password are both empty; either one alone
						// lets the call go on.
						if (ConnectorUtils.IsNullOrEmpty(auth.GetInput("user")) && ConnectorUtils.IsNullOrEmpty(auth.GetInput("password")))
						{
							throw ApiErrorFactory.Create("Auth", "Either user/password or oauth access token/secret must be specified.");
						}
					}

					// The token may be empty here when user or password was given instead.
					Authnego.SetToken(auth.GetInput("authtoken"));
					AuthHeaderBuilder.Authorize(Authnego, auth, true, 0);
				}
			}
			else
			{
				// Application-only authentication uses OAuth 2.0
				Authnego.SetOAuthVersion("2.0");
				Authnego.SetAccessTokenUrl("https://api.twitter.com/oauth2/token");

				// Append the body with the grant type
				ParameterCollection dataNvc = Authnego.GetTokenCollection();
				// The client_credentials grant goes into the token request body before it is sent.
				dataNvc.Set("grant_type", "client_credentials");
				Authnego.SetTokenCollection(dataNvc);

				Authnego.SetAuthScheme("client");

				// send the request through
				AuthHeaderBuilder.Authorize(Authnego, auth, true, 0);
			}

			// A client_credentials token passes through DecodeToken before output; tokens from the
			// other paths are output as returned.
			if (Authnego.GetGrantType().Equals("client_credentials"))
			{
				auth.SetOutput("access_token", ConnectorUtils.DecodeToken(Authnego.GetToken()));
			}
			else
			{
				auth.SetOutput("access_token", Authnego.GetToken());
			}

			// One row is pushed holding both outputs; secret_key is the client's token secret.
			auth.SetOutput("secret_key", Authnego.GetTokenSecret());
			auth.PushRow();
		}
	}
}
