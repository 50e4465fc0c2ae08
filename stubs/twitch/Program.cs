// A stand-in for Twitch, for running and testing the program on this machine, where Twitch can't
// be reached. It plays chat (IRC over TCP), the HTTP APIs and PubSub (a WebSocket) as
// shared/TWITCH.md lays down, answering from its own state: the users, tokens, cheer prefixes and
// viewer count of a JSON data file, and what happened since it started. Its console (standard
// input) makes viewers chat, subscribe, gift and redeem; it prints each line a client sends and
// each change it makes.
//
// Usage: TwitchStandIn <irc port> <http port> [data file]
// HTTP (TWITCH_ID, TWITCH_API, TWITCH_TMI) is http://127.0.0.1:<http port>, PubSub
// (TWITCH_PUBSUB) ws://127.0.0.1:<http port>/pubsub, chat (TWITCH_IRC) irc://127.0.0.1:<irc port>.
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

int ircPort = args.Length > 0 ? int.Parse(args[0]) : 6667;
int httpPort = args.Length > 1 ? int.Parse(args[1]) : 8080;
string dataFile = args.Length > 2 ? args[2] : Path.Combine(AppContext.BaseDirectory, "twitch.json");
var twitch = new Twitch(JsonNode.Parse(File.ReadAllText(dataFile)));

var builder = WebApplication.CreateBuilder();
builder.Logging.ClearProviders();
builder.WebHost.UseUrls($"http://127.0.0.1:{httpPort}");
var app = builder.Build();
app.UseWebSockets();

app.MapGet("/oauth2/validate", (HttpRequest req) =>
{
    var user = twitch.ByToken(req.Headers.Authorization.ToString(), "OAuth ");
    if (user == null)
        return Results.Json(new JsonObject { ["status"] = 401, ["message"] = "invalid access token" }, statusCode: 401);
    // The client id is always "standin" and expires_in is always 3600 here, whatever the token;
    // Twitch returns the token's own client id and its remaining lifetime.
    return Results.Json(new JsonObject
    {
        ["client_id"] = "standin",
        ["login"] = user.Login,
        ["scopes"] = new JsonArray(user.Scopes.Select(x => (JsonNode)x).ToArray()),
        ["user_id"] = user.Id,
        ["expires_in"] = 3600
    });
});
// Only the login parameter is read, so a lookup by id, or one with no parameters (which Twitch
// answers with the token's own user), gives an empty list here.
app.MapGet("/helix/users", (HttpRequest req) => twitch.Helix(req, () =>
    req.Query["login"].Select(x => twitch.ByLogin(x)).Where(x => x != null)
        .Select(x => new JsonObject { ["id"] = x.Id, ["login"] = x.Login, ["display_name"] = x.DisplayName })));
// Only the configured channel can be live here, and a stream carries just user_id and
// viewer_count, whereas Twitch returns a stream for any live broadcaster with many more fields.
app.MapGet("/helix/streams", (HttpRequest req) => twitch.Helix(req, () =>
    twitch.Live && req.Query["user_id"] == twitch.Channel.Id
        ? new[] { new JsonObject { ["user_id"] = twitch.Channel.Id, ["viewer_count"] = twitch.ViewerCount } }
        : Array.Empty<JsonObject>()));
app.MapGet("/helix/subscriptions", (HttpRequest req) => twitch.Helix(req, () =>
    twitch.ById(req.Query["user_id"]) is User u && u.Subscriber && req.Query["broadcaster_id"] == twitch.Channel.Id
        ? new[] { new JsonObject { ["user_id"] = u.Id, ["tier"] = u.Tier } }
        : Array.Empty<JsonObject>()));
app.MapGet("/helix/users/follows", (HttpRequest req) => twitch.Helix(req, () =>
    twitch.ById(req.Query["from_id"]) is User u && u.Follower && req.Query["to_id"] == twitch.Channel.Id
        ? new[] { new JsonObject { ["from_id"] = u.Id, ["to_id"] = twitch.Channel.Id } }
        : Array.Empty<JsonObject>()));
