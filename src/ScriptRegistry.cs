/*
 * Builds a two-level table of script texts once and hands out read-only views of it. The static
 * constructor fills the static scriptSets with one connection set, keyed by an uppercased
 * connection name. That set maps uppercased definition names to the text of each definition.
 * GetForConnection and GetDefault create instances through the private constructor and set each
 * instance's scripts map to the stored set when ContainsKey finds it; otherwise the instance keeps
 * its initial empty map. GetScript, HasScript and GetScriptNames read only that instance map, and
 * GetScript uppercases the requested name before testing it.
 */
namespace CodeBuilders
{
    using System;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Each instance holds one connection's definitions in scripts, and the static scriptSets holds
    /// every set the static constructor built. The constructor is private, so an instance can come
    /// only from GetForConnection or GetDefault. C# runs a static constructor before the first
    /// static member is used, so scriptSets is always filled before any instance exists. Instances
    /// keep no other state, so two registries for the same connection answer the same lookups the
    /// same way.
    /// </summary>
    internal class ScriptRegistry
    {

        /// <summary>
        /// Private, so instances come only from the static factories. The body is empty because the
        /// scripts field initializer has already given the new instance an empty map before this
        /// body runs. GetForConnection may then assign a stored set in its place. Code that adds
        /// another factory must go through this constructor and either keep the empty map or assign
        /// a set; otherwise every lookup on that instance sees no definitions.
        /// </summary>
        private ScriptRegistry() {}

        /// <summary>
        /// The outer map: uppercased connection name to that connection's definition map. It is
        /// private and is written only by the static constructor, which passes one set name to R,
        /// so scriptSets holds a single connection's set. A lookup in GetForConnection for any
        /// other name reports no match, and the caller gets a registry with no definitions.
        /// </summary>
        private static StringMap<string, StringMap<string, string>> scriptSets;

        /// <summary>
        /// Returns the stored text for a definition name such as FAVORITES.RSD, or null when there
        /// is no match. The answer comes from this instance's scripts map alone. A registry made
        /// for an unknown connection therefore answers null to every name, because its map is still
        /// the empty one from the field initializer. The text is handed back exactly as it was
        /// built and is neither parsed nor checked here.
        /// </summary>
        public string GetScript(string name)
        {
            string script = null;
            // Null and empty names skip the lookup and reach the return with script still null.
            // GetScript(null) and GetScript("") both return null and never reach ToUpper, which
            // would throw NullReferenceException on a null reference. A name made only of spaces
            // is not empty, so it is uppercased and looked up like any other name. No key stored
            // by the static constructor consists of spaces, so that lookup finds nothing.
            if (!string.IsNullOrEmpty(name)) {
                // Every key the static constructor stores is an uppercase literal, and uppercasing
                // the request is what lets input in other casings meet that form. For example,
                // "Tweets.rsd" becomes "TWEETS.RSD", the key passed to R for the Tweets
                // definition, and "geoSearch.rsb" becomes "GEOSEARCH.RSB". New keys need the same
                // all-uppercase spelling to match the string this produces. The suffix has to be
                // given as well: "TWEETS" alone is not a stored key.
                var key = name.ToUpper();
                // ContainsKey is tested before V is called with the key. When ContainsKey reports
                // false, V is never reached and script stays null. The same test-then-read order
                // appears in GetForConnection.
                if (scripts.ContainsKey(key)) {
                    script = scripts.Get(key);
                }
            }
            // The method has one exit. script is non-null only when the name was non-empty and the
            // key test passed, and then it holds whatever V returned for that key.
            return script;
        }

        /// <summary>
        /// The per-instance definition map. The initializer runs for every new ScriptRegistry
        /// before the constructor body, so an instance always has a map here, even when
        /// GetForConnection finds no stored set and never assigns this field. For an unknown
        /// connection, this initial empty map is what every GetScript call on that instance looks
        /// in.
        /// </summary>
        private StringMap<string, string> scripts = new StringMap<string, string>();

        /// <summary>
        /// Delegates to GetScript, so the same rules hold. A null or empty name gives false, and
        /// the name is uppercased before the key test, so "users.rsd" and "USERS.RSD" answer alike.
        /// The test is made on the returned text rather than on the key, so true means GetScript
        /// would have handed back non-null text for that same name.
        /// </summary>
        public bool HasScript(string name)
        {
            return this.GetScript(name) != null;
        }

        /// <summary>
        /// Copies the keys of this instance's map into a new string array. Slots are filled in the
        /// order keys.Current() returns the keys, and no sorting is applied. Each name comes back in the
        /// stored uppercase form with its .RSD or .RSB suffix, so it can be passed straight back to
        /// GetScript.
        /// </summary>
        public string[] GetScriptNames()
        {
            var keys = scripts.Keys();
            // The array length is fixed from scripts.Count() before the loop starts. index counts the
            // slots written, one per pass, so every write lands inside the array only while the
            // loop makes no more passes than that length. A registry for an unknown connection
            // reads Count() from its empty initial map.
            var names = new string[scripts.Count()];
            var index = 0;
            // Each pass tests keys.MoveNext() and then takes keys.Current(). The cast to string throws
            // InvalidCastException for any object that is not a string. Every key the static
            // constructor stores is a string literal.
            while (keys.MoveNext()) {
                names[index++] = (string) keys.Current();
            }
            return names;
        }

        /// <summary>
        /// Equivalent to GetForConnection with the same connection literal that the static
        /// constructor uppercases and passes to scriptSets.Put. Both sides go through ToUpper, so the
        /// request reaches the same key the constructor stored. No argument is taken, so callers
        /// that know only the default connection never spell its name.
        /// </summary>
        public static ScriptRegistry GetDefault()
        {
            return GetForConnection("Twitter");
        }

        /// <summary>
        /// Builds a new registry on every call, so two calls with the same name return two separate
        /// instances. Each of them has its scripts field set from the same scriptSets entry. The
        /// name is uppercased before its key test, so any casing of the registered connection
        /// literal matches. Callers that need to tell a known connection from an unknown one can
        /// test HasScript on a name they expect, since an unknown connection still yields a
        /// registry.
        /// </summary>
        public static ScriptRegistry GetForConnection(string name)
        {
            // name must not be null. Unlike GetScript there is no guard here, so ToUpper runs on
            // the argument directly, and a null reference throws NullReferenceException before any
            // registry is created. An empty name uppercases to an empty string, which the
            // constructor never passes to scriptSets.Put, so it yields a registry with no
            // definitions.
            var key = name.ToUpper();
            // The new instance starts with the empty map created by its field initializer. That
            // map stays in place unless the key test below succeeds.
            var registry = new ScriptRegistry();
            // Only a matching connection name leads to the assignment. For an unknown name the
            // registry is still returned, holding its empty map, so this method never returns
            // null. Callers tell the cases apart through GetScript or HasScript returning null or
            // false.
            if (scriptSets.ContainsKey(key)) {
                registry.scripts = scriptSets.Get(key);
            }
            return registry;
        }

