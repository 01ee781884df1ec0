// Stand-in for the SGD gateway server, which commands other machines and is not rebuilt: it
// answers, over HTTPS on this machine, the nine SOAP operations that Mirolor.Sgd's SgdClient calls,
// with the XML its parsers read. Users and applications come from sgd-data.json; session cookies,
// TCC start data and emulator sessions are kept in memory. A second login of the same user makes
// the first cookie stale (fault Client.InvalidSessionCookie). GET /sessions shows the state as JSON.
// Start: dotnet SgdServer.dll --urls https://localhost:8443 (certificate from Kestrel's settings).
using System.Collections.Concurrent;
using System.Security;
using System.Text.Json;
using System.Xml.Linq;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();
var data = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "sgd-data.json"))).RootElement;
var gateway = new Gateway(data);

app.MapGet("/sessions", () => Results.Json(gateway.Snapshot()));
app.MapPost("/axis/services/document/{service}", async (string service, HttpRequest request) =>
{
    var envelope = XDocument.Parse(await new StreamReader(request.Body).ReadToEndAsync());
    var call = envelope.Descendants().First(e => e.Name.LocalName == "Body").Elements().First();
    string Arg(string name) => call.Elements().FirstOrDefault(e => e.Name.LocalName == name)?.Value;
    var items = call.Elements().Where(e => e.Name.LocalName == "options")
        .ToDictionary(e => e.Elements().First(x => x.Name.LocalName == "key").Value, e => e.Elements().First(x => x.Name.LocalName == "value").Value);
    try
    {
        var result = (service, call.Name.LocalName) switch
        {
            ("webtopsession", "authenticate") => gateway.Authenticate(Arg("user"), Arg("passwd")),
            ("webtopsession", "setTCCConfiguration") => gateway.Check(Arg("sessioncookie")).Ok(),
            ("webtopsession", "startTCC") => gateway.StartTcc(gateway.Check(Arg("sessioncookie"))),
            ("webtopsession", "endSession") => gateway.EndSession(Arg("sessioncookie")),
            ("webtopcontent", "searchWebtopContent") => gateway.Applications(gateway.Check(Arg("sessioncookie"))),
            ("emulatorsession", "search") => gateway.Check(Arg("sessioncookie")).Sessions(),
            ("emulatorsession", "startSession") => gateway.Check(Arg("sessioncookie")).Start(Arg("appname") ?? Arg("objectname"), items.ContainsKey("mayresume")),
            ("emulatorsession", "resumeSession") => gateway.Check(Arg("sessioncookie")).Resume(Arg("emsessionid")),
            ("emulatorsession", "endSession") => gateway.Check(Arg("sessioncookie")).End(Arg("emsessionid")),
            _ => throw new SgdFault("Client.UnknownOperation", service + "/" + call.Name.LocalName),
        };
        var ns = call.Name.Namespace;
        return Soap(new XElement(ns + (call.Name.LocalName + "Response"), new XElement(ns + "return", result)), 200);
    }
    catch (SgdFault fault)
    {
        XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
        return Soap(new XElement(soap + "Fault",
            new XElement("faultcode", new XAttribute(XNamespace.Xmlns + "sgd", "http://sgd.sun.com/webservices"), "sgd:" + fault.Code),
            new XElement("faultstring", fault.Message)), 500);
    }
});
app.Run();

static IResult Soap(XElement body, int status)
{
    XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
    var envelope = new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soapenv", soap), new XElement(soap + "Body", body));
    return Results.Text(envelope.ToString(SaveOptions.DisableFormatting), "text/xml; charset=utf-8", statusCode: status);
}

class SgdFault(string code, string message) : Exception(message)
{
    public string Code { get; } = code;
}

class Gateway(JsonElement data)
{
    private readonly ConcurrentDictionary<string, UserState> byCookie = new();
    private readonly ConcurrentDictionary<string, UserState> byUser = new();
    private int nextId = 1;

    private static string Attrs(params (string name, object value)[] attrs) =>
        string.Concat(attrs.Select(a => $"<attr name=\"{a.name}\">{SecurityElement.Escape(a.value?.ToString())}</attr>"));

