/*
 * Integration tests that run the component's procedures and table scripts against a local Python
 * stub of the web API. ApiStub starts the stub once for the "api" collection, waits for its first
 * output line, and points requests at it through environment variables. Every test class in that
 * collection shares the one server, and xUnit does not run those classes in parallel, so changes
 * to the stub's data and to process-wide variables carry from test to test. ProcedureTests.Run
 * feeds name/value pairs to a procedure through a ResultBuilder, while DataAccessTests.Query sends
 * a SELECT-shaped QueryRequest through the chain from TwitterOperationFactory.CreateDataAccess.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using CodeBuilders;
using Xunit;

/// <summary>Starts stubs/api_server.py on a free port and points the component at it.</summary>
public sealed class ApiStub : IDisposable {
  /// <summary>
  /// Handle of the stub server process; Dispose kills it once the collection's tests are done.
  /// </summary>
  private readonly Process server;

  public ApiStub() {
    int port = FreePort();
    // The stubs directory is looked up one level above the test binaries' base directory, so the
    // layout of the build output decides whether the script is found.
    string stubs = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "stubs");
    server = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(stubs, "api_server.py") + "\" " + port) { UseShellExecute = false, RedirectStandardOutput = true });
    // Blocks until the server writes its first line of standard output, so no test sends a request
    // before then; the line's text is ignored.
    server.StandardOutput.ReadLine();
    Environment.SetEnvironmentVariable(HttpRequestSender.BaseUrlSetting, "http://127.0.0.1:" + port);
    // The browser stand-in is the URL opener.
    Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
  }

  /// <summary>
  /// Binding to port 0 lets the operating system pick an unused loopback port, which is read back
  /// and released on Stop; tests also use it for callback and proxy ports.
  /// </summary>
  public static int FreePort() {
    TcpListener probe = new TcpListener(System.Net.IPAddress.Loopback, 0);
    probe.Start();
    int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
    probe.Stop();
    return port;
  }

  public void Dispose() {
    server.Kill();
  }
}

/// <summary>
/// Ties ApiStub to the "api" collection: xUnit creates one instance for all classes marked with it
/// and disposes it after the last of them.
/// </summary>
[CollectionDefinition("api")]
public sealed class ApiCollection : ICollectionFixture<ApiStub> {
}

[Collection("api")]
public class ProcedureTests {
  /// <summary>
  /// Runs one procedure with fixed credentials plus the given inputs and returns the rows it wrote.
  /// Inputs come as name, value pairs, e.g. ("limit", "3") sets limit to 3; an odd count throws
  /// IndexOutOfRangeException when inputs[i + 1] is read.
  /// </summary>
  internal static ItemList<ResultItem> Run(IApiProcedure procedure, params string[] inputs) {
    ResultItem values = new ResultItem();
    values.mm("token", "t1");
    values.mm("secret_key", "s1");
    values.mm("oauth_client_id", "ck");
    values.mm("oauth_client_secret", "cs");
    // The pairs are set after the credentials, so a pair such as ("token", "limited-1") reaches mm
    // after the default token.
    for (int i = 0; i < inputs.Length; i += 2) values.mm(inputs[i], inputs[i + 1]);
    ResultBuilder context = new ResultBuilder(values);
    procedure.Execute(context);
    return context.GetRows();
  }

  [Fact]
  public void FollowUserReturnsTheFollowedUserAndNeedsAName() {
    // The returned row carries the screen_name or id that was passed; with neither given,
    // FollowUser throws a ConnectorException naming both inputs.
    Assert.Equal("alice", Run(new FollowUser(), "screen_name", "alice", "follow", "false").ItemAt(0).GetValue("screen_name"));
    Assert.Equal("42", Run(new FollowUser(), "user_id", "42", "follow", "true").ItemAt(0).GetValue("id"));
    ConnectorException error = Assert.Throws<ConnectorException>(() => Run(new FollowUser(), "follow", "false"));
    Assert.Contains("user_id or screen_name", error.Message);
  }

  [Fact]
  public void FollowerIdsArePagedAndLookedUp() {
    // limit sets the page size: three rows come back and the first carries nextpage 3. Passing
    // that value as nextpagetoken resumes at the id one above the first page's last id, and
    // lookupusers turns the ids into user rows whose screen_name is user plus the id, in the same
    // order.
    ItemList<ResultItem> ids = Run(new FollowerIdsFetcher(), "screen_name", "bob", "limit", "3");
    Assert.Equal(3, ids.Size());
    Assert.Equal("3", ids.ItemAt(0).GetValue("nextpage"));
    ItemList<ResultItem> next = Run(new FollowerIdsFetcher(), "screen_name", "bob", "limit", "3", "nextpagetoken", "3");
    Assert.Equal(long.Parse(ids.ItemAt(2).GetValue("user_id")) + 1, long.Parse(next.ItemAt(0).GetValue("user_id")));
    ItemList<ResultItem> users = Run(new FollowerIdsFetcher(), "screen_name", "bob", "limit", "2", "lookupusers", "true");
    Assert.Equal("user" + ids.ItemAt(1).GetValue("user_id"), users.ItemAt(1).GetValue("screen_name"));
  }

  [Fact]
  public void DirectMessagesAreListedReadAndDestroyed() {
    // Messages list newest first; the first row's nextpage, fed back as nextpagetoken, starts the
    // next page at id 4, and an id given as 2.0 reads the same message as 2.
    ItemList<ResultItem> first = Run(new ListDirectMessages());
    Assert.Equal(new[] { "7", "6", "5" }, new[] { first.ItemAt(0).GetValue("id"), first.ItemAt(1).GetValue("id"), first.ItemAt(2).GetValue("id") });
    Assert.Equal("4", Run(new ListDirectMessages(), "nextpagetoken", first.ItemAt(0).GetValue("nextpage")).ItemAt(0).GetValue("id"));
    Assert.Equal("message 3", Run(new GetDirectMessage(), "id", "3").ItemAt(0).GetValue("message_create_message_data_text"));
    Assert.Equal("message 2", Run(new GetDirectMessage(), "id", "2.0").ItemAt(0).GetValue("message_create_message_data_text"));
    // Destroying returns no rows and removes the message from the shared stub for every later
    // test, so reading id 1 afterwards is empty; with no id at all, GetDirectMessage throws.
    Assert.Equal(0, Run(new DestroyDirectMessage(), "id", "1").Size());
    Assert.Equal(0, Run(new GetDirectMessage(), "id", "1").Size());
    Assert.Throws<ConnectorException>(() => Run(new GetDirectMessage()));
  }

  [Fact]
  public void AdsEntitiesAndAccountsComeFromTheResolvedAccount() {
    // Without accountId the account comes from the token, so token t1 gives acc-t1 and ids such as
    // acc-t1-campaigns-1. An explicit accountId replaces it, and nextpagetoken 2 makes the first
    // line item the third one, x9-line_items-3.
    Assert.Equal("acc-t1", Run(new AccountsOperation()).ItemAt(0).GetValue("id"));
    ItemList<ResultItem> campaigns = Run(new ListEntities(), "EntityType", "campaigns", "includedeleted", "False");
    Assert.Equal("acc-t1-campaigns-1", campaigns.ItemAt(0).GetValue("id"));
    ItemList<ResultItem> items = Run(new ListEntities(), "EntityType", "line_items", "includedeleted", "True", "accountId", "x9", "nextpagetoken", "2");
    Assert.Equal("x9-line_items-3", items.ItemAt(0).GetValue("id"));
    Assert.Equal("x9", Run(new ListAvailableAudiences(), "accountId", "x9").ItemAt(0).GetValue("account"));
  }

  [Fact]
  public void AudienceProceduresMapTheirResults() {
    // Each demographic row holds the category, a name built from the given value and a percentage,
    // with two rows for gender f; insights name the first row after the requested audience type,
    // and the conversation row carries the geo and accountId inputs.
    ItemList<ResultItem> demographics = Run(new AudienceDemographics(), "audiencedefinition", "TARGETING_CRITERIA", "gender", "f");
    Assert.Equal(new[] { "gender", "f-1", "10" }, new[] { demographics.ItemAt(0).GetValue("category"), demographics.ItemAt(0).GetValue("name"), demographics.ItemAt(0).GetValue("percentage") });
    Assert.Equal(2, demographics.Size());
    ItemList<ResultItem> insights = Run(new GetAudienceInsights(), "audiencetype", "DEVICES");
    Assert.Equal("DEVICES fans", insights.ItemAt(0).GetValue("Type"));
    Assert.Equal("News", insights.ItemAt(1).GetValue("Type"));
    Assert.Equal("30", insights.ItemAt(1).GetValue("TypeValue"));
    // GetDescription returns HTML that includes a form input for audiencetype.
    Assert.Contains("<input name='audiencetype'", new GetAudienceInsights().GetDescription());
    ItemList<ResultItem> conversations = Run(new AudienceConversationOperation(), "conversationtype", "HASHTAGS", "geo", "US", "accountId", "a7");
    Assert.Equal(new[] { "GEO", "US", "a7" }, new[] { conversations.ItemAt(0).GetValue("targeting_type"), conversations.ItemAt(0).GetValue("localized_targeting_value"), conversations.ItemAt(0).GetValue("accountid") });
  }

  [Fact]
  public void AccountStatsSplitEachIntervalIntoARow() {
    // DAY granularity over a two-day window gives one row per day, with impressions 4 and 5; the
    // second request, with a bare metric name and a longer window, fails instead.
    ItemList<ResultItem> rows = Run(new GetAccountStats(), "accountId", "acct", "granularity", "DAY", "metrics", "id_data_metrics_impressions",
      "starttime", "2026-01-01T00:00:00Z", "endtime", "2026-01-03T00:00:00Z", "placement", "ALL_ON_TWITTER");
    Assert.Equal(2, rows.Size());
    Assert.Equal(new[] { "4", "5" }, new[] { rows.ItemAt(0).GetValue("id_data_metrics_impressions"), rows.ItemAt(1).GetValue("id_data_metrics_impressions") });
    Assert.Throws<ConnectorException>(() => Run(new GetAccountStats(), "accountId", "acct", "granularity", "DAY", "metrics", "impressions",
      "starttime", "2026-01-01T00:00:00Z", "endtime", "2026-01-30T00:00:00Z"));
  }

  [Fact]
  public void AccountSettingsComeFromTheToken() {
    // Only the credentials are passed, so the settings row comes from the token alone.
    Assert.Equal("UTC", Run(new AccountSettingsOperation()).ItemAt(0).GetValue("time_zone_name"));
  }

  [Fact]
  public void AuthenticatorGetsTokensForEachMode() {
    // In WEB mode the access token is built from the given request token, e.g. req-1 gives
    // access-req-1; app-only authentication yields the stub's client-credentials token, and an
    // unknown authmode throws ApiErrorException.
    ItemList<ResultItem> web = Run(new TwitterAuthenticator(), "authmode", "WEB", "authtoken", "req-1", "verifier", "v");
    Assert.Equal("access-req-1", web.ItemAt(0).GetValue("access_token"));
    Assert.Equal("app+client_credentials", Run(new TwitterAuthenticator(), "use_app_only_authentication", "true").ItemAt(0).GetValue("access_token"));
    Assert.Throws<ApiErrorException>(() => Run(new TwitterAuthenticator(), "authmode", "OTHER"));
    Assert.Matches("^access-req-\\d+$", Run(new TwitterAuthenticator(), "callbackurl", "http://localhost:" + ApiStub.FreePort() + "/").ItemAt(0).GetValue("access_token"));
  }

  [Fact]
  public void MediaIsUploadedWholeOrInChunks() {
    // GetTempFileName creates an empty file, but these paths add an extension and name new files,
    // written below with 10 and 2097152 + 5 zero bytes.
    string image = Path.GetTempFileName() + ".png", video = Path.GetTempFileName() + ".mp4";
    File.WriteAllBytes(image, new byte[10]);
    File.WriteAllBytes(video, new byte[2097152 + 5]);
    string imageId = Run(new MediaUploader(), "MediaFilePath", image).ItemAt(0).GetValue("MediaId#1");
    string videoId = Run(new MediaUploader(), "MediaFilePath", video).ItemAt(0).GetValue("MediaId#1");
    Assert.NotEqual(imageId, videoId);
    // Nothing exists at the image path plus .txt, so the upload throws ApiErrorException.
    Assert.Throws<ApiErrorException>(() => Run(new MediaUploader(), "MediaFilePath", image + ".txt"));
  }

  [Fact]
  public void RateLimitedRequestsAreRetriedOnceAfterTheReset() {
    // The stub's reply depends on the token value: the first request succeeds after a retry, the
    // second still fails with Too Many Requests, and with maxRateLimitDelay set to 1 the third
    // fails with a message citing the request limit.
    Assert.Equal("UTC", Run(new AccountSettingsOperation(), "token", "limited-1").ItemAt(0).GetValue("time_zone_name"));
    Assert.Contains("Too Many Requests", Assert.Throws<ConnectorException>(() => Run(new AccountSettingsOperation(), "token", "limited-3")).Message);
    ConnectorException tooLong = Assert.Throws<ConnectorException>(() => Run(new AccountSettingsOperation(), "token", "limited-4", "maxRateLimitDelay", "1"));
    Assert.Contains("request limit of [15]", tooLong.Message);
  }
}

[Collection("api")]
public class DataAccessTests {
  /// <summary>
  /// Builds a new chain for each call, so no cached result crosses calls; method defaults to 0, the
  /// select that the tests read with, while they add rows with 1 and remove them with 3.
  /// </summary>
  internal static ItemList<ResultItem> Query(string table, int method = 0, params string[] inputs) {
    return Query(TwitterOperationFactory.CreateDataAccess(EvdeFen.Sql.DataAccessOptions.EnhancedQuery), table, method, inputs);
  }

  internal static ItemList<ResultItem> Query(EvdeFen.Sql.IDataAccess chain, string table, int method, params string[] inputs) {
    ParameterCollection values = new ParameterCollection();
    values.Set("token", "t7");
    values.Set("secret_key", "s7");
    values.Set("oauth_client_id", "ck");
    values.Set("oauth_client_secret", "cs");
    for (int i = 0; i < inputs.Length; i += 2) values.Set(inputs[i], inputs[i + 1]);
    // The statement text is SELECT * FROM the table, and the table name doubles as the query id.
    var request = new QueryRequest(new EvdeFen.Sql.SQLQuery("SELECT * FROM " + table, table), null, 0, table, method, rtds.jU.Table, values);
    return chain.Query(request);
  }

  [Fact]
  public void TablesRunTheirScriptsThroughTheChainAndUnknownOnesFail() {
    // A table name with no script behind it fails with an Invalid object name message that quotes
    // the name.
    Assert.Equal("UTC", Query("AccountSettings").ItemAt(0).GetValue("time_zone_name"));
    Assert.Equal("acc-t7", Query("AdAccounts").ItemAt(0).GetValue("id"));
    Assert.Contains("Invalid object name 'Nothing'", Assert.Throws<ConnectorException>(() => Query("Nothing")).Message);
  }

  [Fact]
  public void EachMethodRunsItsBlockWithTheScriptDefaults() {
    // Pairs of table name and ads entity type: with token t7 each table's first id is acc-t7, the
    // entity type and 1, e.g. acc-t7-campaigns-1.
    string[] tables = { "AdCampaigns", "campaigns", "AdFundingInstruments", "funding_instruments", "AdLineItems", "line_items", "AdPromotedTweets", "promoted_tweets" };
    for (int i = 0; i < tables.Length; i += 2) Assert.Equal("acc-t7-" + tables[i + 1] + "-1", Query(tables[i]).ItemAt(0).GetValue("Id"));
    Assert.Equal("ALL_ON_TWITTER fans", Query("AdInsights").ItemAt(0).GetValue("Type"));
    // Method 1 on Following returns the followed user, method 3 on DirectMessages returns no rows,
    // and method 2 on Tweets is refused with the update message.
    Assert.Equal("carol", Query("Following", 1, "Screen_Name", "carol").ItemAt(0).GetValue("screen_name"));
    Assert.Equal(0, Query("DirectMessages", 3, "ID", "1").Size());
    Assert.Equal(0, ProcedureTests.Run(new GetDirectMessage(), "id", "1").Size());
    Assert.Equal("Updates cannot be performed on tweets.", Assert.Throws<ApiErrorException>(() => Query("Tweets", 2, "ID", "1")).Message);
    EvdeFen.Sql.IDataAccess chain = TwitterOperationFactory.CreateDataAccess(EvdeFen.Sql.DataAccessOptions.EnhancedQuery);
    // Reusing one chain with a different AccountId still gives that account's rows, not the first
    // account's.
    Assert.Equal("a1-campaigns-1", Query(chain, "AdCampaigns", 0, "AccountId", "a1").ItemAt(0).GetValue("id"));
    Assert.Equal("a2-campaigns-1", Query(chain, "AdCampaigns", 0, "AccountId", "a2").ItemAt(0).GetValue("id"));
  }

  [Fact]
  public void AdStatsGiveTheScriptsMetricsPerDayOfTheLastWeekUnlessMetricsAreGiven() {
    // With no inputs the select gives seven day rows from the script's default metrics and
    // placement, and each row's EndTime is the next row's StartTime.
    ItemList<ResultItem> stats = Query("AdStats");
    ResultItem first = stats.ItemAt(0), last = stats.ItemAt(6);
    Assert.Equal(new[] { "7", "6", "12", "12", "ALL_ON_TWITTER" }, new[] { stats.Size().ToString(), first.GetValue("id_data_metrics_impressions"), first.GetValue("id_data_metrics_engagements"), last.GetValue("id_data_metrics_impressions"), first.GetValue("Placement") });
    Assert.Equal(first.GetValue("EndTime"), stats.ItemAt(1).GetValue("StartTime"));
    // Given metrics and a two-day window, two rows come back holding only that metric.
    ItemList<ResultItem> clicks = Query("AdStats", 0, "Metrics", "id_data_metrics_clicks", "StartTime", "2026-01-01T00:00:00Z", "EndTime", "2026-01-03T00:00:00Z");
    Assert.Equal(new[] { "2", "18" }, new[] { clicks.Size().ToString(), clicks.ItemAt(0).GetValue("id_data_metrics_clicks") });
    string ids = "";
    // Builds the list 'c1','c2',...,'c40' that goes in parentheses as EntityId; one row comes back
    // per id in list order, so row 20 is c21 and row 39 is c40.
    for (int i = 1; i <= 40; i++) ids += (i > 1 ? "," : "") + "'c" + i + "'";
    ItemList<ResultItem> campaigns = Query("AdStats", 0, "Entity", "CAMPAIGN", "EntityId", "(" + ids + ")", "Granularity", "TOTAL");
    Assert.Equal(new[] { "40", "c21", "c40" }, new[] { campaigns.Size().ToString(), campaigns.ItemAt(20).GetValue("EntityId"), campaigns.ItemAt(39).GetValue("EntityId") });
  }

  /// <summary>The values of one column, each followed by a space.</summary>
  internal static string Column(ItemList<ResultItem> rows, string name) {
    string values = "";
    // A null value adds only the space, since concatenating null in C# gives an empty string.
    foreach (ResultItem row in rows) values += row.GetValue(name) + " ";
    return values;
  }

  [Fact]
  public void TheMetadataCacheClearEmptiesTheChainsCache() {
    EvdeFen.Sql.IDataAccess chain = TwitterOperationFactory.CreateDataAccess(EvdeFen.Sql.DataAccessOptions.EnhancedQuery);
    // The reused chain keeps returning the old list after a message is sent through another chain,
    // until Sys_ClearMetadataCache.rsb, which returns no rows, empties its cache; then the new
    // message's id comes first.
    string before = Column(Query(chain, "DirectMessages", 0), "ID");
    string sent = Query("DirectMessages", 1, "Recipient_ID", "7", "Text", "cached?").ItemAt(0).GetValue("ID");
    try {
      Assert.Equal(before, Column(Query(chain, "DirectMessages", 0), "ID"));
      Assert.Equal(0, Query(chain, "Sys_ClearMetadataCache.rsb", 0).Size());
      Assert.Equal(sent + " " + before, Column(Query(chain, "DirectMessages", 0), "ID"));
    } finally {
      // Deleting the sent message in finally leaves the shared message list as it was for later
      // tests, even when an assertion fails.
      Query("DirectMessages", 3, "ID", sent);
    }
  }

  [Fact]
  public void ASelectReturnsEveryPageInOrder() {
    string pages = "";
    // Walks the pages through the procedure from an empty token, taking each page's last row's
    // nextpage until it is 0; the chain's select must return the same ids in the same order in one
    // result.
    for (string next = ""; next != "0"; ) {
      ItemList<ResultItem> page = ProcedureTests.Run(new ListDirectMessages(), "nextpagetoken", next);
      pages += Column(page, "id");
      next = page.ItemAt(page.Size() - 1).GetValue("nextpage");
    }
    Assert.Equal(pages, Column(Query("DirectMessages"), "ID"));
    Assert.StartsWith("7 6 5 4 3 2 ", pages);
    Assert.Equal("a3-campaigns-1 a3-campaigns-2 a3-campaigns-3 a3-campaigns-4 ", Column(Query("AdCampaigns", 0, "AccountId", "a3"), "Id"));
    // rows@next 2 skips the first two rows of the select; limit 3 on Followers sets only the page
    // size, so all seven rows still come back.
    Assert.Equal("a3-campaigns-3 a3-campaigns-4 ", Column(Query("AdCampaigns", 0, "AccountId", "a3", "rows@next", "2"), "Id"));
    Assert.Equal(7, Query("Followers", 0, "Screen_Name", "bob", "limit", "3").Size());
  }

  [Fact]
  public void TheAppSignInGoesThroughTheBrowserAndTheCallback() {
    string pages = Path.GetTempFileName();
    // The test reads the page text shown after sign-in from the file named by BROWSER_PAGES.
    Environment.SetEnvironmentVariable("BROWSER_PAGES", pages);
    ResultItem token = Query("GetOAuthAccessToken.rsb", 0, "CallbackURL", "http://localhost:" + ApiStub.FreePort() + "/").ItemAt(0);
    Assert.Matches("^access-req-\\d+$", token.GetValue("OAuthAccessToken"));
    Assert.Equal("Twitter Authorization Successful!", File.ReadAllText(pages).Trim());
    // With BROWSER_CANCEL set, the sign-in fails with the failure page's text as message; finally
    // clears the process-wide variable so later sign-ins go through.
    Environment.SetEnvironmentVariable("BROWSER_CANCEL", "1");
    try {
      ConnectorException denied = Assert.Throws<ConnectorException>(() => Query("GetOAuthAccessToken.rsb", 0, "CallbackURL", "http://localhost:" + ApiStub.FreePort() + "/"));
      Assert.Equal("Twitter Authorization Failed!", denied.Message);
    } finally {
      Environment.SetEnvironmentVariable("BROWSER_CANCEL", null);
    }
  }

  [Fact]
  public void RequestsGoThroughTheProxyOrTunnelFirewallGiven() {
    string stub = Environment.GetEnvironmentVariable(HttpRequestSender.BaseUrlSetting), port = new Uri(stub).Port.ToString();
    // A name that no resolver knows: only a proxy can carry the request.
    Environment.SetEnvironmentVariable(HttpRequestSender.BaseUrlSetting, "http://api.stand-in.invalid:" + port);
    try {
      // The stub's own port serves both as proxy and as tunnel firewall, and both reach it; a
      // proxy port from FreePort fails with ConnectFailure, and a SOCKS5 firewall pointed at the
      // stub throws.
      Assert.Equal("UTC", Query("AccountSettings", 0, "proxy_server", "127.0.0.1", "proxy_port", port, "proxy_user", "u", "proxy_password", "p").ItemAt(0).GetValue("time_zone_name"));
      Assert.Equal("UTC", Query("AccountSettings", 0, "firewall_type", "TUNNEL", "firewall_server", "127.0.0.1", "firewall_port", port).ItemAt(0).GetValue("time_zone_name"));
      Assert.Contains("ConnectFailure", Assert.Throws<ConnectorException>(() => Query("AccountSettings", 0, "proxy_server", "127.0.0.1", "proxy_port", ApiStub.FreePort().ToString())).Message);
      Assert.Throws<ConnectorException>(() => Query("AccountSettings", 0, "firewall_type", "SOCKS5", "firewall_server", "127.0.0.1", "firewall_port", port));
    } finally {
      // Restores the stub's base URL for the rest of the collection, since the variable is
      // process-wide.
      Environment.SetEnvironmentVariable(HttpRequestSender.BaseUrlSetting, stub);
    }
  }

  [Fact]
  public void EachRequestAndItsReplyAreRecorded() {
    string record = Path.GetTempFileName();
    // recordtofile writes the request line, then blank lines, then the reply's status line and
    // JSON body, in the order the pattern spells out.
    Query("AccountSettings", 0, "recordtofile", record);
    Assert.Matches("^GET http://[^ ]+/api/1.1/account/settings.json\r\n\r\n\r\n200 OK\r\n\\{.*\"time_zone\"", File.ReadAllText(record));
  }

  [Fact]
  public void ProceduresHandOnTheOutputsTheirScriptsMap() {
    string image = Path.GetTempFileName() + ".png";
    File.WriteAllBytes(image, new byte[10]);
    // Procedure outputs come back under the script's names: MediaId#1 for the upload, and
    // OAuthAccessToken, OAuthAccessTokenSecret and ExpiresIn, here -1, for the token.
    Assert.NotEmpty(Query("UploadMedia.rsb", 0, "MediaFilePath#1", image).ItemAt(0).GetValue("MediaId#1"));
    ResultItem token = Query("GetOAuthAccessToken.rsb", 0, "AuthMode", "WEB", "AuthToken", "req-5", "Verifier", "v").ItemAt(0);
    Assert.Equal(new[] { "access-req-5", "secret-req-5", "-1" }, new[] { token.GetValue("OAuthAccessToken"), token.GetValue("OAuthAccessTokenSecret"), token.GetValue("ExpiresIn") });
    string license = Path.GetTempFileName();
    // The path is deleted first, so the final check shows that the failed procedure left no file
    // there.
    File.Delete(license);
    Assert.Throws<ApiErrorException>(() => Query("Sys_InstallTrialLicense.rsb", 0, "Name", "n", "Email", "e@example.com", "FileLocation", license));
    Assert.False(File.Exists(license));
  }
}
