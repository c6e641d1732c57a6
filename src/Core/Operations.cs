/*
 * The operations TwitterOperationFactory.OperationTypes registers beside TwitterAuthenticator:
 * AdsOperation runs the procedure that a script's operationname input names; TestConnection
 * authenticates and reads the account settings; Disconnect clears the connection's iterator
 * caches.
 */
using System;
using System.Collections.Generic;

namespace CodeBuilders {
  /// <summary>
  /// Runs the procedure that the operationname input names, and passes its rows on as this
  /// procedure's own rows.
  /// </summary>
  internal sealed class AdsOperation : IApiProcedure {
    /// <summary>
    /// Keys match without regard to case, so "twitterauth" finds TwitterAuthenticator. Several
    /// names share one type (ListTweets serves four), and each of them gets the same inputs,
    /// operationname included.
    /// </summary>
    private static readonly Dictionary<string, Type> Procedures = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase) {
      { "twitterAccountSettings", typeof(AccountSettingsOperation) },
      { "twitterAdGetEntity", typeof(ListEntities) },
      { "twitterAdAudienceIntelligenceConversations", typeof(AudienceConversationOperation) },
      { "twitterAdAudienceIntelligenceDemographics", typeof(AudienceDemographics) },
      { "twitterAdAvailableAudiences", typeof(ListAvailableAudiences) },
      { "twitterAdGetDimensionStats", typeof(GetAccountStats) },
      { "twitterAdInsights", typeof(GetAudienceInsights) },
      { "twitterDirectMessageList", typeof(ListDirectMessages) },
      { "twitterDirectMessageGet", typeof(GetDirectMessage) },
      { "twitterDirectMessageDestroy", typeof(DestroyDirectMessage) },
      { "twitterUserFollow", typeof(FollowUser) },
      { "twitterUserFollowers", typeof(FollowerIdsFetcher) },
      { "twitterAuth", typeof(TwitterAuthenticator) },
      { "UploadMedia", typeof(MediaUploader) },
      { "twitterStatusHomeTimeline", typeof(ListTweets) },
      { "twitterStatusMentions", typeof(ListTweets) },
      { "twitterStatusRetweetsOfMe", typeof(ListTweets) },
      { "twitterFavoritesGet", typeof(ListTweets) },
      { "twitterStatusStreaming", typeof(StreamTweets) },
      { "twitterUserLookup", typeof(UserLookup) },
      { "twitterUserFollowing", typeof(FollowerIdsFetcher) },
      { "twitterListAll", typeof(ListLists) },
      { "twitterListMembers", typeof(ListLists) },
      { "twitterListSubscribers", typeof(ListLists) },
      { "twitterTrends", typeof(GetTrends) },
      { "twitterGeoSearch", typeof(SearchPlaces) },
      { "twitterGeoReverseGeocode", typeof(SearchPlaces) },
      { "twitterRateLimitStatus", typeof(GetRateLimitStatus) },
      { "twitterGetUserAuthorizationURL", typeof(GetAuthorizationUrl) },
      { "twitterStatusUpdate", typeof(UpdateTweet) },
      { "twitterStatusDelete", typeof(UpdateTweet) },
      { "twitterFavoritesCreate", typeof(UpdateTweet) },
      { "twitterFavoritesDestroy", typeof(UpdateTweet) },
      { "twitterDirectMessageSend", typeof(SendDirectMessage) },
      { "twitterUserUnfollow", typeof(FollowUser) },
    };

    public void Execute(IProcedureContext context) {
      string name = context.GetInput("operationname");
      Type type;
      // A missing or unlisted name throws an ApiErrorException with code "Operation"; for example
      // "twitterFoo" gives the message "Unknown operation: twitterFoo.".
      if (name == null || !Procedures.TryGetValue(name, out type)) {
        throw ApiErrorFactory.Create("Operation", "Unknown operation: " + name + ".");
      }
      // Each call creates a new instance, so no procedure state carries over between runs; every
      // listed type needs a parameterless constructor or this throws.
      IApiProcedure procedure = (IApiProcedure)Activator.CreateInstance(type);
      // The called procedure gets all of this context's inputs. CopyValues with overwrite true
      // sets only the columns the returned row has, so any other column already in the current row
      // keeps its value in each pushed row.
      foreach (ResultItem row in context.ExecuteProcedure(procedure, context.GetInputs())) {
        StringUtil.CopyValues(row, context.CurrentRow(), true);
        context.PushRow();
      }
    }

    /// <summary>
    /// Returns null, so this procedure gives no description.
    /// </summary>
    public string GetDescription() {
      return null;
    }
  }

  internal sealed class TestConnectionOperation : IApiProcedure {
    public void Execute(IProcedureContext context) {
      // Runs on the caller's own context rather than through ExecuteProcedure, so whatever it
      // writes and pushes goes straight into this context.
      new AccountSettingsOperation().Execute(context);
    }

    public string GetDescription() {
      return null;
    }
  }

  internal sealed class DisconnectOperation : IApiProcedure {
    public void Execute(IProcedureContext context) {
      // The _userconnection input becomes the pY whose iterator caches PageQueryRunner clears.
      rtds.pY connection = new rtds.pY(context.GetInput("_userconnection"));
      PageQueryRunner.ClearConnectionCaches(connection);
    }

    public string GetDescription() {
      return null;
    }
  }
}
