namespace CodeBuilders
{
    using System.Security.Cryptography;

    class ConnectionSettings 
    {
    private ResultBuilder procedureContext;
    private byte[] certificateData;
    private string certificateStore;
    private string certificatePassword;
    private string certificateSubject;
    private string signingKey;

    public string GetCallbackUrl() 
    {
        return this.callbackUrl;
    }

    public void SetCallbackUrl(string value) 
    {
        this.callbackUrl = value ?? "";
    }

    public void SetGrantType(string value) 
    {
        this.grantType = value ?? "";
    }

    /// <summary>The reply text of the last token request, kept for its error details.</summary>
    public string GetLastResponse() 
    {
        return this.lastResponse;
    }

    public void SetLastResponse(string value) 
    {
        this.lastResponse = value ?? "";
    }

    public string GetAccessTokenUrl() 
    {
        return this.accessTokenUrl;
    }

    public void SetAccessTokenUrl(string value) 
    {
        if (value == null) {
            value = "";
        }
        this.accessTokenUrl = value;
    }

    public string GetRequestTokenUrl() 
    {
        return this.requestTokenUrl;
    }

    public void SetRequestTokenUrl(string value) 
    {
        if (value == null) {
            value = "";
        }
        this.requestTokenUrl = value;
    }

    public string GetAuthorizationUrl() 
    {
        return this.authorizationUrl;
    }

    public void SetAuthorizationUrl(string value) 
    {
        if (value == null) {
            value = "";
        }
        this.authorizationUrl = value;
    }

    public string GetVerifier() 
    {
        return this.verifier;
    }

    public void SetVerifier(string value) 
    {
        if (value == null) {
            value = "";
        }
        this.verifier = value;
    }

    public string GetOAuthVersion() 
    {
        return this.oauthVersion;
    }

    public void SetOAuthVersion(string value) 
    {
        if (value == null) {
            value = "1.0";
        }
        this.oauthVersion = value;
    }

    public string GetRealm() 
    {
        return this.realm;
    }

    public string GetNonce() 
    {
        return this.nonce;
    }

    public string GetTimestamp() 
    {
        return this.timestamp;
    }

    public string GetClientId() 
    {
        return this.clientId;
    }

    public void SetClientId(string value) 
    {
        if (value == null) {
            value = "";
        }
        this.clientId = value;
    }

    public string GetClientSecret() 
    {
        return this.clientSecret;
    }

    public void SetClientSecret(string value) 
    {
        if (value == null) {
            value = "";
        }
        this.clientSecret = value;
    }

    public string GetScope() 
    {
        return this.scope;
    }

    public string GetReturnUrl() 
    {
        return this.returnUrl;
    }

    public void SetReturnUrl(string value) 
    {
        if (value == null) {
            value = "";
        }
        this.returnUrl = value;
    }

    public string GetToken() 
    {
        return this.token;
    }

    public void SetToken(string value) 
    {
        if (value == null) {
            value = "";
        }
        this.token = value;
    }

    public string GetTokenSecret() 
    {
        return this.tokenSecret;
    }

    public void SetTokenSecret(string value) 
    {
        if (value == null) {
            value = "";
        }
        this.tokenSecret = value;
    }

    public int GetRetryCount() 
    {
        return this.retryCount;
    }

    public string GetSignatureMethod() 
    {
        return this.signatureMethod;
    }

    public void SetSignatureMethod(string value) 
    {
        if (value == null) {
            value = "";
        }
        this.signatureMethod = value;
    }

    public string GetPostData() 
    {
        return this.postData;
    }

    public void SetPostData(string value) 
    {
        if (value == null) {
            value = "";
        }
        this.postData = value;
    }

    public string GetSessionHandle() 
    {
        return this.sessionHandle;
    }

    public void SetSessionHandle(string value) 
    {
        if (value == null) {
            value = "";
        }
        this.sessionHandle = value;
    }

