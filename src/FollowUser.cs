namespace CodeBuilders
{
    using CodeBuilders;
    using System;

    class FollowUser : TwitterOperationBase, IApiProcedure {
        public void Execute(ResultBuilder context) {
            Context = context;
            HttpRequestSender sender = new HttpRequestSender(Context.Ci());
            try {
                SendFollowRequest(sender);
            } catch (Exception e) {
                throw new ConnectorException(StringUtil.GetErrorMessage(e));
            } finally {
                if (!sender.IsClosed()) {
                    sender.Close();
                }
            }
        }

        private void SendFollowRequest(HttpRequestSender sender) {
            InitializeAuthentication();
            String userId = StringUtil.ValueOrDefault(Context.Ci("user_id"), Context.Ci("id"));
            String screenName = Context.Ci("screen_name");
            if (StringUtil.IsNullOrEmpty(userId) && StringUtil.IsNullOrEmpty(screenName)) {
                throw ApiErrorFactory.Create("User Follow", "The user_id or screen_name must be specified.");
            }
            // twitterUserUnfollow unfollows; otherwise the user is followed.
            String url = "https://api.twitter.com/1.1/friendships/" + (StringUtil.EqualsIgnoreCase(Context.Ci("operationname"), "twitterUserUnfollow") ? "destroy" : "create") + ".json";
            // Build partial signature
            PathMap parameters = new PathMap();
            if (userId != null && !userId.Equals("") ) {
                parameters.Set("user_id", userId);
            }
            if (screenName != null && !screenName.Equals("")) {
                parameters.Set("screen_name", screenName);
            }
            String follow = Context.Ci("follow");
            if ("true".Equals(follow) ) {
                parameters.Set("follow", follow);
            }
            this.SendRequest(sender, "POST", url, parameters);
            this.GetPage(sender.GetResponseText(), "/json");
        }

        public string GetDescription() {
            TextBuffer description = new TextBuffer();
            description.Append("<mirorel:info desc='Begin following the specified screen name or id.'>");
            description.Append(TwitterOperationBase.AuthInputSchema);
            description.Append("<input name='user_id' desc='The ID of the user to return results for.' />");
            description.Append("<input name='screen_name' desc='The screen name of the user to return results for.' />");
            description.Append("<input name='follow' desc='The screen name of the user to return results for. Default false.' values='true,false' default='false' />");
            description.Append(TwitterOperationBase.ConnectionInputSchema);
            description.Append(TwitterOperationBase.CreateUserOutput(""));
            description.Append("</mirorel:info>");
            String result = description.ToString();
            return result;
        }
    }

}
