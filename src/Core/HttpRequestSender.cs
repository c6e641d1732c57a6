/*
 * The component's HTTP client: one request at a time with a body, a content type and an
 * Authorization header; keeps the status, reply headers and reply text of the last request. A
 * reply of 400 or more raises XmlStreamException after the reply has been read.
 * The environment variable CONNECTOR_API_BASE_URL (for example http://127.0.0.1:8765) sends every
 * request for a *.twitter.com host there instead, as BASE/<host's first label>/<path>.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace CodeBuilders {
  internal sealed class HttpRequestSender {
    public const string BaseUrlSetting = "CONNECTOR_API_BASE_URL";

    private readonly ParameterCollection options = new ParameterCollection();
    private readonly int timeoutSeconds;
    private byte[] body;
    private string contentType;
    private string authorization;
    private int status;
    private string responseText = "";
    private ParameterCollection responseHeaders = new ParameterCollection();
    private bool closed;

    /// <summary>Reads the timeout input (seconds; 0 waits without limit).</summary>
    public HttpRequestSender(ResultItem inputs) {
      timeoutSeconds = StringUtil.mm(inputs.GetValue("timeout"), 60);
    }

    public bool IsClosed() {
      return closed;
    }

    public bool T() {
      return IsClosed();
    }

    public void Close() {
      closed = true;
    }

    public void M() {
      Close();
    }

    public string GetResponseText() {
      return responseText;
    }

    public string h() {
      return GetResponseText();
    }

    /// <summary>Sets a request option; ContentType is the content type used when W gives none.</summary>
    public void h(string name, object value) {
      options.Set(name, value);
    }

    public ParameterCollection K() {
      return options;
    }

    /// <summary>The request body as text, empty when there is none.</summary>
    public string I() {
      return body == null ? "" : Encoding.UTF8.GetString(body);
    }

    public void SetBody(string text) {
      l(text == null ? null : Encoding.UTF8.GetBytes(text));
    }

    public void V(string text) {
      SetBody(text);
    }

    public void l(byte[] bytes) {
      body = bytes;
      contentType = null;
    }

    public void W(string value) {
      contentType = value;
    }

    public void j(string authorizationHeader) {
      authorization = authorizationHeader;
    }

    public void a(string url) {
      Send("GET", url);
    }

    public void R(string url) {
      Send("POST", url);
    }

    public void M(string url) {
      Send("DELETE", url);
    }

    public int g() {
      return status;
    }

    /// <summary>The reply headers of the last request, by lower-case name.</summary>
    public ParameterCollection Y() {
      return responseHeaders;
    }

    /// <summary>The URL as sent: a *.twitter.com URL is pointed at the configured base.</summary>
    public static string Target(string url) {
      string baseUrl = Environment.GetEnvironmentVariable(BaseUrlSetting);
      Uri uri = new Uri(url);
      if (string.IsNullOrEmpty(baseUrl) || !uri.Host.EndsWith("twitter.com")) return url;
      return baseUrl.TrimEnd('/') + "/" + uri.Host.Split('.')[0] + uri.PathAndQuery;
    }

    private void Send(string method, string url) {
      HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Target(url));
      request.Method = method;
      request.Timeout = timeoutSeconds > 0 ? timeoutSeconds * 1000 : System.Threading.Timeout.Infinite;
      if (!string.IsNullOrEmpty(authorization)) request.Headers[HttpRequestHeader.Authorization] = authorization;
      if (method == "POST") {
        request.ContentType = contentType ?? (string)options.Get("ContentType") ?? "application/x-www-form-urlencoded";
        byte[] bytes = body ?? new byte[0];
        request.ContentLength = bytes.Length;
        using (Stream stream = request.GetRequestStream()) stream.Write(bytes, 0, bytes.Length);
      }
      HttpWebResponse response;
      try {
        response = (HttpWebResponse)request.GetResponse();
      } catch (WebException error) {
        response = error.Response as HttpWebResponse;
        if (response == null) throw new XmlStreamException("HTTP", error.Message);
      }
      using (response) {
        status = (int)response.StatusCode;
        responseHeaders = new ParameterCollection();
        foreach (string name in response.Headers.AllKeys) responseHeaders.Set(name.ToLowerInvariant(), response.Headers[name]);
        using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8)) responseText = reader.ReadToEnd();
        if (status >= 400) {
          throw new XmlStreamException(status.ToString(), status + " " + response.StatusDescription + ": " + responseText);
        }
      }
    }
  }
}
