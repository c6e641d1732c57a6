/*
 * Sets up connection options and registers operation types, then provides a shared base class and
 * three operations that call Twitter endpoints. Each operation's Execute stores the procedure
 * context and creates an HttpRequestSender. It then authenticates through
 * InitializeAuthentication, sends a request with SendRequest and hands the response to a paging
 * helper; every paging helper ends in ExecuteMappedQuery, which maps JSON paths to rows. Context
 * and Connection are shared instance state: Context must be set before InitializeAuthentication
 * runs, and InitializeAuthentication must run before SendRequest uses Connection. The audience
 * conversation operation also acts as a row listener, so it can add an account id column to every
 * row it returns.
 */
using System;
using System.Runtime.CompilerServices;

namespace CodeBuilders {
  //INTENT: Configures the connection options and registers the operation types.
  internal class TwitterOperationFactory {
    /// <summary>
    /// OperationTypes is built only in the static constructor, where each upper-case dotted
    /// operation name is paired with the class that implements it.
    /// </summary>
    public static LookupTable<string, Type> OperationTypes, FallbackOperationTypes;
    /// <summary>
    /// Shared by the whole process; the static constructor writes all its settings before any
    /// static member of the class is first used.
    /// </summary>
    public static EvdeFen.Sql.DbOptionBuilder OptionBuilder = new EvdeFen.Sql.DbOptionBuilder();
    /// <summary>
    /// Builds a chain of layers in which each new object wraps the one before it: ConnectionSource,
    /// RequestPipeline and CacheLayer, then an optional RetryLayer, with DataAccess on the outside.
    /// The caller gets only the outermost DataAccess.
    /// </summary>
    public static EvdeFen.Sql.IDataAccess CreateDataAccess( EvdeFen.Sql.DataAccessOptions a ) {
        EvdeFen.Sql.IDataAccess b, c, d, e, f, h;
        // The casts to object force a reference comparison, so an options object that merely
        // equals EnhancedQuery in value still takes the else branch.
        bool i = !(( object )a == ( object )EvdeFen.Sql.DataAccessOptions.EnhancedQuery);
        if (!i) {
            // EnhancedQuery path: five layers, with RetryLayer placed between CacheLayer and
            // DataAccess.
            b = new ConnectionSource( null );
            c = new RequestPipeline( b );
            d = new CacheLayer( c );
            e = new RetryLayer( d );
            f = new DataAccess( e );
            h = f;
        } else {
            // Any other options instance gets the same chain without RetryLayer, so DataAccess
            // wraps CacheLayer directly.
            b = new ConnectionSource( null );
            c = new RequestPipeline( b );
            d = new CacheLayer(c);
            f = new DataAccess( d );
            h = f;
        }
        return h;
    }
    /// <summary>
    /// Runs once, before the first use of any static member, so OptionBuilder is configured and
    /// OperationTypes is filled before CreateDataAccess or a type lookup can see them.
    /// </summary>
    static TwitterOperationFactory() {
      OptionBuilder.Config(EvdeFen.Sql.DbOptions.UseOAuth,"*");
      // Names the same two inputs, user and password, that InitializeAuthentication falls back to
      // when no token pair is given.
      OptionBuilder.Config(EvdeFen.Sql.DbOptions.XAuthProperties,"User,Password");
      OptionBuilder.Config(EvdeFen.Sql.DbOptions.HasEmbeddedOAuthToken,true);
      OptionBuilder.Config(EvdeFen.Sql.DbOptions.NormalizationOptions, EvdeFen.Sql.NormalizationOption.AddToDefaultNormalizations("-CriteriaWithSubQuery"));
      // Two time formats are accepted: a .NET custom pattern made of day name, month name, day,
      // time, offset and year, and a UNIXMILIS entry.
      OptionBuilder.Config(EvdeFen.Sql.DbOptions.TimeColumnFormat, new string[] { "ddd MMM dd HH:mm:ss zzzz yyyy", "UNIXMILIS" });
      OptionBuilder.Config(EvdeFen.Sql.DbOptions.SupportsAccessMultipleIdSelect, true);
      
      // A fresh table is created on every run of the static constructor, and four names are
      // entered into it.
      OperationTypes = new LookupTable<string, Type>();
      OperationTypes.Put("MELMETRO.TWITTERADOOPS.OPERATION",typeof(AdsOperation));
      OperationTypes.Put("MELMETRO.TWITTERADOOPS.GETACCESSTOKEN",typeof(TwitterAuthenticator));
      OperationTypes.Put("MELMETRO.TWITTERADOOPS.TESTCONNECTION",typeof(TestConnectionOperation));
      OperationTypes.Put("MELMETRO.TWITTERADOOPS.DISCONNECT",typeof(DisconnectOperation));
    }
  }

  //INTENT: Contains standard inputs for TwitterOps.
  internal class TwitterOperationBase {

    //INTENT: Gets common column(s).
    protected internal static string CreateDirectMessageOutput( string b ) {
      // Each column name is the prefix b followed by the field name. With b = "dm_" the columns
      // are dm_created_at, dm_id and dm_text; an empty prefix gives the bare names.
      string e = "<output name='"+ b +"created_at' desc='The date the direct message was created.'/>"+
        "<output name='" + b +"id' desc='The id of the direct message.'/>" +
          "<output name='" + b+"text' desc='The text of the direct message.'/>";
      return e;
    }