app.MapGet("/v5/bits/actions", (HttpRequest req) => Results.Json(new JsonObject
{
    ["actions"] = new JsonArray(twitch.CheerPrefixes.Select(x => (JsonNode)new JsonObject { ["prefix"] = x }).ToArray())
}));
app.MapGet("/group/user/{login}/chatters", (string login) => Results.Json(twitch.Chatters()));
app.Map("/pubsub", async (HttpContext context) =>
{
    if (!context.WebSockets.IsWebSocketRequest)
        return Results.BadRequest();
    using var socket = await context.WebSockets.AcceptWebSocketAsync();
    await twitch.PubSub(socket);
    return Results.Empty;
});

var irc = new TcpListener(IPAddress.Loopback, ircPort);
irc.Start();
_ = Task.Run(async () =>
{
    while (true)
    {
        var tcp = await irc.AcceptTcpClientAsync();
        _ = Task.Run(() => twitch.Chat(tcp));
    }
});
_ = Task.Run(async () =>
{
    while (true)
    {
        await Task.Delay(TimeSpan.FromMinutes(4));
        twitch.PingAll();
    }
});
await app.StartAsync();
twitch.Print($"listening: chat on 127.0.0.1:{ircPort}, HTTP and PubSub (/pubsub) on 127.0.0.1:{httpPort}");

string line;
while ((line = Console.ReadLine()) != null)
{
    try
    {
        twitch.Command(line.Trim());
    }
    catch (Exception ex)
    {
        twitch.Print("error: " + ex.Message);
    }
}
await app.StopAsync();

class User
{
    public string Login, Id, DisplayName, Token, Tier = "1000";
    public string[] Scopes = Array.Empty<string>();
    public bool Mod, Vip, Staff, Subscriber, Follower;
    public int Months;
}

class ChatClient
{
    public TcpClient Tcp;
    public StreamWriter Writer;
    public string Token, Login;
    public bool Tags, Commands;
    public HashSet<string> Channels = new();
}

class Listener
{
    public WebSocket Socket;
    public HashSet<string> Topics = new();
}

class Twitch
{
    private readonly object sync = new();
    private readonly List<User> users = new();
    private readonly List<ChatClient> chatClients = new();
    private readonly List<Listener> listeners = new();
    private readonly Dictionary<string, DateTime> timeouts = new();
    private readonly HashSet<string> present = new();
    private bool emoteOnly, subsOnly;
    private int nextId = 5000;

    public readonly User Channel;
    public readonly string[] CheerPrefixes;
    public readonly int ViewerCount;
    public readonly bool Live;

    public Twitch(JsonNode data)
    {
        foreach (var u in data["users"].AsArray())
        {
            users.Add(new User
            {
                Login = (string)u["login"],
                Id = (string)u["id"],
                DisplayName = (string)u["displayName"],
                Token = (string)u["token"],
                Scopes = u["scopes"]?.AsArray().Select(x => (string)x).ToArray() ?? Array.Empty<string>(),
                Mod = (bool?)u["mod"] ?? false,
                Vip = (bool?)u["vip"] ?? false,
                Staff = (bool?)u["staff"] ?? false,
                Subscriber = (bool?)u["subscriber"] ?? false,
                Follower = (bool?)u["follower"] ?? false,
                Months = (bool?)u["subscriber"] == true ? 1 : 0
            });
        }
        Channel = ByLogin((string)data["channel"]);
        CheerPrefixes = data["cheerPrefixes"].AsArray().Select(x => (string)x).ToArray();
        ViewerCount = (int)data["viewerCount"];
        Live = (bool?)data["live"] ?? true;
    }

    public void Print(string text)
    {
        lock (sync)
            Console.WriteLine(text);
    }

    public User ByLogin(string login) => users.FirstOrDefault(x => string.Equals(x.Login, login, StringComparison.OrdinalIgnoreCase));

    public User ById(string id) => users.FirstOrDefault(x => x.Id == id);

    public User ByToken(string header, string scheme)
    {
        if (!header.StartsWith(scheme, StringComparison.OrdinalIgnoreCase))
            return null;
        string token = header.Substring(scheme.Length).Trim();
        return users.FirstOrDefault(x => x.Token != null && x.Token == token);
    }

