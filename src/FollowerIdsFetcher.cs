namespace CodeBuilders
{
    using CodeBuilders;
    using System;

    partial class FollowerIdsFetcher : TwitterOperationBase, IApiProcedure, IResponseListener {
        private int mode = ModeIds;

        private string nextPage = null;
        private string[] ids = new string[1] {""};

        private static int ModeIds = 0;
        private static int ModeUsers = 1;

        public void Execute(ResultBuilder context) {
            Context = context;
            HttpRequestSender sender = new HttpRequestSender(Context.Ci());
            try {
                FetchIds(sender);
            } catch (Exception e) {
                throw new ConnectorException(StringUtil.GetErrorMessage(e));
            } finally {
                if (!sender.IsClosed()) {
                    sender.Close();
                }
            }
        }

        private void FetchIds(HttpRequestSender sender) {
            InitializeAuthentication();
            // twitterUserFollowing reads the ids a user follows; otherwise the ids that follow the user.
            String url = "https://api.twitter.com/1.1/" + (StringUtil.EqualsIgnoreCase(Context.Ci("operationname"), "twitterUserFollowing") ? "friends" : "followers") + "/ids.json";
            if (StringUtil.IsNullOrEmpty(Context.Ci("user_id")) && StringUtil.IsNullOrEmpty(Context.Ci("screen_name")) && (StringUtil.IsNullOrEmpty(Context.Ci("token")) || StringUtil.IsNullOrEmpty(Context.Ci("secret_key")))) {
                throw ApiErrorFactory.Create("User Followers", "Either a screen name or user Id must be specified to call this operation with app-only authentication.");
            }
            PathMap parameters = new PathMap();
            int count = 5000;
            if (!StringUtil.IsNullOrEmpty(Context.Ci("limit"))) {
                int limit = StringUtil.ToInt(Context.Ci("limit"));
                if (limit > 0 && limit < count) {
                    count = limit;
                }
            }
            parameters.Set("count", "" + count);
            if (!StringUtil.IsNullOrEmpty(Context.Ci("user_id")) ) {
                parameters.Set("user_id", Context.Ci("user_id"));
            }
            if (!StringUtil.IsNullOrEmpty(Context.Ci("screen_name")) ) {
                parameters.Set("screen_name", Context.Ci("screen_name"));
            }
            if (!StringUtil.IsNullOrEmpty(Context.Ci("nextpagetoken")) ) {
                parameters.Set("cursor", Context.Ci("nextpagetoken"));
            } else {
                parameters.Set("cursor", "-1");
            }

            this.mode = ModeIds;
            this.SendRequest(sender, "GET", url, parameters);
            GetPagedResults(sender.GetResponseText(), "/json", this);
            LookupUsers(sender);
        }

        public string GetDescription() {
            TextBuffer description = new TextBuffer();
            description.Append("<mirorel:info desc='Retrieves a list of followers of the authenticated user.'>");
            description.Append(TwitterOperationBase.AuthInputSchema);
            description.Append("<input name='user_id' desc='The ID of the user to return results for. Helpful for distinguishing when a valid user ID is also a valid screen name.' />");
            description.Append("<input name='screen_name' desc='The screen name of the user to return results for. Helpful for distinguishing when a valid screen name is also a user ID.' />");
            description.Append("<input name='nextpagetoken' desc='Breaks the results into pages.' />");
            description.Append("<input name='maxuserlookup' desc='The maximum number of users to lookup. Each lookup operation is an extra request to Twitter and can get 100 users at a maximum per request.' default='100' />");
            description.Append("<input name='lookupusers' desc='Specifies whether or not to perform an additional request to lookup user information. Normally only Id's will be returned, but additional requests can be made to Twitter to retrieve user data.' default='false' />");
            description.Append("<input name='resultsreturned' desc='Number of results already returned - for use with maxuserlookup.' default='0' />");
            description.Append(TwitterOperationBase.ConnectionInputSchema);
            description.Append(TwitterOperationBase.CreateUserOutput(""));
            description.Append("<output name='user_id' desc='Id of the user.' />");
            description.Append("</mirorel:info>");
            String result = description.ToString();
            return result;
        }

        public void MapRow(IProcedureContext context) {
            if (this.mode == ModeIds ) {
                if (!StringUtil.IsNullOrEmpty(context.CA().qk("ids"))) {
                    this.ids = StringUtil.Split(context.CA().qk("ids"),",");
                }
                this.nextPage = context.CA().qk("nextpage");
            } else if (this.mode == ModeUsers ) {
                context.nC("nextpage", this.nextPage);
                context.nC("user_id", context.CA().qk("id"));
                context.qv();
            }
        }

        public void Finish(ItemList<ApiResponse> items) {
        }
    }
}
