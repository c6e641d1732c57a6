/*
 * The component's HTTP client: one request at a time with a body, a content type and an
 * Authorization header; keeps the status, reply headers and reply text of the last request. A
 * reply of 400 or more raises XmlStreamException after the reply has been read.
 * The environment variable CONNECTOR_API_BASE_URL (for example http://127.0.0.1:8765) sends every
 * request for a *.twitter.com host there instead, as BASE/<host's first label>/<path>.
 * The settings of the client whose request it is choose the proxy (or a TUNNEL firewall), the one
 * server certificate accepted, and the file each request and its reply are appended to.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;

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

    /// <summary>The proxy, firewall, certificate and record file settings of the request's client.</summary>
    public ConnectionSettings Settings;

    /// <summary>Reads the timeout input (seconds; 0 waits without limit).</summary>
    public HttpRequestSender(ResultItem inputs) {
      timeoutSeconds = StringUtil.ParseInt(inputs.GetValue("timeout"), 60);
    }

    public bool IsClosed() {
      return closed;
    }

    public void Close() {
      closed = true;
    }

    public string GetResponseText() {
      return responseText;
    }

    /// <summary>Sets a request option; ContentType is the content type used when SetContentType gives none.</summary>
    public void SetOption(string name, object value) {
      options.Set(name, value);
    }

    public ParameterCollection GetOptions() {
      return options;
    }

    /// <summary>The request body as text, empty when there is none.</summary>
    public string GetBody() {
      return body == null ? "" : Encoding.UTF8.GetString(body);
    }

    public void SetBody(string text) {
      SetBodyBytes(text == null ? null : Encoding.UTF8.GetBytes(text));
    }

    public void SetBodyBytes(byte[] bytes) {
      body = bytes;
      contentType = null;
    }

    public void SetContentType(string value) {
      contentType = value;
    }

    public void SetAuthorization(string authorizationHeader) {
      authorization = authorizationHeader;
    }

    public void Get(string url) {
      Send("GET", url);
    }

    public void Post(string url) {
      Send("POST", url);
    }

    public void Delete(string url) {
      Send("DELETE", url);
    }

    public int GetStatus() {
      return status;
    }

    /// <summary>The reply headers of the last request, by lower-case name.</summary>
    public ParameterCollection GetResponseHeaders() {
      return responseHeaders;
    }

    /// <summary>The URL as sent: a *.twitter.com URL is pointed at the configured base.</summary>
    public static string Target(string url) {
      string baseUrl = Environment.GetEnvironmentVariable(BaseUrlSetting);
      Uri uri = new Uri(url);
      if (string.IsNullOrEmpty(baseUrl) || !uri.Host.EndsWith("twitter.com")) return url;
      return baseUrl.TrimEnd('/') + "/" + uri.Host.Split('.')[0] + uri.PathAndQuery;
    }

    /// <summary>proxy_auto TRUE takes the system's proxy; else proxy_server, or a TUNNEL firewall,
    /// is the HTTP proxy. A given sslcert is the one server certificate accepted.</summary>
    private void Apply(HttpWebRequest request) {
      if (StringUtil.ParseBoolean(Settings.GetProxyAuto(), false)) {
        request.Proxy = WebRequest.GetSystemWebProxy();
      } else if (!StringUtil.IsNullOrEmpty(Settings.GetProxyServer())) {
        request.Proxy = Proxy(Settings.GetProxyServer(), Settings.GetProxyPort(), Settings.GetProxyUser(), Settings.GetProxyPassword());
      } else if (StringUtil.EqualsIgnoreCase(Settings.GetFirewallType(), "TUNNEL") && !StringUtil.IsNullOrEmpty(Settings.GetFirewallServer())) {
        request.Proxy = Proxy(Settings.GetFirewallServer(), Settings.GetFirewallPort(), Settings.GetFirewallUser(), Settings.GetFirewallPassword());
      }
      string certificate = Settings.GetSslCert();
      if (!StringUtil.IsNullOrEmpty(certificate)) {
        request.ServerCertificateValidationCallback = (sender, server, chain, errors) => Accepts(certificate, server);
      }
    }

    private static WebProxy Proxy(string server, string port, string user, string password) {
      WebProxy proxy = new WebProxy(server, StringUtil.ParseInt(port, 80));
      if (!StringUtil.IsNullOrEmpty(user)) proxy.Credentials = new NetworkCredential(user, password);
      return proxy;
    }

    /// <summary>True when the server's certificate is the one given: a PEM certificate or a file
    /// holding one, its public key (PEM, base64 or hex), or its MD5 or SHA-1 thumbprint.</summary>
    private static bool Accepts(string expected, X509Certificate server) {
      if (File.Exists(expected)) expected = File.ReadAllText(expected);
      string text = Regex.Replace(expected, "-----[^-]+-----|\\s", "");
      string hex = text.Replace(":", "").ToUpperInvariant();
      byte[] raw = server.GetRawCertData(), key = server.GetPublicKey();
      using (MD5 md5 = MD5.Create()) {
        if (hex == server.GetCertHashString() || hex == BitConverter.ToString(md5.ComputeHash(raw)).Replace("-", "") || hex == server.GetPublicKeyString()) return true;
      }
      byte[] given;
      try {
        given = Convert.FromBase64String(text);
      } catch (FormatException) {
        return false;
      }
      // A PEM public key holds the key itself after its algorithm.
      string encoded = Convert.ToBase64String(given);
      return encoded == Convert.ToBase64String(raw) || (given.Length >= key.Length && Convert.ToBase64String(given, given.Length - key.Length, key.Length) == Convert.ToBase64String(key));
    }

    private void Send(string method, string url) {
      HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Target(url));
      request.Method = method;
      request.Timeout = timeoutSeconds > 0 ? timeoutSeconds * 1000 : System.Threading.Timeout.Infinite;
      if (!string.IsNullOrEmpty(authorization)) request.Headers[HttpRequestHeader.Authorization] = authorization;
      if (Settings != null) Apply(request);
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
        if (Settings != null && !string.IsNullOrEmpty(Settings.GetRecordToFile())) {
          File.AppendAllText(Settings.GetRecordToFile(), method + " " + request.RequestUri + "\r\n" + GetBody() + "\r\n\r\n" + status + " " + response.StatusDescription + "\r\n" + responseText + "\r\n\r\n");
        }
        if (status >= 400) {
          throw new XmlStreamException(status.ToString(), status + " " + response.StatusDescription + ": " + responseText);
        }
      }
    }
  }
}