    public IResult Helix(HttpRequest req, Func<IEnumerable<JsonObject>> data)
    {
        // Only a known bearer token is checked; Twitch Helix also requires a Client-Id header
        // matching the token and, for some endpoints, particular scopes, and neither is checked
        // here.
        if (ByToken(req.Headers.Authorization.ToString(), "Bearer ") == null)
            return Results.Json(new JsonObject { ["status"] = 401, ["message"] = "invalid access token" }, statusCode: 401);
        lock (sync)
            return Results.Json(new JsonObject { ["data"] = new JsonArray(data().Select(x => (JsonNode)x).ToArray()) });
    }

    private User Role(string login, out string role)
    {
        var u = ByLogin(login);
        role = u == null ? "viewers" : u == Channel ? "broadcaster" : u.Staff ? "staff" : u.Mod ? "moderators" : u.Vip ? "vips" : "viewers";
        return u;
    }

    public JsonObject Chatters()
    {
        lock (sync)
        {
            var lists = new JsonObject();
            foreach (var name in new[] { "broadcaster", "vips", "moderators", "staff", "admins", "global_mods", "viewers" })
                lists[name] = new JsonArray();
            foreach (var login in present.OrderBy(x => x))
            {
                Role(login, out string role);
                lists[role].AsArray().Add(login);
            }
            return new JsonObject { ["chatter_count"] = present.Count, ["chatters"] = lists };
        }
    }

    // ---- chat ----

