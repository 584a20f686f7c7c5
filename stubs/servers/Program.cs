// Stand-in for the app's three web services (api.appservice.example, api.appvendor.example and
// api.directoryservice.example), which can't be had here: one HTTPS server on 127.0.0.1:443 answers
// all three names from data.json, in the services' record format: a list is `"` + every record
// followed by `+##+` + `"`, and a record's fields are joined by `-!!-`.
// Started by `start` beside this file: dotnet servers.dll <certificate.pem> <key.pem>
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;

var data = JsonSerializer.Deserialize<Data>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")),
    new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
var builder = WebApplication.CreateBuilder();
builder.Logging.ClearProviders();
builder.WebHost.ConfigureKestrel(kestrel => kestrel.Listen(IPAddress.Loopback, 443,
    listen => listen.UseHttps(X509Certificate2.CreateFromPemFile(args[0], args[1]))));
var app = builder.Build();

string Record(IEnumerable<string> fields) => string.Join("-!!-", fields);
IResult List(IEnumerable<string[]> records) => Results.Text("\"" + string.Concat(records.Select(r => Record(r) + "+##+")) + "\"");
IResult Selected(string category) => List(data.Organisations.Where(o => o.Selected && o.Category == category).Select(o => o.Listing));

const string service = "api.appservice.example";
app.MapGet("/api/purilord/GetPlayStoreVersion", () => Results.Text("\"" + data.StoreVersion + "\"")).RequireHost(service);
app.MapGet("/api/purilord/GetSelectedHotelList", () => Selected("Hotels")).RequireHost(service);
app.MapGet("/api/purilord/GetSelectedTravelsList", () => Selected("Travels")).RequireHost(service);
app.MapGet("/api/MarketPlace/FestivalsList/{market}", (string market) =>
    List(data.Festivals.Where(f => f.Market == market).Select(f => f.Record))).RequireHost(service);
app.MapGet("/api/cityportal/GetOrganizationList/{category}", (string category) =>
    List(data.Organisations.Where(o => o.Category == category).Select(o => o.Listing))).RequireHost("api.appvendor.example");
app.MapGet("/api/listings/GetOrgDetails/{id}", (string id) =>
    data.Organisations.FirstOrDefault(o => o.Listing[5] == id) is Organisation o
        ? Results.Text("\"" + Record(o.Details) + "\"")
        : Results.NotFound()).RequireHost("api.directoryservice.example");
app.Run();

// An organisation's listing: 0 name, 1 address, 2 city, 3 phone, 4 second phone, 5 id, 6 web
// address. Its details: the 21 fields of GetOrgDetails.
record Organisation(string Category, bool Selected, string[] Listing, string[] Details);
// A festival's record: 0 name, 1 date, 2 image key.
record Festival(string Market, string[] Record);
record Data(string StoreVersion, Organisation[] Organisations, Festival[] Festivals);
