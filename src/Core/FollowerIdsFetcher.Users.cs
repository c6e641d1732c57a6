/*
 * The rest of FollowerIdsFetcher: after the id page is read, either one row per follower id, or,
 * with lookupusers true, the users of those ids looked up in one request (at most maxuserlookup
 * less resultsreturned of them, and 100 per request).
 */
namespace CodeBuilders {
  using System;

  partial class FollowerIdsFetcher {
    private void LookupUsers(HttpRequestSender sender) {
      if (!StringUtil.ParseBoolean(Context.Ci("lookupusers"), false)) {
        foreach (string id in ids) {
          if (StringUtil.IsNullOrEmpty(id)) continue;
          Context.nC("user_id", id);
          Context.nC("nextpage", nextPage);
          Context.qv();
        }
        return;
      }
      int count = Math.Min(100, StringUtil.ParseInt(Context.Ci("maxuserlookup"), 100) - StringUtil.ParseInt(Context.Ci("resultsreturned"), 0));
      if (count <= 0 || ids.Length == 0 || StringUtil.IsNullOrEmpty(ids[0])) {
        return;
      }
      string[] lookup = new string[Math.Min(count, ids.Length)];
      Array.Copy(ids, lookup, lookup.Length);
      PathMap parameters = new PathMap();
      parameters.Set("user_id", string.Join(",", lookup));
      this.mode = ModeUsers;
      this.SendRequest(sender, "GET", "https://api.twitter.com/1.1/users/lookup.json", parameters);
      GetPagedResults(sender.GetResponseText(), "/json", this);
    }
  }
}
