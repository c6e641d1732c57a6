/*
 * Runs select queries through a new chain per call against the shared stub's fixed data, checking
 * how each table's inputs filter, page and map rows, and which missing inputs make a query fail.
 * The one test that posts a tweet deletes it again in a finally block, so the shared timeline
 * stays as the other tests expect.
 */
using CodeBuilders;
using Xunit;

/// <summary>The read operations of the table and procedure scripts, run through the chain.</summary>
[Collection("api")]
public class ReadOperationTests {
  private static ItemList<ResultItem> Query(string table, params string[] inputs) {
    return DataAccessTests.Query(table, 0, inputs);
  }

  [Fact]
  public void TweetsComeFromTheTimelineSearchUserListMentionsRetweetsAndLikes() {
    // The timeline lists six ids newest first; a search row also carries its SearchTerms input,
    // and the author filter, the list id and the id bounds each narrow the result.
    Assert.Equal("106 105 104 103 102 101 ", DataAccessTests.Column(Query("Tweets"), "ID"));
    ResultItem found = Query("Tweets", "SearchTerms", "WORLD").ItemAt(0);
    Assert.Equal(new[] { "104", "#world news for @me", "carol", "WORLD" }, new[] { found.GetValue("ID"), found.GetValue("full_text"), found.GetValue("user_screen_name"), found.GetValue("SearchTerms") });
    Assert.Equal("104 101 ", DataAccessTests.Column(Query("Tweets", "SearchTerms", "world", "DevEnvironment", "dev"), "ID"));
    Assert.Equal("105 101 ", DataAccessTests.Column(Query("Tweets", "From_User_Screen_Name", "alice"), "ID"));
    Assert.Equal("105 102 101 ", DataAccessTests.Column(Query("Tweets", "List_Id", "9"), "ID"));
    // Min_ID excludes its bound and Max_ID includes it: bounds 103 and 105 give 105 and 104.
    Assert.Equal("105 104 ", DataAccessTests.Column(Query("Tweets", "Min_ID", "103", "Max_ID", "105"), "ID"));
    Assert.Equal("104 102 ", DataAccessTests.Column(Query("Mentions"), "ID"));
    Assert.Equal("106 103 ", DataAccessTests.Column(Query("Retweets"), "ID"));
    Assert.Equal("105 102 ", DataAccessTests.Column(Query("Favorites"), "ID"));
    ItemList<ResultItem> page = ProcedureTests.Run(new ListTweets(), "operationname", "twitterStatusHomeTimeline", "limit", "2");
    // Through the procedure with limit 2, only the page's last row carries nextpage, set to that
    // row's id 104.
    Assert.Equal(new[] { null, "104" }, new[] { page.ItemAt(0).GetValue("nextpage"), page.ItemAt(1).GetValue("nextpage") });
  }

  [Fact]
  public void ScriptColumnsReadTheirPathsAndAggregatesAsXmlUnlessJsonIsAsked() {
    // The new tweet is the newest, so Max_ID set to its id returns it first; Hashtags come as
    // repeated XML elements by default and as a JSON array with aggregateformat JSON.
    string id = DataAccessTests.Query("Tweets", 1, "Text", "#one and #two").ItemAt(0).GetValue("ID");
    try {
      ResultItem tweet = Query("Tweets", "Max_ID", id).ItemAt(0);
      Assert.Equal(new[] { "me", "<hashtags><text>one</text></hashtags><hashtags><text>two</text></hashtags>" }, new[] { tweet.GetValue("From_User_Screen_Name"), tweet.GetValue("Hashtags") });
      Assert.Equal("[{\"text\":\"one\"},{\"text\":\"two\"}]", Query("Tweets", "Max_ID", id, "aggregateformat", "JSON").ItemAt(0).GetValue("Hashtags"));
    } finally {
      DataAccessTests.Query("Tweets", 3, "ID", id);
    }
    ResultItem message = Query("DirectMessages").ItemAt(0);
    Assert.Equal("message 7", message.GetValue("Text"));
    // Created_At is thirteen digits and both user ids are digits, joined by single spaces.
    Assert.Matches("^\\d{13} \\d+ \\d+$", message.GetValue("Created_At") + " " + message.GetValue("Sender_Id") + " " + message.GetValue("Recipient_ID"));
    Assert.StartsWith("<trend_location><name>Worldwide</name>", Query("AccountSettings").ItemAt(0).GetValue("Trend_Location"));
  }

  [Fact]
  public void TheStreamGivesTheFilteredTweetsUpToTheLimit() {
    // The stream gives matching tweets in ascending id order, 101 then 104, and limit caps how
    // many are read.
    ItemList<ResultItem> tweets = Query("TweetStream", "Track", "world");
    Assert.Equal("101 104 ", DataAccessTests.Column(tweets, "ID"));
    Assert.Equal("carol", tweets.ItemAt(1).GetValue("From_User_Screen_Name"));
    Assert.Equal(2, Query("TweetStream", "limit", "2").Size());
  }

  [Fact]
  public void UsersAreLookedUpOrSearchedAndNeedOneOfThem() {
    Assert.Equal("alice bob ", DataAccessTests.Column(Query("Users", "Screen_Name", "alice,bob"), "Screen_Name"));
    Assert.Equal("user5 ", DataAccessTests.Column(Query("Users", "ID", "5"), "Screen_Name"));
    Assert.Equal("zed1 zed2 zed3 zed4 zed5 ", DataAccessTests.Column(Query("Users", "SearchTerms", "zed"), "Screen_Name"));
    // Users needs Screen_Name, ID or SearchTerms; a comma-separated Screen_Name returns the users
    // in the given order.
    Assert.Contains("SearchTerms must be specified", Assert.Throws<ConnectorException>(() => Query("Users")).Message);
  }