    //INTENT: Gets common column(s).
    protected internal static string CreateUserOutput( string b ) {
      // Builds one output element per user profile field, and every name starts with the prefix b.
      // With b empty, the names are plain field names such as location, id and screen_name.
      string e = "<output name='" + b +"location' desc='The location of the user.'/>" +
        "<output name='" + b +"description' desc='The description of the user.'/>" +
          "<output name='" + b +"id' desc='The id of the user.'/>" +
        "<output name='" + b +"name' desc='The user name of the user.'/>" +
          "<output name='" + b +"screen_name' desc='The screen name of the user.'/>" +
        "<output name='" + b+"url' desc='A url to the user's website.'/>" +
          "<output name='" + b+"profile_url' desc='A url to the user page on twitter.'/>" +
        "<output name='" + b+"protected' desc='The protection (privacy) flag of the user.'/>" +
          "<output name='" + b +"contributors_enabled' desc='Whether or not the user has contributors enabled.'/>" +
        "<output name='" + b+"created_at' desc='When the users profile was created.'/>" +
          "<output name='" + b +"default_profile' desc='Boolean indicating if the user is using the default profile design/theme.'/>" +
        "<output name='" + b+"default_profile_image' desc='Boolean indicating if the user is using the default Twitter profile image.'/>" +
          "<output name='" + b +"favourites_count' desc='The number of favorites for the user.'/>" +
        "<output name='" + b+"follow_request_sent' desc='If the authenticated user is a protected user, indicates if this user has sent a follow request to the authenticated user.'/>" +
          "<output name='" + b+"followers_count' desc='The number of followers the user has.'/>" +
        "<output name='" + b+"following' desc='Boolean indicating if the authenticated user is following the user.'/>" +
          "<output name='" + b+"friends_count' desc='The number of friends the user has.'/>" +
        "<output name='" + b+"geo_enabled' desc='Boolean indicating if the user has enabled geotagging to be performed on their tweets.'/>" +
          "<output name='" + b+"is_translator' desc='Boolean indicating if the user contributes in translating Twitter in other languages.'/>" +
        "<output name='" + b+"lang' desc='Default language for the user.'/>" +
          "<output name='" + b+"listed_count' desc='The number of lists the user is a member of.'/>" +
        "<output name='" + b+"notifications' desc='Boolean indicating if the authenticated user is set to receive the users tweets as SMS notifications.'/>" +
          "<output name='" + b+"profile_background_color' desc='Background color for the users theme.'/>" +
        "<output name='" + b+"profile_background_image_url' desc='Http url for the users background image in their theme settings.'/>" +
          "<output name='" + b+"profile_background_image_url_https' desc='Https url for the users background image in their theme settings.'/>" +
        "<output name='" + b+"profile_background_tile' desc='Boolean indicating if the user has used the Tile Background checkbox in their theme settings.'/>" +
          "<output name='" + b+"profile_image_url' desc='Http url for the users profile image.'/>" +
        "<output name='" + b+"profile_image_url_https' desc='Https url for the users profile image.'/>" +
          "<output name='" + b+"profile_link_color' desc='Hexadecimal color code for the users links.'/>" +
        "<output name='" + b+"profile_sidebar_border_color' desc='The sidebar border color for the user.'/>" +
          "<output name='" + b+"profile_sidebar_fill_color' desc='The sidebar fill color for the user.'/>" +
        "<output name='" + b+"profile_text_color' desc='The hexadecimal color code for text in the users settings.'/>" +
          "<output name='" + b+"profile_use_background_image' desc='Boolean indicating if the user is using the background image.'/>" +
        "<output name='" + b+"show_all_inline_media' desc='Boolean indicating if the user has enabled viewing all inline media (pictures, videos, etc).'/>" +
          "<output name='" + b+"statuses_count' desc='The number of tweets the user has made.'/>" +
        "<output name='" + b+"time_zone' desc='The time zone of the user.'/>" +
          "<output name='" + b+"utc_offset' desc='UTC offset for the user.'/>" +
            "<output name='" + b+"verified' desc='Boolean inicating if the user has a verified account.'/>";
      return e;
    }

    //INTENT: Gets common columns
    protected internal static string CreateEntityOutput(string b) {
      // Three columns for the entities a tweet can carry (user mentions, hashtags and URLs), named
      // with the prefix b in the same way as the other builders.
      string e = "<output name='" + b+"user_mentions' desc='When include_entities is set to true, Tweet text can potentially mention users.'/><output name='" +
                    b+"hashtags' desc='When include_entities is set to true, Tweet text can potentially mention hashtags.'/><output name='" +
                      b+"urls' desc='When include_entities is set to true, Tweet text can potentially mention URLs.'/>";
      return e;
    }

