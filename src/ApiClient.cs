namespace CodeBuilders
{
    using System;
    using System.Security.Cryptography;
    using System.Collections;

    class ApiClient : ConnectionSettings 
    {

        internal ResultBuilder currentContext;

        internal ApiClient(ResultBuilder context)
        {
            bool appOnly = false;
            if (!CodeBuilders.StringUtil.IsNullOrEmpty(context.Ci("use_app_only_authentication"))) {
                appOnly = CodeBuilders.StringUtil.ParseBoolean(context.Ci("use_app_only_authentication"), false);
            }

            if ((appOnly) && (!CodeBuilders.StringUtil.IsNullOrEmpty(context.Ci("token")))) {
                SetOAuthVersion("2.0");
                SetAccessTokenUrl("https://api.twitter.com/oauth2/token");
                SetToken(CodeBuilders.StringUtil.DecodeToken(context.Ci("token")));
            } else {
                SetClientId(context.Ci("oauth_client_id"));
                SetClientSecret(context.Ci("oauth_client_secret"));
                SetAccessTokenUrl("https://api.twitter.com/oauth/access_token");
                SetAuthorizationUrl("https://api.twitter.com/oauth/authorize");
                this.SetRequestTokenUrl("https://api.twitter.com/oauth/request_token");
                SetReturnUrl(context.Ci("callbackurl"));

                String authMode = CodeBuilders.StringUtil.ValueOrDefault(context.Ci("authmode"),"Web").ToUpper();
                if(!authMode.Equals("APP") ) {
                    String user = context.Ci("user");
                    String password = context.Ci("password");
                    if(!CodeBuilders.StringUtil.IsNullOrEmpty(user) && !CodeBuilders.StringUtil.IsNullOrEmpty(password) ) {
                        // Do client based authentication. They need to use this to generate an access token.
                        String authBody = "x_auth_mode=client_auth&x_auth_username=";
                        authBody += TwitterOperationBase.UrlEncode(user);
                        authBody += "&x_auth_password=";
                        authBody += TwitterOperationBase.UrlEncode(password);
                        SetPostData(authBody);
                    } else {
                        SetToken(context.Ci("token"));
                        SetTokenSecret(context.Ci("secret_key"));
                        SetVerifier(context.Ci("verifier"));
                    }
                }
            }
            
            SetSslCert(context.Ci("SSLCert"));
            SetFirewallServer(context.Ci("firewall_server"));
            SetFirewallType(context.Ci("firewall_type"));
            SetFirewallUser(context.Ci("firewall_user"));
            SetFirewallPassword(context.Ci("firewall_password"));
            SetFirewallPort(context.Ci("firewall_port"));
            SetProxyAuto(context.Ci("proxy_auto"));
            SetProxyExtra(context.Ci(""));
            SetProxySslType(context.Ci("proxy_ssltype"));
            SetProxyServer(context.Ci("proxy_server"));
            SetProxyUser(context.Ci("proxy_user"));
            SetProxyPassword(context.Ci("proxy_password"));
            SetProxyPort(context.Ci("proxy_port"));
            SetRecordToFile(context.Ci("recordtofile"));
        }

        public String Request(HttpRequestSender sender, String method, String url, PathMap parameters, ResultBuilder context) {
            String response = SendRequest(sender, method, url, parameters, context, false);
            return response;
        }

        public string SendRequest(HttpRequestSender sender, String method, String url, PathMap parameters, ResultBuilder context, bool retry) {
            // ---------------------
            // Check max rate value
            // ---------------------
            int maxDelay = 60;
            if (!CodeBuilders.StringUtil.IsNullOrEmpty(context.Ci("maxRateLimitDelay"))) {
                maxDelay = CodeBuilders.StringUtil.ParseInt(context.Ci("maxRateLimitDelay"), maxDelay);
            }

            // -----------------------
            // Handle Rate Limit Info
            // -----------------------
            String endpoint = url;
            if (url.IndexOf("?") > -1) {
                endpoint = StringHelper.Slice(url, 0, url.IndexOf("?"));
            }

						 
            ApiClient.RateLimitState rateLimit = null;

			lock(rateLimitLock) {
				if (rateLimits.ContainsKey(this.GetToken()+"_"+endpoint) ) {
					rateLimit = rateLimits.Get(this.GetToken()+"_"+endpoint);
				} else {
					rateLimit = new ApiClient.RateLimitState();
					rateLimits.Put(this.GetToken()+"_"+endpoint, rateLimit);
				}
			}
            
            if (rateLimit.RemainingCalls < 1) {
                long resetTime = rateLimit.ResetTime;
                long now = DateValue.Now().ToUnixTime();
                if (resetTime - now > maxDelay) {
                    string code = "429";
                    string message = "The request limit of [{0}] has been reached for "+
                            "endpoint [{1}]. Please wait until {2} to submit " +
                            "additional requests.";
                    throw ApiErrorFactory.Create(code, message, rateLimit.CallLimit, endpoint, DateValue.FromUnixTime(rateLimit.ResetTime, true).ToString());
                }
                if (resetTime - now > 0) {
                    try {
                        System.Threading.Thread.Sleep((int)(resetTime-now) * 1000);
                    } catch (Exception) {

                    }
                }

            }
            // Start the request
            this.currentContext = context;
            // ------------
            // Build query
            // ------------
            String query = "";
            if (parameters != null && parameters.Count() > 0) {
                TextBuffer queryBuffer = new TextBuffer();
                foreach (System.Collections.DictionaryEntry item in parameters) {
                    queryBuffer.Append(item.Key + "=");
                    queryBuffer.Append(TwitterOperationBase.UrlEncode(item.Value.ToString()));
                    queryBuffer.Append("&");
                }
                query = StringHelper.Slice(queryBuffer, 0, queryBuffer.Length() - 1);
            }

            // ------------
            // Build Endpoint
            // ------------
            method = method.ToUpper();
            String result = "";
            bool retryNeeded = false;
            if (method.Equals("GET") || method.Equals("DELETE")) {
                url = url + (query.Length > 0 ? "?"+query : "");
            } else if (method.Equals("POST") && CodeBuilders.StringUtil.IsNullOrEmpty(sender.GetBody())) {
                // Create request body...
                sender.SetBody(query);
                SetPostData(query);
                if (!CodeBuilders.StringUtil.IsNullOrEmpty( ((String)sender.GetOptions().Get("ContentType")) ) ) {
                    sender.SetContentType(((String)sender.GetOptions().Get("ContentType")));
                } else {
                    sender.SetContentType("application/x-www-form-urlencoded");
                    this.SetContentType("application/x-www-form-urlencoded");
                }
                SetPostData(query);
            }

            sender.Settings = this;
            sender.SetAuthorization(AuthHeaderBuilder.GetHeader(this, method, url));

            try {
                if (method.Equals("GET")) {
                    sender.Get(url);
                } else if (method.Equals("POST")) {
                    sender.Post(url);
                } else if (method.Equals("DELETE")) {
                    sender.Delete(url);
                }
            } catch (XmlStreamException ex) {
                if (sender.GetStatus() != 404) {
                    String error = CodeBuilders.StringUtil.GetErrorMessage(ex);
                    if (!retry && (error.Contains("Too Many Requests")) ) {
                        retryNeeded = true;
                    }  else {

                        throw ex;
                    }
                } 
            } finally {

				// Set the rate limit info last.
  				lock(rateLimitLock) {

					PathMap headers = sender.GetResponseHeaders();

					if (rateLimit.CallLimit == -1 && headers.ContainsKey("x-rate-limit-limit")) {
                    rateLimit.CallLimit = CodeBuilders.StringUtil.ParseInt((String)headers.Get("x-rate-limit-limit"), rateLimit.CallLimit);
					}
					if (headers.ContainsKey("x-rate-limit-remaining")) {
                		rateLimit.RemainingCalls = CodeBuilders.StringUtil.ParseInt((String)headers.Get("x-rate-limit-remaining"), rateLimit.RemainingCalls);
					}
					if (headers.ContainsKey("x-rate-limit-reset")) {
                		rateLimit.ResetTime = CodeBuilders.StringUtil.ParseLong((String)headers.Get("x-rate-limit-reset"), rateLimit.ResetTime);
					}
				}
            }

            if(retryNeeded) {
                // retry
                result = SendRequest(sender, method, endpoint, parameters, context, true);
            } else {
                result = sender.GetResponseText();
            }
            
            return result;
        }

		private static StringMap<string, ApiClient.RateLimitState> rateLimits = new StringMap<string, ApiClient.RateLimitState>();
		private static String rateLimitLock = "";

        internal sealed class RateLimitState {

            public long ResetTime = -1L;
            public int RemainingCalls = 1;
            public int CallLimit = -1;
        }


    }
}