    public PathMap GetTokenCollection() 
    {
        return this.tokenCollection;
    }

    public void SetTokenCollection(PathMap value) 
    {
        if (value == null) {
            value = new PathMap();
        }
        this.tokenCollection = value;
    }

    public PathMap GetExtraHeaders() 
    {
        return this.extraHeaders;
    }

    public PathMap GetExtraParameters() 
    {
        return this.extraParameters;
    }

    public bool IsQueryAuthentication() 
    {
        return this.queryAuthentication;
    }

    public PathMap GetSignatureParameters() 
    {
        return this.signatureParameters;
    }

    public string GetContentType() 
    {
        return this.contentType;
    }

    public void SetContentType(string value) 
    {
        if (value == null) {
            value = "";
        }
        this.contentType = value;
    }

    public bool IsAutoRefresh() 
    {
        return this.autoRefresh;
    }

    public string GetGrantType() 
    {
        return this.grantType;
    }

    public string GetRefreshToken() 
    {
        return this.refreshToken;
    }

    public PathMap GetTokenParameters() 
    {
        return this.tokenParameters;
    }

    public PathMap GetAuthorizationParameters() 
    {
        return this.authorizationParameters;
    }

    public string GetSignature() 
    {
        return this.signature;
    }

    public string GetAuthorizationCode() 
    {
        return this.authorizationCode;
    }

    public string GetRefreshTokenUrl() 
    {
        return this.refreshTokenUrl;
    }

    public int GetExpiresIn() 
    {
        return this.expiresIn;
    }

    public string GetTokenType() 
    {
        return this.tokenType;
    }

    public int GetTokenTimestamp() 
    {
        return this.tokenTimestamp;
    }

    public string GetState() 
    {
        return this.state;
    }

    public string GetAuthorizationHeader() 
    {
        return this.authorizationHeader;
    }

    public string GetAuthSuccessMessage() 
    {
        return this.authSuccessMessage;
    }

    public void SetAuthSuccessMessage(string value) 
    {
        this.authSuccessMessage = value;
    }

    public string GetAuthFailureMessage() 
    {
        return this.authFailureMessage;
    }

    public void SetAuthFailureMessage(string value) 
    {
        this.authFailureMessage = value;
    }

    public string GetWebAuthUrl() 
    {
        return this.webAuthUrl;
    }

    public string GetAuthScheme() 
    {
        return this.authScheme;
    }

    public void SetAuthScheme(string value) 
    {
        this.authScheme = value;
    }

    public void SetListenPort(int value) 
    {
        this.listenPort = value;
    }

    public string GetUserAgent() 
    {
        return this.userAgent;
    }

    public string GetAcceptHeader() 
    {
        return this.acceptHeader;
    }

    public bool IsVerbose() 
    {
        return this.verbose;
    }

    public int GetTimeout() 
    {
        return this.timeout;
    }

    public string GetSslCert() 
    {
        return this.sslCert;
    }

    public void SetSslCert(string value) 
    {
        this.sslCert = value;
    }

    public string GetFirewallServer() 
    {
        return this.firewallServer;
    }

    public void SetFirewallServer(string value) 
    {
        this.firewallServer = value;
    }

    public string GetFirewallType() 
    {
        return this.firewallType;
    }

    public void SetFirewallType(string value) 
    {
        this.firewallType = value;
    }

    public string GetFirewallUser() 
    {
        return this.firewallUser;
    }

    public void SetFirewallUser(string value) 
    {
        this.firewallUser = value;
    }

    public string GetFirewallPassword() 
    {
        return this.firewallPassword;
    }

    public void SetFirewallPassword(string value) 
    {
        this.firewallPassword = value;
    }

    public string GetFirewallPort() 
    {
        return this.firewallPort;
    }

    public void SetFirewallPort(string value) 
    {
        this.firewallPort = value;
    }