    //INTENT: Gets common columns
    protected internal static string CreateStatusOutput( string b ) {
      // Status columns follow the same prefix rule. For example, b = "retweeted_" yields
      // retweeted_created_at, retweeted_id and so on.
      string e = "<output name='" + b +"created_at' desc='The date the status message was created.'/>" +
                  "<output name='" + b+"id' desc='The id of the status message.'/>" +
                    "<output name='" + b+"text' desc='The text of the status message.'/>" +
                      "<output name='" + b+"source' desc='The delivery source of the message (txt, web, etc).'/>" +
              "<output name='" + b +"favorited' desc='Boolean indicating if this Tweet has been favorited by the authenticated user.'/>" +
              "<output name='" + b +"retweet_count' desc='The number of times this Tweet has been retweeted.'/>" +
                  "<output name='" + b+"retweeted' desc='Boolean indicating if this Tweet has been retweeted by the authenticated user.'/>" +
                    "<output name='" + b+"truncated' desc='Boolean indicating whether the value of the text parameter was truncated, for example, as a result of a retweet exceeding the 140 character Tweet length. In general, this will be false for new tweets due to the fact that Twitter no longer truncates Tweets that are too long and instead rejects them.'/>" +
                "<output name='" + b +"filter_level' desc='Indicates the maximum value of the filter_level parameter which may be used and still stream this Tweet.'/>" +
                  "<output name='" + b +"possibly_sensitive' desc='This field only surfaces when a tweet contains a link. The meaning of the field doesn't pertain to the tweet content itself, but instead it is an indicator that the URL contained in the tweet may contain content or media identified as sensitive content.'/>" +
                "<output name='" + b +"withheld_copyright' desc='When present and set to true, it indicates that this piece of content has been withheld due to a DMCA complaint.'/>" +
                  "<output name='" + b +"withheld_scope' desc='When present, indicates whether the content being withheld is the status or a user.'/>" +
            "<output name='" + b +"withheld_in_countries' desc='A list of uppercase two-letter country codes this content is withheld from.'/>" +
                  "<output name='" + b +"contributors' desc='An xml collection of user objects (usually only one) indicating users who contributed to the authorship of the tweet, on behalf of the official tweet author.'/>" +
                "<output name='" + b +"coordinates_longitude' desc='The longitude coordinate of this tweet.'/>" +
                  "<output name='" + b +"coordinates_latitude' desc='The latitude coordinate of this tweet.'/>" +
        "<output name='" + b +"coordinate_type' desc='The type of coordinate if applicable.'/>" +
                "<output name='" + b +"current_user_retweet_id' desc='Details the Tweet ID of the authenticated users own retweet (if it exists) of this Tweet.'/>" +
                  "<output name='" + b +"scopes' desc='A set of key-value pairs indicating the intended contextual delivery of the containing Tweet. Currently used by Twitters Promoted Products.'/>" +
                "<output name='" + b +"in_reply_to_screen_name' desc='Represents the screen name of the original author if this Tweet is in reply to another.'/>" +
                  "<output name='" + b +"in_reply_to_status_id' desc='Represents the id of the original status if this Tweet is in reply to another.'/>" +
                    "<output name='" + b +"in_reply_to_user_id' desc='Represents the id of the original author if this Tweet is in reply to another.'/>" +
          "<output name='" + b +"to_user_id' desc='Represents the id of the original author if this Tweet is in reply to another.'/>" +
            "<output name='" + b +"to_user_screen_name' desc='Represents the id of the original author if this Tweet is in reply to another.'/>";
      return e;
    }
    protected internal static string CreatePlaceOutput( string b ) {
      // Place columns, including lat, long and the bounding box pair, each named with prefix b.
      string e = "<output name='" + b +"name' desc='Name of this place.'/><output name='" + b +"country' desc='Country name.'/><output name='" + b +"country_code' desc='Country code'/><output name='" +
                      b+"id' desc='Place id'/><output name='" + b +"full_name' desc='Full name of this place.'/><output name='" + b +"place_type' desc='The type of this place.'/><output name='" +
                        b+"url' desc='A url for additional metadata for this place.'/><output name='" + b +"lat' desc='The latitude of the place.'/><output name='" + b +"long' desc='The longitude of the place.'/><output name='" +
                          b+"attributes' desc='Contains an xml aggregate of variant information about the place.'/><output name='" + b +"bounding_box_coordinates' desc='A bounding box of coordinates which encloses this place.'/><output name='" +
                            b+"bounding_box_type' desc='The type of bounding box used to enclose the coordinate.'/>";
      return e;
    }
    protected internal static string CreateListOutput( string b ) {
      // List columns, named with the prefix b like the other builders.
      string e = "<output name='" + b +"id' desc='The id of the list.'/>" +
                  "<output name='" + b+"name' desc='The name of the list.'/>" +
                    "<output name='" + b+"full_name' desc='The full name of the list.'/>" +
                      "<output name='" + b+"slug' desc='The slug of the list. A slug is a URI safe identifier assigned by Twitter for each list based on the name.'/>" +
                        "<output name='" + b+"description' desc='The description of the lust.'/>" +
                    "<output name='" + b+"subscriber_count' desc='The number of subscribers to the list.'/>" +
                        "<output name='" + b +"member_count' desc='The number of members in the list.'/>" +
                "<output name='" + b+"created_at' desc='When the list was created.'/>" +
                  "<output name='" + b +"following' desc='Boolean indicating if the authenticated user is following the list.'/>" +
                    "<output name='" + b +"mode' desc='The mode of the list. Either public or private.'/>" +
                      "<output name='" + b+"uri' desc='A uri to the list which can be appended to http://twitter.com to navigate to the list.'/>";
      return e;
    }
    protected internal static string CreateSettingsOutput( string b ) {
      // AccountSettingsOperation.GetDescription calls this with an empty prefix, so the columns
      // are ScreenName, Always_Use_Https and so on. The padding spaces come after each closing
      // quote, between attributes, so they never become part of a name.
      string e = "<output name='" + b +
        "ScreenName'                    desc='The screen name of the currently authenticated user.' />"+
          "<output name='" + b +
            "Always_Use_Https'              desc='A boolean indicating if the user has specified in their user settings to always use https urls.'/> "+
              "<output name='" + b +
                "Discoverable_By_Email'         desc='A boolean indicating if the user can be found by email. This is the let others find me by my email address checkbox.'/> "+
                  "<output name='" + b +
                    "Discoverable_By_Mobile'        desc='A boolean indicating if the user can be found by their mobile number.'/> "+
                      "<output name='" + b +
                        "Geo_Enabled'                   desc='A boolean indicating if the user has enabled adding locations to their tweets.'/> "+
                          "<output name='" + b +
                            "Language'                      desc='The default language code for the user. For example: en.'/> "+
                              "<output name='" + b +
                                "Protected'                     desc='A boolean indicating if the user has selected the Protect my Tweets setting.'/> "+
                                  "<output name='" + b +
                                    "Show_All_Inline_Media'         desc='A boolean indicating if the user has enabled all media to be displayed in tweets.'/> "+
                                      "<output name='" + b +
                                        "Sleep_Time_Enabled'            desc='A boolean indicating if the user has selected to turn off updates during certain hours if they have added a Mobile phone to their account.'/> "+
                                          "<output name='" + b +
                                            "Sleep_Time_Start_Time'         desc='The start time for the range when Twitter updates will not be submitted to the users mobile phone.'/> "+
                                              "<output name='" + b +
                                                "Sleep_Time_End_Time'           desc='An ending time for the range when Twitter updates will not be submitted to the users mobile phone.'/> "+
                                                  "<output name='" + b +
                                                    "Time_Zone_Name'                desc='The name of the timezone where the user is located in.'/> "+
                                                      "<output name='" + b +
        "Time_Zone_TZInfo_Name'         desc='A more specific location in the timezone the user is located in.'/> "+
          "<output name='" + b +
            "Time_Zone_Utc_Offset'          desc='The utc offset in seconds from GMT.'/> "+
              "<output name='" + b +
                "Trend_Location'                desc='An xml aggregate of trending locations for the user.'/>";
      return e;
    }