  [Fact]
  public void FollowingListsTheUsersAUserFollows() {
    Assert.Equal(4, Query("Following", "Screen_Name", "bob").Size());
    // Following and Followers for the same user give different id lists.
    Assert.NotEqual(DataAccessTests.Column(Query("Followers", "Screen_Name", "bob"), "user_id"), DataAccessTests.Column(Query("Following", "Screen_Name", "bob"), "user_id"));
  }

  [Fact]
  public void ListsTheirMembersAndSubscribersAreRead() {
    Assert.Equal("@me/list-6741 @me/list-6742 ", DataAccessTests.Column(Query("Lists"), "Full_Name"));
    Assert.Equal("user1 user2 user3 ", DataAccessTests.Column(Query("Lists", "Member_Screen_Name", "bob"), "user_screen_name"));
    ItemList<ResultItem> members = Query("ListMembers");
    // ListMembers with no inputs returns five members, each carrying the id of its list.
    Assert.Equal(new[] { "5", "alice", "2031945" }, new[] { members.Size().ToString(), members.ItemAt(0).GetValue("Screen_Name"), members.ItemAt(0).GetValue("List_Id") });
    Assert.Equal("user74", Query("ListSubscribers", "List_Id", "7").ItemAt(2).GetValue("Screen_Name"));
  }

  [Fact]
  public void TrendsComeForAWoeIdOrTheClosestPlaceAndNeedOne() {
    ResultItem trend = Query("Trends", "WoeId", "44").ItemAt(1);
    // A trend's ID joins the as-of time and its rank with a vertical bar, and Search_Terms is the
    // topic without its leading #.
    Assert.Equal(new[] { "2026-01-01T00:00:00Z | 2", "#topic2_44", "topic2", "44" }, new[] { trend.GetValue("ID"), trend.GetValue("Topic"), trend.GetValue("Search_Terms"), trend.GetValue("WoeId") });
    Assert.Equal(new[] { "40788", "LD" }, new[] { Query("Trends").ItemAt(0).GetValue("WoeId"), Query("Trends").ItemAt(0).GetValue("CountryCode") });
    // Without WoeId the closest place is used; an empty Latitude counts as not given, so the query
    // fails.
    Assert.Contains("WoeId, or the Latitude and Longitude", Assert.Throws<ConnectorException>(() => Query("Trends", "Latitude", "")).Message);
  }

  [Fact]
  public void PlacesAreFoundAroundAPointOrByQueryAndNeedOne() {
    ItemList<ResultItem> places = Query("GeoSearch.rsb", "Latitude", "1", "Longitude", "2");
    // Coordinates come back with one decimal place; GeoSearch with no inputs fails, and
    // ReverseGeoSearch's error names the missing 'lat'.
    Assert.Equal(new[] { "2", "1.0", "2.0", "neighborhood" }, new[] { places.Size().ToString(), places.ItemAt(0).GetValue("Latitude"), places.ItemAt(0).GetValue("Longitude"), places.ItemAt(0).GetValue("PlaceType") });
    Assert.Equal(3, Query("GeoSearch.rsb", "Query", "Paris", "MaxResults", "3").Size());
    Assert.Contains("the IP or the Query", Assert.Throws<ConnectorException>(() => Query("GeoSearch.rsb")).Message);
    Assert.Equal("city", Query("ReverseGeoSearch.rsb", "Latitude", "1", "Longitude", "2", "Granularity", "city").ItemAt(1).GetValue("PlaceType"));
    Assert.Contains("'lat'", Assert.Throws<ConnectorException>(() => Query("ReverseGeoSearch.rsb", "Longitude", "2")).Message);
  }

  [Fact]
  public void RemainingRequestsComePerEndpointOfEachResource() {
    ItemList<ResultItem> limits = Query("GetRemainingRequests.rsb", "Resources", "users,search");
    // Each resource contributes its show and lookup endpoints, in the order the resources are
    // listed.
    Assert.Equal("/users/show /users/lookup /search/show /search/lookup ", DataAccessTests.Column(limits, "Api_Request"));
    ResultItem first = limits.ItemAt(0);
    // Reset_Time is Reset_Time_Seconds converted by DateValue.FromUnixTime with the flag true.
    Assert.Equal(new[] { "15", DateValue.FromUnixTime(long.Parse(first.GetValue("Reset_Time_Seconds")), true).ToString() }, new[] { first.GetValue("Limit"), first.GetValue("Reset_Time") });
  }

  [Fact]
  public void TheAuthorizationUrlCarriesTheRequestToken() {
    ResultItem url = Query("GetOAuthAuthorizationURL.rsb", "CallbackURL", "http://localhost:1/").ItemAt(0);
    Assert.StartsWith("req-", url.GetValue("AuthToken"));
    // The URL is the authorize endpoint with AuthToken as oauth_token, and AuthKey holds the
    // request token secret.
    Assert.Equal(new[] { "reqsecret", "https://api.twitter.com/oauth/authorize?oauth_token=" + url.GetValue("AuthToken") }, new[] { url.GetValue("AuthKey"), url.GetValue("URL") });
  }
}
