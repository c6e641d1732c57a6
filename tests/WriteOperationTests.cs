/*
 * Adds and removes rows through the chain with methods 1 and 3, then reads the tables back to
 * check the effect; each test removes what it added, so the shared stub's lists return to what the
 * read tests expect.
 */
using System.IO;
using CodeBuilders;
using Xunit;

/// <summary>The write operations of the table scripts, run through the chain.</summary>
[Collection("api")]
public class WriteOperationTests {
  [Fact]
  public void TweetsArePostedWithMediaRetweetedReadBackAndDeleted() {
    string image = Path.GetTempFileName() + ".png";
    File.WriteAllBytes(image, new byte[10]);
    // A RetweetId posts a retweet whose text starts with RT and the original author, and a media
    // path is uploaded first so the tweet's Media column holds its id as XML.
    ResultItem posted = DataAccessTests.Query("Tweets", 1, "Text", "posted here", "ID", "5").ItemAt(0);
    ResultItem withMedia = DataAccessTests.Query("Tweets", 1, "Text", "a picture", "MediaFilePath#1", image).ItemAt(0);
    ResultItem retweet = DataAccessTests.Query("Tweets", 1, "RetweetId", "105").ItemAt(0);
    Assert.Equal(new[] { "posted here", "RT @alice: Second from alice" }, new[] { posted.GetValue("full_text"), retweet.GetValue("full_text") });
    Assert.Matches("^<media><id_str>\\d+</id_str></media>$", withMedia.GetValue("Media"));
    string ids = posted.GetValue("ID") + " " + withMedia.GetValue("ID") + " " + retweet.GetValue("ID");
    // New tweets list newest first above the older ones; deleting each by ID returns the deleted
    // row, and afterwards the timeline starts again at 106 and 105.
    Assert.Contains(retweet.GetValue("ID") + " " + withMedia.GetValue("ID") + " " + posted.GetValue("ID") + " ", DataAccessTests.Column(DataAccessTests.Query("Tweets"), "ID"));
    foreach (string id in ids.Split(' ')) Assert.Equal(id, DataAccessTests.Query("Tweets", 3, "ID", id).ItemAt(0).GetValue("ID"));
    Assert.StartsWith("106 105 ", DataAccessTests.Column(DataAccessTests.Query("Tweets"), "ID"));
    // MediaId#1 alone is refused, because text is required.
    Assert.Contains("'text' attribute must be specified", Assert.Throws<ConnectorException>(() => DataAccessTests.Query("Tweets", 1, "MediaId#1", "5")).Message);
  }

  [Fact]
  public void LikesShowInFavoritesAndAreTakenBack() {
    // Liking 104 places it in Favorites between 105 and 102, and unliking removes it; each call
    // returns the tweet with Favorited set to match.
    Assert.Equal("true", DataAccessTests.Query("Favorites", 1, "ID", "104").ItemAt(0).GetValue("Favorited"));
    Assert.Equal("105 104 102 ", DataAccessTests.Column(DataAccessTests.Query("Favorites"), "ID"));
    Assert.Equal("false", DataAccessTests.Query("Favorites", 3, "ID", "104").ItemAt(0).GetValue("Favorited"));
    Assert.Equal("105 102 ", DataAccessTests.Column(DataAccessTests.Query("Favorites"), "ID"));
    Assert.Contains("'id' attribute must be specified", Assert.Throws<ConnectorException>(() => DataAccessTests.Query("Favorites", 3)).Message);
  }

  [Fact]
  public void DirectMessagesAreSentListedAndNeedARecipient() {
    // The sent message lists first until it is deleted by its ID; without Recipient_ID, sending
    // fails.
    ResultItem sent = DataAccessTests.Query("DirectMessages", 1, "Recipient_ID", "42", "Text", "hello there").ItemAt(0);
    Assert.Equal(new[] { "42", "hello there" }, new[] { sent.GetValue("Recipient_ID"), sent.GetValue("Text") });
    Assert.Equal("hello there", DataAccessTests.Query("DirectMessages").ItemAt(0).GetValue("Text"));
    DataAccessTests.Query("DirectMessages", 3, "ID", sent.GetValue("ID"));
    Assert.NotEqual(sent.GetValue("ID"), DataAccessTests.Query("DirectMessages").ItemAt(0).GetValue("ID"));
    Assert.Contains("'recipient_id' attribute must be specified", Assert.Throws<ConnectorException>(() => DataAccessTests.Query("DirectMessages", 1, "Text", "x")).Message);
  }

  [Fact]
  public void AnUnfollowedUserLeavesFollowing() {
    // Method 1 follows the user and method 3 unfollows, returning Following false; with no user
    // given, the unfollow fails.
    DataAccessTests.Query("Following", 1, "Screen_Name", "dave");
    Assert.Contains("dave ", DataAccessTests.Column(DataAccessTests.Query("Following"), "Screen_Name"));
    Assert.Equal("false", DataAccessTests.Query("Following", 3, "Screen_Name", "dave").ItemAt(0).GetValue("Following"));
    Assert.DoesNotContain("dave ", DataAccessTests.Column(DataAccessTests.Query("Following"), "Screen_Name"));
    Assert.Contains("user_id or screen_name must be specified", Assert.Throws<ConnectorException>(() => DataAccessTests.Query("Following", 3)).Message);
  }
}