    //INTENT: Reads a string value, removing surrounding quotes.
    protected internal string ReadStringValue( string b, IExpressionEvaluator e ) {
      // The result starts as the four-letter text null, not a null reference. It stays that way
      // when e.CanEvaluate(b) returns false or when any step throws.
      string i = "null";
        string k;
        bool o = !e.CanEvaluate(b);
        if ( !o ) {
        try {
            e.Evaluate( b );
            k = e.GetResult();
            // o is false only when k both starts and ends with a double quote character. Any other
            // text is returned exactly as evaluated.
            o = !k.StartsWith("\"")||!k.EndsWith("\"");
            if ( !o ) {
            // The bounds 1 and Length - 1 sit just inside the quotes. For the five-character text
            // "abc" with its quotes, that is 1 and 4.
            i = StringHelper.Slice( k, 1, (k.Length - 1) );
          } else {
            return k;
          }
        } catch ( Exception ) {
          // A failed evaluation is swallowed, and the method returns the text null rather than
          // passing the exception to the caller.
          i = "null";
        }
      }
      return i;
    }

    //INTENT: Handles determining whether the user has specified a user/password, app only, or oauth token connection
    protected internal void InitializeAuthentication() {
      // All five inputs come from the current Context, so Execute must assign Context before this
      // runs.
      string b = Context.Ci( "token" );
      string e = Context.Ci( "secret_key" );
      string i = Context.Ci( "user" );
      string k = Context.Ci( "password" );
      // m defaults to false. It is computed through ConnectorUtils.ParseBoolean only when IsNullOrEmpty returns false
      // for the use_app_only_authentication input, with false as its second argument.
      bool m=false;
      bool n = ConnectorUtils.IsNullOrEmpty(Context.Ci("use_app_only_authentication"));
      if (!n) {
        m = ConnectorUtils.ParseBoolean( Context.Ci( "use_app_only_authentication" ), false );
      }
      // Connection is assigned before the checks so that AuthHeaderBuilder.ExchangeCredentials receives a client on
      // the user/password path.
      Connection = new ApiClient( Context );
      // With m false, n needs Sr to return false for both token and secret_key. With m true, the
      // expression reduces to Sr returning false for token alone. For example, app-only on with a
      // token but no secret_key still takes the token branch.
      n = (!ConnectorUtils.IsNullOrEmpty( b ) && !ConnectorUtils.IsNullOrEmpty( e ) || m) && ( !ConnectorUtils.IsNullOrEmpty( b ) || !m );
       if ( !n ) {
        // This is the user/password path. It passes only when IsNullOrEmpty returns false for both user and
        // password; otherwise the error below is thrown and no request is made.
        n = !ConnectorUtils.IsNullOrEmpty( i ) && !ConnectorUtils.IsNullOrEmpty( k );
        if ( !n )
      {
        throw ApiErrorFactory.Create( "Core", "Either user/password or oauth access token/secret must be specified.", new object[0] );
      }
 // Runs only on the user/password path, with the Connection just created, the current Context and
 // true.
 AuthHeaderBuilder.ExchangeCredentials( Connection, Context, true );
      } else {
        // Token and app-only path: Connection is replaced with a new ApiClient built from the same
        // Context, and AuthHeaderBuilder is not called.
        Connection = new ApiClient( Context );
      }
    }

    //INTENT: Throws an exception if an input is not specified.
    protected internal void RequireAttribute( string b ) {
      // e is false when Sr accepts the input's value. In that case the error carries the attribute
      // name, so RequireAttribute("token") fails with "The 'token' attribute must be specified."
      bool e = !ConnectorUtils.IsNullOrEmpty( Context.Ci( b ) );
      if ( !e ) {
        string k="Core";
        string m = "The '{0}' attribute must be specified.";
        object[] i = new object[1];
        i[0] = b;
        throw ApiErrorFactory.Create( k, m, i );
      }
    }

