// Stand-in for the Shenzhen construction real-name and wage platform, for the eight /CWRService paths
// that the provider calls, and for the back end's file host (the placeholder photo in wwwroot/).
// It checks each call's key, signature, project and required fields as the platform documents them,
// keeps what it is sent in memory for the run, and prints one line a call.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

var app = WebApplication.CreateBuilder(args).Build();
var platform = app.Configuration.GetSection("Platform");
var dicts = JsonNode.Parse(File.ReadAllText(Path.Combine(app.Environment.ContentRootPath, "dicts.json")));

// The fields that each Request class marks required, and for the list paths those of each entry.
var required = new Dictionary<string, string[]>
{
	["AddCompany"] = new[] { "Project_ID", "Company_Name", "Legal_Person", "SUID" },
	["RegisterEmployee"] = new[] { "Project_ID", "id_code", "id_photo", "emp_name", "emp_phone", "emp_nativeplace", "emp_nation", "pass_period", "facephoto", "emp_company", "emp_category", "job_typename", "job_name", "contract_status", "id_agency", "id_validdate", "idphoto_scan", "idphoto_scan2", "cwr_iskeypsn", "match_flag" },
	["userLeaveProject"] = new[] { "Project_ID", "userLeaveProject_list" },
	["UploadPassedLog"] = new[] { "Project_ID", "Device_ID", "passedlog_list" },
};
var lists = new Dictionary<string, (string Name, string Id, string[] Fields)>
{
	["userLeaveProject"] = ("userLeaveProject_list", "id_code", new[] { "id_code" }),
	["UploadPassedLog"] = ("passedlog_list", "person_id", new[] { "person_id", "person_name", "passed_time", "direction", "way", "person_type" }),
};

var companies = new Dictionary<string, JsonNode>();
var workers = new Dictionary<string, JsonNode>();
var leaves = new List<JsonNode>();
var passedLogs = new List<JsonNode>();

app.UseStaticFiles();
app.MapPost("/CWRService/{name}", async (string name, HttpRequest request) =>
{
	if (dicts[name] == null && !required.ContainsKey(name)) { return Results.NotFound(); }

	var body = await new StreamReader(request.Body).ReadToEndAsync();
	(string code, string message, object data) result;
	lock (companies) { result = Handle(name, request.Query, body.Length == 0 ? "{}" : body); }
	Console.WriteLine($"{name}: {result.code} {result.message} (companies {companies.Count}, workers {workers.Count}, leaves {leaves.Count}, pass records {passedLogs.Count})");
	return Results.Json(new { result.code, result.message, detail_message = result.message, result_data = result.data });
});
app.Run();

(string, string, object) Handle(string name, IQueryCollection query, string body)
{
	if (query["api_key"] != platform["ApiKey"]) { return ("10001", "api_key 无效", null); }

	var secret = platform["ApiSecret"];
	var text = secret + "api_key" + query["api_key"] + "api_version" + query["api_version"] + "body" + body
		+ "client_serial" + query["client_serial"] + "timestamp" + query["timestamp"] + secret;
	if (query["signature"] != Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text)))) { return ("10002", "签名错误", null); }

	if (dicts[name] != null) { return ("00", "成功", new { dict_list = dicts[name] }); }

	var json = JsonNode.Parse(body);
	if (json?["Project_ID"]?.ToString() != platform["ProjectId"]) { return ("10003", "项目编号错误", null); }

	var items = lists.TryGetValue(name, out var list) ? json[list.Name] as JsonArray ?? new JsonArray() : new JsonArray();
	var missing = Missing(json, required[name]) ?? items.Select(item => Missing(item, list.Fields)).FirstOrDefault(field => field != null);
	if (missing != null) { return ("10004", $"缺少必填字段 {missing}", null); }

	var unknown = items.Select(item => item[list.Id].ToString()).FirstOrDefault(id => !workers.ContainsKey(id));
	if (unknown != null) { return ("10005", $"人员 {unknown} 未在本项目登记", null); }

	switch (name)
	{
		case "AddCompany": companies[json["SUID"].ToString()] = json; break;
		case "RegisterEmployee": workers[json["id_code"].ToString()] = json; break;
		case "userLeaveProject": leaves.AddRange(items.Select(item => item.DeepClone())); break;
		default: passedLogs.AddRange(items.Select(item => item.DeepClone())); break;
	}

	return ("00", "成功", null);
}

static string Missing(JsonNode node, IEnumerable<string> fields) =>
	fields.FirstOrDefault(field => string.IsNullOrEmpty(node?[field]?.ToString()));
