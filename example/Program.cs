// Does the host's part: the back end hands in its message bus (here the console stand-in) and its
// hosting environment, registers the provider and sets the image base URI; then the input file's
// lookups, companies, workers and pass records go through RealNameService as the back end calls it.
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Stubs;
using VelraTro.CAP;
using VelraTro.Common;
using VelraTro.Security.Model;
using VelraTro.Security.Model.Labor;
using VelraTro.Security.Upstream.ShenZhen;

var input = JsonConvert.DeserializeObject<ExampleInput>(File.ReadAllText(args[0]));

var builder = WebApplication.CreateBuilder();
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.Services.AddSingleton<ICapPublisher, ConsoleCapPublisher>();
builder.Services.AddShenZhenRealNameService();
StringExtensions.ImageBaseUri = new Uri(input.ImageBaseUri);
var service = builder.Build().Services.GetRequiredService<RealNameService>();

// The lookups take the key, secret and signature unpacked from OrgOutId.
var parts = input.Auth.OrgOutId.Split(':');
var lookupAuth = new AuthInfo { EndPoint = input.Auth.EndPoint, AppKey = parts[0], AppSecret = parts[1], Signature = parts[2] };
for (var dataType = 1; dataType <= 4; dataType++)
{
	Console.WriteLine($"lookup list {dataType}: {service.GetDataDictionaryResults(dataType, lookupAuth)?.Count} entries");
}

Console.WriteLine($"companies pushed: {await service.PushProjectAsync(input.Projects, input.Auth)}");
Console.WriteLine($"workers pushed: {await service.PushPersonnelAsync(input.Personnel, input.Auth)}");
foreach (var item in input.Attendance)
{
	Console.WriteLine($"pass record of {item.Name} pushed: {await service.PushAttendAsync(item, input.Auth)}");
}

record ExampleInput(AuthInfo Auth, string ImageBaseUri, List<PushProjectRequest> Projects, List<PushPersonnelRequest> Personnel, List<AttendanceItem> Attendance);