    //INTENT: Runs a query with a new request sender, rewrapping a failure as a ConnectorException, and closes the sender.
    protected internal void ExecuteQuery( IProcedureContext b, Action<HttpRequestSender> e ) {
      Context = b;
      HttpRequestSender i = new HttpRequestSender( Context.Ci() );
      try {
        e( i );
      } catch ( Exception k ) {
        throw new ConnectorException( ConnectorUtils.GetErrorMessage( k ) );
      } finally {
        if ( !i.IsClosed() ) {
          i.Close();
        }
      }
    }

        //INTENT: Sends an input, when it is given, as the named request parameter; true when it was given.
    protected internal bool SetParameter( ParameterCollection b, string e, string i ) {
      if ( ConnectorUtils.IsNullOrEmpty( Context.Ci( i ) ) ) {
        return false;
      }
      b.Set( e, Context.Ci( i ) );
      return true;
    }

    //INTENT: Gets the media ids to attach: the mediaid inputs, or the ids of the mediafilepath files uploaded first.
    protected internal string GetMediaIds() {
      string[] b = new string[Context.CH( "mediaid" )];
      for ( int e = 0; e < b.Length; e++ ) {
        b[e] = Context.nw( "mediaid", e );
      }
      if ( b.Length == 0 && Context.CH( "mediafilepath" ) > 0 ) {
        ApiResponse i = Context.ExecuteProcedure( new MediaUploader(), Context.Ci() )[0];
        b = new string[Context.CH( "mediafilepath" )];
        for ( int e = 0; e < b.Length; e++ ) {
          b[e] = i.GetValue( "MediaId#" + ( e + 1 ) );
        }
      }
      return string.Join( ",", b );
    }

    //INTENT: Executes request in a number of common ways.
    protected internal void SendRequest( HttpRequestSender b, string e, string i, ParameterCollection k ) {
      // Connection is null until InitializeAuthentication assigns it, so calling this earlier
      // throws a NullReferenceException.
      Connection.Request( b, e, i, k, Context );
    }

    //INTENT: Handles shared execution of results deserializes next cursor.
    protected internal void GetPage( string b, string e ) {
      // Passes no listener, so rows are not routed to an IResponseListener; the two simple
      // operations page this way.
      GetPagedResults( b, e, null );
    }

    //INTENT: Handles shared execution of results and deserializes next cursor.
    protected internal void GetPagedResults( string b, string e, IResponseListener i ) {
      ParameterCollection k = new ParameterCollection();
      // Pairs the response path /json/next_cursor with the name nextpage; this is the only extra
      // mapping the paging helpers add.
      k.Set( "/json/next_cursor", "nextpage" );
      // false leaves the three extra AggregateQuery switches in ExecuteMappedQuery unset.
      ExecuteMappedQuery( b, e, i, k, false );
    }

    //INTENT: Handles shared execution of results and deserializes next cursor.
    protected internal void GetCursorPages( string b, string e, IResponseListener i, bool k ) {
      // Matches GetPagedResults except that k is passed through, so true turns on the extra
      // switches. AudienceConversationOperation calls it with true.
      ParameterCollection m = new ParameterCollection();
      m.Set( "/json/next_cursor", "nextpage" );
      ExecuteMappedQuery( b, e, i, m, k );
    }

    //INTENT: Handles shared execution of results with the given mappings.
    protected internal void GetMappedResults( string b, string e, IResponseListener i, ParameterCollection k ) {
      // The caller supplies the whole extra mapping collection, and no next_cursor pair is added.
      ExecuteMappedQuery( b, e, i, k, false );
    }

    //INTENT: Executes the aggregate query with the configured xpath mappings.
    protected internal void ExecuteMappedQuery( string b, string e, IResponseListener i, ParameterCollection k, bool m ) {
      // Builds the path-to-name pairs from the context. Entry p of aggregatexpaths gets the root e
      // in front and is paired with entry p of aggregatenames; elementmapxpaths and
      // elementmapnames are paired the same way. For example, e = "/json/data" and an xpath of
      // "/id" give "/json/data/id".
      AggregateQuery n = new AggregateQuery( Context );
      ParameterCollection o = new ParameterCollection();
      int p = 0;
      // The loop bound comes only from the xpath list, and the names list is read at the same
      // indexes, so the two lists must line up entry for entry.
      for ( ; p < Context.CH( "aggregatexpaths" ); p++ ) {
        o.Set( e + Context.nw( "aggregatexpaths", p ), Context.nw( "aggregatenames", p ) );
      }
      ParameterCollection q = new ParameterCollection();
      p = 0;
      for ( ; p < Context.CH( "elementmapxpaths" ); p++ ) {
        q.Set( e + Context.nw( "elementmapxpaths", p ), Context.nw( "elementmapnames", p ) );
      }
      n.SetAggregates( o );
      n.SetElementMaps( q );
      // aggregateformat is passed on only when IsNullOrEmpty returns false for it; otherwise the query keeps
      // its own default.
      bool s = ConnectorUtils.IsNullOrEmpty(Context.Ci("aggregateformat"));
      if (!s) {
        n.SetAggregateFormat(Context.Ci("aggregateformat"));
      }
      n.SetDocumentKind(AggregateQuery.Json);
      // s is set to the opposite of m, so the three calls below run only when m is true, which is
      // the GetCursorPages call with true.
      s = !m;
      if (!s) {
        n.SetAggregate(true);
        n.SetIndexFromZero(true);
        n.SetMetaPrefix(true);
      }
      // i may be null when the query was started through GetPage.
      n.SetListener( i );
      // b is the text the caller took from the sender's GetResponseText method, k the extra mappings such as
      // next_cursor, and e the root path the xpaths were prefixed with.
      n.Run( b, k, e, true );
    }