    public string GetProxyAuto() 
    {
        return this.proxyAuto;
    }

    public void SetProxyAuto(string value) 
    {
        this.proxyAuto = value;
    }

    public string GetProxyExtra() 
    {
        return this.proxyExtra;
    }

    public void SetProxyExtra(string value) 
    {
        this.proxyExtra = value;
    }

    public string GetProxySslType() 
    {
        return this.proxySslType;
    }

    public void SetProxySslType(string value) 
    {
        this.proxySslType = value;
    }

    public string GetProxyServer() 
    {
        return this.proxyServer;
    }

    public void SetProxyServer(string value) 
    {
        this.proxyServer = value;
    }

    public string GetProxyUser() 
    {
        return this.proxyUser;
    }

    public void SetProxyUser(string value) 
    {
        this.proxyUser = value;
    }

    public string GetProxyPassword() 
    {
        return this.proxyPassword;
    }

    public void SetProxyPassword(string value) 
    {
        this.proxyPassword = value;
    }

    public string GetProxyPort() 
    {
        return this.proxyPort;
    }

    public void SetProxyPort(string value) 
    {
        this.proxyPort = value;
    }

    public string GetRecordToFile() 
    {
        return this.recordToFile;
    }

    public void SetRecordToFile(string value) 
    {
        this.recordToFile = value;
    }

    public byte[] GetCertificateData() 
    {
        return this.certificateData;
    }

    public string GetCertificateStore() 
    {
        return this.certificateStore;
    }

    public string GetCertificatePassword() 
    {
        return this.certificatePassword;
    }

    public string GetCertificateSubject() 
    {
        return this.certificateSubject;
    }

    public string GetSigningKey() 
    {
        return this.signingKey;
    }

    public ResultBuilder GetProcedureContext() 
    {
        return this.procedureContext;
    }


    private string accessTokenUrl = "";
    private string requestTokenUrl = "";
    private string authorizationUrl = "";
    private string verifier = "";
    private string oauthVersion = "1.0";
    private string realm = "";
    private string nonce = "";
    private string timestamp = "";
    private string clientId = "";
    private string clientSecret = "";
    private string returnUrl = "";
    private string token = "";
    private string tokenSecret = "";
    private bool autoRefresh = false;
    private string grantType = "";
    private string refreshToken = "";
    private string signature = "";
    private string authorizationCode = "";
    private int tokenTimestamp = 0;
    private string tokenType = "";
    private string state = "";
    private string authorizationHeader = "";
    private string refreshTokenUrl = "";
    private int expiresIn = 3600;
    private int retryCount = 0;
    private string signatureMethod = "";
    private string postData = "";
    private PathMap tokenCollection = new PathMap();
    private PathMap extraHeaders = new PathMap();
    private PathMap extraParameters = new PathMap();
    private PathMap tokenParameters = new PathMap();
    private PathMap authorizationParameters = new PathMap();
    private PathMap signatureParameters = new PathMap();
    private string contentType = "";
    private string authSuccessMessage = "OAuth Authorization Successful!";
    private string authFailureMessage = "OAuth Authorization Failed!";
    private string webAuthUrl = "";
    private string authScheme = "";
    private string userAgent = "";
    private string acceptHeader = "";
    private int listenPort = -1;
    private string scope = "";
    private bool verbose = false;
    private string callbackUrl = "";
    private string sessionHandle = "";
    private int timeout = 120;
    private string sslCert = "";
    private string firewallServer = "";
    private string firewallType = "";
    private string firewallUser = "";
    private string firewallPassword = "";
    private string firewallPort = "";
    private string proxyAuto = "";
    private string proxyExtra = "";
    private string proxySslType = "";
    private string proxyServer = "";
    private string proxyUser = "";
    private string proxyPassword = "";
    private string proxyPort = "";
    private string recordToFile = "";
    private bool queryAuthentication = false;
    private string lastResponse = "";
    }
}
