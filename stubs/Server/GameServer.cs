// Stands in for the game's HTTP API server (the one src/ApiUrls.cs names), on 127.0.0.1 only.
// It answers the routes the game's jobs call from what it was sent. What it holds (players with
// their tokens and data, refunds, documents, reports) is kept in GameServer.json under the
// persistent data path (the setting UNITY_PERSISTENT_DATA_PATH, beside the saves), read at its
// start and written after each change, so that it knows its players on the next start:
//   POST /v1/register {nick, migration}      a token per nick; a taken nick (migration 0) is refused
//                                            with 409 "already exists"; migration 1 of an unknown
//                                            nick with 404 "does not exist"
//   GET  /v1/time                            this machine's UTC time, {"server_datetime": ISO 8601}
//   GET/PUT /v1/players/{nick}               the player's saved values (PUT merges the fields sent)
//   GET/PUT/POST /v1/players/{nick}/admin_overrides   a refund set for the player; GET hands it out
//                                            once ({} when none is set)
//   GET/POST /v1/debug/error_reports         error reports (query string or body), kept in a list
//   GET  /v1/countries                       the countries of the registered players
//   POST /v1/companies {company_name}        registers a company (409 when the name is taken)
//   GET  /v1/companies                       the registered companies ("search" filters by name)
//   the other route shapes of ApiUrls        a document store: PUT/POST merge the JSON sent into the
//                                            document at that path, GET gives it back (404 when
//                                            none), DELETE removes it
//   any other path                           404
// Every route but register, time, countries and error reports needs "Authorization: Bearer <token>"
// of a registered player (401 when it is missing or wrong); PUT on a player needs that player's own
// token (401 otherwise). Replies are JSON; errors are {"errors": "..."}.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class GameServer
{
    /// <summary>The environment variable that the HTTP stand-in reads the server's address from.</summary>
    public const string UrlVariable = "GAME_SERVER_URL";
    public const int DefaultPort = 5080;

    private static readonly object Gate = new object();
    private static HttpListener listener;
    private static Thread loop;

    private class PlayerRecord
    {
        public string Token;
        public JObject Data = new JObject();
        public JObject Refund;
    }

    private static readonly Dictionary<string, PlayerRecord> Players = new Dictionary<string, PlayerRecord>(StringComparer.Ordinal);
    private static readonly Dictionary<string, JToken> Documents = new Dictionary<string, JToken>(StringComparer.Ordinal);
    private static readonly List<JObject> Reports = new List<JObject>();

    // The route shapes under /v1 that src/ApiUrls.cs names ("*" one segment).
    private static readonly string[][] Routes = new[]
    {
        "register", "time", "countries", "countries/war_of_fans", "debug/error_reports",
        "players/*", "players/*/admin_overrides", "players/bankrupts/*", "player_ranking/*/*",
        "companies", "companies/*", "companies/ranking/*", "companies/*/members", "companies/*/upgrades",
        "companies/*/upgrades/*", "companies/*/messages", "companies/*/messages/count",
        "companies/*/password", "companies/*/mini_game", "companies/*/join", "companies/*/leave",
        "companies/*/kick", "voting/*/votes", "voting/*/results",
    }.Select(route => route.Split('/')).ToArray();

    private class State
    {
        public Dictionary<string, PlayerRecord> Players;
        public Dictionary<string, JToken> Documents;
        public List<JObject> Reports;
    }

    private static string StateFile => Path.Combine(UnityEngine.Application.persistentDataPath, "GameServer.json");

    public static string BaseUrl { get; private set; }

    /// <summary>Starts the server on 127.0.0.1:port (0: a free port) and returns its base URL.</summary>
    public static string Start(int port = 0)
    {
        lock (Gate)
        {
            if (listener != null)
                return BaseUrl;
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            BaseUrl = "http://127.0.0.1:" + port;
            Load();
            listener = new HttpListener();
            listener.Prefixes.Add(BaseUrl + "/");
            listener.Start();
            var current = listener;
            loop = new Thread(() => Serve(current)) { IsBackground = true, Name = "GameServer" };
            loop.Start();
            return BaseUrl;
        }
    }

    /// <summary>Starts the server and points the HTTP stand-in at it (sets GAME_SERVER_URL).</summary>
    public static string StartAndPointGameAtIt(int port = 0)
    {
        string url = Start(port);
        Environment.SetEnvironmentVariable(UrlVariable, url);
        return url;
    }

    public static void Stop()
    {
        HttpListener old;
        lock (Gate)
        {
            old = listener;
            listener = null;
            BaseUrl = null;
        }
        if (old != null)
        {
            try { old.Stop(); old.Close(); } catch (ObjectDisposedException) { }
        }
    }

    /// <summary>Forgets every player, document and report.</summary>
    public static void Clear()
    {
        lock (Gate)
        {
            Forget();
            Save();
        }
    }

    private static void Forget()
    {
        Players.Clear();
        Documents.Clear();
        Reports.Clear();
    }

    private static void Load()
    {
        string file = StateFile;
        Forget();
        if (!File.Exists(file))
            return;
        var state = JsonConvert.DeserializeObject<State>(File.ReadAllText(file));
        foreach (var player in state.Players) Players[player.Key] = player.Value;
        foreach (var document in state.Documents) Documents[document.Key] = document.Value;
        Reports.AddRange(state.Reports);
    }

    private static void Save()
    {
        File.WriteAllText(StateFile, JsonConvert.SerializeObject(new State { Players = Players, Documents = Documents, Reports = Reports }));
    }

    // ----- views for the host and the tests -----

    /// <summary>A copy of the values saved for the nick, or null when it is not registered.</summary>
    public static JObject GetPlayer(string nick)
    {
        lock (Gate)
            return Players.TryGetValue(nick, out var p) ? (JObject)p.Data.DeepClone() : null;
    }

    public static string GetToken(string nick)
    {
        lock (Gate)
            return Players.TryGetValue(nick, out var p) ? p.Token : null;
    }

    public static List<JObject> GetErrorReports()
    {
        lock (Gate)
            return Reports.Select(r => (JObject)r.DeepClone()).ToList();
    }

    public static int Main(string[] args)
    {
        int port = DefaultPort;
        if (args.Length > 0)
            port = int.Parse(args[0], CultureInfo.InvariantCulture);
        else if (int.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT"), out int fromEnv))
            port = fromEnv;
        string url = Start(port);
        Console.WriteLine("Game server stand-in listening on " + url + " (Ctrl+C to stop)");
        var stopped = new ManualResetEventSlim();
        Console.CancelKeyPress += (s, e) => { e.Cancel = true; stopped.Set(); };
        stopped.Wait();
        Stop();
        return 0;
    }

    // ----- serving -----

    private static void Serve(HttpListener current)
    {
        while (current.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = current.GetContext();
            }
            catch (Exception)
            {
                return; // stopped
            }
            ThreadPool.QueueUserWorkItem(_ => Answer(context));
        }
    }

    private sealed class Reply
    {
        public int Status;
        public JToken Body;
        public Reply(int status, JToken body) { Status = status; Body = body; }
    }

    private static Reply Json(int status, JToken body) => new Reply(status, body);
    private static Reply Error(int status, string message) => new Reply(status, new JObject { ["errors"] = message });

    private static void Answer(HttpListenerContext context)
    {
        Reply reply;
        try
        {
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            lock (Gate)
            {
                reply = Route(context.Request, body);
                if (context.Request.HttpMethod != "GET")
                    Save();
            }
        }
        catch (JsonException e)
        {
            reply = Error(400, "Invalid JSON: " + e.Message);
        }
        catch (Exception e)
        {
            reply = Error(500, e.Message);
        }
        try
        {
            byte[] data = Encoding.UTF8.GetBytes(reply.Body.ToString(Formatting.None));
            context.Response.StatusCode = reply.Status;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write(data, 0, data.Length);
            context.Response.Close();
        }
        catch (Exception)
        {
            // the client went away
        }
    }

    private static JObject ParseObject(string body) => string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body);

    private static string Nick(PlayerRecord record) => Players.First(p => p.Value == record).Key;

    private static PlayerRecord Caller(HttpListenerRequest request)
    {
        string header = request.Headers["Authorization"];
        if (string.IsNullOrEmpty(header) || !header.StartsWith("Bearer ", StringComparison.Ordinal))
            return null;
        string token = header.Substring("Bearer ".Length).Trim();
        if (token.Length == 0)
            return null;
        return Players.Values.FirstOrDefault(p => p.Token == token);
    }

    private static Reply Route(HttpListenerRequest request, string body)
    {
        string method = request.HttpMethod.ToUpperInvariant();
        string path = request.Url.AbsolutePath.TrimEnd('/');
        string[] parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
        if (parts.Length == 0 || parts[0] != "v1")
            return Error(404, "No route " + path);
        parts = parts.Skip(1).ToArray();
        if (!Routes.Any(route => IsShape(route, parts)))
            return Error(404, "No route " + path);
        string first = parts.Length > 0 ? parts[0] : "";

        // Open routes.
        if (first == "register" && parts.Length == 1 && method == "POST")
            return Register(ParseObject(body));
        if (first == "time" && parts.Length == 1 && method == "GET")
            return Json(200, new JObject { ["server_datetime"] = DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture) });
        if (first == "debug" && parts.Length == 2 && parts[1] == "error_reports")
            return AddReport(request, body);
        if (first == "countries" && parts.Length == 1 && method == "GET")
            return Countries();
        if (first == "players" && parts.Length == 3 && parts[2] == "admin_overrides" && method != "GET")
        {
            // An administrator's call: it needs no player token.
            if (!Players.TryGetValue(parts[1], out var refunded))
                return Error(404, "Player " + parts[1] + " does not exist");
            refunded.Refund = ParseObject(body);
            return Json(200, refunded.Refund);
        }

        var caller = Caller(request);
        if (caller == null)
            return Error(401, "Missing or wrong token");

        if (first == "players" && parts.Length == 2 && parts[1] != "bankrupts")
            return PlayerData(method, parts[1], caller, body);
        if (first == "players" && parts.Length == 3 && parts[2] == "admin_overrides")
        {
            if (!Players.TryGetValue(parts[1], out var player))
                return Error(404, "Player " + parts[1] + " does not exist");
            if (player != caller)
                return Error(401, "Missing or wrong token");
            var refund = player.Refund ?? new JObject();
            player.Refund = null;
            return Json(200, refund);
        }
        if (first == "companies" && parts.Length == 1)
            return method == "POST" ? RegisterCompany(caller, ParseObject(body)) : ListCompanies(request);

        return Document(method, "/" + string.Join("/", parts), body);
    }

    private static bool IsShape(string[] route, string[] parts) =>
        route.Length == parts.Length && route.Zip(parts, (r, p) => r == "*" || r == p).All(same => same);

    private static Reply Register(JObject json)
    {
        string nick = (string)json["nick"];
        bool migration = json["migration"] != null && json["migration"].Type != JTokenType.Null
            && (json["migration"].Type == JTokenType.Boolean ? (bool)json["migration"] : (int)json["migration"] != 0);
        if (string.IsNullOrEmpty(nick))
            return Error(400, "Nick is required");
        string token = Guid.NewGuid().ToString("N");
        if (Players.TryGetValue(nick, out var existing))
        {
            if (!migration)
                return Error(409, "Player with nick " + nick + " already exists");
            existing.Token = token;
            return Json(200, new JObject { ["nick"] = nick, ["auth_token"] = token });
        }
        if (migration)
            return Error(404, "Player with nick " + nick + " does not exist");
        Players[nick] = new PlayerRecord { Token = token, Data = new JObject { ["nick"] = nick } };
        return Json(201, new JObject { ["nick"] = nick, ["auth_token"] = token });
    }

    private static Reply PlayerData(string method, string nick, PlayerRecord caller, string body)
    {
        if (!Players.TryGetValue(nick, out var player))
            return Error(404, "Player " + nick + " does not exist");
        switch (method)
        {
            case "GET":
                return Json(200, player.Data);
            case "PUT":
            case "POST":
            case "PATCH":
                if (player != caller)
                    return Error(401, "Missing or wrong token");
                foreach (var field in ParseObject(body).Properties())
                    player.Data[field.Name] = field.Value;
                return Json(200, player.Data);
            default:
                return Error(405, "Method not allowed");
        }
    }

    private static Reply AddReport(HttpListenerRequest request, string body)
    {
        var report = new JObject();
        foreach (string key in request.QueryString.AllKeys)
            if (key != null)
                report[key] = request.QueryString[key];
        if (!string.IsNullOrWhiteSpace(body))
        {
            try { report.Merge(JObject.Parse(body)); }
            catch (JsonException) { report["body"] = body; }
        }
        Reports.Add(report);
        return Json(200, new JObject { ["id"] = Reports.Count });
    }

    private static Reply Countries()
    {
        var countries = new JArray();
        foreach (var group in Players.Values.Where(p => !string.IsNullOrEmpty((string)p.Data["country_code"]))
                                            .GroupBy(p => (string)p.Data["country_code"]))
            countries.Add(new JObject
            {
                ["country_code"] = group.Key,
                ["players"] = group.Count(),
                ["fans"] = group.Sum(p => p.Data["fans"] != null ? (long)p.Data["fans"] : 0L),
            });
        return Json(200, countries);
    }

    private static Reply RegisterCompany(PlayerRecord caller, JObject json)
    {
        string name = (string)json["company_name"];
        if (string.IsNullOrEmpty(name))
            return Error(400, "company_name is required");
        string path = "/companies/" + name;
        if (Documents.ContainsKey(path))
            return Error(409, "Company " + name + " already exists");
        string nick = Nick(caller);
        var company = new JObject { ["company_name"] = name, ["captain"] = nick, ["members"] = new JArray(nick) };
        Documents[path] = company;
        caller.Data["company_name"] = name;
        return Json(201, company);
    }

    private static Reply ListCompanies(HttpListenerRequest request)
    {
        string search = request.QueryString["search"] ?? "";
        var list = new JArray();
        foreach (var doc in Documents.Where(d => d.Key.StartsWith("/companies/", StringComparison.Ordinal) && d.Key.Count(c => c == '/') == 2))
            if (doc.Value is JObject company && ((string)company["company_name"] ?? "").IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0)
                list.Add(company);
        return Json(200, list);
    }

    private static Reply Document(string method, string path, string body)
    {
        switch (method)
        {
            case "GET":
                return Documents.TryGetValue(path, out var doc) ? Json(200, doc) : Error(404, path + " does not exist");
            case "PUT":
            case "POST":
            case "PATCH":
            case "MERGE":
                JToken sent = string.IsNullOrWhiteSpace(body) ? new JObject() : JToken.Parse(body);
                if (Documents.TryGetValue(path, out var old) && old is JObject oldObject && sent is JObject sentObject)
                {
                    foreach (var field in sentObject.Properties())
                        oldObject[field.Name] = field.Value;
                    return Json(200, oldObject);
                }
                Documents[path] = sent;
                return Json(method == "POST" ? 201 : 200, sent);
            case "DELETE":
                return Documents.Remove(path) ? Json(200, new JObject()) : Error(404, path + " does not exist");
            default:
                return Error(405, "Method not allowed");
        }
    }
}