    //INTENT: Gets an account Id if present, or gets the first in the list for the current account.
    protected internal string ResolveAccountId( IProcedureContext b ) {
      // Uses the accountId input of the passed context when IsNullOrEmpty returns false for it. Otherwise it
      // runs AccountsOperation through b.nS and takes the id of the first result.
      ApiResponse[] e;
      string i;
      bool k = ConnectorUtils.IsNullOrEmpty( b.Ci( "accountId" ) );
      if ( !k ) {
        i = b.Ci("accountId");
      } else {
        e = b.nS( new AccountsOperation(), Context.Ci() );
        // k is true when at least one account came back; an empty result raises an error with code
        // 500 that asks for AccountID.
        k = !(e.Length == 0);
        if ( !k )
     {
        throw ApiErrorFactory.Create( "500", "You must specify the AccountID connection property.", new object[0] );
      }
 // When several accounts exist, only the first is used, so the order of the account list decides
 // which account is queried.
 i = e[0].qk("id");
      }
      return i;
    }

    //INTENT: Encodes strings for OAuth.
    public static string UrlEncode(string b) {
        // Percent-encodes the UTF-8 bytes of b and leaves only ASCII letters, digits and - _ . ~
        // unchanged. A space (byte 32) becomes %20, and é (bytes 195 and 169) becomes %C3%A9. A
        // null b throws from GetBytes.
        byte[] e = null;
        e = System.Text.Encoding.UTF8.GetBytes(b);
        TextBuilder i = new TextBuilder();
        string o;
        int k = 0;
        for (; k < e.Length; k++) {
            byte m = e[k];
            // Casting each byte to char keeps bytes above 127 outside the allowed set, so a
            // multibyte character is escaped one byte at a time.
            char n = ( char )m;
            bool p = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789-_.~".IndexOf(n) < 0;
            if (!p) {
                i.Append(n);
            } else {
                // Base-16 conversion gives lowercase digits without padding. PadLeft turns byte 10
                // from a into 0a, and ToUpper then makes it %0A.
                i.Append("%" + System.Convert.ToString((m > 0 ? m : m + 256), 16).PadLeft(2, '0').ToUpper());
            }
        }
        o = i.ToString();
        return o;
    }

    /// <summary>
    /// Assigned first in each operation's Execute. Authentication, input checks, account lookup and
    /// mapped queries all read from it.
    /// </summary>
    protected internal IProcedureContext Context = null;
    /// <summary>
    /// Assigned by InitializeAuthentication, and null until then.
    /// </summary>
    protected internal ApiClient Connection = null;
    public static string NamespaceDeclaration="<ns prefix=twitter name=http://www.melmetro.com/ns?TwitterOps/v1/>";
    protected internal static string Prefix="twitter";
    public static string UserInputSchema="<input name='user' desc='The user name to authenticate with.' source='twitter_user'/>";
    public static string PasswordInputSchema="<input name='password' style='password' desc='The password to authenticate with.' source='twitter_password' />";
    /// <summary>
    /// Declares every input that InitializeAuthentication reads (user, password,
    /// use_app_only_authentication, token, secret_key) plus the app's consumer key and consumer
    /// secret.
    /// </summary>
    public static string AuthInputSchema="<input name='user' desc='The user name to authenticate with. Either user/password or token/secret_key must be specified.' source='twitter_user'/><input name='password' style='password' desc='The password to authenticate with. Either user/password or token/secret_key must be specified.' source='twitter_password' /><input name='use_app_only_authentication' desc='Boolean determining if you are using app only authentication or not.'  source='twitter_use_app_only_authentication'/><input name='token' desc='The OAuth Access Token. Get from Auth Ops. Either user/password or token/secret_key must be specified.'  source='twitter_token'/><input name='secret_key' desc='The OAuth Access Token Secret. Get from Auth Ops. Either user/password or token/secret_key must be specified.'  source='twitter_secretkey'/><input name='oauth_client_id' desc='The consumer key for your twitter app.'/><input name='oauth_client_secret' desc='The consumer secret key for your twitter app.'/>";
    protected internal static string AuthOutputSchema="<output name='token' desc='The XAuth/OAuth Token.' /><output name='secret_key' desc='The XAuth/OAuth Secret Key.' />";
    /// <summary>
    /// Declares timeout, proxy, firewall, certificate and logging inputs, which
    /// AccountSettingsOperation.GetDescription appends to its own description.
    /// </summary>
    protected internal static string ConnectionInputSchema="<input name='timeout'           desc='The timeout, in seconds, for the operation to complete. Zero (0) means no timeout.' default='60' /><input name='proxy_server'      desc='The IP address or host name of the proxy server used for the request.' source='proxy_server' /><input name='proxy_auto'        desc='Whether or not the proxy should be detected from Windows system settings. This takes precedence over other proxy settings and is not available in Java.' source='proxy_auto' value='TRUE,FALSE' default='FALSE' /><input name='proxy_port'        desc='The port number of the proxy server.' source='proxy_port' /><input name='proxy_user'        desc='The user Id used to authenticate with the proxy server.' source='proxy_user' /><input name='proxy_password'    desc='The password used to authenticate with the proxy server.' source='proxy_password' /><input name='proxy_authscheme'  desc='The authentication scheme of the proxy server.'  values='BASIC,DIGEST,PROPRIETARY,NONE,NTLM,NEGOTIATE' def='BASIC' /><input name='proxy_authtoken'   desc='The proxy authentication token.' /><input name='proxy_ssltype'     desc='The SSL type of the proxy server.'  values='AUTO, ALWAYS, NEVER, TUNNEL' def='AUTO'/><input name='firewall_server'   desc='The IP address or host name of the firewall.' source='firewall_host' /><input name='firewall_port'     desc='The port number of the firewall.' source='firewall_port' /><input name='firewall_user'     desc='The user Id used to authenticate with the firewall.' source='firewall_user' /><input name='firewall_password' desc='The password used to authenticate with the firewall.' source='firewall_password' /><input name='firewall_type'     desc='The type of the firewall.' values='NONE,TUNNEL,SOCKS4,SOCKS5' source='firewall_type' default='NONE'/><input name=sslcert             desc='The SSL certificate to be accepted from the server. Any other certificate will be rejected. This can take the form of a full PEM certificate, the path to a file containing the certificate, the public key, the MD5 thumbprint, or the SHA-1 thumbprint. If not specified any valid certificate will be accepted.' def='TRUSTED'/><input name=internalconfig#     desc='Sets an internal configuration setting.'/><input name='logfile'           desc='The file where exchanged/transferred data is logged.'/><input name='verbosity'      desc='An integer describing the level of logging detail to use.'/>";
  }