    public string Authenticate(string user, string password)
    {
        var known = data.GetProperty("users").EnumerateArray()
            .FirstOrDefault(u => u.GetProperty("user").GetString() == user && u.GetProperty("password").GetString() == password);
        if (known.ValueKind == JsonValueKind.Undefined) throw new SgdFault("Client.AuthenticationFailed", "Nome utente o password non validi");
        var state = byUser.GetOrAdd(user, u => new UserState(u, this));
        if (state.Cookie != null) byCookie.TryRemove(state.Cookie, out _);
        state.Cookie = Guid.NewGuid().ToString("N");
        state.TccCookie = null;
        byCookie[state.Cookie] = state;
        return $"<result><obj name=\"session\">{Attrs(("cn", known.GetProperty("cn").GetString()), ("scottasessioncookie", state.Cookie))}</obj></result>";
    }

    public UserState Check(string cookie) =>
        cookie != null && byCookie.TryGetValue(cookie, out var state) ? state : throw new SgdFault("Client.InvalidSessionCookie", "Cookie di sessione non valido");

    public string StartTcc(UserState state)
    {
        var tcc = data.GetProperty("tcc");
        state.TccCookie = Guid.NewGuid().ToString("N");
        return $"<result>{Attrs(("connectioncookie", state.TccCookie), ("server", tcc.GetProperty("server").GetString()), ("port", tcc.GetProperty("port").GetString()), ("version", tcc.GetProperty("version").GetString()))}</result>";
    }

    public string EndSession(string cookie)
    {
        var state = Check(cookie);
        byCookie.TryRemove(cookie, out _);
        state.Cookie = null;
        state.TccCookie = null;
        return "<result/>";
    }

    public string Applications(UserState state) =>
        "<result>" + string.Concat(data.GetProperty("applications").EnumerateArray().Select(a =>
            $"<obj name=\"webtopitem\">{Attrs(("scottawebtopobjectname", a.GetProperty("name").GetString()), ("scottawebtopobjectclass", a.GetProperty("objectClass").GetString()), ("cn", a.GetProperty("cn").GetString()), ("scottamaxinstances", a.GetProperty("maxInstances").GetInt32()), ("scottalocation", a.GetProperty("location").GetString()))}</obj>")) + "</result>";

    public bool IsApplication(string name) =>
        data.GetProperty("applications").EnumerateArray().Any(a => a.GetProperty("name").GetString() == name);

    public string NewSessionId() => "32769." + Interlocked.Increment(ref nextId);

    public object Snapshot() => byUser.Values.Select(s => new
    {
        user = s.User, loggedIn = s.Cookie != null, tccCookie = s.TccCookie,
        sessions = s.Emulators.Values.Select(e => new { id = e.Id, application = e.Application }).ToList(),
    }).ToList();

    public static string Attributes(params (string name, object value)[] attrs) => Attrs(attrs);
}

class UserState(string user, Gateway gateway)
{
    public string User { get; } = user;
    public string Cookie { get; set; }
    public string TccCookie { get; set; }
    public ConcurrentDictionary<string, Emulator> Emulators { get; } = new();

    public string Ok() => "<result/>";

    public string Sessions() =>
        "<result>" + string.Concat(Emulators.Values.Select(e =>
            $"<obj name=\"emulatorsession\">{Gateway.Attributes(("scottasessionid", e.Id), ("scottasessionappname", e.Application), ("scottasessionlaunchtime", e.LaunchTime))}</obj>")) + "</result>";

    public string Start(string application, bool mayResume)
    {
        if (!gateway.IsApplication(application)) throw new SgdFault("Client.ObjectNotFound", "Applicazione sconosciuta: " + application);
        var existing = mayResume ? Emulators.Values.FirstOrDefault(e => e.Application == application) : null;
        var emulator = existing ?? new Emulator(gateway.NewSessionId(), application, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
        Emulators[emulator.Id] = emulator;
        return $"<result>{Gateway.Attributes(("scottasessionid", emulator.Id))}</result>";
    }

    public string Resume(string id) =>
        Emulators.ContainsKey(id ?? "") ? $"<result>{Gateway.Attributes(("scottasessionid", id))}</result>" : throw new SgdFault("Client.SessionNotFound", "Sessione inesistente: " + id);

    public string End(string id) =>
        Emulators.TryRemove(id ?? "", out _) ? "<result/>" : throw new SgdFault("Client.SessionNotFound", "Sessione inesistente: " + id);
}

record Emulator(string Id, string Application, long LaunchTime);
