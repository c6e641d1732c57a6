/*
 * The component's example. Usage (from the repository root, see README.md):
 *   Example.exe [screen_name] [table] [procedure] [xml] [class]
 * It starts stubs/api_server.py on a free port on 127.0.0.1, points the component at it through
 * CONNECTOR_API_BASE_URL, puts the browser stand-in of stubs/ first on PATH, and prints what each
 * part of the component gives for these inputs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using CodeBuilders;

internal static class Program {
  private static int Main(string[] args) {
    // Each value falls back to a sample when args is too short for its position, so the example
    // runs with no arguments.
    string screenName = Arg(args, 0, "alice"), table = Arg(args, 1, "AccountSettings"), procedure = Arg(args, 2, "GetOAuthAccessToken");
    string xml = Arg(args, 3, "<users><user id='1'><name>Ann</name></user><user id='2'><name>Bo</name></user></users>");
    string className = Arg(args, 4, "Reader");
    // Port 0 makes the system pick a free loopback port; the probe stops at once so the stub
    // server can bind it.
    TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
    probe.Start();
    int port = ((IPEndPoint)probe.LocalEndpoint).Port;
    probe.Stop();
    string stubs = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "stubs");
    // The quoted script path stays one argument; the port follows it.
    Process server = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(stubs, "api_server.py") + "\" " + port) { UseShellExecute = false, RedirectStandardOutput = true });
    // Waits for the server's first line of output before any request is made; the line itself is
    // discarded.
    server.StandardOutput.ReadLine();
    Environment.SetEnvironmentVariable(HttpRequestSender.BaseUrlSetting, "http://127.0.0.1:" + port);
    // The browser stand-in (stubs/xdg-open) is the URL opener for the sign-in of GetOAuthAccessToken.
    Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
    // The finally kills the stub server whether the steps return or throw.
    try {
      Console.WriteLine("Scripts: " + string.Join(", ", ScriptRegistry.GetDefault().GetScriptNames()));
      Print("Table " + table, Query(table, "rsd"));
      // Procedures run as .rsb scripts, tables as .rsd; this one also gets
      // use_app_only_authentication=true besides the fixed values from Inputs.
      Print("Procedure " + procedure, Query(procedure, "rsb", "use_app_only_authentication", "true"));
      Print("FollowUser " + screenName, Run(new FollowUser(), "screen_name", screenName, "follow", "false"));
      try {
        // Without screen_name a ConnectorException is expected and its message printed; other
        // exceptions end the example.
        Run(new FollowUser(), "follow", "false");
      } catch (ConnectorException error) {
        Console.WriteLine("FollowUser without a name: " + error.Message);
      }
      ResultBuilder rows = new ResultBuilder();
      XmlStreamFlatten writer = new XmlStreamFlatten(rows);
      StringCollection<string> items = new StringCollection<string>();
      XmlDocument document = new XmlDocument();
      // LoadXml throws on malformed text, and the document element needs a first child or the path
      // below fails; the default input gives /users/user.
      document.LoadXml(xml);
      // Each child of the document element is one record.
      items.Add("/" + document.DocumentElement.Name + "/" + document.DocumentElement.FirstChild.Name);
      writer.Initialize(items);
      // rows, given to the writer's constructor, is printed after the walk.
      XmlStreamReader.Read(writer, new XmlNodeReader(document));
      Print("Flattened XML", rows.GetRows());
      DefaultCodeBuilder code = new DefaultCodeBuilder();
      code.WriteConstructorCall(className, screenName, new RawCode("getWorkingDirectory()"), false, 42);
      Console.WriteLine("Code: " + code);
      return 0;
    } finally {
      server.Kill();
    }
  }

  /// <summary>
  /// An empty string given on the command line is kept, not replaced by the fallback.
  /// </summary>
  private static string Arg(string[] args, int index, string fallback) {
    return args.Length > index ? args[index] : fallback;
  }

  /// <summary>
  /// Four fixed values come first, then inputs read as name, value pairs; an odd count throws
  /// IndexOutOfRangeException on the last name.
  /// </summary>
  private static ResultItem Inputs(string[] inputs) {
    ResultItem values = new ResultItem();
    values.mm("token", "t1");
    values.mm("secret_key", "s1");
    values.mm("oauth_client_id", "ck");
    values.mm("oauth_client_secret", "cs");
    for (int i = 0; i < inputs.Length; i += 2) values.mm(inputs[i], inputs[i + 1]);
    return values;
  }

  private static ItemList<ResultItem> Run(IApiProcedure procedure, params string[] inputs) {
    ResultBuilder context = new ResultBuilder(Inputs(inputs));
    procedure.Execute(context);
    return context.GetRows();
  }

  /// <summary>Runs a table or procedure script through the data-access chain.</summary>
  private static ItemList<ResultItem> Query(string name, string extension, params string[] inputs) {
    ResultItem given = Inputs(inputs);
    ParameterCollection values = new ParameterCollection();
    foreach (string key in given.GetKeys()) values.Set(key, given.GetValue(key));
    string script = name + "." + extension;
    var request = new QueryRequest(new EvdeFen.Sql.SQLQuery("SELECT * FROM " + script, script), null, 0, script, 0, rtds.jU.Table, values);
    return TwitterOperationFactory.CreateDataAccess(EvdeFen.Sql.DataAccessOptions.EnhancedQuery).Query(request);
  }

  private static void Print(string title, ItemList<ResultItem> rows) {
    Console.WriteLine(title + ":");
    foreach (ResultItem row in rows) {
      string line = "";
      // The first pair gets two spaces of indent and later ones a comma, e.g. "  a=1, b=2"; a row
      // without keys prints an empty line.
      foreach (string key in row.GetKeys()) line += (line.Length > 0 ? ", " : "  ") + key + "=" + row.GetValue(key);
      Console.WriteLine(line);
    }
  }
}