  //INTENT: Implementation behind the ACCOUNT view.
  internal class AccountSettingsOperation : TwitterOperationBase,IApiProcedure {

    //INTENT: Handles selecting ACCOUNT requests via TwitterOps.
    public void Execute( IProcedureContext b ) {
      // Context has to be set before QuerySettings because authentication and mapping read it. Any
      // failure is rewrapped as a ConnectorException, and the finally block calls e.Close() whenever
      // e.IsClosed() returns false, after success or failure alike.
      Context = b;
      HttpRequestSender e = new HttpRequestSender( Context.Ci() );
      try {
                try {
          QuerySettings( e );
        } catch ( Exception i ) {
          throw new ConnectorException( ConnectorUtils.GetErrorMessage( i ) );
        }
      }
      finally {
        bool k = e.IsClosed();
        if ( !k ) {
          e.Close();
        }
      }
    }

    //INTENT: Handles selecting ACCOUNT requests via TwitterOps.
    void QuerySettings( HttpRequestSender b ) {
      // The order is required: authenticate, send the GET, then map the response from the /json
      // root so each settings field becomes a column.
      InitializeAuthentication();
      string xv = "https://api.twitter.com/1.1/account/settings.json";
      this.SendRequest( b, "GET", xv, new ParameterCollection() );
      this.GetPage( b.GetResponseText(), "/json" );
    }

    //INTENT: Gets the schema.
    public string GetDescription() {
      // Wraps the auth inputs, connection inputs and unprefixed settings outputs in a single info
      // element, in that order.
      TextBuilder b = new TextBuilder();
      b.Append( "<rsb:info desc='Shows general information about the currently authenticated user.'>" );
      b.Append( TwitterOperationBase.AuthInputSchema );
      b.Append( TwitterOperationBase.ConnectionInputSchema );
      b.Append( TwitterOperationBase.CreateSettingsOutput( "" ) );
      b.Append( "</rsb:info>" );
      string e= b.ToString();
      return e;
    }
  }

  //INTENT: Implementation behind the ACCOUNTS view.
  internal class AccountsOperation : TwitterOperationBase,IApiProcedure {

    //INTENT: Handles selecting ACCOUNTS requests via TwitterOps.
    public void Execute( IProcedureContext b ) {
      // Same pattern as the settings operation; ResolveAccountId also reaches this method through
      // b.nS when no accountId input is given.
      Context = b;
      HttpRequestSender e = new HttpRequestSender( Context.Ci() );
      try {
        try {
          QueryAccounts( e );
        } catch ( Exception i ) {
          throw new ConnectorException( ConnectorUtils.GetErrorMessage( i ) );
        }
      }
      finally {
        bool k = e.IsClosed();
        if ( !k ) {
          e.Close();
        }
      }
    }

    //INTENT: Handles selecting ACCOUNTS requests via TwitterOps.
    void QueryAccounts( HttpRequestSender b ) {
      // Rows are mapped from under /json/data, and ResolveAccountId reads the id field of the
      // first row produced here.
      InitializeAuthentication();
      string xv = "https://ads-api.twitter.com/3/accounts/";
      this.SendRequest( b, "GET", xv, new ParameterCollection() );
      this.GetPage( b.GetResponseText(), "/json/data" );
    }

    //INTENT: Gets the schema.
    public string GetDescription() {
      // The empty description declares no inputs or outputs for this operation.
      string b = "";
      return b;
    }
  }

  //INTENT: Implementation behind the AUDIENCEINTELLIGENCECONVERSATION view.
  internal class AudienceConversationOperation : TwitterOperationBase,IApiProcedure,IResponseListener {
    /// <summary>
    /// Set by LoadCriteria and copied into every row by MapRow.
    /// </summary>
    string accountId;
    /// <summary>
    /// Comes from the required conversationtype input and is sent as conversation_type in the
    /// request body.
    /// </summary>
    string conversationType;