    public void Chat(TcpClient tcp)
    {
        var client = new ChatClient { Tcp = tcp, Writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true } };
        lock (sync)
            chatClients.Add(client);
        try
        {
            var reader = new StreamReader(tcp.GetStream(), Encoding.UTF8);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (line.Length == 0)
                    continue;
                Print("chat< " + (client.Login ?? "?") + ": " + (line.StartsWith("PASS ") ? "PASS ***" : line));
                lock (sync)
                    ChatLine(client, line);
            }
        }
        catch (Exception) { }
        lock (sync)
        {
            chatClients.Remove(client);
            if (client.Login != null && !chatClients.Any(x => x.Login == client.Login))
                present.Remove(client.Login);
        }
        tcp.Close();
        Print("chat: " + (client.Login ?? "?") + " disconnected");
    }

    private static void Send(ChatClient client, string line)
    {
        try
        {
            client.Writer.WriteLine(line);
        }
        catch (Exception) { }
    }

    private void ChatLine(ChatClient client, string line)
    {
        string trailing = "";
        int colon = line.IndexOf(" :");
        if (colon >= 0)
        {
            trailing = line.Substring(colon + 2);
            line = line.Substring(0, colon);
        }
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1] : trailing;
        switch (words[0].ToUpperInvariant())
        {
            case "PASS":
                client.Token = arg.StartsWith("oauth:", StringComparison.OrdinalIgnoreCase) ? arg.Substring(6) : arg;
                break;
            case "NICK":
                var user = users.FirstOrDefault(x => x.Token != null && x.Token == client.Token);
                if (user == null || !string.Equals(user.Login, arg, StringComparison.OrdinalIgnoreCase))
                {
                    Send(client, ":tmi.twitch.tv NOTICE * :Login authentication failed");
                    Print("chat: login refused for " + arg);
                    client.Tcp.Close();
                    return;
                }
                client.Login = user.Login;
                // Only the 001 welcome is sent after login; Twitch follows it with the 002 to 004
                // and the 375, 372 and 376 numerics.
                Send(client, $":tmi.twitch.tv 001 {user.Login} :Welcome, GLHF!");
                break;
            case "CAP":
                client.Tags |= trailing.Contains("twitch.tv/tags");
                client.Commands |= trailing.Contains("twitch.tv/commands");
                Send(client, ":tmi.twitch.tv CAP * ACK :" + trailing);
                break;
            case "JOIN":
                if (client.Login == null)
                    return;
                string joined = arg.TrimStart('#').ToLowerInvariant();
                client.Channels.Add(joined);
                present.Add(client.Login);
                Send(client, $":{client.Login}!{client.Login}@{client.Login}.tmi.twitch.tv JOIN #{joined}");
                RoomState(client, joined, $"emote-only={(emoteOnly ? 1 : 0)};room-id={ByLogin(joined)?.Id};subs-only={(subsOnly ? 1 : 0)}");
                break;
            case "PART":
                client.Channels.Remove(arg.TrimStart('#').ToLowerInvariant());
                break;
            case "PRIVMSG":
                if (client.Login != null)
                    Say(client, arg.TrimStart('#').ToLowerInvariant(), trailing);
                break;
        }
    }

    private void RoomState(ChatClient client, string channel, string tags)
    {
        if (client.Commands)
            Send(client, (client.Tags ? "@" + tags + " " : "") + ":tmi.twitch.tv ROOMSTATE #" + channel);
    }

    private void Notice(ChatClient client, string channel, string msgId, string text)
    {
        if (client.Commands)
            Send(client, (client.Tags ? "@msg-id=" + msgId + " " : "") + $":tmi.twitch.tv NOTICE #{channel} :{text}");
    }

    private void ToChannel(string channel, string tags, string line, ChatClient except = null)
    {
        foreach (var c in chatClients.Where(x => x != except && x.Channels.Contains(channel)))
            Send(c, (c.Tags && tags != null ? "@" + tags + " " : "") + line);
    }

    /// <summary>
    /// A chat line or chat command from a logged-in client.
    /// </summary>
    private void Say(ChatClient client, string channel, string text)
    {
        var words = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        var sender = ByLogin(client.Login);
        var target = words.Length > 1 ? ByLogin(words[1].TrimStart('@')) : null;
        bool moderator = sender == ByLogin(channel) || sender.Mod;
        string command = words[0].ToLowerInvariant();
        if ((command.StartsWith('.') || command.StartsWith('/')) && command != "/me" && command != "/w" && !moderator)
        {
            Notice(client, channel, "no_permission", "You don't have permission to perform that action.");
            return;
        }
        switch (command)
        {
            case ".mods":
                var mods = users.Where(x => x.Mod).Select(x => x.Login).ToList();
                if (mods.Count == 0)
                    Notice(client, channel, "no_mods", "There are no moderators of this channel.");
                else
                    Notice(client, channel, "room_mods", "The moderators of this channel are: " + string.Join(", ", mods));
                return;
            case ".vips":
                var vips = users.Where(x => x.Vip).Select(x => x.Login).ToList();
                if (vips.Count == 0)
                    Notice(client, channel, "no_vips", "This channel does not have any VIPs.");
                else
                    Notice(client, channel, "vips_success", "The VIPs of this channel are: " + string.Join(", ", vips) + ".");
                return;
            case "/timeout":
                if (target == null || words.Length < 3 || !int.TryParse(words[2], out int seconds))
                {
                    Notice(client, channel, "bad_timeout", "Usage: /timeout <login> <seconds> [reason]");
                    return;
                }
                timeouts[target.Login] = DateTime.Now.AddSeconds(seconds);
                Print($"change: {target.Login} timed out for {seconds} s" + (target.Mod ? ", no longer a mod" : ""));
                target.Mod = false;
                ToChannel(channel, $"ban-duration={seconds};room-id={ByLogin(channel)?.Id};target-user-id={target.Id}", $":tmi.twitch.tv CLEARCHAT #{channel} :{target.Login}");
                return;
            case "/unban":
                if (target != null && timeouts.Remove(target.Login))
                {
                    Print($"change: {target.Login} unbanned");
                    Notice(client, channel, "unban_success", $"{target.Login} is no longer banned from this channel.");
                }
                else
                    Notice(client, channel, "bad_unban_no_ban", $"{words.ElementAtOrDefault(1)} is not banned from this channel.");
                return;
            case "/mod":
            case "/vip":
            case "/unvip":
                if (target == null)
                {
                    Notice(client, channel, "invalid_user", "Invalid username: " + words.ElementAtOrDefault(1));
                    return;
                }
                if (command == "/mod")
                    target.Mod = true;
                else
                    target.Vip = command == "/vip";
                Print($"change: {target.Login} {(command == "/mod" ? "is a mod" : target.Vip ? "is a VIP" : "is no longer a VIP")}");
                Notice(client, channel, command.Substring(1) + "_success", $"You have {(command == "/unvip" ? "removed" : "added")} {target.Login} {(command == "/unvip" ? "as a VIP" : command == "/mod" ? "as a moderator" : "as a VIP")} of this channel.");
                return;
            case "/emoteonly":
            case "/emoteonlyoff":
                emoteOnly = command == "/emoteonly";
                Print("change: emote-only " + (emoteOnly ? "on" : "off"));
                foreach (var c in chatClients.Where(x => x.Channels.Contains(channel)))
                    RoomState(c, channel, $"emote-only={(emoteOnly ? 1 : 0)};room-id={ByLogin(channel)?.Id}");
                return;
            case "/subscribers":
            case "/subscribersoff":
                subsOnly = command == "/subscribers";
                Print("change: subscribers-only " + (subsOnly ? "on" : "off"));
                foreach (var c in chatClients.Where(x => x.Channels.Contains(channel)))
                    RoomState(c, channel, $"room-id={ByLogin(channel)?.Id};subs-only={(subsOnly ? 1 : 0)}");
                return;
            case "/w":
                // A whisper is only printed to the console and never reaches the recipient's
                // connection, unlike Twitch, which delivers it as a WHISPER line.
                Print($"whisper: {client.Login} to {words.ElementAtOrDefault(1)}: {string.Join(' ', words.Skip(2))}");
                return;
        }
        if (command.StartsWith('.') || (command.StartsWith('/') && command != "/me"))
        {
            Notice(client, channel, "unrecognized_cmd", "Unrecognized command: " + words[0]);
            return;
        }
        Print($"said: {client.Login} in #{channel}: {text}");
        // A client's message goes to the channel even while emote-only or subscribers-only is on
        // or the sender is timed out; Twitch refuses such a message with a NOTICE when those modes
        // apply to the sender.
        ToChannel(channel, ChatTags(sender, channel, null), $":{sender.Login}!{sender.Login}@{sender.Login}.tmi.twitch.tv PRIVMSG #{channel} :{text}", client);
    }

    private static string Escape(string value) =>
        value.Replace("\\", "\\\\").Replace(";", "\\:").Replace(" ", "\\s").Replace("\r", "\\r").Replace("\n", "\\n");

    private string ChatTags(User user, string channel, long? bits)
    {
        var badges = new List<string>();
        if (user == ByLogin(channel)) badges.Add("broadcaster/1");
        if (user.Mod) badges.Add("moderator/1");
        if (user.Vip) badges.Add("vip/1");
        if (user.Subscriber) badges.Add("subscriber/" + user.Months);
        if (user.Staff) badges.Add("staff/1");
        return $"badge-info=;badges={string.Join(',', badges)};" + (bits.HasValue ? $"bits={bits};" : "") +
               $"display-name={Escape(user.DisplayName)};id={Guid.NewGuid()};mod={(user.Mod ? 1 : 0)};room-id={ByLogin(channel)?.Id};" +
               $"subscriber={(user.Subscriber ? 1 : 0)};tmi-sent-ts={DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()};user-id={user.Id}";
    }

    /// <summary>
    /// A client that never answers with PONG stays connected here; Twitch closes such a connection.
    /// </summary>
    public void PingAll()
    {
        lock (sync)
            foreach (var c in chatClients)
                Send(c, "PING :tmi.twitch.tv");
    }

    // ---- PubSub ----

    public async Task PubSub(WebSocket socket)
    {
        var listener = new Listener { Socket = socket };
        lock (sync)
            listeners.Add(listener);
        var buffer = new byte[16384];
        try
        {
            while (socket.State == WebSocketState.Open)
            {
                var text = new StringBuilder();
                WebSocketReceiveResult result;
                do
                {
                    result = await socket.ReceiveAsync(buffer, CancellationToken.None);
                    text.Append(Encoding.UTF8.GetString(buffer, 0, result.Count));
                } while (!result.EndOfMessage);
                if (result.MessageType == WebSocketMessageType.Close)
                    break;
                Print("pubsub< " + text.ToString().Replace("\r", "").Replace("\n", " "));
                var frame = JsonNode.Parse(text.ToString());
                string type = (string)frame["type"];
                if (type == "PING")
                    Frame(listener, new JsonObject { ["type"] = "PONG" });
                else if (type == "LISTEN" || type == "UNLISTEN")
                {
                    var user = users.FirstOrDefault(x => x.Token != null && x.Token == (string)frame["data"]["auth_token"]);
                    var topics = frame["data"]["topics"].AsArray().Select(x => (string)x).ToList();
                    bool allowed = user != null && topics.All(x => x.Split('.').Last() == user.Id);
                    if (allowed)
                        lock (sync)
                            foreach (var topic in topics)
                                if (type == "LISTEN") listener.Topics.Add(topic); else listener.Topics.Remove(topic);
                    // The RESPONSE carries no nonce; Twitch copies the nonce of the LISTEN or
                    // UNLISTEN request into its answer.
                    Frame(listener, new JsonObject { ["type"] = "RESPONSE", ["error"] = allowed ? "" : "ERR_BADAUTH" });
                }
            }
        }
        catch (Exception) { }
        lock (sync)
            listeners.Remove(listener);
        Print("pubsub: a socket closed");
    }

    private void Frame(Listener listener, JsonNode frame)
    {
        var bytes = Encoding.UTF8.GetBytes(frame.ToJsonString());
        lock (listener)
            listener.Socket.SendAsync(bytes, WebSocketMessageType.Text, true, CancellationToken.None).Wait();
    }

    private void Event(string topic, JsonObject message)
    {
        topic += "." + Channel.Id;
        var frame = new JsonObject
        {
            ["type"] = "MESSAGE",
            ["data"] = new JsonObject { ["topic"] = topic, ["message"] = message.ToJsonString() }
        };
        var to = listeners.Where(x => x.Topics.Contains(topic)).ToList();
        Print($"pubsub> {topic} to {to.Count} socket(s)");
        foreach (var l in to)
            Frame(l, frame);
    }

    // ---- console ----

    private User Viewer(string login)
    {
        var user = ByLogin(login);
        if (user == null)
        {
            user = new User { Login = login.ToLowerInvariant(), Id = (nextId++).ToString(), DisplayName = login };
            users.Add(user);
            Print($"change: new viewer {user.Login} ({user.Id})");
        }
        return user;
    }

    private void Subscribe(User user, string tier, int months)
    {
        user.Subscriber = true;
        user.Tier = tier == "Prime" ? "1000" : tier;
        user.Months = Math.Max(months, user.Months);
        Print($"change: {user.Login} subscribes at {tier} for {user.Months} month(s)");
    }

    private string NoticeTags(User user, string msgId, string more) =>
        $"{ChatTags(user, Channel.Login, null)};msg-id={msgId};login={user.Login}" + more;

    public void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        lock (sync)
        {
            switch (words[0])
            {
                case "chat" when words.Length > 2:
                    var viewer = Viewer(words[1]);
                    string text = string.Join(' ', words.Skip(2));
                    if (timeouts.TryGetValue(viewer.Login, out var end) && end > DateTime.Now)
                    {
                        Print($"dropped: {viewer.Login} is timed out");
                        return;
                    }
                    long bits = 0;
                    foreach (var word in words.Skip(2))
                        foreach (var prefix in CheerPrefixes)
                            if (word.Length > prefix.Length && word.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) && long.TryParse(word.Substring(prefix.Length), out long n) && n > 0)
                                bits += n;
                    present.Add(viewer.Login);
                    Print($"said: {viewer.Login} in #{Channel.Login}: {text}" + (bits > 0 ? $" ({bits} bits)" : ""));
                    ToChannel(Channel.Login, ChatTags(viewer, Channel.Login, bits > 0 ? bits : null), $":{viewer.Login}!{viewer.Login}@{viewer.Login}.tmi.twitch.tv PRIVMSG #{Channel.Login} :{text}");
                    return;
                case "sub" when words.Length > 2:
                    var subscriber = Viewer(words[1]);
                    int months = words.Length > 3 ? int.Parse(words[3]) : 1;
                    string message = string.Join(' ', words.Skip(4));
                    string context = months > 1 ? "resub" : "sub";
                    Subscribe(subscriber, words[2], months);
                    Event("channel-subscribe-events-v1", new JsonObject
                    {
                        ["user_id"] = subscriber.Id, ["user_name"] = subscriber.Login, ["display_name"] = subscriber.DisplayName,
                        ["channel_id"] = Channel.Id, ["sub_plan"] = words[2], ["context"] = context,
                        ["cumulative-months"] = subscriber.Months, ["streak-months"] = months, ["sub_message"] = new JsonObject { ["message"] = message }
                    });
                    ToChannel(Channel.Login, NoticeTags(subscriber, context, $";msg-param-cumulative-months={subscriber.Months};msg-param-sub-plan={words[2]};msg-param-sub-plan-name=Tier\\s{words[2]}"),
                        $":tmi.twitch.tv USERNOTICE #{Channel.Login}" + (message.Length > 0 ? " :" + message : ""));
                    return;
                case "gift" when words.Length > 3:
                    var gifter = Viewer(words[1]);
                    var recipient = Viewer(words[2]);
                    Subscribe(recipient, words[3], 1);
                    Event("channel-subscribe-events-v1", new JsonObject
                    {
                        ["user_id"] = gifter.Id, ["user_name"] = gifter.Login, ["display_name"] = gifter.DisplayName,
                        ["channel_id"] = Channel.Id, ["sub_plan"] = words[3], ["context"] = "subgift",
                        ["recipient_id"] = recipient.Id, ["recipient_user_name"] = recipient.Login, ["recipient_display_name"] = recipient.DisplayName, ["months"] = 1
                    });
                    ToChannel(Channel.Login, NoticeTags(gifter, "subgift", $";msg-param-months=1;msg-param-sub-plan={words[3]};msg-param-sub-plan-name=Tier\\s{words[3]};msg-param-recipient-user-name={recipient.Login};msg-param-recipient-id={recipient.Id}"),
                        $":tmi.twitch.tv USERNOTICE #{Channel.Login}");
                    return;
                case "redeem" when words.Length > 3:
                    var redeemer = Viewer(words[1]);
                    Event("channel-points-channel-v1", new JsonObject
                    {
                        ["type"] = "reward-redeemed",
                        ["data"] = new JsonObject
                        {
                            ["redemption"] = new JsonObject
                            {
                                ["user"] = new JsonObject { ["id"] = redeemer.Id, ["login"] = redeemer.Login, ["display_name"] = redeemer.DisplayName },
                                ["reward"] = new JsonObject
                                {
                                    ["id"] = words[2], ["channel_id"] = Channel.Id, ["title"] = words[3], ["cost"] = 100, ["image"] = null,
                                    ["default_image"] = new JsonObject { ["url_1x"] = "http://127.0.0.1/1x.png", ["url_2x"] = "http://127.0.0.1/2x.png", ["url_4x"] = "http://127.0.0.1/4x.png" }
                                },
                                ["user_input"] = string.Join(' ', words.Skip(4))
                            }
                        }
                    });
                    return;
                case "reconnect":
                    foreach (var c in chatClients.ToList())
                    {
                        Send(c, ":tmi.twitch.tv RECONNECT");
                        c.Tcp.Close();
                    }
                    foreach (var l in listeners.ToList())
                        Frame(l, new JsonObject { ["type"] = "RECONNECT" });
                    Print("change: asked every client to reconnect");
                    return;
                case "state":
                    Print("state: mods: " + string.Join(", ", users.Where(x => x.Mod).Select(x => x.Login)));
                    Print("state: vips: " + string.Join(", ", users.Where(x => x.Vip).Select(x => x.Login)));
                    Print("state: timeouts: " + string.Join(", ", timeouts.Where(x => x.Value > DateTime.Now).Select(x => $"{x.Key} until {x.Value:HH:mm:ss}")));
                    Print($"state: emote-only {(emoteOnly ? "on" : "off")}, subscribers-only {(subsOnly ? "on" : "off")}");
                    Print("state: present: " + string.Join(", ", present.OrderBy(x => x)));
                    return;
            }
        }
        Print("commands: chat <login> <text> | sub <login> <tier> [months] [message] | gift <gifter> <recipient> <tier> | redeem <login> <reward id> <title> [text] | reconnect | state");
    }
}