        /// <summary>
        /// Runs once, before the first use of GetDefault or GetForConnection, and fills the one
        /// connection set. Every definition follows the same pattern: its text is built up, then
        /// passed with an uppercase name to entries.Put. Twenty-six names end in .RSD; they hold
        /// tables, with an rsb:info block of attr columns and input elements followed by rsb:script
        /// method blocks. The eight names ending in .RSB hold procedures, which list input and
        /// output elements and run a call at the top level.
        /// </summary>
        static ScriptRegistry()
        {
            // The outer map is created here and receives its only entry a few statements later.
            // Nothing else in the type writes to scriptSets, so after this constructor returns,
            // the set of connections is fixed.
            scriptSets = new StringMap<string, StringMap<string, string>>();
            // Holds every definition of this connection. Each later R call in this constructor is
            // made on this same entries variable, with one uppercase name and one script text per
            // call.
            var entries = new StringMap<string, string>();
            // Uppercased to match GetForConnection, which uppercases the requested name before its
            // ContainsKey test. Both sides pass through ToUpper, so the stored key and a request
            // for the same literal end up spelled the same.
            var setName = "Twitter".ToUpper();
            // entries is passed to scriptSets.Put under the set name before any definition is passed
            // to entries.Put. Every definition that follows is added through the same entries
            // variable.
            scriptSets.Put(setName, entries);

            // One builder variable serves every builder-made definition. Each definition starts by
            // assigning a new StringBuilder to it, and its text is taken with ToString just before
            // the text is passed to entries.Put. The verbatim and concatenated definitions further
            // down pass their literal directly and leave sb untouched.
            System.Text.StringBuilder sb = null;
            
            // A new builder per definition is needed. Appending to the previous builder would put
            // every earlier script's text in front of this one, so the text stored for
            // ACCOUNTSETTINGS.RSD would start with whatever had been appended before it, and each
            // later script would grow in the same way.
            sb         = new System.Text.StringBuilder();
            // Pieces are appended with no separator between them, and none contains a line break.
            // Spacing between elements and between attributes therefore comes only from spaces
            // written inside the literals. Dropping the leading spaces from a piece that begins
            // with an attribute would run it into the attribute before it.
            sb.Append("<rsb:script xmlns:rsb=\"http://www.scriptns.example/ns/rsbscript/2\">");
            sb.Append("  <rsb:info title=\"AccountSettings\" description=\"Query account settings about the currently authenticated user.\">");
            // Screen_Name is the only column of AccountSettings marked key, and the only one with
            // a columnsize, 50. All columns here are readonly, and every column other than
            // Screen_Name carries required false. The definition has no input elements, and its
            // only method block is GET, so the table offers a single read of the settings.
            sb.Append("    <attr name=\"Screen_Name\"                 xs:type=\"string\"      readonly=\"true\"      key=\"true\"   columnsize=\"50\"   desc=\"The screen name of the currently authenticated user.\" /> ");
            sb.Append("    <attr name=\"Always_Use_Https\"            xs:type=\"boolean\"     readonly=\"true\"      required=\"false\"     desc=\"A boolean indicating if the user has specified in their user settings to always use HTTPS URLs.\"/> ");
            sb.Append("    <attr name=\"Discoverable_By_Email\"       xs:type=\"boolean\"     readonly=\"true\"      required=\"false\"     desc=\"A boolean indicating if the user can be found by email. This can be enabled in the 'let others find me by my email address' check box.\"/> ");
            sb.Append("    <attr name=\"Discoverable_By_Mobile\"      xs:type=\"boolean\"     readonly=\"true\"      required=\"false\"     desc=\"A boolean indicating if the user can be found by their mobile number.\"/> ");
            sb.Append("    <attr name=\"Geo_Enabled\"                 xs:type=\"boolean\"     readonly=\"true\"      required=\"false\"     desc=\"A boolean indicating if the user has enabled adding locations to their tweets.\"/> ");
            sb.Append("    <attr name=\"Language\"                    xs:type=\"string\"      readonly=\"true\"      required=\"false\"     desc=\"The default language code for the user. For example: en.\"/> ");
            sb.Append("    <attr name=\"Protected\"                   xs:type=\"boolean\"     readonly=\"true\"      required=\"false\"     desc=\"A boolean indicating if the user has selected the Protect My Tweets setting.\"/> ");
            sb.Append("    <attr name=\"Show_All_Inline_Media\"       xs:type=\"boolean\"     readonly=\"true\"      required=\"false\"     desc=\"A boolean indicating if the user has enabled all media to be displayed in tweets.\"/> ");
            // The description of Sleep_Time_Enabled is cut after the word boolean and continues in
            // the next piece. The two pieces must stay adjacent, because the closing quote and the
            // end of the element sit in the second one.
            sb.Append("    <attr name=\"Sleep_Time_Enabled\"          xs:type=\"boolean\"     readonly=\"true\"      required=\"false\"     desc=\"A boolean ");
            sb.Append("indicating if the user has selected to turn off updates during certain hours if they have added a mobile phone to their account.\"/> ");
            sb.Append("    <attr name=\"Sleep_Time_Start_Time\"       xs:type=\"string\"      readonly=\"true\"      required=\"false\"     desc=\"The start time for the range when Twitter updates will not be submitted to the user's mobile phone.\"/> ");
            sb.Append("    <attr name=\"Sleep_Time_End_Time\"         xs:type=\"string\"      readonly=\"true\"      required=\"false\"     desc=\"An ending time for the range when Twitter updates will not be submitted to the user's mobile phone.\"/> ");
            sb.Append("    <attr name=\"Time_Zone_Name\"              xs:type=\"string\"      readonly=\"true\"      required=\"false\"     desc=\"The name of the time zone the user is located in.\"/> ");
            sb.Append("    <attr name=\"Time_Zone_TZInfo_Name\"       xs:type=\"string\"      readonly=\"true\"      required=\"false\"     desc=\"A more specific location for the time zone the user is located in.\"/> ");
            // Time_Zone_Utc_Offset is typed int and described in seconds. An offset five hours
            // behind UTC therefore reads -18000, that is -5 × 3600, and one five and a half hours
            // ahead reads 19800, that is 5.5 × 3600.
            sb.Append("    <attr name=\"Time_Zone_Utc_Offset\"        xs:type=\"int\"         readonly=\"true\"      required=\"false\"     desc=\"The Coordinated Universal Time offset in seconds from GMT.\"/> ");
            // Trend_Location is the only aggregate column in AccountSettings. other:isaggregate
            // marks it, and other:relativexpath gives its path, /trend_location. Its description
            // says the column holds the trending locations as one block of XML rather than a
            // single value.
            sb.Append("    <attr name=\"Trend_Location\"              xs:type=\"string\"      readonly=\"true\"      required=\"false\"     other:isaggregate=\"true\"     other:relativexpath=\"/trend_location\"   desc=\"An XML aggregate of trending locations for the user.\"/> ");
            sb.Append("     ");
            sb.Append("  </rsb:info>");
            sb.Append("  ");
            // The GET block sets operationname before it calls twitteradoOperation, so the name is
            // already set when the call runs. Reversing the two would call the operation before
            // any name was set. The call's output is named out, and the rsb:push inside the call
            // refers to that same name.
            sb.Append("  <rsb:script method=\"GET\">");
            sb.Append("    <rsb:set attr=\"operationname\" value=\"twitterAccountSettings\"/>");
            sb.Append("    ");
            sb.Append("    <rsb:call op=\"twitteradoOperation\" output=\"out\">");
            sb.Append("      <rsb:push item=\"out\"/>");
            sb.Append("    </rsb:call>");
            sb.Append("  </rsb:script>");
            

            sb.Append("  </rsb:script>");
            // Stored under the uppercase form that GetScript produces for any casing of
            // accountsettings.rsd, so a request in mixed case still finds it.
            entries.Put("ACCOUNTSETTINGS.RSD", sb.ToString());
            
            sb         = new System.Text.StringBuilder();
            sb.Append("<rsb:script xmlns:rsb=\"http://www.scriptns.example/ns/rsbscript/2\">");
            // AdAccounts is one of five definitions that share the operation twitterAdGetEntity
            // and an IncludeDeleted input that defaults to false. The others are AdCampaigns,
            // AdFundingInstruments, AdLineItems and AdPromotedTweets. What sets their requests
            // apart is the EntityType value each one sets ahead of its GET block. Their columns
            // differ as well, but that value is the only difference in the script steps.
            sb.Append("  <rsb:info title=\"AdAccounts\" description=\"Retrieve all of the advertising-enabled accounts the authenticating user has access to.\">");
            sb.Append("	");
            sb.Append("    <attr name=\"Id\"             xs:type=\"string\"      key=\"true\"                                                    desc=\"The unique identifier of the ad account.\" /> ");
            sb.Append("    <attr name=\"Name\"                  xs:type=\"string\"                                                             desc=\"The name of the account.\" /> ");
            // other:outputname pairs a column with a second name: ApprovalStatus with
            // Approval_Status, CreatedAt with Created_At. Columns without it, such as Name,
            // Timezone and Salt, carry no second name. ACCEPTED, UNDER_REVIEW and REJECTED appear
            // only in the description, not in a values attribute, so nothing in this text limits
            // the column to them.
            sb.Append("    <attr name=\"ApprovalStatus\"        xs:type=\"string\"                      other:outputname=\"Approval_Status\"     desc=\"Indicates if this account is eligible for promoting. One of the following values: ACCEPTED, UNDER_REVIEW, or REJECTED. \" /> ");
            sb.Append("    <attr name=\"CreatedAt\"             xs:type=\"datetime\"                    other:outputname=\"Created_At\"          desc=\"The time when the account was created.\" /> ");
            sb.Append("    <attr name=\"UpdatedAt\"             xs:type=\"datetime\"                    other:outputname=\"Updated_At\"          desc=\"The time of the last change of the properties of this account.\" /> ");
            sb.Append("    <attr name=\"Timezone\"              xs:type=\"string\"                                                             desc=\"Time zone selected on account setup. Each campaign will run in this timezone.\" /> ");
            sb.Append("    <attr name=\"TimezoneSwitchAt\"      xs:type=\"datetime\"                    other:outputname=\"Timezone_Switch_At\"  desc=\"The time of the last timezone switch.\" /> ");
            sb.Append("    <attr name=\"Deleted\"               xs:type=\"boolean\"                                                            desc=\"Whether the account is deleted.\" /> ");
            sb.Append("    <attr name=\"Salt\"                  xs:type=\"string\"                                                             desc=\"Random string used to uniquely identify an account.\" /> ");
            sb.Append("         ");
            // The word default is split across two pieces: de at the end of this one,
            // fault="false" at the start of the next. Appending rejoins them. The two pieces must
            // stay adjacent and unchanged, or IncludeDeleted loses its default of false and the
            // attribute no longer reads as default.
            sb.Append("    <input name=\"IncludeDeleted\"            desc=\"Boolean used for including or not the deleted accounts.\" de");
            sb.Append("fault=\"false\"/> ");
            sb.Append("     </rsb:info> ");
            sb.Append("  ");
            // EntityType and operationname are set at the top level, ahead of the GET block, not
            // inside it. The value accounts is the only thing that separates this definition's
            // steps from the other four twitterAdGetEntity definitions. Copying this definition
            // without changing EntityType would give two tables that issue the same request.
            sb.Append("  <rsb:set attr=\"EntityType\"              value=\"accounts\" />");
            sb.Append("<rsb:set attr=\"operationname\"           value=\"twitterAdGetEntity\"/>");
            sb.Append("    ");
            sb.Append("  <rsb:script method=\"GET\">");
            sb.Append("    <rsb:call op=\"twitteradoOperation\" output=\"out\">");
            sb.Append("      <rsb:push item=\"out\"/>");
            sb.Append("    </rsb:call>");
            sb.Append("  </rsb:script>");
            
            sb.Append("  </rsb:script>");
            entries.Put("ADACCOUNTS.RSD", sb.ToString());
            
            sb         = new System.Text.StringBuilder();
            sb.Append("<rsb:script xmlns:rsb=\"http://www.scriptns.example/ns/rsbscript/2\">");
            // AdAudienceConversations has two groups of columns. The result columns each carry a
            // snake_case output name, such as targeting_type and localized_targeting_value. The
            // lower group, ConversationType, Gender, AgeBucket and Geo, is marked
            // other:reflectvalue, and their descriptions present them as filters on the
            // conversations returned.
            sb.Append("  <rsb:info title=\"AdAudienceConversations\" description=\"Retrieve audience conversations based on a given conversation type for a set of targeting inputs and conversation type.\">");
            sb.Append("    <attr name=\"AccountId\"                 xs:type=\"string\"       references=\"AdAccounts.AccountId\"             desc=\"Id of the advertising account to work with.\" /> ");
            sb.Append("    <attr name=\"TargetingType\"             xs:type=\"string\"       other:outputname=\"targeting_type\"             desc=\"The type of target used in the conversation.\" /> ");
            sb.Append("    <attr name=\"LocalizedTargetingType\"    xs:type=\"string\"       other:outputname=\"localized_targeting_type\"   desc=\"The localized version of the type of target used in the conversation.\" /> ");
            sb.Append("    <attr name=\"OperatorType\"              xs:type=\"string\"       other:outputname=\"operator_type\"              desc=\"The type of operator connecting the targeting type and the targeting value.\" /> ");
            sb.Append("    <attr name=\"TargetingValue\"            xs:type=\"string\"       other:outputname=\"targeting_value\"            desc=\"The targeting value used in the conversation.\" /> ");
            sb.Append("    <attr name=\"LocalizedTargetingValue\"   xs:type=\"string\"       other:outputname=\"localized_targeting_value\"  desc=\"The localized version fo the targeting value used in the conversation.\" /> ");
            sb.Append("    ");
            // values lists the accepted choices. ConversationType takes EVENT, HASHTAG or HANDLE.
            // Gender takes one of the three codes 0, 1 or 2, whose meanings this text does not
            // give. Geo has no values list, so any location id can be given for it.
            sb.Append("    <attr name=\"ConversationType\"          xs:type=\"string\"       other:reflectvalue=\"true\"                     desc=\"The type of conversation being requested for the given inputs.\"                 values=\"EVENT,HASHTAG,HANDLE\" /> ");
            sb.Append("    <attr name=\"Gender\"                    xs:type=\"string\"       other:reflectvalue=\"true\"                     desc=\"The value of gender to filter conversations by.\"                                values=\"0,1,2\" /> ");
            // The AgeBucket description is cut mid-sentence and finished in the next piece, which
            // also carries the values list. That list has twenty buckets, from AGE_13_TO_24 to
            // AGE_OVER_50. The two pieces must stay together, because the closing quote and the
            // end of the element are in the second one.
            sb.Append("    <attr name=\"AgeBucket\"                 xs:type=\"string\"       other:reflectvalue=\"true\"                     desc=\"The age bucket to be used as input ");
            sb.Append("for filtering conversations.\"                values=\"AGE_13_TO_24,AGE_13_TO_34,AGE_13_TO_49,AGE_13_TO_54,AGE_18_TO_34,AGE_18_TO_49,AGE_18_TO_54,AGE_21_TO_34,AGE_21_TO_49,AGE_21_TO_54,AGE_25_TO_49,AGE_25_TO_54,AGE_35_TO_49,AGE_35_TO_54,AGE_OVER_13,AGE_OVER_18,AGE_OVER_21,AGE_OVER_25,AGE_OVER_35,AGE_OVER_50\" /> ");
            sb.Append("    <attr name=\"Geo\"                       xs:type=\"string\"       other:reflectvalue=\"true\"                     desc=\"The id of the location to be used for filtering conversation.\"/> ");
            sb.Append("  </rsb:info>");
            sb.Append("  ");
            // operationname is set at the top level, ahead of the GET block, here and in
            // AdAudienceDemographics. Each of the two names its own audience-intelligence
            // operation, and neither sets an EntityType.
            sb.Append("  <rsb:set attr=\"operationname\"           value=\"twitterAdAudienceIntelligenceConversations\"/>");
            sb.Append("  ");
            sb.Append("  <rsb:script method=\"GET\">");
            sb.Append("    <rsb:call op=\"twitteradoOperation\" output=\"out\">");
            sb.Append("      <rsb:push item=\"out\"/>");
            sb.Append("    </rsb:call>");
            sb.Append("  </rsb:script>");
            
            sb.Append("  </rsb:script>");
            entries.Put("ADAUDIENCECONVERSATIONS.RSD", sb.ToString());
            
            sb         = new System.Text.StringBuilder();
            sb.Append("<rsb:script xmlns:rsb=\"http://www.scriptns.example/ns/rsbscript/2\">");
            // AdAudienceDemographics splits its filters by AudienceDefinition. Gender, AgeBucket
            // and Geo are described as valid only for TARGETING_CRITERIA. BroadMatchKeyword,
            // StartTime and EndTime are described as valid only for KEYWORD_AUDIENCE, and
            // StartTime is also described as required there. A request with AudienceDefinition set
            // to KEYWORD_AUDIENCE therefore needs StartTime, while one with TARGETING_CRITERIA
            // ignores the date filters by that description.
            sb.Append("  <rsb:info title=\"AdAudienceDemographics\" description=\"Retrieve audience intelligence demographics for a set of targeting inputs and audience definition (either TARGETING_CRITERIA or KEYWORD_AUDIENCE). \">");
            sb.Append("    <attr name=\"AccountId\"                  xs:type=\"string\"       references=\"AdAccounts.AccountId\"  desc=\"Id of the advertising account to work with.\" /> ");
            sb.Append("    <attr name=\"Category\"                   xs:type=\"string\"       other:outputname=\"category\"        desc=\"The demographic category for the given inputs.\" /> ");
            // MatchRate and Percentage are the two columns typed double. The other result columns
            // are strings, and of the filters only StartTime and EndTime have a different type,
            // date.
            sb.Append("    <attr name=\"MatchRate\"                  xs:type=\"double\"       other:outputname=\"match_rate\"      desc=\"The match rate for the category for the given inputs.\" /> ");
            sb.Append("    <attr name=\"Name\"                       xs:type=\"string\"       other:outputname=\"name\"            desc=\"The name of the result for the category.\" /> ");
            sb.Append("    <attr name=\"Percentage\"                 xs:type=\"double\"       other:outputname=\"percentage\"      desc=\"The percentage of people that fit to the given target.\" /> ");
            sb.Append("    <attr name=\"Value\"                      xs:type=\"string\"       other:outputname=\"value\"           desc=\"The value of the result for the category.\" /> ");
            sb.Append("    <attr name=\"Source\"                     xs:type=\"string\"       other:outputname=\"source\"          desc=\"The source of the data for the category.\" /> ");
            sb.Append("    ");
            sb.Append("    <attr name=\"AudienceDefinition\"         xs:type=\"string\"       other:reflectvalue=\"true\"          desc=\"The type of audience definition to be used to collect stats for this demographic.\"                                       values=\"TARGETING_CRITERIA,KEYWORD_AUDIENCE\" /> ");
            sb.Append("    <attr name=\"Gender\"                     xs:type=\"string\"       other:reflectvalue=\"true\"          desc=\"The value of gender to filter demographics by. Only valid for TARGETING_CRITERIA audience definition.\"                   values=\"0,1,2\" /> ");
            // The attribute value AgeBucket is split as AgeBucke and t. Appending joins the two
            // halves into the column name, so an edit to either half renames the column.
            sb.Append("    <attr name=\"AgeBucke");
            // This values list matches the AgeBucket list of AdAudienceConversations entry for
            // entry: the same twenty buckets in the same order.
            sb.Append("t\"                  xs:type=\"string\"       other:reflectvalue=\"true\"          desc=\"The age bucket to be used as input for filtering demographics. Only valid for TARGETING_CRITERIA audience definition.\"   values=\"AGE_13_TO_24,AGE_13_TO_34,AGE_13_TO_49,AGE_13_TO_54,AGE_18_TO_34,AGE_18_TO_49,AGE_18_TO_54,AGE_21_TO_34,AGE_21_TO_49,AGE_21_TO_54,AGE_25_TO_49,AGE_25_TO_54,AGE_35_TO_49,AGE_35_TO_54,AGE_OVER_13,AGE_OVER_18,AGE_OVER_21,AGE_OVER_25,AGE_OVER_35,AGE_OVER_50\" /> ");
            sb.Append("    <attr name=\"Geo\"                        xs:type=\"string\"       other:reflectvalue=\"true\"          desc=\"The id of the location to be used for filtering demographics. Only valid for TARGETING_CRITERIA audience definition.\"/> ");
            sb.Append("    <attr name=\"BroadMatchKeyword\"          xs:type=\"string\"       other:reflectvalue=\"true\"          desc=\"A broad keyword to be used for filtering demographics. Only valid for KEYWORD_AUDIENCE audience definition.\"/> ");
            // StartTime and EndTime are typed date, while the StartTime and EndTime columns of
            // AdCampaigns, AdFundingInstruments and AdLineItems are typed datetime.
            sb.Append("    <attr name=\"StartTime\"                  xs:type=\"date\"         other:reflectvalue=\"true\"          desc=\"Specifies the date starting from when the demographics will be collected. Required, and only valid for KEYWORD_AUDIENCE audience definition.\"/> ");
            sb.Append("    <attr name=\"EndTime\"                    xs:type=\"date\"         other:reflectvalue=\"true\"          desc=\"Specifies the date untill when the demographics will be collected. Only valid for KEYWORD_AUDIENCE audience definition.\"/> ");
            sb.Append("  </rsb:info>");
            sb.Append("  ");
            sb.Append("  <rsb:set attr=\"operationname\"           value=\"twitterAdAudienceIntelligenceDemographics\"/>");
            sb.Append("  ");
            sb.Append("  <rsb:script method=\"GET\">");
            sb.Append("    <rsb:call op=\"twitteradoOperation\" output=\"out\">");
            sb.Append("      <rsb:push item=\"out\"/>");
            sb.Append("    </rsb:call>");
            sb.Append("  </rsb:script>");
            
            sb.Append("  </rsb:script>");
            entries.Put("ADAUDIENCEDEMOGRAPHICS.RSD", sb.ToString());
            
            // A verbatim literal: each doubled quote stands for one quote character, and the line
            // breaks and indentation written inside it are kept in the stored text. The
            // builder-made scripts contain no line breaks at all. Unlike the five entity
            // definitions, this one sets operationname inside its GET block, to
            // twitterAdAvailableAudiences. It declares no EntityType and no IncludeDeleted input.
            entries.Put("ADAVAILABLEAUDIENCES.RSD", @"<rsb:script xmlns:rsb=""http://www.scriptns.example/ns/rsbscript/2"">
  <rsb:info title=""AdAvailableAudiences"" description=""Query available audiences for this account."">
    <attr name=""AccountId""           xs:type=""string""   references=""AdAccounts.AccountId""    desc=""Id of the advertising account to work with."" />
    <attr name=""AudienceType""        xs:type=""string""   other:outputname=""audience_type""     desc=""A group which includes certain users based on location and activity. There are three types of audiences: ALL_ON_TWITTER is an audience type that includes all users in the United States. ORGANIC is an audience type that includes the set of users who have interacted with organic content belonging to the full promotable (primary) user of the ads account. CAMPAIGN is an audience type that includes the set of users who have interacted with past campaigns."" />
    <attr name=""InteractionTypes""    xs:type=""string""   other:outputname=""interaction_types"" desc=""How the audience interacted with the ad. Your reached audience refers to users who are viewing your campaign, while your engaged audience includes the users who are actively engaging (responding to, favoriting, and retweeting) with your ads. Data on users who have converted in the past is available if the ads account has conversion tracking."" />
    <attr name=""AudienceValue""       xs:type=""string""   other:outputname=""audience_value""    desc=""The identifier (Id) of the available audience set requested. Availability depends on the AudienceType."" />
  </rsb:info>
  
  <rsb:script method=""GET"">
    <rsb:set attr=""operationname"" value=""twitterAdAvailableAudiences""/>
    
    <rsb:call op=""twitteradoOperation"" output=""out"">
      <rsb:push item=""out""/>
    </rsb:call>
  </rsb:script>
  </rsb:script>");
            
            sb         = new System.Text.StringBuilder();
            sb.Append("<rsb:script xmlns:rsb=\"http://www.scriptns.example/ns/rsbscript/2\">");
            // AdCampaigns sets the entity value campaigns ahead of its GET block and, like the
            // other four entity definitions, declares IncludeDeleted with a default of false.
            sb.Append("  <rsb:info title=\"AdCampaigns\" description=\"Retrieve details for some or all campaigns associated with the current account.\">");
            sb.Append("    ");
            // Id is the key of AdCampaigns. AdLineItems points to it through its CampaignId
            // column, whose references attribute names AdCampaigns.Id.
            sb.Append("    <attr name=\"Id\"                                         xs:type=\"string\"       key=\"true\"                                           desc=\"The unique identifier of the campaign. Used to identify a specific campaign.\" /> ");
            sb.Append("    <attr name=\"AccountId\"                                  xs:type=\"string\"       references=\"AdAccounts.AccountId\"                    desc=\"Id of the advertising account to work with.\" /> ");
            sb.Append("    <attr name=\"Name\"                                       xs:type=\"string\"                                                            desc=\"The name of the campaign.\" /> ");
            sb.Append("    <attr name=\"CreatedAt\"                                  xs:type=\"datetime\"     other:outputname=\"created_at\"                        desc=\"The time when campaign was created.\" /> ");
            sb.Append("    <attr name=\"UpdatedAt\"                                  xs:type=\"datetime\"     other:outputname=\"updated_at\"                        desc=\"The time of the last change of the properties of this campaign.\" /> ");
            sb.Append("    <attr name=\"StartTime\"                                  xs:type=\"datetime\"     other:outputname=\"start_time\"                        desc=\"The time when the campaign started serving.\"/> ");
            sb.Append("    <attr name=\"EndTime\"                                    xs:type=\"datetime\"     other:outputname=\"end_time\"                          desc=\"The time when the campaign stopped serving.\" /> ");
            sb.Append("    <attr name=\"EntityStatus\"                               xs:type=\"string\"       other:outputname=\"Entity_status\"                     desc=\"The status for this entity: ACTIVE, DRAFT, and PAUSED.\" /> ");
            // TotalBudget and DailyBudget are typed long, and their output names end in
            // local_micro. The AdLineItems descriptions encode an amount as the amount ×
            // 1,000,000, so a daily limit of 12.50 would read 12,500,000. The TotalBudget
            // description is split inside the word has and finished in the next piece.
            sb.Append("    <attr name=\"TotalBudget\"                                xs:type=\"long\"         other:outputname=\"total_budget_amount_local_micro\"   desc=\"The total budget the user h");
            sb.Append("as set for this campaign.\" /> ");
            sb.Append("    <attr name=\"DailyBudget\"                                xs:type=\"long\"         other:outputname=\"daily_budget_amount_local_micro\"   desc=\"Daily budget limit to spend on this campaign.\" /> ");
            sb.Append("    <attr name=\"Currency\"                                   xs:type=\"string\"                                                            desc=\"Default currency.\" /> ");
            sb.Append("    <attr name=\"FundingInstrumentId\"                        xs:type=\"string\"       other:outputname=\"funding_instrument_id\"             desc=\"The Id which identifies the funding instrument used to get the budget for this campaign.\" /> ");
            sb.Append("    <attr name=\"StandardDelivery\"                           xs:type=\"string\"       other:outputname=\"standard_delivery\"                 desc=\"If true, this field specifies an even spend rate throughout the day. Otherwise impressions will be served and engagements will be generated as quickly as possible until your daily budget is exhausted, which may be quite early on in the day, depending on targeting and competition. This is called accelerated delivery.\" /> ");
            sb.Append("    <attr name=\"Deleted\"                                    xs:type=\"boolean\"                                                           desc=\"Indicates if this campaign is deleted and not serving anymore.\" /> ");
            sb.Append("    ");
            sb.Append("    <input name=\"IncludeDeleted\"            desc=\"Boolean used for including or not the deleted accounts.\" default=\"false\"/> ");
            sb.Append("     </rsb:info> ");
            sb.Append("  ");
            // campaigns is the EntityType value for this definition. The operationname matches the
            // other four twitterAdGetEntity definitions.
            sb.Append("  <rsb:set attr=\"EntityType\"              value=\"campaigns\" />");
            sb.Append("<rsb:set attr=\"operationname\"           value=\"twitterAdGetEntity\"/>");
            sb.Append("    ");
            sb.Append("  <rsb:script method=\"GET\">");
            sb.Append("    <rsb:call op=\"twitteradoOperation\" output=\"out\">");
            sb.Append("      <rsb:push item=\"out\"/>");
            sb.Append("    </rsb:call>");
            sb.Append("  </rsb:script>");
            sb.Append("</rsb:script>");
            entries.Put("ADCAMPAIGNS.RSD", sb.ToString());
            
            sb         = new System.Text.StringBuilder();
            sb.Append("<rsb:script xmlns:rsb=\"http://www.scriptns.example/ns/rsbscript/2\">");
            // AdFundingInstruments follows the entity pattern with EntityType funding_instruments.
            // Its columns add credit amounts and a Cancelled flag to the shared Id, AccountId,
            // CreatedAt, UpdatedAt and Deleted columns.
            sb.Append("  <rsb:info title=\"AdFundingInstruments\" description=\"Retrieve some or all funding instruments associated with the account specified in the path.\">");
            sb.Append("	");
            sb.Append("    <attr name=\"Id\"                    xs:type=\"string\"     key=\"true\"                                      desc=\"Identifier for a funding instrument.\" /> ");
            sb.Append("    <attr name=\"AccountId\"             xs:type=\"string\"     references=\"AdAccounts.AccountId\"               desc=\"Id of the advertising account to work with.\" /> ");
            sb.Append("    <attr name=\"Type\"                  xs:type=\"string\"                                                     desc=\"A funding instrument can be one of the following types: Credit Cards, Credit Lines, Multi-Handle Credit Lines.\" /> ");
            sb.Append("    <attr name=\"Description\"           xs:type=\"string\"                                                     desc=\"Exdended info for the funding instrument.\" /> ");
            sb.Append("    <attr name=\"CreatedAt\"             xs:type=\"datetime\"   other:outputname=\"created_at\"                   desc=\"The time when this record was created.\" /> ");
            sb.Append("    <attr name=\"UpdatedAt\"             xs:type=\"datetime\"   other:outputname=\"updated_at\"                   desc=\"The time of the last charge related to the properties of this item.\" /> ");
            // CreditLimit, FundedAmount and CreditRemaining are typed long, and each output name
            // ends in local_micro. Under the × 1,000,000 encoding given in the AdLineItems
            // descriptions, a remaining credit of 250.00 would read 250,000,000.
            sb.Append("    <attr name=\"CreditLimit\"           xs:type=\"long\"       other:outputname=\"credit_limit_local_micro\"     desc=\"The credit limit in local micro.\" /> ");
            sb.Append("    <attr name=\"FundedAmount\"          xs:type=\"long\"       other:outputname=\"funded_amount_local_micro\"    desc=\"The funded amount in local micro.\" /> ");
            sb.Append("    <attr name=\"CreditRemaining\"       xs:type=\"long\"       other:outputname=\"credit_remaining_local_micro\" desc=\"The credit remaining in local micro.\" /> ");
            sb.Append("    <attr name=\"Currency\"              xs:type=\"string\"                                                     desc=\"Default currency.\" /> ");
            // The attribute name outputname is split as outputna and me. Joined, the attribute
            // reads other:outputname="start_time" for the StartTime column.
            sb.Append("    <attr name=\"StartTime\"             xs:type=\"datetime\"   other:outputna");
            sb.Append("me=\"start_time\"                   desc=\"The time when this instrument became available to use.\" /> ");
            sb.Append("    <attr name=\"EndTime\"               xs:type=\"datetime\"   other:outputname=\"end_time\"                     desc=\"The time when this instrument stoped being available to use.\" /> ");
            sb.Append("    <attr name=\"Cancelled\"             xs:type=\"boolean\"                                                    desc=\"Indicates if an instrument is canceled.\" /> ");
            sb.Append("    <attr name=\"Deleted\"               xs:type=\"boolean\"                                                    desc=\"Indicates if this item is deleted and cannot be used anymore.\" /> ");
            sb.Append("         ");
            sb.Append("    <input name=\"IncludeDeleted\"            desc=\"Boolean used for including or not the deleted accounts.\" default=\"false\"/> ");
            sb.Append("     </rsb:info> ");
            sb.Append("  ");
            // funding_instruments is the EntityType value for this definition. It is the only one
            // of the five entity values that contains an underscore besides line_items and
            // promoted_tweets.
            sb.Append("  <rsb:set attr=\"EntityType\"              value=\"funding_instruments\" />");
            sb.Append("<rsb:set attr=\"operationname\"           value=\"twitterAdGetEntity\"/>");
            sb.Append("    ");
            sb.Append("  <rsb:script method=\"GET\">");
            sb.Append("    <rsb:call op=\"twitteradoOperation\" output=\"out\">");
            sb.Append("      <rsb:push item=\"out\"/>");
            sb.Append("    </rsb:call>");
            sb.Append("  </rsb:script>");
            sb.Append("  </rsb:script>");
            entries.Put("ADFUNDINGINSTRUMENTS.RSD", sb.ToString());
            
            sb         = new System.Text.StringBuilder();
            sb.Append("<rsb:script xmlns:rsb=\"http://www.scriptns.example/ns/rsbscript/2\">");
            // AdInsights sets operationname inside its GET block, as AdAvailableAudiences does,
            // rather than at the top level. It declares no EntityType and no IncludeDeleted input.
            sb.Append("  <rsb:info title=\"AdInsights\" description=\"Provide qualitative information about various Twitter audiences.\">");
            sb.Append("    <attr name=\"AccountId\"           xs:type=\"string\"   references=\"AdAccounts.AccountId\"               desc=\"The Id of the advertising account to work with.\" /> ");
            sb.Append("    <attr name=\"Category\"            xs:type=\"string\"                                                   desc=\"The top level category of the insight. For example: network_operators, interests, or devices.\" /> ");
            sb.Append("    <attr name=\"Type\"                xs:type=\"string\"                                                   desc=\"This is a specific type of insight and takes values based on the parent category. For instance, for the category Devices, the type can be Android or iOS.\" /> ");
            // Percentage is typed decimal here. AdAudienceDemographics types its Percentage column
            // as double, so the two columns share a name but not a type.
            sb.Append("    <attr name=\"Percentage\"          xs:type=\"decimal\"                  desc=\"The percentage of the audience which is part of this category type.\" /> ");
            sb.Append("    <attr name=\"TypeValue\"           xs:type=\"string\"                                                   desc=\"The internal API value related to a specific audience type.\" /> ");
            // AudienceType references AdAvailableAudiences.AudienceType and carries other:default
            // ALL_ON_TWITTER. That is one of the three audience types its description lists, the
            // others being ORGANIC and CAMPAIGN.
            sb.Append("    <attr name=\"AudienceType\"        xs:type=\"string\"  references=\"AdAvailableAudiences.AudienceType\"   other:default=\"ALL_ON_TWITTER\"                  desc=\"A group which includes certain users based on location and activity. There are three types of audiences: ALL_ON_TWITTER is an AudienceType that includes all users in the United States. ORGANIC is an AudienceType that includes the set of users who have interacted with organic content belonging to the full promotable (primary) user of the ads account. CAMPAIGN is an AudienceType that includes the set of users who have interacted with past campaigns.\" /> ");
            // The AudienceValue description is split inside the word Availability. The second
            // piece closes both the attribute and the element.
            sb.Append("    <attr name=\"AudienceValue\"       xs:type=\"string\"                                                   desc=\"The identifier (Id) of the available audience set requested. Ava");
            sb.Append("ilability depends on the audience type. \" /> ");
            sb.Append("    <attr name=\"InteractionType\"     xs:type=\"string\"                                                   desc=\"The type of interaction captured for the available audience set requested. \" /> ");
            sb.Append("  </rsb:info>");
            sb.Append("  ");
            sb.Append("  <rsb:script method=\"GET\">");
            sb.Append("    <rsb:set attr=\"operationname\" value=\"twitterAdInsights\"/>");
            sb.Append("    ");
            sb.Append("    <rsb:call op=\"twitteradoOperation\" output=\"out\">");
            sb.Append("      <rsb:push item=\"out\"/>");
            sb.Append("    </rsb:call>");
            sb.Append("  </rsb:script>");
            
            sb.Append("  </rsb:script>");
            entries.Put("ADINSIGHTS.RSD", sb.ToString());
            
            sb         = new System.Text.StringBuilder();
            sb.Append("<rsb:script xmlns:rsb=\"http://www.scriptns.example/ns/rsbscript/2\">");
            // AdLineItems is the entity definition with the most columns. It combines bid, budget,
            // targeting and app-install settings, and uses EntityType line_items.
            sb.Append("  <rsb:info title=\"AdLineItems\" description=\"Retrieve some or all funding instruments associated with the account specified.\">");
            sb.Append("    ");
            sb.Append("    <attr name=\"Id\"                                         xs:type=\"string\"       key=\"true\"                                           desc=\"The unique line item Id. Used to identify a specific line item.\" /> ");
            sb.Append("    <attr name=\"AccountId\"                                  xs:type=\"string\"       references=\"AdAccounts.AccountId\"                    desc=\"The identifier for the leveraged account.\" /> ");
            // CampaignId references AdCampaigns.Id and also has the output name campaign_id. Each
            // line item row can therefore be matched to the campaign row whose key it holds.
            sb.Append("    <attr name=\"CampaignId\"                                 xs:type=\"string\"       references=\"AdCampaigns.Id\" other:outputname=\"campaign_id\" desc=\"The Id of the campaign to work with.\" /> ");
            sb.Append("    <attr name=\"Name\"                                       xs:type=\"string\"                                                            desc=\"A name assigned to the line item. If left blank, the name will default to Untitled.\" /> ");
            // The column named TotalBudget here has the output name bid_amount_local_micro and is
            // described as the bid amount. The total budget is held by
            // TotalBudgetAmountLocalMicro, further down. Under the stated × 1,000,000 encoding, a
            // bid of 0.75 reads 750,000.
            sb.Append("    <attr name=\"TotalBudget\"                                xs:type=\"long\"         other:outputname=\"bid_amount_local_micro\"            desc=\"An number representing the bid amount associated with this line item. The currency associated with the specified funding instrument will be used. For USD, $1.50 is encoded as 1.50*1e6, or 1,500,000. \" /> ");
            sb.Append("    <attr name=\"BidType\"                                    xs:type=\"string\"       other:outputname=\"bid_type\"                          desc=\"The bidding mechanism.\" /> ");
            sb.Append("    <attr name=\"AutomaticallySelectBid\"                     xs:type=\"boolean\"      other:outputname=\"automatically_select_bid\"          desc=\"This boolean parameter, when set to true, will automatically optimize bidding based on daily budget and campaign flight dates. \" /> ");
            // The ProductType element continues in the next piece, which carries its desc. The
            // spaces at the end of this piece and at the start of the next only separate
            // attributes.
            sb.Append("    <attr name=\"ProductType\"                                xs:type=\"string\"       other:outputname=\"product_type\"              ");
            sb.Append("        desc=\"The type of promoted product that this line item will contain.\" /> ");
            sb.Append("    <attr name=\"Placements\"                                 xs:type=\"string\"                                                            desc=\"The comma-separated list of placement locations for this line item to display in. \" /> ");
            sb.Append("    <attr name=\"Objective\"                                  xs:type=\"string\"                                                            desc=\"The campaign objective for this line item. \" /> ");
            sb.Append("    <attr name=\"EntityStatus\"                               xs:type=\"string\"       other:outputname=\"Entity_status\"                     desc=\"The status for this entity: ACTIVE, DRAFT, and PAUSED.\" /> ");
            // IncludeSentiment gives POSITIVE_ONLY and ALL only inside its description, with
            // POSITIVE_ONLY named as the default there. The column has neither a values nor a
            // default attribute.
            sb.Append("    <attr name=\"IncludeSentiment\"                           xs:type=\"string\"       other:outputname=\"include_sentiment\"                 desc=\"Whether this line item is targeted to tweets with both positive or negative sentiment. A tweet is said to have positive or negative sentiment if the tone of the tweet is positive. This is only valid for the ProductType of PROMOTED_TWEETS and with either placements of ALL_ON_TWITTER or TWITTER_TIMELINES. Possible values: POSITIVE_ONLY (default) targets only tweets with positive sentiment;  ALL targets all tweets, including those with negative sentiment.\" /> ");
            // The long type leaves room for large encoded amounts. A budget of 5,000.00 encodes as
            // 5,000,000,000, which is above 2,147,483,647, the largest 32-bit signed integer, but
            // well inside the range of a 64-bit long.
            sb.Append("    <attr name=\"TotalBudgetAmountLocalMicro\"                xs:type=\"long\"         other:outputname=\"total_budget_amount_local_micro\"   desc=\"An number representing the total budget amount to be allocated to the line item. The currency associated with the specified funding instrument and campaign will be used. For USD, $37.50 is encoded as 37.50*1e6, or 37,500,000.\" /> ");
            sb.Append("    <attr name=\"StartTime\"                                  xs:type=\"datetime\"     other:outputname=\"start_time\"                        desc=\"The UTC time that the line item will begin serving. Must be more recent than the current time. \" /> ");
            // The EndTime element is split after its name. The long run of spaces that opens the
            // next piece is only padding before xs:type.
            sb.Append("    <attr name=\"EndTime\"   ");
            sb.Append("                                 xs:type=\"datetime\"     other:outputname=\"end_time\"                          desc=\"The UTC time that the line item will stop serving. If specified, must be more recent than the StartTime of the line item. \" /> ");
            sb.Append("    <attr name=\"PrimaryWebEventTag\"                         xs:type=\"string\"       other:outputname=\"primary_web_event_tag\"             desc=\"The identifier of the primary Web event tag. Allows more accurate tracking of engagements for the campaign pertaining to this line item. \" /> ");
            sb.Append("    <attr name=\"Optimization\"                               xs:type=\"string\"                                                            desc=\"The optimization setting to use on this ad group (line item). \" /> ");
            sb.Append("    <attr name=\"BidUnit\"                                    xs:type=\"string\"       other:outputname=\"bid_unit\"                          desc=\"This field is returned for line items using the APP_INSTALLS objective. Defaults to bid unit based on objective. \" /> ");
            sb.Append("    <attr name=\"ChargeBy\"                                   xs:type=\"string\"       other:outputname=\"charge_by\"                         desc=\"This field is returned for line items using the APP_INSTALLS objective. Defaults to charging by bid unit except for line items with bid unit APP_INSTALLS, where it defaults to charging by app clicks. \" /> ");
            sb.Append("    <attr name=\"AdvertiserDomain\"                           xs:type=\"string\"       other:outputname=\"advertiser_domain\"                 desc=\"The website domain for this advertiser, without protocol specification. This field is available for line items using the Twitter Audience Platform (TAP).\" /> ");
            sb.Append("    <attr name=\"Categories\"                                 xs:type=\"string\"       other:outputname=\"categories\"                        desc=\"The relevant IAB categories for this advertiser. This setting is available for line items using the Twitter Audience Platform (TAP). \" /> ");
            // TargetCPALocalMicro is split as Ta and rgetCPALocalMicro. Unlike the budget columns
            // it is typed integer. Under the stated encoding, a target of 5.50 reads 5,500,000.
            sb.Append("    <attr name=\"Ta");
            sb.Append("rgetCPALocalMicro\"                        xs:type=\"integer\"      other:outputname=\"target_cpa_local_micro\"            desc=\"An integer representing the target CPA amount to be allocated to the line item. The currency associated with the specified funding instrument and campaign will be used. For USD, $5.50 is encoded as 5.50*1e6, or 5,500,000. \" /> ");
            sb.Append("    <attr name=\"CreatedAt\"                                  xs:type=\"datetime\"     other:outputname=\"created_at\"                        desc=\"The time when the campaign was created.\" /> ");
            sb.Append("    <attr name=\"UpdatedAt\"                                  xs:type=\"datetime\"     other:outputname=\"updated_at\"                        desc=\"The time of the last change of the properties of this campaign.\" /> ");
            sb.Append("    ");
            sb.Append("    <input name=\"IncludeDeleted\"            desc=\"Boolean used for including or not the deleted accounts.\" default=\"false\"/> ");
            sb.Append("     </rsb:info> ");
            sb.Append("  ");
            // line_items is the EntityType value for this definition.
            sb.Append("  <rsb:set attr=\"EntityType\"              value=\"line_items\" />");
            sb.Append("<rsb:set attr=\"operationname\"           value=\"twitterAdGetEntity\"/>");
            sb.Append("    ");
            sb.Append("  <rsb:script method=\"GET\">");
            sb.Append("    <rsb:call op=\"twitteradoOperation\" output=\"out\">");
            sb.Append("      <rsb:push item=\"out\"/>");
            sb.Append("    </rsb:call>");
            sb.Append("  </rsb:script>");
            sb.Append("</rsb:script>");
            entries.Put("ADLINEITEMS.RSD", sb.ToString());
            
            sb         = new System.Text.StringBuilder();
            sb.Append("<rsb:script xmlns:rsb=\"http://www.scriptns.example/ns/rsbscript/2\">");
            // AdPromotedTweets ties each promotion to two other tables. TweetId references
            // Tweets.ID, and LineItemId references AdLineItems.Id, each also paired with a
            // snake_case output name.
            sb.Append("  <rsb:info title=\"AdPromotedTweets\" description=\"Retrieve all of the advertising-enabled Tweets the authenticating user has access to.\">");
            sb.Append("	");
            sb.Append("    <attr name=\"Id\"                    xs:type=\"string\"      key=\"true\"                                                     desc=\"The identifier corresponding to the specific promotion.\" /> ");
            sb.Append("    <attr name=\"TweetId\"               xs:type=\"string\"      other:outputname=\"tweet_id\"        references=\"Tweets.ID\"      desc=\"The Id of the status update or tweet that is promoted.\" /> ");
            sb.Append("    <attr name=\"LineItemId\"            xs:type=\"string\"      other:outputname=\"line_item_id\"    references=\"AdLineItems.Id\" desc=\"The Id of the line item this tweet is part of.\" /> ");
            sb.Append("    <attr name=\"AccountId\"             xs:type=\"string\"      references=\"AdAccounts.AccountId\"                              desc=\"The Id of the advertising account to work with.\" /> ");
            sb.Append("    <attr name=\"CreatedAt\"             xs:type=\"datetime\"    other:outputname=\"Created_At\"                                  desc=\"The time when the tweet was promoted.\" /> ");
            sb.Append("    <attr name=\"UpdatedAt\"             xs:type=\"datetime\"    other:outputname=\"Updated_At\"                                  desc=\"The time when the tweet was updated.\" /> ");
            sb.Append("     <attr name=\"Deleted\"               xs:type=\"boolean\"                                                                    desc=\"A boolean indicating if this item is deleted.\" /> ");
            sb.Append("    <attr name=\"EntityStatus\"          xs:type=\"string\"      other:outputname=\"Entity_status\"                               desc=\"The status for this entity: ACTIVE, DRAFT, and PAUSED.\" /> ");
            sb.Append("    <attr name=\"ApprovalStatus\"        xs:type=\"string\"      other:outputname=\"Approval_Status\"                             desc=\"Indicates if this promotion is approved. \" /> ");
            sb.Append("    ");
            // The IncludeDeleted description is split before the word accounts. The default of
            // false sits in the second piece, so dropping that piece would also drop the default.
            sb.Append("    <input name=\"IncludeDeleted\"            desc=\"Boolean used for including or not the deleted ");
            sb.Append("accounts.\" default=\"false\"/> ");
            sb.Append("     </rsb:info> ");
            sb.Append("  ");
            // promoted_tweets is the EntityType value for this definition, the last of the five
            // that call twitterAdGetEntity.
            sb.Append("  <rsb:set attr=\"EntityType\"              value=\"promoted_tweets\" />");
            sb.Append("<rsb:set attr=\"operationname\"           value=\"twitterAdGetEntity\"/>");
            sb.Append("    ");
            sb.Append("  <rsb:script method=\"GET\">");
            sb.Append("    <rsb:call op=\"twitteradoOperation\" output=\"out\">");
            sb.Append("      <rsb:push item=\"out\"/>");
            sb.Append("    </rsb:call>");
            sb.Append("  </rsb:script>");
            sb.Append("  </rsb:script>");
            entries.Put("ADPROMOTEDTWEETS.RSD", sb.ToString());
            
            sb         = new System.Text.StringBuilder();
            sb.Append("<rsb:script xmlns:rsb=\"http://www.scriptns.example/ns/rsbscript/2\">");
            // AdStats lists its filter columns first: AccountId, Entity, EntityId, StartTime,
            // EndTime, Placement and Granularity. Metric columns follow. Each metric is marked
            // other:metric and has an output name that starts with id_data_metrics_. Of the ad
            // definitions, only this one declares a paging input.
            sb.Append("  <rsb:info title=\"AdStats\" description=\"Query information about all available metrics for a certain entity.\">");
            // Tabs and runs of spaces inside these pieces are layout only. They fall between
            // attributes or between elements and add nothing to any name or value.
            sb.Append("	  <attr name=\"AccountId\"                            xs:type=\"string\"       references=\"AdAccounts.Id\"                                                                                          desc=\"The Id of the advertising account to work with.\" />");
            sb.Append("  <attr name=\"Entity\"                 		          xs:type=\"string\"                                                                                                                           desc=\"The entity to query.\"  />	");
            // EntityId has the output name id, the same stem every metric output name begins with,
            // as in id_data_metrics_clicks.
            sb.Append("<attr name=\"EntityId\"                             xs:type=\"string\"       other:outputname=\"id\"                                                                                               desc=\"The Id of the entity to query.\"                                                                                      />");
            // StartTime and EndTime are described as needing whole hours. A window from 09:00 to
            // 12:00 with Granularity HOUR is described as giving one data point per hour, three in
            // all: 09–10, 10–11 and 11–12.
            sb.Append("  <attr name=\"StartTime\"                            xs:type=\"date\"                                                                                                                             desc=\"Scopes the retrieved data to data collected in the window of time between StartTime and EndTime. Must be expressed in whole hours.\"/>");
            sb.Append("  <attr name=\"EndTime\"                              xs:type=\"date\"                                                                                                                             desc=\"Scopes the retrieved data to data collected in the window of time between StartTime and EndTime. Must be expressed in whole hours.\"/>	");
            // Placement defaults to ALL_ON_TWITTER through other:default, and its values attribute
            // allows only ALL_ON_TWITTER and PUBLISHER_NETWORK.
            sb.Append("<attr name=\"Placement\"              		          xs:type=\"string\"                                                                                                                           desc=\"The placement. Possible values: ALL_ON_TWITTER, PUBLISHER_NETWORK.\" other:default=\"ALL_ON_TWITTER\" values=\"ALL_ON_TWITTER,PUBLISHER_NETWORK\"/>	");
            // Granularity defaults to DAY, and its values attribute allows TOTAL, DAY and HOUR.
            // With DAY, the same 09:00 to 12:00 window falls within one day and is described as
            // giving one data point.
            sb.Append("<attr name=\"Granularity\"              	          xs:type=\"string\"                                                                                                                           desc=\"Determines how granular the data points will be returned within the time range specified by StartTime and EndTime. For instance, when set to HOUR, you will be presented with a datapoint for each hour between StartTime and EndTime. \" other:default=\"DAY\" values=\"TOTAL,DAY,HOUR\"/>");
            // Every metric column is typed integer. That includes BilledCharge, whose output name
            // ends in local_micro like the long-typed budget columns of AdCampaigns and
            // AdLineItems.
            sb.Append("  <attr name=\"Engagements\"                          xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_engagements\"                                                desc=\"Total number of engagements.\"                                                 />");
            sb.Append("  <attr name=\"Impressions\"                          xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_impressions\"                                                desc=\"Total number of impressions.\"                                                  />");
            sb.Append("  <attr name=\"Retweets\"                             xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_retweets\"                                                   desc=\"Total number of retweets.\"                                                     />	");
            sb.Append("<attr name=\"Replies\"                              xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_replies\"                                                    desc=\"Total number of replies.\"                                                      />	");
            sb.Append("<attr name=\"Likes\"                                xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_likes\"                                                      desc=\"Total number of likes.\"                                                        />");
            // The Follows element breaks after its type attribute. other:metric, the output name
            // and the description follow in the next piece.
            sb.Append("  <attr name=\"Follows\"                              xs:type=\"integer\"      ");
            sb.Append("other:metric=\"true\"   other:outputname=\"id_data_metrics_follows\"                                                    desc=\"Total number of follows.\"                                                      />");
            sb.Append("  <attr name=\"CardEngagements\"                      xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_card_engagements\"                                           desc=\"Total number of card engagements.\"                                             />");
            sb.Append("  <attr name=\"Clicks\"                               xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_clicks\"                                                     desc=\"Total number of clicks.\"                                                       />");
            sb.Append("  <attr name=\"AppClicks\"                            xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_app_clicks\"                                                 desc=\"Number of app install or app open attempts.\"                                   />");
            sb.Append("  <attr name=\"UrlClicks\"                            xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_url_clicks\"                                                 desc=\"Number of clicks on linked URLs.\"                                             />");
            sb.Append("  <attr name=\"QualifiedImpressions\"                 xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_qualified_impressions\"                                      desc=\"Total number of qualified impressions.\"                                        />");
            sb.Append("  <attr name=\"BilledEngagements\"                    xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_billed_engagements\"                                         desc=\"Total number of billed engagements.\"                                                                                    />");
            // BilledCharge is split as BilledCh and arge. Its output name, in the second piece, is
            // id_data_metrics_billed_charge_local_micro.
            sb.Append("  <attr name=\"BilledCh");
            sb.Append("arge\"                         xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_billed_charge_local_micro\"                                  desc=\"Total spent in micros.\"                                                                                                 />	");
            sb.Append("<attr name=\"VideoTotalViews\"                      xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_video_total_views\"                                          desc=\"Total number of video views.\"                                                                                                    />");
            // The four VideoViews columns differ only in the percentage in their name and output
            // name: 25, 50, 75 and 100. The descriptions say at least that share of the video was
            // viewed, except the 100 column, which says all of it.
            sb.Append("  <attr name=\"VideoViews25\"                         xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_video_views_25\"                                             desc=\"Total number of views where at least 25% of the video was viewed.\"                                                              />	");
            sb.Append("<attr name=\"VideoViews50\"                         xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_video_views_50\"                                             desc=\"Total number of views where at least 50% of the video was viewed.\"                                                              />	");
            sb.Append("<attr name=\"VideoViews75\"                         xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_video_views_75\"                                             desc=\"Total number of views where at least 75% of the video was viewed.\"                                                              />	");
            // The VideoViews100 element closes in the next piece, after a run of padding spaces.
            sb.Append("<attr name=\"VideoViews100\"                        xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_video_views_100\"                                            desc=\"Total number of views where 100% of the video was viewed.\"                                    ");
            sb.Append("                         />	");
            sb.Append("<attr name=\"VideoCTAClicks\"                       xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_video_cta_clicks\"                                           desc=\"Total clicks on the call to action.\"                                                                                             />	");
            sb.Append("<attr name=\"VideoContentStarts\"                   xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_video_content_starts\"                                       desc=\"Total number of video playback starts.\"                                                                                          />	");
            sb.Append("<attr name=\"VideoMrcViews\"                        xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_video_mrc_views\"                                            desc=\"Total number of views according to Media Rating Council guidelines.\"                                                             />	");
            // Video3s100pctViews combines two thresholds in one column: at least 3 seconds played
            // while the video was 100% in view. The three whitespace-only pieces that follow add
            // only spacing.
            sb.Append("<attr name=\"Video3s100pctViews\"                   xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_video_3s100pct_views\"                                       desc=\"Total number of views where at least 3 seconds were played while 100% in view.\"                       />	");
            sb.Append("  ");
            sb.Append("  ");
            sb.Append("  ");
            // MediaViews and MediaEngagements are described as covering videos, vines, GIFs and
            // images, not video alone. The surrounding tab-only pieces add only spacing.
            sb.Append("  <attr name=\"MediaViews\"                           xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_media_views\"                                                desc=\"Total number of views (autoplay and click) of media across videos, vines, GIFs, and images.\"                        />	");
            sb.Append("	");
            // other is split as ot and her. Joined, the attribute reads other:metric="true", as on
            // every other metric column.
            sb.Append("  <attr name=\"MediaEngagements\"                     xs:type=\"integer\"      ot");
            sb.Append("her:metric=\"true\"   other:outputname=\"id_data_metrics_media_engagements\"                                          desc=\"Total number of clicks of media across videos, vines, GIFs, and images.\"                                            />	");
            sb.Append("	");
            sb.Append("	");
            sb.Append("	");
            sb.Append("	");
            // The conversion group pairs each column with an id_data_metrics_conversion_ output
            // name. There are five: Purchases, SignUps, SiteVisits, Downloads and
            // ConversionCustom.
            sb.Append("<attr name=\"Purchases\"                            xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_conversion_purchases\"                                       desc=\"Number of conversions of type PURCHASE and the corresponding sale amount and order quantity.\"                                    />	");
            sb.Append("<attr name=\"SignUps\"                              xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_conversion_sign_ups\"                                        desc=\"Number of conversions of type SIGN_UP and the corresponding sale amount and order quantity.\"                                    />	");
            sb.Append("	");
            sb.Append("<attr name=\"SiteVisits\"                           xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_conversion_site_visits\"                                     desc=\"Number of conversions of type SITE_VISIT and the corresponding sale amount and order quantity.\"                                  />	");
            sb.Append("<attr name=\"Downloads\"                            xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_conversion_downloads\"                                       desc=\"Number of conversions of type DOWNLOAD and the corresponding sale amount and order quantity.\"                                    />	");
            sb.Append("<attr name=\"ConversionCustom\"                     xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_conversion_custom\"                               ");
            sb.Append("           desc=\"Number of conversions of type CUSTOM and the corresponding sale amount and order quantity.\"                                      />	");
            sb.Append("	");
            sb.Append("	");
            sb.Append("	");
            // Every MobileConversion column has the output prefix
            // id_data_metrics_mobile_conversion_ followed by the snake_case form of its name
            // suffix. For example, MobileConversionAddToWishlists has the output name
            // id_data_metrics_mobile_conversion_add_to_wishlists.
            sb.Append("<attr name=\"MobileConversionSpentCredits\"         xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_mobile_conversion_spent_credits\"                            desc=\"Breakdown of mobile conversions of type SPENT_CREDIT by post view, post engagement, whether assisted, order quantity, and sale amount.\"                       />	");
            sb.Append("<attr name=\"MobileConversionInstalls\"             xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_mobile_conversion_installs\"                                 desc=\"Breakdown of mobile conversions of type INSTALL by post view, post engagement, whether assisted, order quantity, and sale amount.\"                            />	");
            sb.Append("<attr name=\"MobileConversionContentViews\"         xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_mobile_conversion_content_views\"                            desc=\"Breakdown of mobile conversions of type CONTENT_VIEW by post view, post engagement, whether assisted, order quantity, and sale amount.\"                       />	");
            sb.Append("<attr name=\"MobileConversionAddToWishlists\"       xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_mobile_conversion_add_to_wishlists\"                         desc=\"Breakdown of mobile conversions of type ADD_TO_WISHLIST by post view, post engagement, whether assisted, order quantity, and sale amount.\"                    />	");
            // The output name of MobileConversionCheckoutsInitiated is split inside the word
            // initiated. Both pieces must stay together for the name to end in
            // checkouts_initiated.
            sb.Append("<attr name=\"MobileConversionCheckoutsInitiated\"   xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_mobile_conversion_checkouts_i");
            sb.Append("nitiated\"                      desc=\"Breakdown of mobile conversions of type CHECKOUT_INITIATED by post view, post engagement, whether assisted, order quantity, and sale amount.\"                 />	");
            sb.Append("<attr name=\"MobileConversionReservations\"         xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_mobile_conversion_reservations\"                             desc=\"Breakdown of mobile conversions of type RESERVATION by post view, post engagement, whether assisted, order quantity, and sale amount.\"                        />	");
            sb.Append("<attr name=\"MobileConversionTutorialsCompleted\"   xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_mobile_conversion_tutorials_completed\"                      desc=\"Breakdown of mobile conversions of type TUTORIAL_COMPLETED by post view, post engagement, whether assisted, order quantity, and sale amount.\"                 />	");
            sb.Append("<attr name=\"MobileConversionAchievementsUnlocked\" xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_mobile_conversion_achievements_unlocked\"                    desc=\"Breakdown of mobile conversions of type ACHIEVEMENT_UNLOCKED by post view, post engagement, whether assisted, order quantity, and sale amount.\"              />	");
            sb.Append("<attr name=\"MobileConversionSearches\"             xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_mobile_conversion_searches\"                                 desc=\"Breakdown of mobile conversions of type SEARCH by post view, post engagement, whether assisted, order quantity, and sale amount.\"                            />	");
            // The MobileConversionAddToCarts description is split inside the word quantity. The
            // closing quote and the end of the element are in the second piece.
            sb.Append("<attr name=\"MobileConversionAddToCarts\"           xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_mobile_conversion_add_to_carts\"                             desc=\"Breakdown of mobile conversions of type ADD_TO_CART by post view, post engagement, whether assisted, order q");
            sb.Append("uantity, and sale amount.\"                      />	");
            sb.Append("<attr name=\"MobileConversionPaymentInfoAdditions\" xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_mobile_conversion_payment_info_additions\"                   desc=\"Breakdown of mobile conversions of type PAYMENT_INFO_ADDITION by post view, post engagement, whether assisted, order quantity, and sale amount.\"            />	");
            sb.Append("<attr name=\"MobileConversionReEngages\"            xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_mobile_conversion_re_engages\"                               desc=\"Breakdown of mobile conversions of type RE_ENGAGE by post view, post engagement, whether assisted, order quantity, and sale amount.\"                        />	");
            sb.Append("<attr name=\"MobileConversionShares\"               xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_mobile_conversion_shares\"                                   desc=\"Breakdown of mobile conversions of type SHARE by post view, post engagement, whether assisted, order quantity, and sale amount.\"                            />	");
            sb.Append("<attr name=\"MobileConversionRates\"                xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_mobile_conversion_rates\"                                    desc=\"Breakdown of mobile conversions of type RATE by post view, post engagement, whether assisted, order quantity, and sale amount.\"                              />	");
            sb.Append("<attr name=\"MobileConversionLogins\"               xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_mobile_conversion_logins\"                                   desc=\"Breakdown of mobile conversions of type LOGIN by post view, post engagement, whether assisted, order quantity, and sale amount.\"                            />	");
            // The split falls just after the value true of other:metric, so the closing quote of
            // that value opens the next piece.
            sb.Append("<attr name=\"MobileConversionUpdates\"              xs:type=\"integer\"      other:metric=\"true");
            sb.Append("\"   other:outputname=\"id_data_metrics_mobile_conversion_updates\"                                  desc=\"Breakdown of mobile conversions of type UPDATE by post view, post engagement, whether assisted, order quantity, and sale amount.\"                            />	");
            sb.Append("<attr name=\"MobileConversionLevelsAchieved\"       xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_mobile_conversion_levels_achieved\"                          desc=\"Breakdown of mobile conversions of type LEVEL_ACHIEVED by post view, post engagement, whether assisted, order quantity, and sale amount.\"                    />	");
            sb.Append("<attr name=\"MobileConversionInvites\"              xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_mobile_conversion_invites\"                                  desc=\"Breakdown of mobile conversions of type INVITE by post view, post engagement, whether assisted, order quantity, and sale amount.\"                            />	");
            sb.Append("<attr name=\"MobileConversionKeyPageViews\"         xs:type=\"integer\"      other:metric=\"true\"   other:outputname=\"id_data_metrics_mobile_conversion_key_page_views\"                           desc=\"Breakdown of mobile conversions of type KEY_PAGE_VIEW by post view and post engagement.\"                                                            />	");
            // The LifetimeValue columns use the prefix
            // id_data_metrics_mobile_conversion_lifetime_value_. Unlike the MobileConversion
            // group, their descriptions name only the conversion type.
            sb.Append("<attr name=\"LifetimeValuePurchases\"               xs:type=\"integer\"     other:metric=\"true\"    other:outputname=\"id_data_metrics_mobile_conversion_lifetime_value_purchases\"                 desc=\"Breakdown of mobile conversions of type PURCHASE.\"                   />	");
            sb.Append("<attr name=\"LifetimeValueSignUps\"                 xs:type=\"integer\"     other:metric=\"true\"    other:outputname=\"id_data_metrics_mobile_conversion_lifetime_value_sign_ups\"                  desc=\"Breakdown of mobile conversions of type SIGN_UP.\"                    />	");
            // The value integer is split from its attribute name, xs:type, across the two pieces.
            sb.Append("<attr name=\"LifetimeValueUpdates\"                 xs:type=\"");
            sb.Append("integer\"     other:metric=\"true\"    other:outputname=\"id_data_metrics_mobile_conversion_lifetime_value_updates\"                   desc=\"Breakdown of mobile conversions of type UPDATE.\"                     />	");
            sb.Append("<attr name=\"LifetimeValueTutorialsCompleted\"      xs:type=\"integer\"     other:metric=\"true\"    other:outputname=\"id_data_metrics_mobile_conversion_lifetime_value_tutorials_completed\"       desc=\"Breakdown of mobile conversions of type TUTORIAL_COMPLETED.\"         />	");
            sb.Append("<attr name=\"LifetimeValueReservations\"            xs:type=\"integer\"     other:metric=\"true\"    other:outputname=\"id_data_metrics_mobile_conversion_lifetime_value_reservations\"              desc=\"Breakdown of mobile conversions of type RESERVATION.\"                />	");
            sb.Append("<attr name=\"LifetimeValueAddToCarts\"              xs:type=\"integer\"     other:metric=\"true\"    other:outputname=\"id_data_metrics_mobile_conversion_lifetime_value_add_to_carts\"              desc=\"Breakdown of mobile conversions of type ADD_TO_CART.\"                />	");
            sb.Append("<attr name=\"LifetimeValueAddToWishlists\"          xs:type=\"integer\"     other:metric=\"true\"    other:outputname=\"id_data_metrics_mobile_conversion_lifetime_value_add_to_wishlists\"          desc=\"Breakdown of mobile conversions of type ADD_TO_WISHLIST.\"            />	");
            sb.Append("<attr name=\"LifetimeValueCheckoutsInitiated\"      xs:type=\"integer\"     other:metric=\"true\"    other:outputname=\"id_data_metrics_mobile_conversion_lifetime_value_checkouts_initiated\"       desc=\"Breakdown of mobile conversions of type CHECKOUT_INITIATED.\"         />	");
            sb.Append("<attr name=\"LifetimeValueLevelsAchieved\"          xs:type=\"integer\"     other:metric=\"true\"    other:outputname=\"id_data_metrics_mobile_conversion_lifetime_value_levels_achieved\"           desc=\"Breakdown of mobile conversions of type LEVEL_ACHIEVED.\"             />	");
            // other:metric is split from its value. The next piece opens with ="true" and then the
            // output name.
            sb.Append("<attr name=\"LifetimeValueAchievementsUnlocked\"    xs:type=\"integer\"     other:metric");
            sb.Append("=\"true\"    other:outputname=\"id_data_metrics_mobile_conversion_lifetime_value_achievements_unlocked\"     desc=\"Breakdown of mobile conversions of type ACHIEVEMENT_UNLOCKED.\"       />	");
            sb.Append("<attr name=\"LifetimeValueShares\"                  xs:type=\"integer\"     other:metric=\"true\"    other:outputname=\"id_data_metrics_mobile_conversion_lifetime_value_shares\"                    desc=\"Breakdown of mobile conversions of type SHARE.\"                      />	");
            sb.Append("<attr name=\"LifetimeValueInvites\"                 xs:type=\"integer\"     other:metric=\"true\"    other:outputname=\"id_data_metrics_mobile_conversion_lifetime_value_invites\"                   desc=\"Breakdown of mobile conversions of type INVITE.\"                     />	");
            sb.Append("<attr name=\"LifetimeValuePaymentInfoAdditions\"    xs:type=\"integer\"     other:metric=\"true\"    other:outputname=\"id_data_metrics_mobile_conversion_lifetime_value_payment_info_additions\"    desc=\"Breakdown of mobile conversions of type PAYMENT_INFO_ADDITION.\"      />	");
            sb.Append("<attr name=\"LifetimeValueSpentCredits\"            xs:type=\"integer\"     other:metric=\"true\"    other:outputname=\"id_data_metrics_mobile_conversion_lifetime_value_spent_credits\"             desc=\"Breakdown of mobile conversions of type SPENT_CREDIT.\"               />	");
            sb.Append("<attr name=\"LifetimeValueRates\"                   xs:type=\"integer\"     other:metric=\"true\"    other:outputname=\"id_data_metrics_mobile_conversion_lifetime_value_rates\"                     desc=\"Breakdown of mobile conversions of type RATE.\"                       />	");
            sb.Append("	");
            sb.Append("	");
            // rows@next is the only paging input among the ad definitions. The two tab-only pieces
            // above it add only spacing.
            sb.Append("  <input name=\"rows@next\" description=\"This is used to page through multiple pages of results and should not be set manually.\"/> ");
            sb.Append("  </rsb:info>	");
            sb.Append("  <rsb:script method=\"GET\"> ");
            // operationname is set inside the GET block, to twitterAdGetDimensionStats. AdStats
            // sets no _input.limit, unlike the user, list and tweet definitions.
            sb.Append("    <rsb:set attr=\"operationname\" value=\"twitterAdGetDimensionStats\"/>");
            sb.Append("    <rsb:call op=\"twitteradoOperation\" output=\"out\">");
            sb.Append("      <rsb:push item=\"out\"/>");
            sb.Append("    </rsb:call>");
            sb.Append("  </rsb:script>");
            
            sb.Append("   </rsb:script>");
            entries.Put("ADSTATS.RSD", sb.ToString());
            
            sb         = new System.Text.StringBuilder();
            sb.Append("<rsb:script xmlns:rsb=\"http://www.scriptns.example/ns/rsbscript/2\">");
            // DirectMessages is one of four table definitions with write methods; the others are
            // Favorites, Following and Tweets. GET reads messages, POST sends one, DELETE destroys
            // one, and MERGE is refused.
            sb.Append("  <rsb:info title=\"DirectMessages\" description=\"Send direct messages and query messages sent and received by the authenticated user.\">");
            // ID is the key, with columnsize 100. Empty references attributes, here and on most
            // columns, name no target table. Only Sender_Id and Recipient_ID name one, Users.ID.
            sb.Append("    <attr name=\"ID\"                                  xs:type=\"string\"       readonly=\"true\"      key=\"true\"           references=\"\"                    columnsize=\"100\" desc=\"The Id of the direct message.\" /> ");
            // other:relativexpath gives each column's path inside a message. For example,
            // Created_At reads /created_timestamp, Text reads /message_create/message_data/text,
            // and Sender_Id reads /message_create/sender_id.
            sb.Append("    <attr name=\"Created_At\"                          xs:type=\"datetime\"     readonly=\"true\"      required=\"false\"     references=\"\"                    other:relativexpath=\"/created_timestamp\"                     desc=\"When the direct message was made.\"/> ");
            sb.Append("    <attr name=\"Text\"                                xs:type=\"string\"       readonly=\"true\"      required=\"false\"     references=\"\"                    other:relativexpath=\"/message_create/message_data/text\"      desc=\"The text of the direct message.\"/> ");
            sb.Append("    <attr name=\"Sender_Id\"                           xs:type=\"string\"       readonly=\"true\"      required=\"false\"     references=\"Users.ID\"            other:relativexpath=\"/message_create/sender_id\"              desc=\"The Id for the sender of the message.\"/> ");
            sb.Append("    <attr name=\"Source_App_Id\"                       xs:type=\"string\"       readonly=\"true\"      required=\"false\"     references=\"\"                    other:relativexpath=\"/message_create/source_app_id\"          desc=\"The name for the sender of the message.\"/> ");
            sb.Append("    <attr name=\"Recipient_ID\"                        xs:type=\"string\"       readonly=\"true\"      required=\"false\"     references=\"Users.ID\"            other:relativexpath=\"/message_create/target/recipient_id\"    desc=\"The Id for the recipient of the message.\"/> ");
            // The User_Mentions path is split inside message_create. Joined, it reads
            // /message_create/message_data/entities/user_mentions.
            sb.Append("    <attr name=\"User_Mentions\"                       xs:type=\"string\"       readonly=\"true\"      required=\"false\"     references=\"\"                    other:isaggregate=\"true\"     other:relativexpath=\"/mes");
            sb.Append("sage_create/message_data/entities/user_mentions\"   desc=\"Mentions of other users in the tweet, returned as an XML aggregate.\"   columnsize=\"5000\"/> ");
            sb.Append("    <attr name=\"URLs\"                                xs:type=\"string\"       readonly=\"true\"      required=\"false\"     references=\"\"                    other:isaggregate=\"true\"     other:relativexpath=\"/message_create/message_data/entities/urls\"            desc=\"URLs in the tweet, returned as an XML aggregate.\"                      columnsize=\"5000\"/> ");
            sb.Append("    <attr name=\"Hashtags\"                            xs:type=\"string\"       readonly=\"true\"      required=\"false\"     references=\"\"                    other:isaggregate=\"true\"     other:relativexpath=\"/message_create/message_data/entities/hashtags\"        desc=\"Hashtags in the tweet, returned as an XML aggregate.\"                  columnsize=\"5000\"/> ");
            // The three Attachment columns read id_str, expanded_url and type under
            // /message_create/message_data/attachment/media. Each has columnsize 5000, the same
            // size as the aggregate columns.
            sb.Append("    <attr name=\"Attachment_Id\"                       xs:type=\"string\"       readonly=\"true\"      required=\"false\"     references=\"\"                    other:relativexpath=\"/message_create/message_data/attachment/media/id_str\"                               desc=\"Identifier of the media attached to the message.\"                                        columnsize=\"5000\"/> ");
            sb.Append("    <attr name=\"Attachment_Url\"                      xs:type=\"string\"       readonly=\"true\"      required=\"false\"     references=\"\"                    other:relativexpath=\"/message_create/message_data/attachment/media/expanded_url\"                         desc=\"Url of the media attached to the message.\"                                        columnsize=\"5000\"/> ");
            // The Attachment_Type element closes in the next piece, which carries its columnsize.
            sb.Append("    <attr name=\"Attachment_Type\"                     xs:type=\"string\"       readonly=\"true\"      required=\"false\"     references=\"\"                    other:relativexpath=\"/message_create/message_data/attachment/media/type\"                                 desc=\"Type of media attached to the message.\"                       ");
            sb.Append("                 columnsize=\"5000\"/> ");
            sb.Append("    <attr name=\"NextPageToken\"                       xs:type=\"string\"       readonly=\"true\"      required=\"false\"     references=\"\"                    desc=\"An identifier to retrieve the next page of results. Specify only if an error occurs during the original request. Make sure any criteria specified in the original request are still specified when using the NextPageToken.\"/> ");
            sb.Append("     ");
            // Min_ID and Max_ID bound the result by id, according to their descriptions. With
            // Min_ID 100 and Max_ID 200, only messages whose ids fall from 100 through 200
            // qualify, and neither bound has to be the id of an existing message.
            sb.Append("    <input name=\"Min_ID\" desc=\"Specifies the lowest Id to return results for. Ids are stored in increasing numerical order, so specifying this value means that only direct messages that are equal to or newer than the creation date of the specified Id will be returned. The Min_Id column must be a valid number but does not need to be a valid direct message Id.\"/>");
            sb.Append("    <input name=\"Max_ID\" desc=\"Specifies the highest Id to return results for. Ids are stored in increasing numerical order, so specifying this value means that only direct messages that are equal to or older than the creation date of the specified Id will be returned. The Max_Id column must be a valid number but does not need to be a valid direct message Id.\"/>");
            // MediaId and MediaFilePath are declared here without the # suffix that the Tweets
            // definition uses on its inputs of the same names.
            sb.Append("    <input name=\"MediaId\" description=\"The media Ids to associate with the tweet.\"/>");
            sb.Append("    <input name=\"MediaFilePath\" description=\"The media file path to associate with the tweet.\"/>");
            sb.Append("    ");
            sb.Append("    <input name=\"Include_Entities\" description=\"Boolean indicating whether or not to include entities such as URLs, hashtags, and user mentions in the response.\" default=\"false\" values=\"true,false\"/>");
            sb.Append("    <input name=\"rows@next\" description=\"This is used to page through multiple pages of results and should not be set manually.\"/>");
            sb.Append("      </rsb:info>");
            sb.Append("  <rsb:script method=\"GET\">");
            sb.Append("    <!-- 50 is the maximum number of results returned per page. -->");
            // _input.limit is set to 50 before operationname and the call, so both values are
            // already set when twitteradoOperation runs.
            sb.Append("    <rsb:set attr=\"_input.limit\" value=\"50\"/>");
            sb.Append("    <rsb:set attr=\"operationname\" value=\"twitterDirectMessageList\"/>");
            sb.Append("    <rsb:call op=\"twitteradoOperation\" output=\"out\">");
            sb.Append("      <rsb:push item=\"out\"/>");
            sb.Append("    </rsb:call>");
            sb.Append("  </rsb:script>");
            sb.Append("  ");
            // MERGE never reaches the service. It throws code 300 with its own message, so an
            // update to this table fails, while GET, POST and DELETE each call
            // twitteradoOperation.
            sb.Append("  <rsb:script method=\"MERGE\">");
            sb.Append("    <rsb:throw code=300 desc=\"Direct messages that have been sent may not be updated.\"/>");
            sb.Append("  </rsb:script>");
            sb.Append("  ");
            // POST and DELETE differ from GET only in the operationname they set:
            // twitterDirectMessageSend and twitterDirectMessageDestroy. Neither sets a limit.
            sb.Append("  <rsb:script method=\"POST\">");
            sb.Append("    <rsb:set attr=\"operationname\" value=\"twitterDirectMessageSend\"/>");
            sb.Append("    <rsb:call op=\"twitteradoOperation\" output=\"out\">");
            sb.Append("      <rsb:push item=\"out\"/>");
            sb.Append("    </rsb:call>");
            sb.Append("  </rsb:script>");
            sb.Append("  ");
            sb.Append("  <rsb:script method=\"DELETE\">");
            sb.Append("    <rsb:set attr=\"operationname\" value=\"twitterDirectMessageDestroy\"/>");
            sb.Append("    <rsb:call op=\"twitteradoOperation\" output=\"out\">");
            sb.Append("      <rsb:push item=\"out\"/>");
            sb.Append("    </rsb:call>");
            sb.Append("  </rsb:script>");
            
            sb.Append("  </rsb:script>");
            entries.Put("DIRECTMESSAGES.RSD", sb.ToString());
            
            sb         = new System.Text.StringBuilder();
            sb.Append("<rsb:script xmlns:rsb=\"http://www.scriptns.example/ns/rsbscript/2\">");
            sb.Append(" ");
            // Favorites pairs GET, using twitterFavoritesGet, with POST twitterFavoritesCreate and
            // DELETE twitterFavoritesDestroy. MERGE throws code 300. The single-space pieces
            // around this element are layout only.
            sb.Append(" <rsb:info title=\"Favorites\" description=\"Create, delete, and query a list of favorite tweets of the authenticated user and allow the user to favorite new tweets or remove existing favorites.\"> ");
            // ID is writable (readonly false) and is the key, with columnsize 30. An empty
            // other:outputname, here and on many columns, gives no second name.
            sb.Append("    <attr name=\"ID\"                                xs:type=\"string\"       readonly=\"false\"     key=\"true\"           other:outputname=\"\"                          references=\"\"                    columnsize=\"30\" desc=\"The Id of the status update or tweet. Set this value when inserting to retweet an existing tweet.\" /> ");
            sb.Append("    <attr name=\"IDLong\"                            xs:type=\"long\"         readonly=\"false\"     required=\"false\"     other:outputname=\"\"                          references=\"\"                    desc=\"The long type Id of the status update or tweet.\" /> ");
            sb.Append("    <attr name=\"Created_At\"                        xs:type=\"datetime\"     readonly=\"true\"      required=\"false\"     other:outputname=\"\"                          references=\"\"                    desc=\"When the tweet was made.\"/> ");
            // Text is paired with full_text, the same output name that Mentions, Retweets and
            // Tweets give their Text column.
            sb.Append("    <attr name=\"Text\"                              xs:type=\"string\"       readonly=\"false\"     required=\"false\"     other:outputname=\"full_text\"                 references=\"\"                    desc=\"The text of the tweet.\"/> ");
            sb.Append("    <attr name=\"Source\"                            xs:type=\"string\"       readonly=\"true\"      required=\"false\"     other:outputname=\"\"                          references=\"\"                    desc=\"Source of the tweet.\"/> ");
            sb.Append("    <attr name=\"Favorited\"                         xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     other:outputname=\"\"                          references=\"\"                    desc=\"Boolean indicating if this tweet has been favorited.\"/> ");
            // The Retweet_Count element is split inside its padding. The references attribute
            // follows in the next piece.
            sb.Append("    <attr name=\"Retweet_Count\"                     xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     other:outputname=\"\"    ");
            sb.Append("                      references=\"\"                    desc=\"The number of times the tweet has been retweeted.\"/> ");
            // From_User_Id, From_User and From_User_Name have the output names user_id,
            // user_screen_name and user_name, and reference the Users columns ID, Screen_Name and
            // Name.
            sb.Append("    <attr name=\"From_User_Id\"                      xs:type=\"string\"       readonly=\"true\"      required=\"false\"     other:outputname=\"user_id\"                   references=\"Users.ID\"            desc=\"Id of the user who made the tweet.\"/> ");
            sb.Append("    <attr name=\"From_User\"                         xs:type=\"string\"       readonly=\"true\"      required=\"false\"     other:outputname=\"user_screen_name\"          references=\"Users.Screen_Name\"   desc=\"Screen name of the user who made the tweet.\"/> ");
            sb.Append("    <attr name=\"From_User_Name\"                    xs:type=\"string\"       readonly=\"true\"      required=\"false\"     other:outputname=\"user_name\"                 references=\"Users.Name\"          desc=\"Name of the user who made the tweet.\"/> ");
            sb.Append("    <attr name=\"From_User_Lang\"                    xs:type=\"string\"       readonly=\"true\"      required=\"false\"     other:outputname=\"user_lang\"                 references=\"\"                    desc=\"Language code the from user is using.\"/> ");
            sb.Append("<attr name=\"From_User_Profile_URL\"             xs:type=\"string\"       readonly=\"true\"      required=\"false\"     other:outputname=\"user_url\"                  references=\"\"                    desc=\"URL to the user who made the tweet.\"/>");
            sb.Append("<attr name=\"From_User_Profile_Image_URL\"       xs:type=\"string\"       readonly=\"true\"      required=\"false\"     other:outputname=\"user_profile_image_url\"    references=\"\"                    desc=\"URL to the profile image for the from user.\"/>");
            sb.Append("<attr name=\"From_User_Location\"                xs:type=\"string\"       readonly=\"true\"      required=\"false\"     other:outputname=\"user_location\"             references=\"\"                    desc=\"The location of the user.\"/>");
            // required is split as requir and ed. Joined, the attribute reads required="false".
            sb.Append("<attr name=\"To_User_Id\"                        xs:type=\"string\"       readonly=\"true\"      requir");
            sb.Append("ed=\"false\"     other:outputname=\"\"                          references=\"Users.ID\"            desc=\"Id of the user whom the tweet was sent to.\"/> ");
            sb.Append("    <attr name=\"To_User_Screen_Name\"               xs:type=\"string\"       readonly=\"true\"      required=\"false\"     other:outputname=\"\"                          references=\"Users.Screen_Name\"   desc=\"Screen name of the user whom the tweet was sent to.\"/> ");
            // The three aggregates read /entities/user_mentions, /entities/urls and
            // /entities/hashtags. These are the same paths that Mentions, Retweets and Tweets use.
            sb.Append("    <attr name=\"User_Mentions\"                     xs:type=\"string\"       readonly=\"true\"      required=\"false\"     other:outputname=\"\"                          references=\"\"                    other:isaggregate=\"true\"     other:relativexpath=\"/entities/user_mentions\"   desc=\"Mentions of other users in the tweet, returned as an XML aggregate.\"   columnsize=\"5000\"/> ");
            sb.Append("    <attr name=\"URLs\"                              xs:type=\"string\"       readonly=\"true\"      required=\"false\"     other:outputname=\"\"                          references=\"\"                    other:isaggregate=\"true\"     other:relativexpath=\"/entities/urls\"            desc=\"URLs in the tweet, returned as an XML aggregate.\"   columnsize=\"5000\"/> ");
            sb.Append("    <attr name=\"Hashtags\"                          xs:type=\"string\"       readonly=\"true\"      required=\"false\"     other:outputname=\"\"                          references=\"\"                    other:isaggregate=\"true\"     other:relativexpath=\"/entities/hashtags\"        desc=\"Hashtags in the tweet, returned as an XML aggregate.\"   columnsize=\"5000\"/> ");
            sb.Append("    <attr name=\"NextPageToken\"                     xs:type=\"string\"       readonly=\"true\"      required=\"false\"     other:outputname=\"\"                          references=\"\"                    desc=\"An identifier to retrieve the next page of results. Specify only if an error occurs during the original request. Make sure any criteria specified in the original request are still specified when using the NextPageToken.\"/> ");
            // The input tag is split from its name attribute. The first piece ends with a space,
            // so the joined text reads <input name=.
            sb.Append("    <input ");
            sb.Append("name=\"Min_ID\" desc=\"Specifies the lowest Id to return results for. Ids are stored in increasing numerical order, so specifying this value means that only tweets that are equal to or newer than the creation date of the specified Id will be returned. The Min_Id must be a valid number but does not need to be a valid tweet Id.\"/>");
            sb.Append("    <input name=\"Max_ID\" desc=\"Specifies the highest Id to return results for. Ids are stored in increasing numerical order, so specifying this value means that only tweets that are equal to or older than the creation date of the specified Id will be returned. The Max_Id must be a valid number but does not need to be a valid tweet Id.\"/>");
            sb.Append("    <input name=\"Include_Entities\" description=\"Boolean indicating whether or not to include entities such as URLs, hashtags, and user mentions in the response.\" default=\"false\" values=\"true,false\"/>");
            sb.Append("    <input name=\"rows@next\" description=\"This is used to page through multiple pages of results and should not be set manually.\"/>");
            sb.Append("      </rsb:info>");
            sb.Append("  <rsb:script method=\"GET\">");
            sb.Append("    <!-- 200 is the maximum number of results returned per page. -->");
            // The limit is 200, the same value Mentions sets.
            sb.Append("    <rsb:set attr=\"_input.limit\" value=\"200\"/>");
            sb.Append("    <rsb:set attr=\"operationname\" value=\"twitterFavoritesGet\"/>");
            sb.Append("    <rsb:call op=\"twitteradoOperation\" output=\"out\">");
            sb.Append("      <rsb:push item=\"out\"/>");
            sb.Append("    </rsb:call>");
            sb.Append("  </rsb:script>");
            sb.Append("  ");
            // The MERGE block throws code 300 without calling the service, so an update on
            // Favorites fails.
            sb.Append("  <rsb:script method=\"MERGE\">");
            sb.Append("    <rsb:throw code=300 desc=\"Updates cannot be performed on tweets.\"/>");
            sb.Append("  </rsb:script>");
            sb.Append("  ");
            sb.Append("  <rsb:script method=\"POST\">");
            sb.Append("    <rsb:set attr=\"operationname\" value=\"twitterFavoritesCreate\"/>");
            sb.Append("    <rsb:call op=\"twitteradoOperation\" output=\"out\">");
            sb.Append("      <rsb:push item=\"out\"/>");
            sb.Append("    </rsb:call>");
            sb.Append("  </rsb:script>");
            sb.Append("  ");
            sb.Append("  <rsb:script method=\"DELETE\">");
            sb.Append("    <rsb:set attr=\"operationname\" value=\"twitterFavoritesDestroy\"/>");
            sb.Append("    <rsb:call op=\"twitteradoOperation\" output=\"out\">");
            sb.Append("      <rsb:push item=\"out\"/>");
            sb.Append("    </rsb:call>");
            sb.Append("  </rsb:script>");
            
            sb.Append("  </rsb:script>");
            entries.Put("FAVORITES.RSD", sb.ToString());
            
            sb         = new System.Text.StringBuilder();
            sb.Append("<rsb:script xmlns:rsb=\"http://www.scriptns.example/ns/rsbscript/2\">");
            // Followers is read-only. Its only method block is GET, which runs
            // twitterUserFollowers.
            sb.Append("  <rsb:info title=\"Followers\" description=\"Query a list of users following the current Twitter account.\">");
            sb.Append("    <attr name=\"ID\"                    xs:type=\"string\"       readonly=\"true\"      key=\"true\"           references=\"\"                    columnsize=\"30\" desc=\"The Id of the user.\" /> ");
            sb.Append("    <attr name=\"Name\"                  xs:type=\"string\"       readonly=\"true\"      required=\"false\"     references=\"Users.Name\"          desc=\"The name of the user.\"/> ");
            // User_Id and Screen_Name are marked required and other:appwizard, and reference
            // Users.ID and Users.Screen_Name.
            sb.Append("    <attr name=\"User_Id\"               xs:type=\"string\"       readonly=\"true\"      required=\"true\"      references=\"Users.ID\"            desc=\"The Id of the user.\" other:appwizard=\"true\"/> ");
            sb.Append("    <attr name=\"Screen_Name\"           xs:type=\"string\"       readonly=\"true\"      required=\"true\"      references=\"Users.Screen_Name\"   desc=\"The screen name of the user.\" other:appwizard=\"true\"/> ");
            // Followers_Of_User_Id and Followers_Of_Screen_Name are reflectvalue columns. Their
            // descriptions present them as WHERE-clause filters that name a user other than the
            // authenticated one.
            sb.Append("    <attr name=\"Followers_Of_User_Id\"            xs:type=\"string\"       readonly=\"false\"     required=\"true\"         references=\"Users.ID\"           other:reflectvalue=\"true\"     desc=\"Use this in the WHERE clause to retrieve the users a specific user is following other than the authenticated user.\"/> ");
            sb.Append("    <attr name=\"Followers_Of_Screen_Name\"        xs:type=\"string\"       readonly=\"false\"     required=\"true\"         references=\"Users.Screen_Name\"  other:reflectvalue=\"true\"     desc=\"Use this in the WHERE clause to retrieve the users a specific user is following other than the authenticated user.\"/> ");
            sb.Append("    <attr name=\"Location\"              xs:type=\"string\"       readonly=\"true\"      required=\"false\"     references=\"\"                    desc=\"The location of the user.\"/> ");
            sb.Append("    <attr name=\"Profile_URL\"           xs:type=\"string\"       readonly=\"true\"      required=\"false\"     references=\"\"                    desc=\"The URL for the user's profile.\"/> ");
            // The name Profile_Image_URL is split inside Image. The type and the description
            // follow in the second piece.
            sb.Append("    <attr name=\"Profile_Ima");
            sb.Append("ge_URL\"     xs:type=\"string\"       readonly=\"true\"      required=\"false\"     references=\"\"                    desc=\"The URL for the image of the user.\"/> ");
            sb.Append("    <attr name=\"Protected\"             xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     references=\"\"                    desc=\"The privacy flag of the user. If true, then the user's account is private and only their approved followers can read their tweets or see extended information about them.\"/> ");
            sb.Append("    <attr name=\"Lang\"                  xs:type=\"string\"       readonly=\"true\"      required=\"false\"     references=\"\"                    desc=\"The ISO language code of the user.\"/> ");
            sb.Append("    <attr name=\"Created_At\"            xs:type=\"datetime\"     readonly=\"true\"      required=\"false\"     references=\"\"                    desc=\"When the user account was created.\"/> ");
            sb.Append("    <attr name=\"Friends_Count\"         xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     references=\"\"                    desc=\"The number of people this user is following.\"/> ");
            sb.Append("    <attr name=\"Followers_Count\"       xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     references=\"\"                    desc=\"The number of followers the user has.\"/> ");
            sb.Append("    <attr name=\"Favourites_Count\"      xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     references=\"\"                    desc=\"The number of favorites the user has.\"/> ");
            sb.Append("    <attr name=\"Statuses_Count\"        xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     references=\"\"                    desc=\"The number of status updates or tweets the user has made.\"/> ");
            sb.Append("    <attr name=\"UTC_Offset\"            xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     references=\"\"                    desc=\"The Coordinated Universal Time offset for the user in seconds.\"/> ");
            // The Time_Zone element is split before required. The second piece closes the element.
            sb.Append("    <attr name=\"Time_Zone\"             xs:type=\"string\"       readonly=\"true\"      ");
            sb.Append("required=\"false\"     references=\"\"                    desc=\"The time zone of the user.\"/> ");
            sb.Append("    <attr name=\"Notifications\"         xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     references=\"\"                    desc=\"Boolean indicating if the user has notifications enabled.\"/> ");
            sb.Append("    <attr name=\"Geo_Enabled\"           xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     references=\"\"                    desc=\"Boolean indicating if the user has geo-enabled turned on in their profile.\"/> ");
            sb.Append("    <attr name=\"Verified\"              xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     references=\"\"                    desc=\"Boolean indicating if the user account has been verified.\"/> ");
            sb.Append("    <attr name=\"Following\"             xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     references=\"\"                    desc=\"Boolean indicating if the user is following you.\"/> ");
            sb.Append("    <attr name=\"Contributors_Enabled\"  xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     references=\"\"                    desc=\"Boolean indicating if contributors are enabled for the account. Typically used in multiuser accounts.\"/> ");
            sb.Append("    <attr name=\"Follow_Request_Sent\"   xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     references=\"\"                    desc=\"If the user is a protected user, indicates if the authenticated user has sent a request to follow them.\"/> ");
            // Listed_Count is described as -1 when the count is unknown, so a value of 0 means a
            // user in no public lists, not an unknown count.
            sb.Append("    <attr name=\"Listed_Count\"          xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     references=\"\"                    desc=\"The number of public lists a user is listed in. -1 if unknown.\"/> ");
            sb.Append("    <attr name=\"Is_Translator\"         xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     references=\"\"                    desc=\"Boolean indicating if the user contributes to translating Twitter in other languages.\"/>");
            // xs:type is split as xs:ty and pe. Joined, it reads xs:type="string" for
            // NextPageToken.
            sb.Append("<attr name=\"NextPageToken\"         xs:ty");
            sb.Append("pe=\"string\"       readonly=\"true\"      required=\"false\"     references=\"\"                    desc=\"An identifier to retrieve the next page of results. Specify only if an error occurs during the original request. Make sure any criteria specified in the original request are still specified when using the NextPageToken.\"/> ");
            // LookUpUsers and MaxUserLookup govern follow-up requests for user details, according
            // to their descriptions. Each lookup request is described as taking at most 100 ids,
            // so the default of 100 fits in one request, while 250 would take three.
            sb.Append("    <input name=\"LookUpUsers\" description=\"A boolean indicating if you would like to additionally look up details about the user Ids returned. Normally only Ids will be returned from Twitter, but additional requests can be made to Twitter to retrieve user details.\" default=true/>");
            sb.Append("<input name=\"MaxUserLookup\" description=\"The maximum number of users to perform a lookup on. Each user lookup is limited to a maximum of 100 Ids per request.\" default=100/>");
            // The rows@next input and the closing info tag share one piece.
            sb.Append("    <input name=\"rows@next\" description=\"This is used to page through multiple pages of results and should not be set manually.\"/>      </rsb:info>");
            sb.Append("  <rsb:script method=\"GET\">");
            sb.Append("    <!-- 100 is the maximum number of users that can be used with a lookup operation per request -->  ");
            sb.Append("      <rsb:set attr=\"_input.limit\" value=\"5000\"/>");
            // The GET block runs twitterUserFollowers. The trailing spaces in this piece are
            // layout only.
            sb.Append("    <rsb:set attr=\"operationname\" value=\"twitterUserFollowers\"/>    ");
            sb.Append("    <rsb:call op=\"twitteradoOperation\" output=\"out\">");
            sb.Append("      <rsb:push item=\"out\"/>");
            sb.Append("    </rsb:call>");
            sb.Append("  </rsb:script>");
            
            sb.Append("  </rsb:script>");
            entries.Put("FOLLOWERS.RSD", sb.ToString());
            
            sb         = new System.Text.StringBuilder();
            sb.Append("<rsb:script xmlns:rsb=\"http://www.scriptns.example/ns/rsbscript/2\">");
            // Following adds POST twitterUserFollow and DELETE twitterUserUnfollow to GET
            // twitterUserFollowing. MERGE throws code 300.
            sb.Append("  <rsb:info title=\"Following\" description=\"Create, delete, and query a list of users that the current Twitter account is following, otherwise known as friends.\">");
            // Unlike Followers, this definition makes ID, User_Id and Screen_Name writable
            // (readonly false).
            sb.Append("    <attr name=\"ID\"                    xs:type=\"string\"       readonly=\"false\"     key=\"true\"              references=\"\"                   columnsize=\"30\" desc=\"The Id of the user.\" /> ");
            sb.Append("    <attr name=\"Name\"                  xs:type=\"string\"       readonly=\"true\"      required=\"false\"        references=\"Users.Name\"         desc=\"The name of the user.\"/> ");
            sb.Append("    <attr name=\"User_Id\"               xs:type=\"string\"       readonly=\"false\"     required=\"true\"         references=\"Users.ID\"           desc=\"The Id of the user.\" other:appwizard=\"true\"/> ");
            sb.Append("    <attr name=\"Screen_Name\"           xs:type=\"string\"       readonly=\"false\"     required=\"true\"         references=\"Users.Screen_Name\"  desc=\"The screen name of the user.\" other:appwizard=\"true\"/> ");
            // Following_User_Id and Following_Screen_Name are reflectvalue filters. Their
            // descriptions say they name a user other than the authenticated one whose followed
            // users are to be listed.
            sb.Append("    <attr name=\"Following_User_Id\"            xs:type=\"string\"       readonly=\"false\"     required=\"true\"         references=\"Users.ID\"           other:reflectvalue=\"true\"     desc=\"Use this in the WHERE clause to retrieve the users a specific user is following other than the authenticated user.\"/> ");
            sb.Append("    <attr name=\"Following_Screen_Name\"         xs:type=\"string\"       readonly=\"false\"     required=\"true\"         references=\"Users.Screen_Name\"  other:reflectvalue=\"true\"     desc=\"Use this in the WHERE clause to retrieve the users a specific user is following other than the authenticated user.\"/> ");
            sb.Append("    <attr name=\"Location\"              xs:type=\"string\"       readonly=\"true\"      required=\"false\"        references=\"\"                   desc=\"The location of the user.\"/> ");
            // The Profile_URL description is split inside its first word. The closing quote is in
            // the next piece.
            sb.Append("    <attr name=\"Profile_URL\"           xs:type=\"string\"       readonly=\"true\"      required=\"false\"        references=\"\"                   desc=\"T");
            sb.Append("he URL for the user's profile.\"/> ");
            sb.Append("    <attr name=\"Profile_Image_URL\"     xs:type=\"string\"       readonly=\"true\"      required=\"false\"        references=\"\"                   desc=\"The URL for the image of the user.\"/> ");
            sb.Append("    <attr name=\"Protected\"             xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"        references=\"\"                   desc=\"The privacy flag of the user. If true, then the user's account is private and only their approved followers can read their tweets or see extended information about them.\"/> ");
            sb.Append("    <attr name=\"Lang\"                  xs:type=\"string\"       readonly=\"true\"      required=\"false\"        references=\"\"                   desc=\"The ISO language code of the user.\"/> ");
            sb.Append("    <attr name=\"Created_At\"            xs:type=\"datetime\"     readonly=\"true\"      required=\"false\"        references=\"\"                   desc=\"When the user account was created.\"/> ");
            sb.Append("    <attr name=\"Friends_Count\"         xs:type=\"integer\"      readonly=\"true\"      required=\"false\"        references=\"\"                   desc=\"The number of people this user is following.\"/> ");
            sb.Append("    <attr name=\"Followers_Count\"       xs:type=\"integer\"      readonly=\"true\"      required=\"false\"        references=\"\"                   desc=\"The number of followers the user has.\"/> ");
            sb.Append("    <attr name=\"Favourites_Count\"      xs:type=\"integer\"      readonly=\"true\"      required=\"false\"        references=\"\"                   desc=\"The number of favorites the user has.\"/> ");
            sb.Append("    <attr name=\"Statuses_Count\"        xs:type=\"integer\"      readonly=\"true\"      required=\"false\"        references=\"\"                   desc=\"The number of status updates or tweets the user has made.\"/> ");
            sb.Append("    <attr name=\"UTC_Offset\"            xs:type=\"integer\"      readonly=\"true\"      required=\"false\"        references=\"\"                   desc=\"The Coordinated Universal Time offset for the user in seconds.\"/> ");
            // att and r name join into attr name for the Time_Zone element.
            sb.Append("    <att");
            sb.Append("r name=\"Time_Zone\"             xs:type=\"string\"       readonly=\"true\"      required=\"false\"        references=\"\"                   desc=\"The time zone of the user.\"/> ");
            sb.Append("    <attr name=\"Notifications\"         xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"        references=\"\"                   desc=\"Boolean indicating if the user has notifications enabled.\"/> ");
            sb.Append("    <attr name=\"Geo_Enabled\"           xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"        references=\"\"                   desc=\"Boolean indicating if the user has geo-enabled turned on in their profile.\"/> ");
            sb.Append("    <attr name=\"Verified\"              xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"        references=\"\"                   desc=\"Boolean indicating if the user account has been verified.\"/> ");
            sb.Append("    <attr name=\"Following\"             xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"        references=\"\"                   desc=\"Boolean indicating if the user is following you.\"/> ");
            sb.Append("    <attr name=\"Contributors_Enabled\"  xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"        references=\"\"                   desc=\"Boolean indicating if contributors are enabled for the account. Typically used in multiuser accounts.\"/> ");
            sb.Append("    <attr name=\"Follow_Request_Sent\"   xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"        references=\"\"                   desc=\"If the user is a protected user, this column indicates if the authenticated user has sent a request to follow them.\"/> ");
            sb.Append("    <attr name=\"Listed_Count\"          xs:type=\"integer\"      readonly=\"true\"      required=\"false\"        references=\"\"                   desc=\"The number of public lists a user is listed in. -1 if unknown.\"/> ");
            // The Is_Translator description is split inside the word the.
            sb.Append("    <attr name=\"Is_Translator\"         xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"        references=\"\"                   desc=\"Boolean indicating if th");
            sb.Append("e user contributes to translating Twitter in other languages.\"/>");
            sb.Append("    <attr name=\"NextPageToken\"         xs:type=\"string\"       readonly=\"true\"      required=\"false\"        references=\"\"                   desc=\"An identifier to retrieve the next page of results. Specify only if an error occurs during the original request. Make sure any criteria specified in the original request are still specified when using the NextPageToken.\"/> ");
            // The same LookUpUsers and MaxUserLookup inputs as Followers, with the same defaults.
            sb.Append("    <input name=\"LookUpUsers\" description=\"A boolean indicating if you would like to additionally look up details about the user Ids returned. Normally only Ids will be returned from Twitter, but additional requests can be made to Twitter to retrieve user details.\" default=true/>");
            sb.Append("<input name=\"MaxUserLookup\" description=\"The maximum number of users to perform a lookup on. Each user lookup is limited to a maximum of 100 Ids per request.\" default=100/>");
            sb.Append("    <input name=\"rows@next\" description=\"This is used to page through multiple pages of results and should not be set manually.\"/>      </rsb:info>  ");
            sb.Append("    <rsb:script method=\"GET\">");
            sb.Append("    <!-- 100 is the maximum number of users that can be used with a lookup operation per request -->");
            // The limit is 100 here.
            sb.Append("    <rsb:set attr=\"_input.limit\" value=\"100\"/>");
            sb.Append("    <rsb:set attr=\"operationname\" value=\"twitterUserFollowing\"/>");
            sb.Append("    <rsb:call op=\"twitteradoOperation\" output=\"out\">");
            sb.Append("      <rsb:push item=\"out\"/>");
            sb.Append("    </rsb:call>");
            sb.Append("  </rsb:script>");
            sb.Append("  ");
            sb.Append("  <rsb:script method=\"POST\">");
            sb.Append("    <rsb:set attr=\"operationname\" value=\"twitterUserFollow\"/>");
            sb.Append("    <rsb:call op=\"twitteradoOperation\" output=\"out\">");
            sb.Append("      <rsb:push item=\"out\"/>");
            sb.Append("    </rsb:call>");
            sb.Append("  </rsb:script>");
            sb.Append("  ");
            sb.Append("  <rsb:script method=\"MERGE\">");
            sb.Append("    <rsb:throw code=300 desc=\"You cannot update information about another user.\"/>");
            sb.Append("  </rsb:script>");
            sb.Append("  ");
            sb.Append("  <rsb:script method=\"DELETE\">");
            sb.Append("    <rsb:set attr=\"operationname\" value=\"twitterUserUnfollow\"/>");
            sb.Append("    <rsb:call op=\"twitteradoOperation\" output=\"out\">");
            sb.Append("      <rsb:push item=\"out\"/>");
            sb.Append("    </rsb:call>");
            sb.Append("  </rsb:script>");
            // The final closing tag is split as </rsb and :script>. The two pieces together form
            // the end tag.
            sb.Append("  </rsb");
            sb.Append(":script>");
            
            entries.Put("FOLLOWING.RSD", sb.ToString());
            
            sb         = new System.Text.StringBuilder();
            sb.Append("<rsb:script xmlns:rsb=\"http://www.scriptns.example/ns/rsbscript/2\">");
            // ListMembers is GET-only and runs twitterListMembers.
            sb.Append("  <rsb:info title=\"ListMembers\" description=\"Query the members of a specified list.\">");
            sb.Append("    <attr name=\"ID\"                    xs:type=\"string\"       readonly=\"true\"      key=\"true\"           columnsize=\"30\" desc=\"The Id of the user.\" /> ");
            // List_Id references Lists.ID, is a reflectvalue column and carries a fixed numeric
            // default. ListSubscribers sets the same default on its List_Id.
            sb.Append("    <attr name=\"List_Id\"               xs:type=\"string\"       readonly=\"true\"      required=\"false\"     references=\"Lists.ID\"               other:reflectvalue=\"true\"      default=\"2031945\"   desc=\"The Id of the list. Used to specify the list Id to retrieve tweets from.\"  other:appwizard=\"true\"/> ");
            sb.Append("    <attr name=\"Name\"                  xs:type=\"string\"       readonly=\"true\"      required=\"false\"     references=\"Users.Name\"             desc=\"The name of the user.\"/> ");
            sb.Append("    <attr name=\"Screen_Name\"           xs:type=\"string\"       readonly=\"true\"      required=\"true\"      references=\"Users.Screen_Name\"      desc=\"The screen name of the user.\"/> ");
            sb.Append("    <attr name=\"Location\"              xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"The location of the user.\"/> ");
            sb.Append("    <attr name=\"Profile_URL\"           xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"The URL for the user's profile.\"/> ");
            sb.Append("    <attr name=\"Profile_Image_URL\"     xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"The URL for the image of the user.\"/> ");
            sb.Append("    <attr name=\"Protected\"             xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"The privacy flag of the user. If true, then the user's account is private and only their approved followers can read their tweets or see extended information about them.\"/> ");
            sb.Append("    <attr name=\"Lang\"                  xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"The ISO language code of the user.\"/> ");
            // The Created_At element is split after readonly. required and the description follow
            // in the next piece.
            sb.Append("    <attr name=\"Created_At\"            xs:type=\"datetime\"     readonly=\"true\"  ");
            sb.Append("    required=\"false\"     desc=\"When the user account was created.\"/> ");
            sb.Append("    <attr name=\"Friends_Count\"         xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     desc=\"The number of people this user is following.\"/> ");
            sb.Append("    <attr name=\"Followers_Count\"       xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     desc=\"The number of followers the user has.\"/> ");
            sb.Append("    <attr name=\"Favourites_Count\"      xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     desc=\"The number of favorites the user has.\"/> ");
            sb.Append("    <attr name=\"Statuses_Count\"        xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     desc=\"The number of status updates or tweets the user has made.\"/> ");
            sb.Append("    <attr name=\"UTC_Offset\"            xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     desc=\"The Coordinated Universal Time offset for the user in seconds.\"/> ");
            sb.Append("    <attr name=\"Time_Zone\"             xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"The time zone of the user.\"/> ");
            sb.Append("    <attr name=\"Notifications\"         xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"Boolean indicating if the user has notifications enabled.\"/> ");
            sb.Append("    <attr name=\"Geo_Enabled\"           xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"Boolean indicating if the user has geo-enabled turned on in their profile.\"/> ");
            sb.Append("    <attr name=\"Verified\"              xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"Boolean indicating if the user account has been verified.\"/> ");
            sb.Append("    <attr name=\"Following\"             xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"Boolean indicating if the user is following you.\"/> ");
            // The Contributors_Enabled description is split inside the word Typically.
            sb.Append("    <attr name=\"Contributors_Enabled\"  xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"Boolean indicating if contributors are enabled for the account. Typic");
            sb.Append("ally used in multiuser accounts.\"/> ");
            sb.Append("    <attr name=\"Follow_Request_Sent\"   xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"If the user is a protected user, this column indicates if the authenticated user has sent a request to follow them.\"/> ");
            sb.Append("    <attr name=\"Listed_Count\"          xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     desc=\"The number of public lists a user is listed in. -1 if unknown.\"/> ");
            sb.Append("    <attr name=\"Is_Translator\"         xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"Boolean indicating if the user contributes to translating Twitter in other languages.\"/>");
            sb.Append("<attr name=\"NextPageToken\"         xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"An identifier to retrieve the next page of results. Specify only if an error occurs during the original request. Make sure any criteria specified in the original request are still specified when using the NextPageToken.\"/> ");
            // The rows@next input and the closing info tag share one piece.
            sb.Append("    <input name=\"rows@next\" description=\"This is used to page through multiple pages of results and should not be set manually.\"/>      </rsb:info>");
            sb.Append("  <rsb:script method=\"GET\">");
            sb.Append("    <!-- 20 results return per page. -->");
            // The limit is 20, the same as in Lists and ListSubscribers.
            sb.Append("    <rsb:set attr=\"_input.limit\" value=\"20\"/>");
            sb.Append("    <rsb:set attr=\"operationname\" value=\"twitterListMembers\"/>");
            sb.Append("    <rsb:call op=\"twitteradoOperation\" output=\"out\">");
            sb.Append("      <rsb:push item=\"out\"/>");
            sb.Append("    </rsb:call>");
            sb.Append("  </rsb:script>");
            
            sb.Append("  </rsb:script>");
            entries.Put("LISTMEMBERS.RSD", sb.ToString());
            
            sb         = new System.Text.StringBuilder();
            sb.Append("<rsb:script xmlns:rsb=\"http://www.scriptns.example/ns/rsbscript/2\">");
            // Lists is GET-only and runs twitterListAll.
            sb.Append("  <rsb:info title=\"Lists\" description=\"Query Twitter list information based on a set of criteria.\">");
            sb.Append("    <attr name=\"ID\"                    xs:type=\"string\"       readonly=\"true\"      key=\"true\"           columnsize=\"100\" desc=\"The Id of the list.\" /> ");
            sb.Append("    <attr name=\"Name\"                  xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"The name of the list.\"/> ");
            // Full_Name is the only column here marked required. ID is the key, with columnsize
            // 100.
            sb.Append("    <attr name=\"Full_Name\"             xs:type=\"string\"       readonly=\"true\"      required=\"true\"      desc=\"The full name of the list.\"/> ");
            sb.Append("    <attr name=\"Slug\"                  xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"The Slug or name of the list.\"/> ");
            sb.Append("    <attr name=\"Description\"           xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"A description of the list.\"/> ");
            sb.Append("    <attr name=\"Subscriber_Count\"      xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     desc=\"The number of subscribers to the list.\"/> ");
            sb.Append("    <attr name=\"Member_Count\"          xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     desc=\"The number of members in the list.\"/> ");
            sb.Append("    <attr name=\"Created_At\"            xs:type=\"datetime\"     readonly=\"true\"      required=\"false\"     desc=\"When the list was created.\"/> ");
            sb.Append("    <attr name=\"Following\"             xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"Boolean indicating if the authenticated user is following the list.\"/> ");
            sb.Append("    <attr name=\"Mode\"                  xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"What mode the list is set to.\"/> ");
            // Owner_Id, Owner_Name and Owner_Screen_Name have the output names user_id, user_name
            // and user_screen_name, and reference the matching Users columns.
            sb.Append("    <attr name=\"Owner_Id\"              xs:type=\"string\"       readonly=\"true\"      required=\"false\"     references=\"Users.ID\"           other:outputname=\"user_id\"            desc=\"User Id for the owner of the list.\"/> ");
            // The name Owner_Name is split before its closing quote.
            sb.Append("    <attr name=\"Owner_Name");
            sb.Append("\"            xs:type=\"string\"       readonly=\"true\"      required=\"false\"     references=\"Users.Name\"         other:outputname=\"user_name\"          desc=\"Name for the owner of the list.\"/> ");
            sb.Append("    <attr name=\"Owner_Screen_Name\"     xs:type=\"string\"       readonly=\"true\"      required=\"false\"     references=\"Users.Screen_Name\"  other:outputname=\"user_screen_name\"   desc=\"Screen name for the owner of the list.\"/> ");
            sb.Append("    <attr name=\"NextPageToken\"         xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"An identifier to retrieve the next page of results. Specify only if an error occurs during the original request. Make sure any criteria specified in the original request are still specified when using the NextPageToken.\"/> ");
            sb.Append(" ");
            // Five appwizard inputs select lists by subscriber, member or owner: Subscriber_Id,
            // Subscriber_Screen_Name, Member_Id, Member_Screen_Name and Owner_User_Id.
            sb.Append("    <input name=\"Subscriber_Id\" description=\"Used to retrieve lists the specified User_Id is subscribed to.\" other:appwizard=\"true\"/>");
            sb.Append("<input name=\"Subscriber_Screen_Name\" description=\"Used to retrieve lists the specified User_Screen_Name is subscribed to.\" other:appwizard=\"true\"/>");
            sb.Append("<input name=\"Member_Id\" description=\"Used to retrieve lists the specified User_Id is a member of.\" other:appwizard=\"true\"/>");
            sb.Append("<input name=\"Member_Screen_Name\" description=\"Used to retrieve lists the specified User_Screen_Name is a member of.\" other:appwizard=\"true\"/>");
            sb.Append("<input name=\"Owner_User_Id\" description=\"Alternative method of specifying a list. Use this with a Slug to specify a list without the List_Id.\" other:appwizard=\"true\"/>");
            sb.Append("<input name=\"rows@next\" description=\"This is used to page through multiple pages of results and should not be set manually.\"/>      </rsb:info>");
            sb.Append("  <rsb:script method=\"GET\">");
            sb.Append("    <!-- 20 is the maximum number of lists that will be displayed per page when a Member_Id or Member_Screen_Name is specified. -->");
            sb.Append("    <rsb:set attr=\"_input.limit\" value=\"20\"/>");
            sb.Append("    <rsb:set attr=\"operationname\" value=\"twitterListAll\"/>");
            // The operation name is split as twitteradoOperatio and n. Together they name
            // twitteradoOperation, the call every table definition makes, so both halves must stay
            // unchanged.
            sb.Append("    <rsb:call op=\"twitteradoOperatio");
            sb.Append("n\" output=\"out\">");
            sb.Append("      <rsb:push item=\"out\"/>");
            sb.Append("    </rsb:call>");
            sb.Append("  </rsb:script>");
            
            sb.Append("  </rsb:script>");
            entries.Put("LISTS.RSD", sb.ToString());
            
            sb         = new System.Text.StringBuilder();
            sb.Append("<rsb:script xmlns:rsb=\"http://www.scriptns.example/ns/rsbscript/2\">");
            // ListSubscribers is GET-only and runs twitterListSubscribers.
            sb.Append("  <rsb:info title=\"ListSubscribers\" description=\"Query the subscribers to a specified list.\">");
            sb.Append("    <attr name=\"ID\"                    xs:type=\"string\"       readonly=\"true\"      key=\"true\"           columnsize=\"30\" desc=\"The Id of the user.\" /> ");
            // This List_Id carries the same numeric default as ListMembers and also references
            // Lists.ID.
            sb.Append("    <attr name=\"List_Id\"               xs:type=\"string\"       readonly=\"true\"      required=\"false\"     references=\"Lists.ID\"                    default=\"2031945\"   other:reflectvalue=\"true\"      desc=\"Used to specify the list Id to retrieve tweets from.\" other:appwizard=\"true\"/> ");
            sb.Append("    <attr name=\"Name\"                  xs:type=\"string\"       readonly=\"true\"      required=\"false\"     references=\"Users.Name\"                  desc=\"The name of the user.\"/> ");
            sb.Append("    <attr name=\"Screen_Name\"           xs:type=\"string\"       readonly=\"true\"      required=\"true\"      references=\"Users.Screen_Name\"           desc=\"The screen name of the user.\"/> ");
            sb.Append("    <attr name=\"Location\"              xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"The location of the user.\"/> ");
            sb.Append("    <attr name=\"Profile_URL\"           xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"The URL for the user's profile.\"/> ");
            sb.Append("    <attr name=\"Profile_Image_URL\"     xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"The URL for the image of the user.\"/> ");
            sb.Append("    <attr name=\"Protected\"             xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"The privacy flag of the user. If true, then the user's account is private and only their approved followers can read their tweets or see extended information about them.\"/> ");
            sb.Append("    <attr name=\"Lang\"                  xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"The ISO language code of the user.\"/> ");
            // The Created_At element is split after readonly="true".
            sb.Append("    <attr name=\"Created_At\"            xs:type=\"datetime\"     readonly=\"true\"");
            sb.Append("      required=\"false\"     desc=\"When the user account was created.\"/> ");
            sb.Append("    <attr name=\"Friends_Count\"         xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     desc=\"The number of people this user is following.\"/> ");
            sb.Append("    <attr name=\"Followers_Count\"       xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     desc=\"The number of followers the user has.\"/> ");
            sb.Append("    <attr name=\"Favourites_Count\"       xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     desc=\"The number of favorites the user has.\"/> ");
            sb.Append("    <attr name=\"Statuses_Count\"        xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     desc=\"The number of status updates or tweets the user has made.\"/> ");
            sb.Append("    <attr name=\"UTC_Offset\"            xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     desc=\"The Coordinated Universal Time offset for the user in seconds.\"/> ");
            sb.Append("    <attr name=\"Time_Zone\"             xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"The time zone of the user.\"/> ");
            sb.Append("    <attr name=\"Notifications\"         xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"Boolean indicating if the user has notifications enabled.\"/> ");
            sb.Append("    <attr name=\"Geo_Enabled\"           xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"Boolean indicating if the user has geo-enabled turned on in their profile.\"/> ");
            sb.Append("    <attr name=\"Verified\"              xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"Boolean indicating if the user account has been verified.\"/> ");
            sb.Append("    <attr name=\"Following\"             xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"Boolean indicating if the user is following you.\"/> ");
            // The Contributors_Enabled description is split inside the word Typically.
            sb.Append("    <attr name=\"Contributors_Enabled\"  xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"Boolean indicating if contributors are enabled for the account. Ty");
            sb.Append("pically used in multiuser accounts.\"/> ");
            sb.Append("    <attr name=\"Follow_Request_Sent\"   xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"If the user is a protected user, this column indicates if the authenticated user has sent a request to follow them.\"/> ");
            sb.Append("    <attr name=\"Listed_Count\"          xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     desc=\"The number of public lists a user is listed in. -1 if unknown.\"/> ");
            sb.Append("    <attr name=\"Is_Translator\"         xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"Boolean indicating if the user contributes to translating Twitter in other languages.\"/>");
            sb.Append("<attr name=\"NextPageToken\"         xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"An identifier to retrieve the next page of results. Specify only if an error occurs during the original request. Make sure any criteria specified in the original request are still specified when using the NextPageToken.\"/> ");
            sb.Append("    <input name=\"rows@next\" description=\"This is used to page through multiple pages of results and should not be set manually.\"/>      </rsb:info>");
            sb.Append("  <rsb:script method=\"GET\">");
            sb.Append("    <!-- 20 is the maximum number of results returned per page. -->");
            // The limit is 20.
            sb.Append("    <rsb:set attr=\"_input.limit\" value=\"20\"/>");
            sb.Append("    <rsb:set attr=\"operationname\" value=\"twitterListSubscribers\"/>");
            sb.Append("    <rsb:call op=\"twitteradoOperation\" output=\"out\">");
            sb.Append("      <rsb:push item=\"out\"/>");
            sb.Append("    </rsb:call>");
            sb.Append("  </rsb:script>");
            
            sb.Append("  </rsb:script>");
            entries.Put("LISTSUBSCRIBERS.RSD", sb.ToString());
            
            sb         = new System.Text.StringBuilder();
            sb.Append("<rsb:script xmlns:rsb=\"http://www.scriptns.example/ns/rsbscript/2\">");
            // Mentions is GET-only and runs twitterStatusMentions.
            sb.Append("  <rsb:info title=\"Mentions\" description=\"Query the most recent mentions (tweet containing @username) for the authenticating user.\">");
            // ID is the key, with columnsize 100. IDLong, below it, is the long-typed id column.
            sb.Append("    <attr name=\"ID\"                     xs:type=\"string\"       readonly=\"true\"      key=\"true\"           columnsize=\"100\" desc=\"The Id of the status update or tweet. Set this value when inserting to instead retweet an existing tweet.\" /> ");
            sb.Append("    <attr name=\"IDLong\"                 xs:type=\"long\"         readonly=\"false\"     key=\"false\"          desc=\"The long type Id of the status update or tweet.\" /> ");
            sb.Append("    <attr name=\"Created_At\"             xs:type=\"datetime\"     readonly=\"true\"      required=\"false\"     desc=\"When the tweet was made.\"/> ");
            sb.Append("    <attr name=\"Text\"                   xs:type=\"string\"       readonly=\"true\"      required=\"false\"     other:outputname=\"full_text\"   desc=\"The text of the tweet.\"/> ");
            sb.Append("    <attr name=\"Source\"                 xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"Source of the tweet.\"/> ");
            sb.Append("    <attr name=\"Favorited\"              xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"Boolean indicating if this tweet has been favorited.\"/> ");
            sb.Append("    <attr name=\"Favorite_Count\"         xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     desc=\"The approximate number of times this tweet has been favorited.\"/> ");
            sb.Append("    <attr name=\"Retweet_Count\"          xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     desc=\"The number of times the tweet has been retweeted.\"/> ");
            // Retweeted_Status_Id is described as empty for a tweet that is not a retweet.
            sb.Append("    <attr name=\"Retweeted_Status_Id\"    xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"Id of the tweet which was retweeted by this one. Empty if the current tweet is not a retweet.\"/> ");
            // The User_Id element is split in its padding. The description follows in the next
            // piece.
            sb.Append("    <attr name=\"User_Id\"                xs:type=\"string\"       readonly=\"true\"      required=\"false\"     references=\"Users.ID\"   ");
            sb.Append("         desc=\"Id of the user who made the tweet.\"/> ");
            sb.Append("    <attr name=\"User_Name\"              xs:type=\"string\"       readonly=\"true\"      required=\"false\"     references=\"Users.Name\"             desc=\"Name of the user who made the tweet.\"/> ");
            sb.Append("    <attr name=\"User_Screen_Name\"       xs:type=\"string\"       readonly=\"true\"      required=\"false\"     references=\"Users.Screen_Name\"      desc=\"Screen name of the user who made the tweet.\"/> ");
            sb.Append("    <attr name=\"User_Location\"          xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"Location of the user who made the tweet.\"/> ");
            sb.Append("    <attr name=\"User_Profile_URL\"       xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"URL to the profile of the user who made the tweet.\"/> ");
            sb.Append("    <attr name=\"User_Profile_Image_URL\" xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"URL to the user's profile image.\"/> ");
            // The three aggregates have columnsize 5000 and read paths under /entities.
            sb.Append("    <attr name=\"User_Mentions\"          xs:type=\"string\"       readonly=\"true\"      required=\"false\"     other:isaggregate=\"true\"     other:relativexpath=\"/entities/user_mentions\"   desc=\"Mentions of other users in the tweet, returned as an XML aggregate.\"   columnsize=\"5000\"/> ");
            sb.Append("    <attr name=\"URLs\"                   xs:type=\"string\"       readonly=\"true\"      required=\"false\"     other:isaggregate=\"true\"     other:relativexpath=\"/entities/urls\"            desc=\"URLs in the tweet, returned as an XML aggregate.\"   columnsize=\"5000\"/> ");
            sb.Append("    <attr name=\"Hashtags\"               xs:type=\"string\"       readonly=\"true\"      required=\"false\"     other:isaggregate=\"true\"     other:relativexpath=\"/entities/hashtags\"        desc=\"Hashtags in the tweet, returned as an XML aggregate.\"   columnsize=\"5000\"/> ");
            // The NextPageToken description is split inside the word occurs.
            sb.Append("    <attr name=\"NextPageToken\"          xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"An identifier to retrieve the next page of results. Specify only if an error o");
            sb.Append("ccurs during the original request. Make sure any criteria specified in the original request are still specified when using the NextPageToken.\"/> ");
            sb.Append("    <input name=\"Min_ID\" desc=\"Specifies the lowest Id to return results for. Ids are stored in increasing numerical order, so specifying this value means that only tweets that are equal to or newer than the creation date of the specified Id will be returned. The Min_Id must be a valid number but does not need to be a valid tweet Id.\"/>");
            sb.Append("    <input name=\"Max_ID\" desc=\"Specifies the highest Id to return results for. Ids are stored in increasing numerical order, so specifying this value means that only tweets that are equal to or older than the creation date of the specified Id will be returned. The Max_Id must be a valid number but does not need to be a valid tweet Id.\"/>");
            sb.Append("    <input name=\"Include_Entities\" description=\"Boolean indicating whether or not to include entities such as URLs, hashtags, and user mentions in the response.\" default=\"false\" values=\"true,false\"/>");
            // Include_Retweets defaults to true and Include_Entities to false. Both accept only
            // true or false.
            sb.Append("    <input name=\"Include_Retweets\" description=\"Boolean indicating whether or not to include retweets in the result set.\" default=\"true\" values=\"true,false\"/>");
            sb.Append("    <input name=\"rows@next\" description=\"This is used to page through multiple pages of results and should not be set manually.\"/>      </rsb:info>");
            sb.Append("  <rsb:script method=\"GET\">");
            sb.Append("    <!-- 200 is the maximum number of results results returned per page. -->");
            // The limit is 200, the same as Favorites.
            sb.Append("    <rsb:set attr=\"_input.limit\" value=\"200\"/>");
            sb.Append("    <rsb:set attr=\"operationname\" value=\"twitterStatusMentions\"/>");
            sb.Append("    <rsb:call op=\"twitteradoOperation\" output=\"out\">");
            sb.Append("      <rsb:push item=\"out\"/>");
            sb.Append("    </rsb:call>");
            sb.Append("  </rsb:script>");
            
            sb.Append("  </rsb:script>");
            entries.Put("MENTIONS.RSD", sb.ToString());
            
            sb         = new System.Text.StringBuilder();
            sb.Append("<rsb:script xmlns:rsb=\"http://www.scriptns.example/ns/rsbscript/2\">");
            // Retweets is GET-only and runs twitterStatusRetweetsOfMe.
            sb.Append("  <rsb:info title=\"Retweets\" description=\"Query a list of retweets of the authenticated user.\">");
            sb.Append("    <attr name=\"ID\"                    xs:type=\"string\"       readonly=\"true\"      key=\"true\"           columnsize=\"30\" desc=\"The Id of the status update or tweet.\" /> ");
            sb.Append("    <attr name=\"IDLong\"                xs:type=\"long\"         readonly=\"true\"      required=\"false\"     desc=\"The long type Id of the status update or tweet.\" /> ");
            sb.Append("    <attr name=\"Created_At\"            xs:type=\"datetime\"     readonly=\"true\"      required=\"false\"     desc=\"When the tweet was made.\"/> ");
            sb.Append("    <attr name=\"Text\"                  xs:type=\"string\"       readonly=\"false\"     required=\"false\"     other:outputname=\"full_text\"   desc=\"The text of the tweet.\"/> ");
            sb.Append("    <attr name=\"Lang\"                  xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"Language code the tweet was made in.\"/> ");
            sb.Append("    <attr name=\"Source\"                xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"Source of the tweet.\"/> ");
            sb.Append("    <attr name=\"Favorited\"             xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"Boolean indicating if this tweet has been favorited.\"/> ");
            sb.Append("    <attr name=\"Favorite_Count\"        xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     desc=\"The approximate number of times this tweet has been favorited.\"/> ");
            sb.Append("    <attr name=\"Retweeted\"             xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"Boolean indicating if this tweet has been retweeted.\"/> ");
            sb.Append("    <attr name=\"Retweet_Count\"         xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     desc=\"The number of times the tweet has been retweeted.\"/> ");
            // The Retweeted_Status_Id description is split before the word retweeted.
            sb.Append("    <attr name=\"Retweeted_Status_Id\"   xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"Id of the tweet which was");
            sb.Append(" retweeted by this one. Empty if the current tweet is not a retweet.\"/> ");
            sb.Append("    <attr name=\"Truncated\"             xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"Boolean indicating if this tweet has been truncated.\"/> ");
            sb.Append("    <attr name=\"Filter_Level\"          xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"Indicates the maximum value that may be used and still stream this tweet.\"/> ");
            sb.Append("    <attr name=\"Possibly_Sensitive\"    xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"This field is available only when a tweet contains a link. The meaning of the field does not pertain to the tweet content itself, but instead it is an indicator that the URL contained in the tweet may contain content or media identified as sensitive content.\"/> ");
            // Withheld_Copyright is the only boolean among the withheld columns. Withheld_Scope
            // and Withheld_In_Countries are strings.
            sb.Append("    <attr name=\"Withheld_Copyright\"    xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"When present and set to true, it indicates that this piece of content has been withheld due to a DMCA complaint.\"/> ");
            sb.Append("    <attr name=\"Withheld_Scope\"          xs:type=\"string\"      readonly=\"true\"      required=\"false\"     desc=\"When present, this column indicates whether the content being withheld is the status or a user.\"/> ");
            // Withheld_In_Countries is described as holding two-letter codes, so content withheld
            // in three countries reads as three codes.
            sb.Append("    <attr name=\"Withheld_In_Countries\"   xs:type=\"string\"      readonly=\"true\"      required=\"false\"     desc=\"A list of uppercase, two-letter country codes of the countries this content is withheld from.\"/> ");
            // Contributors is an aggregate at /contributors, with columnsize 5000.
            sb.Append("    <attr name=\"Contributors\"            xs:type=\"string\"      readonly=\"true\"      required=\"false\"     other:isaggregate=\"true\"     other:relativexpath=\"/contributors\"           desc=\"An XML collection of user objects (usually only one) indicating users who contributed to the authorship of the tweet, on behalf of the official tweet author.\"   columnsize=\"5000\"/> ");
            // The Coordinates_Coordinates description is split inside desc.
            sb.Append("    <attr name=\"Coordinates_Coordinates\" xs:type=\"string\"      readonly=\"true\"      required=\"false\"     de");
            // The coordinates are described as longitude first, then latitude, the reverse of the
            // Latitude, Longitude order of the geo procedure inputs.
            sb.Append("sc=\"The geographic coordinates of this tweet (longitude first, then latitude).\"/> ");
            sb.Append("    <attr name=\"Coordinates_Type\"        xs:type=\"string\"      readonly=\"true\"      required=\"false\"     desc=\"The type of coordinate, if applicable.\"/> ");
            sb.Append("    <attr name=\"Place_Full_Name\"         xs:type=\"string\"      readonly=\"true\"      required=\"false\"     desc=\"The full name of the location of this tweet (city and state).\"/>");
            sb.Append("<attr name=\"Place_Country\"           xs:type=\"string\"      readonly=\"true\"      required=\"false\"     desc=\"The country of origin of this tweet.\"/>");
            sb.Append("<attr name=\"Current_User_Retweet_Id\" xs:type=\"string\"      readonly=\"true\"      required=\"false\"     desc=\"Details the tweet Id of the authenticated user's own retweet (if it exists) of this tweet.\"/> ");
            sb.Append("    <attr name=\"Scopes\"                  xs:type=\"string\"      readonly=\"true\"      required=\"false\"     desc=\"A set of key-value pairs indicating the intended contextual delivery of the containing tweet. Currently used by Twitter's promoted products.\"/> ");
            sb.Append("    <attr name=\"In_Reply_To_Status_Id\"   xs:type=\"string\"      readonly=\"true\"      required=\"false\"     desc=\"Represents the Id of the original status if this tweet is in reply to another.\"/> ");
            // User_Id references Users.ID and is described as a WHERE-clause filter.
            sb.Append("    <attr name=\"User_Id\"               xs:type=\"string\"       readonly=\"true\"      required=\"false\"     references=\"Users.ID\"             desc=\"Id of the user who made the tweet. Use this in the WHERE clause to get retweets for a specific user other than the authenticated user.\"/> ");
            sb.Append("    <attr name=\"User_Name\"             xs:type=\"string\"       readonly=\"true\"      required=\"false\"     references=\"Users.Name\"           desc=\"Name of the user who made the tweet.\"/> ");
            sb.Append("    <attr name=\"User_Screen_Name\"      xs:type=\"string\"       readonly=\"true\"      required=\"false\"     references=\"Users.Screen_Name\"    desc=\"Screen name of the user who made the tweet.\"/> ");
            // The User_Location element is split after its name.
            sb.Append("    <attr name=\"User_Location\"");
            sb.Append("         xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"Location of the user who made the tweet.\"/> ");
            sb.Append("    <attr name=\"User_Profile_URL\"      xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"URL to the user who made the tweet.\"/> ");
            sb.Append("    <attr name=\"User_Profile_Image_Url\"     xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"URL to the profile image for the user who made the tweet.\"/> ");
            sb.Append("    <attr name=\"User_Mentions\"         xs:type=\"string\"       readonly=\"true\"      required=\"false\"     other:isaggregate=\"true\"     other:relativexpath=\"/entities/user_mentions\"   desc=\"Mentions of other users in the tweet, returned as an XML aggregate.\"   columnsize=\"5000\"/> ");
            sb.Append("    <attr name=\"URLs\"                  xs:type=\"string\"       readonly=\"true\"      required=\"false\"     other:isaggregate=\"true\"     other:relativexpath=\"/entities/urls\"            desc=\"URLs in the tweet, returned as an XML aggregate.\"   columnsize=\"5000\"/> ");
            sb.Append("    <attr name=\"Hashtags\"              xs:type=\"string\"       readonly=\"true\"      required=\"false\"     other:isaggregate=\"true\"     other:relativexpath=\"/entities/hashtags\"        desc=\"Hashtags in the tweet, returned as an XML aggregate.\"   columnsize=\"5000\"/> ");
            sb.Append("    <attr name=\"NextPageToken\"         xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"An identifier to retrieve the next page of results. Specify only if an error occurs during the original request. Make sure any criteria specified in the original request are still specified when using the NextPageToken.\"/> ");
            // The Min_ID description is split inside the word valid.
            sb.Append("    <input name=\"Min_ID\" desc=\"Specifies the lowest Id to return results for. Ids are stored in increasing numerical order, so specifying this value means that only retweets that are equal to or newer than the creation date of the specified Id will be returned. The Min_Id must be a valid number but does not need to be a val");
            sb.Append("id retweet Id.\"/>");
            sb.Append("    <input name=\"Max_ID\" desc=\"Specifies the highest Id to return results for. Ids are stored in increasing numerical order, so specifying this value means that only retweets that are equal to or older than the creation date of the specified Id will be returned. The Max_Id must be a valid number but does not need to be a valid retweet Id.\"/>");
            sb.Append("    <input name=\"Include_Entities\" description=\"Boolean indicating whether or not to include entities such as URLs, hashtags, and user mentions in the response.\" default=\"false\" values=\"true,false\"/>");
            sb.Append("    <input name=\"rows@next\" description=\"This is used to page through multiple pages of results and should not be set manually.\"/>");
            sb.Append("  </rsb:info>");
            sb.Append("  ");
            sb.Append("  <rsb:script method=\"GET\">");
            sb.Append("    <!-- 100 is the maximum number of results return per page. -->");
            sb.Append("    <rsb:set attr=\"_input.limit\" value=\"100\"/>");
            // The limit is 100.
            sb.Append("    <rsb:set attr=\"operationname\" value=\"twitterStatusRetweetsOfMe\"/>");
            sb.Append("    <rsb:call op=\"twitteradoOperation\" output=\"out\">");
            sb.Append("      <rsb:push item=\"out\"/>");
            sb.Append("    </rsb:call>");
            sb.Append("  </rsb:script>");
            
            sb.Append("  </rsb:script>");
            entries.Put("RETWEETS.RSD", sb.ToString());
            
            // Sys_Connect has no columns and no method block. Its only step is the top-level call
            // to twitteradoTestConnection, and nothing is pushed.
            entries.Put("SYS_CONNECT.RSD", @"<rsb:script xmlns:rsb=""http://www.scriptns.example/ns/rsbscript/2"">
  <rsb:info title=""Sys_Connect"" description=""This is a system table that you can use to test a connection."">  </rsb:info>
  
  <rsb:call op=""twitteradoTestConnection""/>
  
</rsb:script>");
            // Sys_Disconnect calls twitteradoDisconnect and pushes without naming an item.
            entries.Put("SYS_DISCONNECT.RSD", @"<rsb:script xmlns:rsb=""http://www.scriptns.example/ns/rsbscript/2"">
  <rsb:info title=""Sys_Disconnect"" description=""This is a system table that allows you to disconnect a connection."">
  </rsb:info>
  
  <rsb:call op=""twitteradoDisconnect"">
    <rsb:push />
  </rsb:call>
</rsb:script>");
            
            sb         = new System.Text.StringBuilder();
            sb.Append("<rsb:script xmlns:rsb=\"http://www.scriptns.example/ns/rsbscript/2\">");
            sb.Append(" ");
            // Trends is GET-only and runs twitterTrends. The single-space pieces around this
            // element are layout only.
            sb.Append(" <rsb:info title=\"Trends\" description=\"Query the daily trending topics from Twitter.\"> ");
            // The ID description gives its form as the date, a vertical bar and a number.
            sb.Append("    <attr name=\"ID\"                    xs:type=\"string\"       readonly=\"true\"      key=\"true\"           columnsize=\"100\" desc=\"A unique Id for the trending topic, denoted by the syntax Date | #\" /> ");
            sb.Append("    <attr name=\"Date\"                  xs:type=\"datetime\"     readonly=\"true\"      required=\"false\"     desc=\"The date for the trending topic.\"/> ");
            sb.Append("    <attr name=\"Topic\"                 xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"The name of the trending topic.\"/>");
            // WoeId is described as an input that saves a lookup request when it is supplied.
            sb.Append("    <attr name=\"WoeId\"                 xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"A Where on Earth Id for the location the topic is trending. Input this to keep from making an extra request to get the woeId from Twitter each time.\"/>");
            sb.Append("    <attr name=\"Country\"               xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"The country the topic is trending in.\"/>");
            sb.Append("    <attr name=\"CountryCode\"           xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"The country code the topic is trending in.\"/>");
            // Latitude and Longitude carry numeric defaults but are typed string, so the values
            // are stored as text.
            sb.Append("    <attr name=\"Latitude\"              xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"The latitude where trends are being searched for.\"   default=\"40.7142\"/>");
            sb.Append("    <attr name=\"Longitude\"             xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"The longitude where trends are being searched for.\"  default=\"-74.0064\"/>");
            sb.Append("    <attr name=\"Search_Terms\"          xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"The search terms you would need to search for this trending topic.\"/>");
            // The Events description is split inside the word topic.
            sb.Append("    <attr name=\"Events\"                xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"Any events associated with the to");
            sb.Append("pic.\"/>");
            sb.Append("    <attr name=\"Url\"                   xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"A URL to the Twitter search for this topic.\"/>");
            sb.Append("    <attr name=\"Promoted_Content\"      xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"Any promoted content that is associated with the topic.\"/> ");
            sb.Append("  </rsb:info>");
            sb.Append("  ");
            sb.Append("  <rsb:script method=\"GET\">");
            // The limit is 100.
            sb.Append("    <rsb:set attr=\"_input.limit\" value=\"100\"/>");
            sb.Append("    <rsb:set attr=\"operationname\" value=\"twitterTrends\"/>");
            sb.Append("    <rsb:call op=\"twitteradoOperation\" output=\"out\">");
            sb.Append("      <rsb:push item=\"out\"/>");
            sb.Append("    </rsb:call>");
            sb.Append("  </rsb:script>");
            
            sb.Append("  </rsb:script>");
            entries.Put("TRENDS.RSD", sb.ToString());
            
            sb         = new System.Text.StringBuilder();
            sb.Append("<rsb:script xmlns:rsb=\"http://www.scriptns.example/ns/rsbscript/2\">");
            // Tweets reads through twitterStatusHomeTimeline, writes through twitterStatusUpdate
            // and deletes through twitterStatusDelete. MERGE throws code 300.
            sb.Append("  <rsb:info title=\"Tweets\" description=\"Create, delete, and query status updates and tweets from the authenticated user.\">");
            // ID is writable and is the key, with columnsize 30.
            sb.Append("    <attr name=\"ID\"                    xs:type=\"string\"       readonly=\"false\"     key=\"true\"           columnsize=\"30\" desc=\"The Id of the status update or tweet. Set this value when inserting to retweet an existing tweet.\" /> ");
            sb.Append("    <attr name=\"IDLong\"                xs:type=\"long\"         readonly=\"false\"     required=\"false\"     desc=\"The long type Id of the status update or tweet.\" />");
            // SearchTerms has other:reflectvalue and columnsize 200. Its description rules out
            // using it together with the Screen_Name or User_Id inputs.
            sb.Append("    <attr name=\"SearchTerms\"           xs:type=\"string\"       readony=\"true\"       required=\"false\"     other:reflectvalue=\"true\"  columnsize=\"200\"   description=\"The SearchTerms to search against. This cannot be used with the Screen_Name or User_Id inputs. For more information on using the advanced query operators, see the Twitter API documentation here: https://dev.twitter.com/docs/using-search. Roughly 1500 results can be returned using the SearchTerms.\" other:appwizard=\"true\"/>");
            sb.Append("    <attr name=\"Created_At\"            xs:type=\"datetime\"     readonly=\"true\"      required=\"false\"     desc=\"When the tweet was made.\"/> ");
            // Text is writable and paired with full_text.
            sb.Append("    <attr name=\"Text\"                  xs:type=\"string\"       readonly=\"false\"     required=\"false\"     other:outputname=\"full_text\"    desc=\"The text of the tweet.\"/> ");
            sb.Append("    <attr name=\"Lang\"                  xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"Language code the tweet was made in.\"/> ");
            sb.Append("    <attr name=\"Source\"                xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"Source of the tweet.\"/> ");
            sb.Append("    <attr name=\"Favorited\"             xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"Boolean indicating if this tweet has been favorited.\"/> ");
            // required is split as r and equired.
            sb.Append("    <attr name=\"Favorite_Count\"        xs:type=\"integer\"      readonly=\"true\"      r");
            sb.Append("equired=\"false\"     desc=\"The approximate number of times this tweet has been favorited.\"/> ");
            sb.Append("    <attr name=\"Retweeted\"             xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"Boolean indicating if this tweet has been retweeted.\"/> ");
            sb.Append("    <attr name=\"Retweet_Count\"         xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     desc=\"The number of times the tweet has been retweeted.\"/> ");
            sb.Append("    <attr name=\"Retweeted_Status_Id\"   xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"Id of the tweet which was retweeted by this one. Empty if the current tweet is not a retweet.\"/> ");
            sb.Append("    <attr name=\"Truncated\"             xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"Boolean indicating if this tweet has been truncated.\"/> ");
            sb.Append("    <attr name=\"Filter_Level\"          xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"Indicates the maximum value of the Filter_Level parameter that can be used and still stream this tweet.\"/> ");
            sb.Append("    <attr name=\"Possibly_Sensitive\"    xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"This field is available only when a tweet contains a link. The meaning of the field does not pertain to the tweet content itself, but instead it is an indicator that the URL contained in the tweet may contain content or media identified as sensitive content.\"/> ");
            sb.Append("    <attr name=\"Withheld_Copyright\"    xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"When present and set to true, indicates that this piece of content has been withheld due to a DMCA complaint.\"/> ");
            sb.Append("    <attr name=\"Withheld_Scope\"          xs:type=\"string\"      readonly=\"true\"      required=\"false\"     desc=\"When present, indicates whether the content being withheld is the status or a user.\"/> ");
            // The Withheld_In_Countries element is split before desc.
            sb.Append("    <attr name=\"Withheld_In_Countries\"   xs:type=\"string\"      readonly=\"true\"      required=\"false\"    ");
            sb.Append(" desc=\"A list of uppercase, two-letter country codes this content is withheld from.\"/> ");
            // Contributors is an aggregate at /contributors.
            sb.Append("    <attr name=\"Contributors\"            xs:type=\"string\"      readonly=\"true\"      required=\"false\"     other:isaggregate=\"true\"     other:relativexpath=\"/contributors\"   desc=\"An XML collection of user objects (usually only one) indicating users who contributed to the authorship of the tweet, on behalf of the official tweet author.\"      columnsize=\"5000\"/> ");
            sb.Append("    <attr name=\"Coordinates_Coordinates\" xs:type=\"string\"      readonly=\"true\"      required=\"false\"     desc=\"The geographic coordinates of this tweet (longitude first, then latitude).\"/> ");
            sb.Append("    <attr name=\"Coordinates_Type\"        xs:type=\"string\"      readonly=\"true\"      required=\"false\"     desc=\"The type of coordinate, if applicable.\"/>");
            sb.Append("    <attr name=\"Place_Full_Name\"         xs:type=\"string\"      readonly=\"true\"      required=\"false\"     desc=\"The full name of the location of this tweet (city and state).\"/>");
            sb.Append("<attr name=\"Place_Country\"           xs:type=\"string\"      readonly=\"true\"      required=\"false\"     desc=\"The country of origin of this tweet.\"/>");
            sb.Append("<attr name=\"Current_User_Retweet_Id\" xs:type=\"string\"      readonly=\"true\"      required=\"false\"     desc=\"Details the tweet Id of the authenticated user's own retweet (if it exists) of this tweet.\"/> ");
            sb.Append("    <attr name=\"Scopes\"                  xs:type=\"string\"      readonly=\"true\"      required=\"false\"     desc=\"A set of key-value pairs indicating the intended contextual delivery of the containing tweet. Currently used by Twitter's promoted products.\"/> ");
            sb.Append("    <attr name=\"In_Reply_To_Status_Id\"   xs:type=\"string\"      readonly=\"true\"      required=\"false\"     desc=\"Represents the Id of the original status if this tweet is in reply to another.\"/> ");
            // From_User_Id, which has the output name user_id, is split in its padding.
            sb.Append("    <attr name=\"From_User_Id\"          xs:type=\"string\"       readonly=\"true\"      required=\"false\"      references=\"Users.ID\"       ");
            sb.Append("       other:outputname=\"user_id\"                   desc=\"Id of the user who made the tweet. Use this in the WHERE clause to get tweets for the specified user.\"/> ");
            sb.Append("    <attr name=\"From_User_Screen_Name\" xs:type=\"string\"       readonly=\"true\"      required=\"false\"      references=\"Users.Screen_Name\"     other:outputname=\"user_screen_name\"          desc=\"Screen name of the user who made the tweet. Use this in the WHERE clause to get tweets for the specified user.\"/> ");
            sb.Append("    <attr name=\"From_User_Name\"        xs:type=\"string\"       readonly=\"true\"      required=\"false\"      references=\"Users.Name\"            other:outputname=\"user_name\"                 desc=\"Name of the user who made the tweet.\"/> ");
            sb.Append("    <attr name=\"From_User_Location\"    xs:type=\"string\"       readonly=\"true\"      required=\"false\"               other:outputname=\"user_location\"             desc=\"Location of the user who made the tweet.\"/>");
            sb.Append("<attr name=\"From_User_Profile_URL\"           xs:type=\"string\"       readonly=\"true\"      required=\"false\"     other:outputname=\"user_url\"                  desc=\"URL to the user who made the tweet. This is not returned when a SearchTerms is specified.\"/>");
            sb.Append("<attr name=\"From_User_Profile_Image_Url\"     xs:type=\"string\"       readonly=\"true\"      required=\"false\"     other:outputname=\"user_profile_image_url\"    desc=\"URL to the profile image for the from user.\"/> ");
            // To_User_Id and To_User_Screen_Name reference Users.ID and Users.Screen_Name.
            sb.Append("    <attr name=\"To_User_Id\"            xs:type=\"string\"       readonly=\"true\"      required=\"false\"     references=\"Users.ID\"                      desc=\"Id of the user who made the tweet. Use this in the WHERE clause to get tweets for the specified user.\"/> ");
            sb.Append("    <attr name=\"To_User_Screen_Name\"   xs:type=\"string\"       readonly=\"true\"      required=\"false\"     references=\"Users.Screen_Name\"             desc=\"Screen name of the user who made the tweet.\"/> ");
            // readonly is split as readonl and y.
            sb.Append("    <attr name=\"User_Mentions\"         xs:type=\"string\"       readonl");
            sb.Append("y=\"true\"      required=\"false\"     other:isaggregate=\"true\"     other:relativexpath=\"/entities/user_mentions\"   desc=\"Mentions of other users in the tweet, returned as an XML aggregate.\"  columnsize=\"5000\"/> ");
            sb.Append("    <attr name=\"URLs\"                  xs:type=\"string\"       readonly=\"true\"      required=\"false\"     other:isaggregate=\"true\"     other:relativexpath=\"/entities/urls\"            desc=\"URLs in the tweet, returned as an XML aggregate.\"   columnsize=\"5000\"/> ");
            sb.Append("    <attr name=\"Hashtags\"              xs:type=\"string\"       readonly=\"true\"      required=\"false\"     other:isaggregate=\"true\"     other:relativexpath=\"/entities/hashtags\"        desc=\"Hashtags in the tweet, returned as an XML aggregate.\"    columnsize=\"5000\"/> ");
            // Media, at /entities/media, is the aggregate that only Tweets declares. Mentions and
            // Retweets lack it.
            sb.Append("    <attr name=\"Media\"                 xs:type=\"string\"       readonly=\"true\"      required=\"false\"     other:isaggregate=\"true\"     other:relativexpath=\"/entities/media\"           desc=\"Media in the tweet, returned as an XML aggregate.\"    columnsize=\"5000\"/> ");
            sb.Append("    <attr name=\"NextPageToken\"         xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"An identifier to retrieve the next page of results. Specify only if an error occurs during the original request. Make sure any criteria specified in the original request are still specified when using the NextPageToken.\"/> ");
            sb.Append("    <input name=\"Min_ID\" desc=\"Specifies the lowest Id to return results for. Ids are stored in increasing numerical order, so specifying this value means that only tweets that are equal to or newer than the creation date of the specified Id will be returned. The Min_Id must be a valid number but does not need to be a valid tweet Id.\"/>");
            // The Max_ID description is split inside the word returned.
            sb.Append("    <input name=\"Max_ID\" desc=\"Specifies the highest Id to return results for. Ids are stored in increasing numerical order, so specifying this value means that only tweets that are equal to or older than the creation date of the specified Id will be retur");
            sb.Append("ned. The Max_Id must be a valid number but does not need to be a valid tweet Id.\"/>");
            sb.Append("    <input name=\"Include_Entities\" description=\"Boolean indicating whether or not to include entities such as URLs, hashtags, and user mentions in the response.\" default=\"false\" values=\"true,false\"/>");
            // Include_Retweets defaults to true and, according to its description, has no effect
            // when SearchTerms is used.
            sb.Append("    <input name=\"Include_Retweets\" description=\"Boolean indicating whether or not to include retweets in the result set. Only useful when no filters are specified (listing own tweets), From_User_Id, From_User_Screen_Name are specified (listing a user's tweets) or when List_Id is specified (listing the tweets from a list of User ids). Has no effect when used with SearchTerms. By default twitter includes retweets.\" default=\"true\" values=\"true,false\"/>");
            // Result_Type lists popular and recent in a value attribute rather than in values.
            sb.Append("    <input name=\"Result_Type\" description=\"Indicates the type of results to return when using a SearchTerms. Currently Twitter has only popular and recent results.\" value=\"popular,recent\" other:appwizard=\"true\"/>");
            // List_Id selects a list directly. Slug, together with Owner_User_Id or
            // Owner_Screen_Name, is described as the alternative way to select one.
            sb.Append("    <input name=\"List_Id\" description=\"Used to specify the list Id to retrieve tweets from. This value does not work with SearchTerms, Screen_Name, or User_Id.\" other:appwizard=\"true\"/>");
            sb.Append("    <input name=\"Slug\" description=\"Alternative method of specifying a list. Use this in with an Owner_User_Id and Owner_Screen_Name to specify a list without a List_Id.\" other:appwizard=\"true\"/>");
            sb.Append("    <input name=\"Owner_User_Id\" description=\"Alternative method of specifying a list. Use this with a Slug to specify a list without the list Id.\" other:appwizard=\"true\"/>");
            sb.Append("    <input name=\"Owner_Screen_Name\" description=\"Alternative method of specifying a list. Use this with a Slug to specify a list without the List_Id.\" other:appwizard=\"true\"/>");
            // Geocode takes Lat,Long,Radius. Its description is split inside the appwizard value
            // true.
            sb.Append("    <input name=\"Geocode\" description=\"If this parameter is used with a SearchTerms, the query will return tweets from the specified geographical location. The geocode is specified in this manner: Lat,Long,Radius. For example: 37.781157,-122.398720,25mi\" other:appwizard=\"t");
            sb.Append("rue\"/>");
            sb.Append("    <input name=\"RetweetId\" description=\"When making a new tweet, specify this value to retweet the specified tweet.\"/>");
            // MediaId# and MediaFilePath# are described as allowing up to four photos, one
            // animated GIF or one video per tweet.
            sb.Append("    <input name=\"MediaId#\" description=\"The media Ids to associate with the tweet. You may include up to 4 photos or 1 animated GIF or 1 video in a tweet.\"/>");
            sb.Append("    <input name=\"MediaFilePath#\" description=\"The media file path to associate with the tweet. You may include up to 4 photos or 1 animated GIF or 1 video in a tweet.\"/>");
            sb.Append("    ");
            // EnvType defaults to 30day and allows 30day or fullarchive. DevEnvironment has no
            // default.
            sb.Append("    <input name=\"EnvType\" desc=\"The environment type you want to use.\" default=\"30day\" values=\"30day,fullarchive\" />");
            sb.Append("    <input name=\"DevEnvironment\" desc=\"To begin using the new Premium APIs, you need to setup one or more dev environments for the endpoint and connect it to an app.\"/>");
            sb.Append("    <input name=\"rows@next\" description=\"This is used to page through multiple pages of results and should not be set manually.\"/>");
            sb.Append("      </rsb:info>");
            sb.Append("  <rsb:script method=\"GET\">");
            sb.Append("    <!-- 100 is the maximum number of results returned per page using the SearchTerms. -->");
            sb.Append("    <rsb:set attr=\"_input.limit\" value=\"100\"/>");
            // The GET block uses a limit of 100 with twitterStatusHomeTimeline.
            sb.Append("    <rsb:set attr=\"operationname\" value=\"twitterStatusHomeTimeline\"/>");
            sb.Append("    <rsb:call op=\"twitteradoOperation\" output=\"out\">");
            sb.Append("      <rsb:push item=\"out\"/>");
            sb.Append("    </rsb:call>");
            sb.Append("  </rsb:script>");
            sb.Append("  ");
            // MERGE throws code 300 without calling the service.
            sb.Append("  <rsb:script method=\"MERGE\">");
            sb.Append("    <rsb:throw code=300 desc=\"Updates cannot be performed on tweets.\"/>");
            sb.Append("  </rsb:script>");
            sb.Append("  ");
            // POST sets twitterStatusUpdate before the call.
            sb.Append("  <rsb:script method=\"POST\">");
            sb.Append("    <rsb:set attr=\"operationname\" value=\"twitterStatusUpdate\"/>");
            sb.Append("    <rsb:call op=\"twitteradoOperation\" output=\"out\">");
            sb.Append("      <rsb:push item=\"out\"/>");
            sb.Append("    </rsb:call>");
            sb.Append("  </rsb:script>");
            sb.Append("  ");
            // DELETE sets twitterStatusDelete before the call.
            sb.Append("  <rsb:script method=\"DELETE\">");
            sb.Append("    <rsb:set attr=\"operationname\" value=\"twitterStatusDelete\"/>");
            sb.Append("    <rsb:call op=\"twitteradoOperation\" output=\"out\">");
            sb.Append("      <rsb:push item=\"out\"/>");
            sb.Append("    </rsb:call>");
            sb.Append("  </rsb:script>");
            
            sb.Append("  </rsb:script>");
            entries.Put("TWEETS.RSD", sb.ToString());
            
            sb         = new System.Text.StringBuilder();
            sb.Append("<rsb:script xmlns:rsb=\"http://www.scriptns.example/ns/rsbscript/2\">");
            // TweetStream is GET-only and runs twitterStatusStreaming, with no limit set.
            sb.Append("  <rsb:info title=\"TweetStream\" description=\"Query public data flowing through Twitter.\">");
            // No column in TweetStream carries readonly, required or key attributes.
            sb.Append("    <attr name=\"ID\"                            xs:type=\"string\"       columnsize=\"30\" desc=\"The Id of the status update or tweet. Set this value when inserting to retweet an existing tweet.\" /> ");
            sb.Append("    <attr name=\"Created_At\"                    xs:type=\"datetime\"                                                                                           desc=\"When the tweet was made.\"/> ");
            sb.Append("    <attr name=\"Text\"                          xs:type=\"string\"                                                                                             desc=\"The text of the tweet.\"/> ");
            sb.Append("    <attr name=\"Lang\"                          xs:type=\"string\"                                                                                             desc=\"Language code the tweet was made in.\"/> ");
            sb.Append("    <attr name=\"Source\"                        xs:type=\"string\"                                                                                             desc=\"Source of the tweet.\"/> ");
            sb.Append("    <attr name=\"Favorited\"                     xs:type=\"boolean\"                                                                                            desc=\"Boolean indicating if this tweet has been favorited.\"/> ");
            sb.Append("    <attr name=\"Favorite_Count\"                xs:type=\"integer\"                                                                                            desc=\"The approximate number of times this tweet has been favorited.\"/> ");
            sb.Append("    <attr name=\"Retweeted\"                     xs:type=\"boolean\"                                                                                            desc=\"Boolean indicating if this tweet has been retweeted.\"/> ");
            // The Retweet_Count description is split after The.
            sb.Append("    <attr name=\"Retweet_Count\"                 xs:type=\"integer\"                                                                                            desc=\"The");
            sb.Append(" number of times the tweet has been retweeted.\"/> ");
            sb.Append("    <attr name=\"Retweeted_Status_Id\"           xs:type=\"string\"                                                                                             desc=\"Id of the tweet which was retweeted by this one. Empty if the current tweet is not a retweet.\"/> ");
            sb.Append("    <attr name=\"Truncated\"                     xs:type=\"boolean\"                                                                                            desc=\"Boolean indicating if this tweet has been truncated.\"/> ");
            sb.Append("    <attr name=\"Filter_Level\"                  xs:type=\"string\"                                                                                             desc=\"Indicates the maximum value of the Filter_Level parameter that can be used and still stream this tweet.\"/> ");
            sb.Append("    <attr name=\"Possibly_Sensitive\"            xs:type=\"string\"                                                                                             desc=\"This field is available only when a tweet contains a link. The meaning of the field does not pertain to the tweet content itself, but instead it is an indicator that the URL contained in the tweet may contain content or media identified as sensitive content.\"/> ");
            // Contributors is an aggregate at /contributors, with columnsize 5000.
            sb.Append("    <attr name=\"Contributors\"                  xs:type=\"string\"       other:isaggregate=\"true\"           other:relativexpath=\"/contributors\"                desc=\"A JSON collection of user objects (usually only one) indicating users who contributed to the authorship of the tweet, on behalf of the official tweet author.\"      columnsize=\"5000\"/> ");
            sb.Append("    <attr name=\"Coordinates_Coordinates\"       xs:type=\"string\"                                                                                             desc=\"The geographic coordinates of this tweet (longitude first, then latitude).\"/> ");
            // The Coordinates_Type element is split in its padding.
            sb.Append("    <attr name=\"Coordinates_Type\"              xs:type=\"string\"                                                                                    ");
            sb.Append("         desc=\"The type of coordinate, if applicable.\"/> ");
            sb.Append("    <attr name=\"Place_Full_Name\"               xs:type=\"string\"                                                                                             desc=\"The full name of the location of this tweet (city and state).\"/>");
            sb.Append("<attr name=\"Place_Country\"                 xs:type=\"string\"                                                                                             desc=\"The country of origin of this tweet.\"/>");
            sb.Append("<attr name=\"Current_User_Retweet_Id\"       xs:type=\"string\"                                                                                             desc=\"Details the tweet Id of the authenticated users own retweet (if it exists) of this tweet.\"/> ");
            sb.Append("    <attr name=\"In_Reply_To_Status_Id\"         xs:type=\"string\"                                                                                             desc=\"Represents the Id of the original status if this tweet is in reply to another.\"/> ");
            // In_Reply_To_User_Id appears only in TweetStream.
            sb.Append("    <attr name=\"In_Reply_To_User_Id\"           xs:type=\"string\"                                                                                             desc=\"Represents the Id of the original user if this tweet is in reply to another.\"/> ");
            // The From_User columns read fields under /user, such as /user/id and
            // /user/screen_name, through other:relativexpath rather than other:outputname.
            sb.Append("    <attr name=\"From_User_Id\"                  xs:type=\"string\"       references=\"Users.ID\"              other:relativexpath=\"/user/id\"                     desc=\"Id of the user who made the tweet. Use this in the WHERE clause to get tweets for the specified user.\"/> ");
            sb.Append("    <attr name=\"From_User_Screen_Name\"         xs:type=\"string\"       references=\"Users.Screen_Name\"     other:relativexpath=\"/user/screen_name\"            desc=\"Screen name of the user who made the tweet. Use this in the WHERE clause to get tweets for the specified user.\"/> ");
            // The From_User_Name description is split inside the word the.
            sb.Append("    <attr name=\"From_User_Name\"                xs:type=\"string\"       references=\"Users.Name\"            other:relativexpath=\"/user/name\"                   desc=\"Name of t");
            sb.Append("he user who made the tweet.\"/>");
            sb.Append("    <attr name=\"From_User_Location\"            xs:type=\"string\"                                          other:relativexpath=\"/user/location\"               desc=\"Location of the user who made the tweet.\"/>");
            sb.Append("<attr name=\"From_User_Profile_URL\"         xs:type=\"string\"                                          other:relativexpath=\"/user/url\"                    desc=\"URL to the user who made the tweet. This is not returned when a SearchTerms is specified.\"/>");
            sb.Append("<attr name=\"From_User_Profile_Image_Url\"   xs:type=\"string\"                                          other:relativexpath=\"/user/profile_image_url\"      desc=\"URL to the profile image for the from user.\"/> ");
            sb.Append("    <attr name=\"User_Mentions\"                 xs:type=\"string\"       other:isaggregate=\"true\"           other:relativexpath=\"/entities/user_mentions\"      desc=\"Mentions of other users in the tweet, returned as an JSON aggregate.\"  columnsize=\"5000\"/> ");
            sb.Append("    <attr name=\"URLs\"                          xs:type=\"string\"       other:isaggregate=\"true\"           other:relativexpath=\"/entities/urls\"               desc=\"URLs in the tweet, returned as an XML aggregate.\"   columnsize=\"5000\"/> ");
            sb.Append("    <attr name=\"Hashtags\"                      xs:type=\"string\"       other:isaggregate=\"true\"           other:relativexpath=\"/entities/hashtags\"           desc=\"Hashtags in the tweet, returned as an XML aggregate.\"    columnsize=\"5000\"/> ");
            sb.Append("    ");
            // Follow, Track, Language and Locations accept only the = operator through
            // other:supportedoperators, and each takes a comma-separated list.
            sb.Append("    <attr name=\"Follow\"                        xs:type=\"string\"                                                                                             description=\"A comma separated list of user IDs, indicating the users whose Tweets should be delivered on the stream. Following protected users is not supported.\"           other:supportedoperators=\"=\"/> ");
            // The Track element is split in its padding.
            sb.Append("    <attr name=\"Track\"                         xs:type=\"string\"                                                                           ");
            sb.Append("                  description=\"A comma separated list of phrases which will be used to determine what Tweets will be delivered on the stream.\"                                                 other:supportedoperators=\"=\"/> ");
            // &apos; is the XML entity for an apostrophe.
            sb.Append("    <attr name=\"Language\"                      xs:type=\"string\"                                                                                             description=\"Setting this parameter to a comma-separated list of BCP 47 language identifiers corresponding to any of the languages listed on Twitter&apos;s advanced search page will only return Tweets that have been detected as being written in the specified languages. \"                          other:supportedoperators=\"=\"/> ");
            sb.Append("    <attr name=\"Locations\"                     xs:type=\"string\"                                                                                             description=\"A comma separated list of longitude,latitude pairs specifying a set of bounding boxes to filter Tweets by. Only geolocated Tweets falling within the requested bounding boxes will be included unlike the Search API, the location of the user field is not used to filter Tweets.\"         other:supportedoperators=\"=\"/> ");
            // BackfillCount is described as taking 1 to 150000 or -1 to -150000. A count of 500
            // goes live after the backfill, and -500 disconnects after it.
            sb.Append("    <input name=\"BackfillCount\"                description=\"When reconnecting to a streaming endpoint, the count parameter may included to attempt to backfill missed messages which occurred during the disconnect period. The supplied value may be an integer from 1 to 150000 or from -1 to -150000. If a positive number is specified, the stream will transition to live values once the backfill has been delivered to the client. If a negative number is specified, the stream will disconnect once the backfill has been delivered to the client.\"        other:supportedoperators=\"=\"/> ");
            // Filter_Level is split inside low. It allows none, low or medium and defaults to
            // none.
            sb.Append("    <input name=\"Filter_Level\"                 description=\"Returned amount of tweets. The default value is none, which includes all available Tweets.\"        other:supportedoperators=\"=\" values=\"none,l");
            sb.Append("ow,medium\"    default=\"none\"/> ");
            sb.Append("    <input name=\"rows@next\"                    description=\"This is used to page through multiple pages of results and should not be set manually.\"/>");
            sb.Append("      </rsb:info>");
            sb.Append("  <rsb:script method=\"GET\">");
            // operationname is twitterStatusStreaming, with no _input.limit.
            sb.Append("    <rsb:set attr=\"operationname\" value=\"twitterStatusStreaming\"/>");
            sb.Append("    <rsb:call op=\"twitteradoOperation\" output=\"out\">");
            sb.Append("      <rsb:push item=\"out\"/>");
            sb.Append("    </rsb:call>");
            sb.Append("  </rsb:script>");
            sb.Append("   ");
            sb.Append("  </rsb:script>");
            entries.Put("TWEETSTREAM.RSD", sb.ToString());
            
            sb         = new System.Text.StringBuilder();
            sb.Append("<rsb:script xmlns:rsb=\"http://www.scriptns.example/ns/rsbscript/2\">");
            // Users is GET-only and runs twitterUserLookup.
            sb.Append("  <rsb:info title=\"Users\" description=\"Query a list of users based on the SearchTerms, Id, or Screen_Name.\">");
            // ID is the key, with columnsize 30, and is described as accepting a comma-separated
            // list of ids.
            sb.Append("    <attr name=\"ID\"                    xs:type=\"string\"       readonly=\"true\"      key=\"true\"           columnsize=\"30\" desc=\"The Id of the user. A comma-separated list of user Ids may be used in the WHERE clause to get data about multiple users.\" /> ");
            // SearchTerms is a reflectvalue column described as returning up to 1000 results.
            sb.Append("    <attr name=\"SearchTerms\"           xs:type=\"string\"       readonly=\"true\"      required=\"false\"     other:reflectvalue=\"true\"      desc=\"A SearchTerms to use while searching users. This can return up to 1000 results.\" other:appwizard=\"true\"/> ");
            sb.Append(" ");
            sb.Append("    <attr name=\"Name\"                  xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"The name of the user.\"/> ");
            // Screen_Name is required and is described as accepting a comma-separated list.
            sb.Append("    <attr name=\"Screen_Name\"           xs:type=\"string\"       readonly=\"true\"      required=\"true\"      desc=\"The screen name of the user. A comma-separated list of screen names may be used in the WHERE clause to get data about multiple users.\" /> ");
            sb.Append("    <attr name=\"Location\"              xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"The location of the user.\"/> ");
            sb.Append("    <attr name=\"Profile_URL\"           xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"The URL for the user's profile.\"/> ");
            sb.Append("    <attr name=\"Profile_Image_URL\"     xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"The URL for the image of the user.\"/> ");
            sb.Append("    <attr name=\"Protected\"             xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"The privacy flag of the user. If true, then the user's account is private and only their approved followers can read their tweets or see extended information about them.\"/> ");
            // The Lang description is split inside the word of.
            sb.Append("    <attr name=\"Lang\"                  xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"The ISO language code o");
            sb.Append("f the user.\"/> ");
            sb.Append("    <attr name=\"Created_At\"            xs:type=\"datetime\"     readonly=\"true\"      required=\"false\"     desc=\"When the user account was created.\"/> ");
            sb.Append("    <attr name=\"Friends_Count\"         xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     desc=\"The number of people this user is following.\"/> ");
            sb.Append("    <attr name=\"Followers_Count\"       xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     desc=\"The number of followers the user has.\"/> ");
            sb.Append("    <attr name=\"Favourites_Count\"      xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     desc=\"The number of favorites the user has.\"/> ");
            sb.Append("    <attr name=\"Statuses_Count\"        xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     desc=\"The number of status updates or tweets the user has made.\"/> ");
            sb.Append("    <attr name=\"UTC_Offset\"            xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     desc=\"The Coordinated Universal Time offset for the user in seconds.\"/> ");
            sb.Append("    <attr name=\"Time_Zone\"             xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"The time zone of the user.\"/> ");
            sb.Append("    <attr name=\"Notifications\"         xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"Boolean indicating if the user has notifications enabled.\"/> ");
            sb.Append("    <attr name=\"Geo_Enabled\"           xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"Boolean indicating if the user has geo-enabled turned on in their profile.\"/> ");
            sb.Append("    <attr name=\"Verified\"              xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"Boolean indicating if the user account has been verified.\"/> ");
            sb.Append("    <attr name=\"Following\"             xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"Boolean indicating if the user is following you.\"/> ");
            // The Contributors_Enabled element is split before required.
            sb.Append("    <attr name=\"Contributors_Enabled\"  xs:type=\"boolean\"      readonly=\"true\"    ");
            sb.Append("  required=\"false\"     desc=\"Boolean indicating if contributors are enabled for the account. Typically used in multiuser accounts.\"/> ");
            sb.Append("    <attr name=\"Follow_Request_Sent\"   xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"If the user is a protected user, this column indicates if the authenticated user has sent a request to follow them.\"/> ");
            sb.Append("    <attr name=\"Listed_Count\"          xs:type=\"integer\"      readonly=\"true\"      required=\"false\"     desc=\"The number of public lists a user is listed in. -1 if unknown.\"/> ");
            sb.Append("    <attr name=\"Is_Translator\"         xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"Boolean indicating if the user contributes to translating Twitter in other languages.\"/>");
            sb.Append("    <attr name=\"Description\"           xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"The description of the user.\"/>");
            sb.Append("    <attr name=\"Url\"                   xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"A URL to the user page on Twitter.\"/>");
            sb.Append("    <attr name=\"Default_Profile\"       xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"Boolean indicating if the user is using the default profile design/theme.\"/>");
            sb.Append("    <attr name=\"Default_Profile_Image\" xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"Boolean indicating if the user is using the default Twitter profile image.\"/>");
            sb.Append("    <attr name=\"Profile_Background_Color\"                   xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"Background color for the user's theme.\"/>");
            sb.Append("    <attr name=\"Profile_Background_Image_Url\"               xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"HTTP URL for the user's background image in their theme settings.\"/>");
            // desc is split from its value.
            sb.Append("    <attr name=\"Profile_Background_Image_Url_Https\"         xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc");
            sb.Append("=\"HTTPS URL for the user's background image in their theme settings.\"/>");
            sb.Append("    <attr name=\"Profile_Background_Tile\"                    xs:type=\"boolean\"      readonly=\"true\"      required=\"false\"     desc=\"Boolean indicating if the user has used the Tile Background checkbox in their theme settings.\"/>");
            sb.Append("    <attr name=\"Profile_Image_Url_Https\"                    xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"HTTPS URL for the user's profile image.\"/>");
            sb.Append("    <attr name=\"Profile_Link_Color\"                         xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"Hexadecimal color code for the user's links.\"/>");
            sb.Append("    <attr name=\"Profile_Sidebar_Border_Color\"               xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"The sidebar border color for the user.\"/>");
            sb.Append("    <attr name=\"Profile_Sidebar_Fill_Color\"                 xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"The sidebar fill color for the user.\"/>");
            sb.Append("    <attr name=\"Profile_Text_Color\"                         xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"The hexadecimal color code for text in the user's settings.\"/>");
            sb.Append("    <attr name=\"Profile_Use_Background_Image\"               xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"Boolean indicating if the user is using the background image.\"/>");
            sb.Append("    <attr name=\"Show_All_Inline_Media\"                      xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"Boolean indicating if the user has enabled viewing all in-line media (pictures, videos, etc).\"/>");
            // The NextPageToken description is split inside the word when.
            sb.Append("    <attr name=\"NextPageToken\"         xs:type=\"string\"       readonly=\"true\"      required=\"false\"     desc=\"An identifier to retrieve the next page of results. Specify only if an error occurs during the original request. Make sure any criteria specified in the original request are still specified whe");
            sb.Append("n using the NextPageToken.\"/> ");
            // User_ID is described as taking at most 100 ids per request, so 230 ids would need
            // three requests.
            sb.Append("    <input name=\"User_ID\" description=\"The Id of the user to return results for. This can be used in the WHERE clause of an SQL statement as a comma-separated list. Only up to 100 user Ids can be submitted per request.\" other:appwizard=\"true\" /> ");
            sb.Append("    <input name=\"Min_ID\" desc=\"Specifies the lowest Id to return results for. Ids are stored in increasing numerical order, so specifying this value means that only users that are equal to or newer than the creation date of the specified Id will be returned. The Min_Id must be a valid number but does not need to be a valid user Id.\"/>");
            sb.Append("    <input name=\"Max_ID\" desc=\"Specifies the highest Id to return results for. Ids are stored in increasing numerical order, so specifying this value means that only users that are equal to or older than the creation date of the specified Id will be returned. The Max_Id must be a valid number but does not need to be a valid user Id.\"/>");
            sb.Append("    <input name=\"rows@next\" description=\"This is used to page through multiple pages of results and should not be set manually.\"/>");
            sb.Append("  </rsb:info>");
            sb.Append("  <rsb:script method=\"GET\">");
            sb.Append("    <!-- 20 is the maximum number of results that will return per page when specifying the SearchTerms. -->");
            // The limit is 20.
            sb.Append("    <rsb:set attr=\"_input.limit\" value=\"20\"/>");
            sb.Append("    <rsb:set attr=\"operationname\" value=\"twitterUserLookup\"/>");
            sb.Append("    <rsb:call op=\"twitteradoOperation\" output=\"out\">");
            sb.Append("      <rsb:push item=\"out\"/>");
            sb.Append("    </rsb:call>");
            sb.Append("  </rsb:script>");
            
            sb.Append("  </rsb:script>");
            entries.Put("USERS.RSD", sb.ToString());
            
            // GeoSearch is joined from literals with +, with no line breaks. Before the call, it
            // copies Latitude, Longitude, MaxResults and ContainedWithin, each only when supplied,
            // into lat, long, max_results and contained_within. Inside the call, each out field is
            // copied into toOut only when present, and then toOut is pushed.
            entries.Put("GEOSEARCH.RSB", "<rsb:script xmlns:rsb=\"http://www.scriptns.example/ns/rsbscript/2\">" +
            "	<rsb:info title=\"GeoSearch\" description=\"Run a geo-search against the Twitter service.\">" +
            "		<input name=\"Latitude\" description=\"The latitude to search around. This parameter will be ignored unless it is inside the range -90.0 to 90.0 inclusive. (North is positive.) It will also be ignored if there is not a corresponding Longitude input.\" /> " +
            "		<input name=\"Longitude\" description=\"The longitude to search around. The valid ranges for longitude are -180.0 to 180.0 inclusive. (East is positive). This parameter will be ignored if it is outside that range, if it is not a number, if Geo_Enabled is disabled, or if there not a corresponding Latitude input. \" /> " +
            "		<input name=\"IP\" description=\"An IP address. Used when attempting to fix geo-location based off of the user.\" /> " +
            "		<input name=\"Accuracy\" description=\"A hint on the region in which to search. If a number, then this is a radius in meters, but it can also take a string that is suffixed with ft to specify feet. If this is not passed in, then it is assumed to be 0m. \" /> " +
            "		<input name=\"ContainedWithin\" description=\"The place Id that you would like to restrict the search results to. Setting this value means only places within the given place Id will be found.\" /> " +
            "		<input name=\"Granularity\" description=\"The minimal granularity of place types to return. Valid values are poi, neighborhood, city, admin, or country. If no granularity is provided for the request, neighborhood is assumed. Setting this to city, for example, will find places that have a type of city, admin, or country. \" /> " +
            "		<input name=\"MaxResults\" description=\"A hint as to the number of results to return. This does not guarantee that the number of results returned will equal MaxResults, but instead informs how many nearby results to return.\" /> " +
            "		<input name=\"Query\" description=\"Free-form text to match against while executing a geo-based query. This parameter is best suited for finding nearby locations by name. Note that the query must be URL encoded.\" /> " +
            "        <output name=\"Id\" desc=\"The place Id.\"/> " +
            "		<output name=\"Name\" desc=\"Name of the place.\"/> " +
            "		<output name=\"Country\" desc=\"The country name where the coordinates are located.\"/> " +
            "		<output name=\"CountryCode\" desc=\"The code for the country.\"/> " +
            "		<output name=\"FullName\" desc=\"Full name of the place.\"/> " +
            "		<output name=\"Latitude\" desc=\"The latitude of the place.\"/> " +
            "		<output name=\"Longitude\" desc=\"The longitude of the place.\"/> " +
            "		<output name=\"PlaceType\" desc=\"The type of place (city, neighborhood, etc.)\"/> " +
            "	</rsb:info>" +
            "	<rsb:check attr=_input.Latitude>" +
            "	  <rsb:set attr=_input.lat value=[_input.Latitude] />" +
            "	</rsb:check>" +
            "  <rsb:check attr=_input.Longitude>" +
            "	  <rsb:set attr=_input.long value=[_input.Longitude] />" +
            "	</rsb:check>" +
            "		<rsb:check attr=_input.MaxResults>" +
            "	  <rsb:set attr=_input.max_results value=[_input.MaxResults] />" +
            "	</rsb:check>" +
            "  <rsb:check attr=_input.ContainedWithin>" +
            "	  <rsb:set attr=_input.contained_within value=[_input.ContainedWithin] />" +
            "	</rsb:check>" +
            "  " +
            "	<rsb:set attr=\"operationname\" value=\"twitterGeoSearch\"/>" +
            "    <rsb:call op=\"twitteradoOperation\" output=\"out\">" +
            "    <rsb:check item=out attr=id>" +
            "      <rsb:set attr=\"toOut.ID\" value=[out.id]/>" +
            "    </rsb:check>" +
            "        <rsb:check item=out attr=name>" +
            "      <rsb:set attr=\"toOut.Name\" value=[out.name]/>" +
            "    </rsb:check>" +
            "        <rsb:check item=out attr=country>" +
            "      <rsb:set attr=\"toOut.Country\" value=[out.country]/>" +
            "    </rsb:check>" +
            "        <rsb:check item=out attr=country_code>" +
            "      <rsb:set attr=\"toOut.CountryCode\" value=[out.country_code]/>" +
            "    </rsb:check>" +
            "        <rsb:check item=out attr=full_name>" +
            "      <rsb:set attr=\"toOut.FullName\" value=[out.full_name]/>" +
            "    </rsb:check>" +
            "        <rsb:check item=out attr=lat>" +
            "      <rsb:set attr=\"toOut.Latitude\" value=[out.lat]/>" +
            "    </rsb:check>" +
            "        <rsb:check item=out attr=long>" +
            "      <rsb:set attr=\"toOut.Longitude\" value=[out.long]/>" +
            "    </rsb:check>" +
            "        <rsb:check item=out attr=place_type>" +
            "      <rsb:set attr=\"toOut.PlaceType\" value=[out.place_type]/>" +
            "    </rsb:check>" +
            "    	" +
            "		<rsb:push item=\"toOut\" />" +
            "	</rsb:call></rsb:script>");
            // Calls twitteradoGetAccessToken and pushes toout, built from secret_key and
            // access_token, each piped through def(''). expiresin is always set to -1.
            entries.Put("GETOAUTHACCESSTOKEN.RSB", "<rsb:script xmlns:rsb=\"http://www.scriptns.example/ns/rsbscript/2\">"+
            "	  <rsb:info title=\"GetOAuthAccessToken\" description=\"Obtains the OAuth access token to be used for authentication with Twitter. If using a Windows application, set AuthMode to APP. If using a Web App, set AuthMode to WEB and specify the AuthToken, AuthKey, and Verifier returned by GetOAuthAuthorizationUrl.\">" +
            "    <input name=\"AuthMode\"  description=\"Enter either APP or WEB. The type of authentication mode to use. Set to APP to get authentication tokens via a Windows app (.exe). Set to WEB to get authentication tokens via a Web app.\" default=\"APP\"/>" +
            "	    <input name=\"AuthToken\" description=\"The authentication token returned by GetOAuthAuthorizationUrl. Required for only the Web AuthMode.\"/>" +
            "    <input name=\"AuthKey\"   description=\"The AuthKey returned by GetOAuthAuthorizationUrl. Required for only the Web AuthMode.\"/>" +
            "    <input name=\"Verifier\"  description=\"The verifier token returned by Twitter after using the URL obtained with GetOAuthAuthorizationURL. Required for only the Web AuthMode.\"/>" +
            "    " +
            "    <output name=\"OAuthAccessToken\"       description=\"The OAuth access token.\"/>" +
            "    <output name=\"OAuthAccessTokenSecret\" description=\"The OAuth access token secret.\"/>" +
            "    <output name=\"ExpiresIn\"              description='The remaining lifetime on the access token. A -1 denotes that it will not expire.'/>" +
            "  </rsb:info>" +
            "	  <rsb:set attr=\"operationname\" value=\"twitterAuth\"/>" +
            "    <rsb:call op=\"twitteradoGetAccessToken\" output=\"out\">" +
            "    <rsb:set attr=\"toout.oauthaccesstokensecret\" value=\"[out.secret_key | def('')]\"/>" +
            "    <rsb:set attr=\"toout.oauthaccesstoken\" value=\"[out.access_token | def('')]\"/>" +
            "    <rsb:set attr=\"toout.expiresin\" value=\"-1\"/>" +
            "    <rsb:push item=\"toout\"/>" +
            "  </rsb:call>" +
            "  </rsb:script>");
            // Copies token, secret_key and url into toout as authtoken, authkey and url, each
            // piped through def(''), and then pushes toout.
            entries.Put("GETOAUTHAUTHORIZATIONURL.RSB", "<rsb:script xmlns:rsb=\"http://www.scriptns.example/ns/rsbscript/2\">" +
            "	  <rsb:info title=\"GetOAuthAuthorizationURL\" description=\"Gets the authorization URL, AuthToken, and AuthKey from Twitter. Navigate to the authorization URL in an Internet browser. This will return a verifier token that you will need to use as input along with the AuthToken for the GetOAuthAccessToken stored procedure.\">" +
            "		    <input name=\"CallbackURL\" desc=\"The URL that Twitter will return to after the user has authorized your app.\"/>" +
            "    <output name=\"URL\" desc=\"The URL to be entered into a Web browser to obtain the verifier token and authorize your Twitter app with.\"/>" +
            "    <output name=\"AuthToken\" desc=\"A token used as input for the GetOAuthAccessToken stored procedure to verify the request and obtain the OAuth access token.\"/>" +
            "    <output name=\"AuthKey\" desc=\"A key used as input for the GetOAuthAccessToken stored procedure to verify the request and obtain the OAuth access token.\"/>" +
            "  </rsb:info>" +
            "		  <rsb:set attr=\"operationname\" value=\"twitterGetUserAuthorizationURL\"/>" +
            "    <rsb:call op=\"twitteradoOperation\" output=\"out\">" +
            "    <rsb:set attr=\"toout.authtoken\" value=\"[out.token | def('')]\"/>" +
            "    <rsb:set attr=\"toout.authkey\" value=\"[out.secret_key | def('')]\"/>" +
            "    <rsb:set attr=\"toout.url\" value=\"[out.url | def('')]\"/>" +
            "    <rsb:push item=\"toout\"/>" +
            "  </rsb:call>" +
            "  </rsb:script>");
            // Copies remaining_requests, reset_time, limit, reset_time_seconds and api_request
            // into toout, each piped through def(''), and then pushes toout.
            entries.Put("GETREMAININGREQUESTS.RSB", "<rsb:script xmlns:rsb=\"http://www.scriptns.example/ns/rsbscript/2\">" +
            "	  <rsb:info title=\"GetRemainingRequests\" description=\"Returns the number of remaining requests that can be made to Twitter and how long until the request limit is reset.\">" +
            "    <input name=\"Resources\" desc=\"A comma-separated list of the resources you want to request rate limit information about. For example: search,users,statuses\" /> " +
            "     " +
            "      <output name=\"Remaining_Requests\" desc=\"The number of remaining API requests.\"/> " +
            "		" +
            "    <output name=\"Reset_Time\" desc=\"When your available API requests will reset.\"/>" +
            "	  <output name=\"Reset_Time_Seconds\" desc=\"The time in seconds since 1/1/1970 when your remaining API requests will be reset.\"/> " +
            "		" +
            "	  <output name=\"Limit\" desc=\"Your limit of total API requests per window. At the moment, each window is 15 minutes.\"/>" +
            "    <output name=\"Api_Request\" desc=\"The API request the rate limit information returned goes with.\"/> " +
            "		" +
            "  </rsb:info>" +
            "		" +
            "<rsb:set attr=\"operationname\" value=\"twitterRateLimitStatus\"/>" +
            "    <rsb:call op=\"twitteradoOperation\" output=\"out\">" +
            "    <rsb:set attr=\"toout.remaining_requests\" value=\"[out.remaining_requests | def('')]\"/>" +
            "    <rsb:set attr=\"toout.reset_time\" value=\"[out.reset_time | def('')]\"/>" +
            "    <rsb:set attr=\"toout.limit\" value=\"[out.limit | def('')]\"/>" +
            "    <rsb:set attr=\"toout.reset_time_seconds\" value=\"[out.reset_time_seconds | def('')]\"/>" +
            "    <rsb:set attr=\"toout.api_request\" value=\"[out.api_request | def('')]\"/>" +
            "    <rsb:push item=\"toout\"/>" +
            "  </rsb:call>" +
            "  </rsb:script>");
            // Copies Latitude, Longitude, PlaceType, FullName and MaxResults into lat, long,
            // place_type, full_name and max_results when supplied. After the call, it maps the
            // same eight out fields as GeoSearch into toOut.
            entries.Put("REVERSEGEOSEARCH.RSB", "<rsb:script xmlns:rsb=\"http://www.scriptns.example/ns/rsbscript/2\">" +
            "	<rsb:info title=\"ReverseGeoSearch\" description=\"Reverse-searches a place based on the specified latitude and longitude.\">" +
            "		<input name=\"Accuracy\" description=\"A hint on the region in which to search. If a number, then this is a radius in meters, but it can also take a string that is suffixed with ft to specify feet. If this is not passed in, then it is assumed to be 0m. \" /> " +
            "		<input name=\"Granularity\" description=\"This is the minimal granularity of place types to return. Valid values are poi, neighborhood, city, admin, or country. If no granularity is provided for the request, neighborhood is assumed. Setting this to city, for example, will find places that have a type of city, admin, or country. \" /> " +
            "		<input name=\"Latitude\" description=\"The latitude to search around. This parameter will be ignored unless it is inside the range -90.0 to 90.0 inclusive. (North is positive.) It will also be ignored if there is not a corresponding Longitude input.\" /> " +
            "		<input name=\"Longitude\" description=\"The longitude to search around. The valid ranges for longitude are -180.0 to  180.0 inclusive. (East is positive.) This parameter will be ignored if it is outside that range, if it is not a number, if Geo_Enabled is disabled, or if there not a corresponding Latitude input.\" /> " +
            "		<input name=\"MaxResults\" description=\"A hint as to the number of results to return. This does not guarantee that the number of results returned will equal MaxResults, but instead informs how many nearby results to return.\" /> " +
            "    	" +
            "		<output name=\"Id\" desc=\"The place Id.\"/> " +
            "		<output name=\"Name\" desc=\"Name of the place.\"/> " +
            "		<output name=\"Country\" desc=\"The country name where the coordinates are located.\"/> " +
            "		<output name=\"CountryCode\" desc=\"The code of the country.\"/> " +
            "		<output name=\"FullName\" desc=\"Full name of the place.\"/> " +
            "		<output name=\"Latitude\" desc=\"The latitude of the place.\"/> " +
            "		<output name=\"Longitude\" desc=\"The longitude of the place.\"/> " +
            "		<output name=\"PlaceType\" desc=\"The type of place (i.e., city, neighborhood, etc.)\"/> " +
            "	</rsb:info>" +
            "		<rsb:check attr=_input.Latitude>" +
            "	  <rsb:set attr=_input.lat value=[_input.Latitude] />" +
            "	</rsb:check>" +
            "  <rsb:check attr=_input.Longitude>" +
            "	  <rsb:set attr=_input.long value=[_input.Longitude] />" +
            "	</rsb:check>" +
            "		" +
            "	<rsb:check attr=_input.PlaceType>" +
            "	  <rsb:set attr=_input.place_type value=[_input.PlaceType] />" +
            "	</rsb:check>" +
            "		" +
            "	<rsb:check attr=_input.FullName>" +
            "	  <rsb:set attr=_input.full_name value=[_input.FullName] />" +
            "	</rsb:check>" +
            "		" +
            "	<rsb:check attr=_input.MaxResults>" +
            "	  <rsb:set attr=_input.max_results value=[_input.MaxResults] />" +
            "	</rsb:check>" +
            "  <rsb:set attr=\"operationname\" value=\"twitterGeoReverseGeocode\"/>" +
            "	<rsb:call op=\"twitteradoOperation\" output=\"out\">" +
            "	    <rsb:check item=out attr=id>" +
            "      <rsb:set attr=\"toOut.ID\" value=[out.id]/>" +
            "    </rsb:check>" +
            "        <rsb:check item=out attr=name>" +
            "      <rsb:set attr=\"toOut.Name\" value=[out.name]/>" +
            "    </rsb:check>" +
            "        <rsb:check item=out attr=country>" +
            "      <rsb:set attr=\"toOut.Country\" value=[out.country]/>" +
            "    </rsb:check>" +
            "        <rsb:check item=out attr=country_code>" +
            "      <rsb:set attr=\"toOut.CountryCode\" value=[out.country_code]/>" +
            "    </rsb:check>" +
            "        <rsb:check item=out attr=full_name>" +
            "      <rsb:set attr=\"toOut.FullName\" value=[out.full_name]/>" +
            "    </rsb:check>" +
            "        <rsb:check item=out attr=lat>" +
            "      <rsb:set attr=\"toOut.Latitude\" value=[out.lat]/>" +
            "    </rsb:check>" +
            "        <rsb:check item=out attr=long>" +
            "      <rsb:set attr=\"toOut.Longitude\" value=[out.long]/>" +
            "    </rsb:check>" +
            "        <rsb:check item=out attr=place_type>" +
            "      <rsb:set attr=\"toOut.PlaceType\" value=[out.place_type]/>" +
            "    </rsb:check>" +
            "    	" +
            "		<rsb:push item=\"toOut\" />" +
            "	</rsb:call></rsb:script>");
            // Sets operationName to UploadMedia and calls twitteradoOperation. MediaFilePath# is
            // the only input marked required.
            entries.Put("UPLOADMEDIA.RSB", @"<rsb:script xmlns:rsb=""http://www.scriptns.example/ns/rsbscript/2"">
	<rsb:info title=""UploadMedia""   description=""Uploads an image or video."">
		<input   name=""MediaFilePath#""      description=""Media file path to associate with the Tweet. You can include up to 4 photos or 1 animated GIF or 1 video in a Tweet.""             required=""true""                                      />
		
		<output name=""MediaId#""             description=""The Ids of the media uploaded.""                                                         />
		
	</rsb:info>

    <rsb:set attr=""operationName""         value=""UploadMedia"" />

  <rsb:call op=""twitteradoOperation"" out=""toout"">
    <rsb:push item=""toout"" />
  </rsb:call>
  </rsb:script>");
            // A hidden procedure marked with other:ishidden. It pushes through
            // coreClearMetadataCache. CacheType allows six values, from All through
            // ProcedureParameters.
            entries.Put("SYS_CLEARMETADATACACHE.RSB", @"<rsb:script xmlns:rsb=""http://www.scriptns.example/ns/rsbscript/2"">
  <rsb:info title=""SYS_CLEARMETADATACACHE"" description="""" other:ishidden=""true"">
    <input name=""CacheType"" desc=""The cache type."" values=""All,Tables,Views,TableColumns,Procedures,ProcedureParameters"" />
    <input name=""Name"" desc=""The table or procedure name.""/>
  </rsb:info>
  <rsb:push op=""coreClearMetadataCache""/>
</rsb:script>");
            // A hidden procedure that pushes through coreInstallLicense. All three of its inputs
            // are marked required.
            entries.Put("SYS_INSTALLTRIALLICENSE.RSB", @"<rsb:script xmlns:rsb=""http://www.scriptns.example/ns/rsbscript/2"">
  <rsb:info title=""SYS_INSTALLTRIALLICENSE"" description="""" other:ishidden=""true"">
    <input name=""Name""         required =""true""     desc=""The user name.""/>
    <input name=""Email""        required =""true""     desc=""The user email address.""/>
    <input name=""FileLocation"" required =""true""     desc=""The location to store the license file.""/>
  </rsb:info>
  <rsb:push op=""coreInstallLicense""/>
</rsb:script>");
        }
    }

}