    //INTENT: Handles selecting AUDIENCEINTELLIGENCECONVERSATION requests via TwitterOps.
    public void Execute( IProcedureContext b ) {
      // Same wrap-and-release pattern as the other operations, so a failure in any step below
      // surfaces as a ConnectorException.
      Context = b;
      HttpRequestSender e = new HttpRequestSender( Context.Ci() );
      try {
        try {
          QueryConversations( e );
        } catch ( Exception i ) {
          throw new ConnectorException( ConnectorUtils.GetErrorMessage( i ) );
        }
      }
      finally {
        bool k = e.IsClosed();
        if ( !k ) {
          e.Close();
        }
      }
    }

    //INTENT: Handles selecting AUDIENCEINTELLIGENCECONVERSATION requests via TwitterOps.
    void QueryConversations( HttpRequestSender b ) {
      // The steps run in this order: authenticate, read criteria (which may run
      // AccountsOperation), build the JSON body and give it to the sender through b.SetBody before the
      // POST is sent.
      InitializeAuthentication();
      LoadCriteria();
      string e = BuildRequestBody();
      b.SetBody( e );
      string ny = "https://ads-api.twitter.com/3/accounts/{0}/audience_intelligence/conversations";
      string i;
      string[] k = new string[1];
      k[0] = accountId;
      // k carries the account id into ConnectorUtils.Format for the {0} slot of the template. An id of
      // abc puts accounts/abc/audience_intelligence/conversations in the path.
      i = ConnectorUtils.Format( ny, k );
      this.SendRequest( b, "POST", i, new ParameterCollection() );
      // Passes this as the listener and true for cursor mode, so each result row goes through
      // MapRow and receives the account id.
      GetCursorPages( b.GetResponseText(), "/json/data", this, true );
    }

    //INTENT: Gets the contents of the api request.
    string BuildRequestBody() {
      // The body always holds conversation_type and audience_definition. A targeting_inputs entry
      // is added for each of gender, agebucket and geo that Sr does not reject, in that order,
      // with indexes counted from 0. With gender and geo set and agebucket absent, GENDER goes to
      // [0] and GEO to [1].
      ApiResponse b = Context.Ci();
      JsonBuilder e = new JsonBuilder();
      e.Set("/json/conversation_type", conversationType, OptionSet<PathFormat>.Text );
      e.Set("/json/audience_definition", audienceDefinition, OptionSet<PathFormat>.Text );
      int i = 0;
      string k = b.qk( "gender" );
      string m, n, o;

        bool p = ConnectorUtils.IsNullOrEmpty(k);
        if (!p) {
        AddTargetingInput( e, i++, "GENDER", k );
      }
 m = b.qk( "agebucket" );
      p = ConnectorUtils.IsNullOrEmpty(m);
        if (!p) {
        AddTargetingInput( e, i++, "AGEBUCKET", m );
      }
       n = b.qk( "geo" );
      p = ConnectorUtils.IsNullOrEmpty(n);
        if (!p) {
        // No increment is needed because GEO is the last possible entry.
        AddTargetingInput( e, i, "GEO", n );
      }
      o = e.ToString();
      return o;
    }

    //INTENT: Adds a targeting input to the request body.
    void AddTargetingInput( JsonBuilder b, int e, string i, string k ) {
      // Writes two fields under the same array slot. With e = 1 and i = GEO, this sets
      // /json/targeting_inputs[1]/targeting_type to GEO and targeting_value to k.
      b.Set( "/json/targeting_inputs[" + e + "]/targeting_type", i, OptionSet<PathFormat>.Text );
      b.Set( "/json/targeting_inputs[" + e + "]/targeting_value", k, OptionSet<PathFormat>.Text );
    }

    //INTENT: Gets required criteria.
    void LoadCriteria() {
      // The account is resolved first, so a missing account fails before conversationtype is
      // checked.
      accountId = ResolveAccountId( Context );
      conversationType = this.GetRequiredValue("conversationtype");
    }

    //INTENT: Gets a required input value.
    string GetRequiredValue( string b ) {
      string e;
                // An input that Sr rejects throws ApiErrorException naming it, for example "A
                // valid non-empty value must be supplied for conversationtype."
                bool i = !ConnectorUtils.IsNullOrEmpty(Context.Ci(b));
        if (!i) {
        throw new ApiErrorException( "", "A valid non-empty value must be supplied for " + b + "." );
      }
            // On success the input is read a second time and that value is returned.
            e = Context.Ci( b );   
        return e;
    }

    //INTENT: Adds the account id to each result row.
    public void MapRow( IProcedureContext b ) {
      // On the first row accountIdColumn is -1, so the accountid column is added and its index
      // cached; later rows reuse that index. Each row gets accountId at that index before b.qv()
      // is called.
      ApiResponse e = b.CA();
            bool i = !(accountIdColumn == -1);
            if (!i) {
        b.nC("accountid", null);
        accountIdColumn = e.qu( "accountid" );
      }
      e.mm( accountIdColumn, accountId );
      b.qv();
    }
    public void Finish( ItemList<ApiResponse> b ) {
    }
    
    //INTENT: Gets the schema.
    public string GetDescription() {
      // Returns null, unlike the empty string that AccountsOperation returns.
      string b = null;
      return b;
    }
    /// <summary>
    /// A fixed value written to audience_definition in every request body.
    /// </summary>
    string audienceDefinition = "TARGETING_CRITERIA";
    /// <summary>
    /// -1 means the accountid column has not been added yet. The instance keeps the index after the
    /// first row.
    /// </summary>
    int accountIdColumn =  -1;
  }
}
