// Stand-in for the vendor's back-end service, which cannot be had here: on this machine it
// answers GET /ws/app/settings?type=T&codice=C with the file <data>/T/C.json (404 when there is
// none), serves the update packages of <data>/packages, and keeps each POST of the access log in
// <data>/access-log/ when its hmac query parameter is the HMAC-SHA512 of the body under the key in
// <data>/access-log.key (403 otherwise).
// Start: dotnet VendorServer.dll <data folder> --urls http://127.0.0.1:8090
using System.Security.Cryptography;
using System.Text;

var data = Path.GetFullPath(args[0]);
var app = WebApplication.CreateBuilder(args.Skip(1).ToArray()).Build();

app.MapGet("/ws/app/settings", (string type, string codice) =>
{
    var file = Path.Combine(data, Path.GetFileName(type ?? ""), Path.GetFileName(codice ?? "") + ".json");
    return File.Exists(file) ? Results.Text(File.ReadAllText(file), "application/json") : Results.NotFound();
});

app.MapGet("/packages/{name}", (string name) =>
{
    var file = Path.Combine(data, "packages", Path.GetFileName(name));
    return File.Exists(file) ? Results.File(file, "application/zip") : Results.NotFound();
});

app.MapPost("/ws/app/client_log", async (HttpRequest request, string hmac) =>
{
    var body = await new StreamReader(request.Body, Encoding.UTF8).ReadToEndAsync();
    var key = File.ReadAllText(Path.Combine(data, "access-log.key")).TrimEnd('\n');
    var expected = Convert.ToHexStringLower(HMACSHA512.HashData(Encoding.UTF8.GetBytes(key), Encoding.UTF8.GetBytes(body)));
    if (!string.Equals(expected, hmac, StringComparison.Ordinal)) return Results.StatusCode(403);
    var folder = Directory.CreateDirectory(Path.Combine(data, "access-log")).FullName;
    File.WriteAllText(Path.Combine(folder, DateTime.UtcNow.ToString("yyyyMMddHHmmssfffffff") + ".json"), body);
    return Results.Text("ok");
});

app.Run();
