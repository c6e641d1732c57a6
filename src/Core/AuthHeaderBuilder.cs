/*
 * OAuth for ApiClient: the Authorization header of each request (OAuth 1.0a HMAC-SHA1, or a
 * Bearer token for OAuth 2.0) and the token exchanges that fill the client's token and secret.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace CodeBuilders {
  internal static class AuthHeaderBuilder {
    /// <summary>The Authorization header for a request with the client's token.</summary>
    public static string GetHeader(ApiClient client, string method, string url) {
      if (client.GetOAuthVersion() == "2.0") return "Bearer " + client.GetToken();
      return OAuth1(client, method, url, client.GetToken(), client.GetTokenSecret(), null);
    }

    /// <summary>xAuth: exchanges the client's user/password post data for an access token.</summary>
    public static void ExchangeCredentials(ApiClient client, ResultBuilder context, bool store) {
      ParameterCollection reply = Exchange(client, context, client.GetAccessTokenUrl(), "", "", null, client.GetPostData());
      if (store) Keep(client, reply);
    }

    /// <summary>Gets an access token: OAuth 2.0 client credentials; in mode 1 (APP) a request
    /// token, the user's authorization and its verifier; in mode 0 (WEB) xAuth post data, or the
    /// request token and verifier the client holds.</summary>
    public static void Authorize(ApiClient client, ResultBuilder context, bool store, int mode) {
      if (client.GetOAuthVersion() == "2.0") {
        string credentials = TwitterOperationBase.UrlEncode(client.GetClientId()) + ":" + TwitterOperationBase.UrlEncode(client.GetClientSecret());
        string grantType = (string)client.GetTokenCollection().Get("grant_type");
        HttpRequestSender sender = new HttpRequestSender(context.GetInputs());
        sender.SetAuthorization("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(credentials)));
        sender.SetBody("grant_type=" + TwitterOperationBase.UrlEncode(grantType));
        string text = Send(client, sender, client.GetAccessTokenUrl());
        AggregateQuery reader = new AggregateQuery(context);
        reader.Load(text, "/json");
        client.SetToken(reader.GetRows().ItemAt(0).GetValue("access_token"));
        client.SetGrantType(grantType);
        return;
      }
      if (mode == 1) {
        Callback(client, context, RequestToken(client, context));
      } else if (!string.IsNullOrEmpty(client.GetPostData())) {
        ExchangeCredentials(client, context, store);
        return;
      }
      ParameterCollection verifier = new ParameterCollection();
      verifier.Set("oauth_verifier", client.GetVerifier());
      ParameterCollection reply = Exchange(client, context, client.GetAccessTokenUrl(), client.GetToken(), client.GetTokenSecret(), verifier, "");
      if (store) Keep(client, reply);
    }

    /// <summary>Hands the authorization URL to the user's browser through the system's URL opener
    /// and takes the token and verifier from the request the browser then makes to the callback
    /// URL, answered with the success message, or with the failure message when the user denied
    /// the authorization.</summary>
    private static void Callback(ApiClient client, ResultBuilder context, string url) {
      using (HttpListener listener = new HttpListener()) {
        listener.Prefixes.Add(new Uri(client.GetCallbackUrl()).GetLeftPart(UriPartial.Authority) + "/");
        listener.Start();
        bool unix = Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX;
        url = HttpRequestSender.Target(url);
        Process.Start(unix ? new ProcessStartInfo("xdg-open", "\"" + url + "\"") { UseShellExecute = false } : new ProcessStartInfo(url) { UseShellExecute = true });
        IAsyncResult waiting = listener.BeginGetContext(null, null);
        int seconds = StringUtil.ParseInt(context.GetInput("timeout"), 60);
        if (!waiting.AsyncWaitHandle.WaitOne(seconds > 0 ? seconds * 1000 : Timeout.Infinite)) {
          throw new ConnectorException("No authorization reached " + client.GetCallbackUrl() + ".");
        }
        HttpListenerContext redirect = listener.EndGetContext(waiting);
        string verifier = redirect.Request.QueryString["oauth_verifier"];
        byte[] page = Encoding.UTF8.GetBytes(string.IsNullOrEmpty(verifier) ? client.GetAuthFailureMessage() : client.GetAuthSuccessMessage());
        redirect.Response.ContentType = "text/plain; charset=utf-8";
        redirect.Response.OutputStream.Write(page, 0, page.Length);
        redirect.Response.Close();
        if (string.IsNullOrEmpty(verifier)) throw new ConnectorException(client.GetAuthFailureMessage());
        client.SetToken(redirect.Request.QueryString["oauth_token"]);
        client.SetVerifier(verifier);
      }
    }

    /// <summary>Gets a request token for the client's callback URL into the client's token and
    /// secret; returns the URL where the user authorizes it.</summary>
    public static string RequestToken(ApiClient client, ResultBuilder context) {
      ParameterCollection extra = new ParameterCollection();
      extra.Set("oauth_callback", client.GetCallbackUrl());
      Keep(client, Exchange(client, context, client.GetRequestTokenUrl(), "", "", extra, ""));
      return client.GetAuthorizationUrl() + "?oauth_token=" + TwitterOperationBase.UrlEncode(client.GetToken());
    }

    private static void Keep(ApiClient client, ParameterCollection reply) {
      client.SetToken((string)reply.Get("oauth_token"));
      client.SetTokenSecret((string)reply.Get("oauth_token_secret"));
    }

    private static ParameterCollection Exchange(ApiClient client, ResultBuilder context, string url, string token, string secret, ParameterCollection extra, string form) {
      HttpRequestSender sender = new HttpRequestSender(context.GetInputs());
      sender.SetBody(form);
      sender.SetAuthorization(OAuth1(client, "POST", url + (form.Length > 0 ? "?" + form : ""), token, secret, extra));
      return Form(Send(client, sender, url));
    }

    private static string Send(ApiClient client, HttpRequestSender sender, string url) {
      sender.Settings = client;
      try {
        sender.Post(url);
      } catch (XmlStreamException error) {
        client.SetLastResponse(sender.GetResponseText());
        throw new ApiErrorException(error.Code, error.Message);
      }
      client.SetLastResponse(sender.GetResponseText());
      return sender.GetResponseText();
    }

    private static ParameterCollection Form(string text) {
      ParameterCollection values = new ParameterCollection();
      foreach (string pair in text.Split('&')) {
        int equals = pair.IndexOf('=');
        if (equals > 0) values.Set(pair.Substring(0, equals), StringUtil.DecodeToken(pair.Substring(equals + 1)));
      }
      return values;
    }

    /// <summary>OAuth 1.0a: signs the method, the URL without query, and the sorted oauth, query
    /// and form parameters with the client secret and token secret.</summary>
    public static string OAuth1(ApiClient client, string method, string url, string token, string secret, ParameterCollection extra) {
      SortedDictionary<string, string> oauth = new SortedDictionary<string, string>(StringComparer.Ordinal);
      oauth["oauth_consumer_key"] = client.GetClientId();
      oauth["oauth_nonce"] = StringUtil.ValueOrDefault(client.GetNonce(), Guid.NewGuid().ToString("N"));
      oauth["oauth_signature_method"] = "HMAC-SHA1";
      oauth["oauth_timestamp"] = StringUtil.ValueOrDefault(client.GetTimestamp(), DateValue.Now().ToUnixTime().ToString());
      oauth["oauth_version"] = "1.0";
      if (!string.IsNullOrEmpty(token)) oauth["oauth_token"] = token;
      if (extra != null) foreach (System.Collections.DictionaryEntry entry in extra) oauth[(string)entry.Key] = (string)entry.Value;
      List<string> pairs = new List<string>();
      foreach (KeyValuePair<string, string> entry in oauth) pairs.Add(TwitterOperationBase.UrlEncode(entry.Key) + "=" + TwitterOperationBase.UrlEncode(entry.Value));
      int question = url.IndexOf('?');
      string query = question < 0 ? "" : url.Substring(question + 1);
      if (method == "POST" && client.GetContentType() == "application/x-www-form-urlencoded" && !string.IsNullOrEmpty(client.GetPostData())) {
        query += (query.Length > 0 ? "&" : "") + client.GetPostData();
      }
      foreach (string pair in query.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries)) {
        int equals = pair.IndexOf('=');
        string name = equals < 0 ? pair : pair.Substring(0, equals);
        string value = equals < 0 ? "" : pair.Substring(equals + 1);
        pairs.Add(TwitterOperationBase.UrlEncode(StringUtil.DecodeToken(name)) + "=" + TwitterOperationBase.UrlEncode(StringUtil.DecodeToken(value)));
      }
      pairs.Sort(StringComparer.Ordinal);
      string baseString = method + "&" + TwitterOperationBase.UrlEncode(question < 0 ? url : url.Substring(0, question)) + "&" + TwitterOperationBase.UrlEncode(string.Join("&", pairs.ToArray()));
      string key = TwitterOperationBase.UrlEncode(client.GetClientSecret()) + "&" + TwitterOperationBase.UrlEncode(secret ?? "");
      using (HMACSHA1 hmac = new HMACSHA1(Encoding.ASCII.GetBytes(key))) {
        oauth["oauth_signature"] = Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(baseString)));
      }
      List<string> header = new List<string>();
      foreach (KeyValuePair<string, string> entry in oauth) header.Add(TwitterOperationBase.UrlEncode(entry.Key) + "=\"" + TwitterOperationBase.UrlEncode(entry.Value) + "\"");
      return "OAuth " + string.Join(", ", header.ToArray());
    }
  }
}
