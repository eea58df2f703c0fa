/*
 * Runs the ShenZhen provider through its real service registration, with an in-memory handler that
 * stands for both the platform and the image host, and a publisher that records sync results. Each
 * test first calls Service<T>(), which builds a new container and log collector. It then runs one
 * job and checks what the handler and the publisher captured. Sent keeps every request in order,
 * image downloads included, so path sequences show the order of lookups, photo fetches and pushes.
 * Tests steer replies through Reply, Lists and Statuses.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Testing;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System.Data.SqlTypes;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using VelraTro.CAP;
using VelraTro.Common;
using VelraTro.Security.Abstractions;
using VelraTro.Security.Model;
using VelraTro.Security.Model.Enums;
using VelraTro.Security.Model.Enums.GZ;
using VelraTro.Security.Model.Labor;
using Xunit;

namespace VelraTro.Security.Upstream.ShenZhen.Tests
{
	/// <summary>
	/// Each job through AddShenZhenRealNameService, with only the platform (the named client's
	/// primary handler) and the message bus replaced.
	/// </summary>
	public class RealNameServiceTests
	{
		const string Secret = "secret";
		/// <summary>
		/// The provider unpacks this as key 'key', secret 'secret', client serial 'serial' and
		/// project 'P-1', the values the assertions look for in the query and body.
		/// </summary>
		static readonly AuthInfo Auth = new AuthInfo { EndPoint = "http://platform.test/", OrgOutId = "key:" + Secret + ":serial:P-1" };

		/// <summary>
		/// xUnit makes a new instance for each test, so these start empty in every test but keep
		/// growing over all the pushes within it.
		/// </summary>
		readonly Platform _platform = new Platform();
		readonly Publisher _publisher = new Publisher();
		/// <summary>
		/// Replaced on every Service call with the collector of the container just built.
		/// </summary>
		FakeLogCollector _logs;

		T Service<T>()
		{
			var builder = WebApplication.CreateBuilder();
			builder.Services.AddSingleton<ICapPublisher>(_publisher);
			builder.Services.AddShenZhenRealNameService();
			// Registered after the provider so that this primary handler is configured last for
			// the provider's client name, and requests on that client never reach the network.
			builder.Services.AddHttpClient(RealNameService.ProviderName).ConfigurePrimaryHttpMessageHandler(() => _platform);
			builder.Logging.AddFakeLogging();
			StringExtensions.ImageBaseUri = new Uri("http://files.test/");
			var services = builder.Build().Services;
			_logs = services.GetFakeLogCollector();
			return services.GetRequiredService<T>();
		}

		static ProjectCorp Corp(string name) => new ProjectCorp { CorpName = name, LegalRepresentative = "法人", CorpCode = "SUID-" + name };

		/// <summary>
		/// Mugshot is relative and goes through ImageBaseUri, while both ID photos are absolute and
		/// split on ';', which gives the fetches /face.jpg, /front.jpg and /back.jpg.
		/// </summary>
		static PushPersonnelRequest Worker(int status) => new PushPersonnelRequest
		{
			Status = status,
			Name = "陈小龙",
			PositionName = "木工",
			Mugshot = "/face.jpg",
			IDCard = new IDCardInfo { IDNum = "ID-1", Nation = Nation.汉族, Photograph = "http://files.test/front.jpg;http://files.test/back.jpg" }
		};

		/// <summary>
		/// The handler answers an image GET with its own path as bytes, so a downloaded and encoded
		/// photo equals Base64 of its path, e.g. Base64("/face.jpg").
		/// </summary>
		static string Base64(string path) => Convert.ToBase64String(Encoding.UTF8.GetBytes(path));

		/// <summary>
		/// Includes image GETs as well as POSTs, in send order.
		/// </summary>
		string[] Paths() => _platform.Sent.Select(s => s.Request.RequestUri.AbsolutePath).ToArray();

		[Fact]
		public async Task PushProjectAsync_sends_each_company_signed_and_publishes_its_result()
		{
			Assert.True(await Service<IRealNameService>().PushProjectAsync(new[] { new PushProjectRequest { Corps = new List<ProjectCorp> { Corp("A"), Corp("B") } } }, Auth));

			Assert.Equal(new[] { "/CWRService/AddCompany", "/CWRService/AddCompany" }, Paths());
			Assert.Equal(new[] { "A", "B" }, _platform.Sent.Select(s => (string)JObject.Parse(s.Body)["Company_Name"]));
			foreach (var (request, body) in _platform.Sent)
			{
				var query = QueryHelpers.ParseQuery(request.RequestUri.Query);
				Assert.Equal("P-1", (string)JObject.Parse(body)["Project_ID"]);
				Assert.Equal(("key", "serial", "1.0"), (query["api_key"].ToString(), query["client_serial"].ToString(), query["api_version"].ToString()));
				// The signed text is the secret, then name and value of api_key, api_version,
				// body, client_serial and timestamp, then the secret again; the timestamp is read
				// back from the query because it changes on every call.
				var signed = Secret + "api_keykey" + "api_version1.0" + "body" + body + "client_serialserial" + "timestamp" + query["timestamp"] + Secret;
				// Convert.ToHexString gives upper-case hex, so the match holds only if the
				// provider sends the signature in upper case.
				Assert.Equal(Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(signed))), query["signature"].ToString());
			}
			Assert.Equal(new[] { true, true }, _publisher.Published.Select(p => (bool)p["IsSuccessful"]));
			// One result is published per company in send order, so index 1 is company B, whose
			// whole ProjectCorp is the Item.
			Assert.Equal("SUID-B", (string)_publisher.Published[1]["Item"]["CorpCode"]);
		}

		[Fact]
		public async Task PushPersonnelAsync_registers_an_entering_worker_with_photos_and_job_name()
		{
			var service = Service<IRealNameService>();
			Assert.True(await service.PushPersonnelAsync(new[] { Worker(1) }, Auth));

			// All three lookup lists are read before any photo is fetched, and the registration is
			// sent last.
			Assert.Equal(new[] { "/CWRService/DictListEmpCategory", "/CWRService/DictListJobTypeName", "/CWRService/DictListJobName", "/face.jpg", "/front.jpg", "/back.jpg", "/CWRService/RegisterEmployee" }, Paths());
			var body = JObject.Parse(_platform.Sent.Last().Body);
			// J2 is chosen because PositionName 木工 matches that DictListJobName entry's value;
			// emp_nation equals the Nation member's name.
			Assert.Equal(("P-1", "ID-1", "汉族", "J2"), ((string)body["Project_ID"], (string)body["id_code"], (string)body["emp_nation"], (string)body["job_name"]));
			Assert.Equal(Base64("/face.jpg"), (string)body["facephoto"]);
			Assert.Equal(Base64("/front.jpg"), (string)body["idphoto_scan"]);
			// id_photo reuses the front side of the ID card.
			Assert.Equal(Base64("/front.jpg"), (string)body["id_photo"]);
			Assert.Equal(Base64("/back.jpg"), (string)body["idphoto_scan2"]);
			Assert.True((bool)Assert.Single(_publisher.Published)["IsSuccessful"]);

			// A worker without a position name takes the first job name.
			var worker = Worker(1);
			worker.PositionName = null;
			Assert.True(await service.PushPersonnelAsync(new[] { worker }, Auth));
			Assert.Equal("J1", (string)JObject.Parse(_platform.Sent.Last().Body)["job_name"]);

			// A rejected worker is logged without the ID number, photos or signature.
			_platform.Reply = name => "{\"code\":\"E1\",\"message\":\"rejected\"}";
			// Reply is used only for paths not in Lists, so the lookups still succeed and only
			// RegisterEmployee is rejected.
			Assert.False(await service.PushPersonnelAsync(new[] { Worker(1) }, Auth));
			var signature = QueryHelpers.ParseQuery(_platform.Sent.Last().Request.RequestUri.Query)["signature"].ToString();
			// The snapshot holds every entry since this container was built, including the two
			// successful pushes above.
			Assert.DoesNotContain(_logs.GetSnapshot(), log => log.Message.Contains("ID-1") || log.Message.Contains(Base64("/face.jpg")) || log.Message.Contains(signature));
		}

		[Fact]
		public async Task PushPersonnelAsync_reports_a_leaving_worker_by_id_code_alone()
		{
			// Status 2 takes the leave path instead of registration.
			Assert.True(await Service<IRealNameService>().PushPersonnelAsync(new[] { Worker((int)WorkerStatus.离职) }, Auth));

			Assert.Equal("/CWRService/userLeaveProject", Paths().Last());
			Assert.DoesNotContain("/CWRService/RegisterEmployee", Paths());
			// Compared as one string, so field order, the lack of any other field and the single
			// id_code entry are all fixed.
			Assert.Equal("{\"Project_ID\":\"P-1\",\"userLeaveProject_list\":[{\"id_code\":\"ID-1\"}]}", _platform.Sent.Last().Body);
		}

		[Fact]
		public async Task PushAttendAsync_uploads_the_pass_with_direction_and_way_codes()
		{
			var service = Service<IRealNameService>();
			Assert.True(await service.PushAttendAsync(new AttendanceItem { Sn = "GATE-1", IDNum = "ID-1", Name = "陈小龙", Status = 0, Verify = (int)AttendWay.IDCard }, Auth));
			Assert.True(await service.PushAttendAsync(new AttendanceItem { Sn = "GATE-1", IDNum = "ID-1", Name = "陈小龙", Status = 1, Verify = (int)AttendWay.Passcard }, Auth));

			// Each pass goes in its own call with one passedlog_list entry.
			Assert.All(Paths(), path => Assert.Equal("/CWRService/UploadPassedLog", path));
			var logs = _platform.Sent.Select(s => JObject.Parse(s.Body)).ToArray();
			Assert.Equal("GATE-1", (string)logs[0]["Device_ID"]);
			// Status 0 (even, in) gives direction 1 and Status 1 (odd, out) gives direction 2;
			// IDCard gives way 3 and Passcard gives way 2.
			Assert.Equal(new[] { ("ID-1", "1", "3"), ("ID-1", "2", "2") }, logs.Select(l => l["passedlog_list"][0]).Select(l => ((string)l["person_id"], (string)l["direction"], (string)l["way"])));
			Assert.Equal(2, _publisher.Published.Count);
		}

		[Fact]
		public void GetDataDictionaryResults_reads_each_lookup_list_from_its_own_path()
		{
			// The concrete class is resolved because GetDataDictionaryResults is not on
			// IRealNameService.
			var service = Service<RealNameService>();
			var auth = new AuthInfo { EndPoint = Auth.EndPoint, AppKey = "key", AppSecret = Secret, Signature = "serial" };

			// Types 1 to 4 map in order to the four paths below; Id comes from 'orders' and Name
			// from 'value', so E1 and 员工 give 'E1员工'.
			var lists = Enumerable.Range(1, 4).Select(type => service.GetDataDictionaryResults(type, auth).Select(d => d.Id + d.Name)).ToArray();

			Assert.Equal(new[] { "/CWRService/DictListEmpCategory", "/CWRService/DictListJobTypeName", "/CWRService/DictListJobName", "/CWRService/GetCompanyType" }, Paths());
			Assert.All(_platform.Sent, s => Assert.Equal("{}", s.Body));
			Assert.Equal(new[] { "E1员工" }, lists[0]);
			Assert.Equal(new[] { "T1工种" }, lists[1]);
			Assert.Equal(new[] { "J1项目经理", "J2木工" }, lists[2]);
			Assert.Equal(new[] { "C1总包" }, lists[3]);
			// An unknown type gives null without sending anything, which the count of four
			// confirms.
			Assert.Null(service.GetDataDictionaryResults(5, auth));
			Assert.Equal(4, _platform.Sent.Count);
		}

		[Fact]
		public async Task PushProjectAsync_stops_at_the_first_rejected_or_unsendable_company()
		{
			var service = Service<IRealNameService>();
			_platform.Reply = name => "{\"code\":\"E1\",\"message\":\"rejected\"}";
			Assert.False(await service.PushProjectAsync(new[] { new PushProjectRequest { Corps = new List<ProjectCorp> { Corp("A"), Corp("B") } } }, Auth));
			// The first rejection stops the loop, so company B is never sent.
			Assert.Single(_platform.Sent);
			Assert.Equal(("E1", false), ((string)_publisher.Published[0]["Code"], (bool)_publisher.Published[0]["IsSuccessful"]));

			// A company without a legal person can't be serialized (JsonRequired), so nothing is sent.
			_platform.Sent.Clear();
			var corp = Corp("C");
			corp.LegalRepresentative = null;
			Assert.False(await service.PushProjectAsync(new[] { new PushProjectRequest { Corps = new List<ProjectCorp> { corp } } }, Auth));
			// Reply still rejects here, but no request reaches it.
			Assert.Empty(_platform.Sent);
		}

		[Fact]
		public async Task PushPersonnelAsync_sends_no_worker_when_a_lookup_list_is_empty()
		{
			_platform.Lists["DictListJobTypeName"] = "[]";

			Assert.False(await Service<IRealNameService>().PushPersonnelAsync(new[] { Worker(1) }, Auth));

			// The three requests match the three lookups that come before any photo, and nothing
			// is published, so the worker is neither registered nor reported.
			Assert.Equal(3, _platform.Sent.Count);
			Assert.Empty(_publisher.Published);
		}

		[Fact]
		public async Task A_503_reply_is_retried_and_the_200_after_it_wins()
		{
			// The first request gets a bare 503; the second attempt then receives the default
			// success reply.
			_platform.Statuses.Enqueue(HttpStatusCode.ServiceUnavailable);

			Assert.True(await Service<IRealNameService>().PushAttendAsync(new AttendanceItem { Sn = "GATE-1", IDNum = "ID-1" }, Auth));

			// Both attempts are counted because Sent is appended before a status is dequeued.
			Assert.Equal(2, _platform.Sent.Count);
		}

		[Fact]
		public void JsonDateTimeConverter_reads_unix_times_and_keeps_dates_within_sql_range()
		{
			var settings = new JsonSerializerSettings { Converters = { new JsonDateTimeConverter() } };
			DateTime Read(string json) => JsonConvert.DeserializeObject<DateTime>(json, settings);
			// The expected value is local time, so the converter has to turn Unix time into the
			// machine's time zone.
			var expected = DateTimeOffset.FromUnixTimeSeconds(1452309595).ToLocalTime().DateTime;

			Assert.Equal(expected, Read("1452309595"));
			// A 13-digit string is read as milliseconds and gives the same instant as the seconds
			// above.
			Assert.Equal(expected, Read("\"1452309595000\""));
			// Blank or unreadable text gives SqlDateTime.MinValue instead of an error.
			Assert.Equal(SqlDateTime.MinValue.Value, Read("\" \""));
			Assert.Equal(SqlDateTime.MinValue.Value, Read("\"not a date\""));
			// A date before 1753 is written as that minimum, in yyyy-MM-dd HH:mm:ss form.
			Assert.Equal("\"1753-01-01 00:00:00\"", JsonConvert.SerializeObject(new DateTime(1600, 1, 1), settings));
		}

		/// <summary>
		/// Answers as the platform and the file host would, and records what was sent.
		/// </summary>
		class Platform : HttpMessageHandler
		{
			/// <summary>
			/// Each body is read at send time (null when there is none), because the caller may
			/// dispose the content after the send.
			/// </summary>
			public readonly List<(HttpRequestMessage Request, string Body)> Sent = new();
			/// <summary>
			/// Each queued status answers one request, ahead of every other rule, with no body.
			/// </summary>
			public readonly Queue<HttpStatusCode> Statuses = new();
			/// <summary>
			/// Lookup replies keyed by the last path segment; a test can replace one, as the
			/// empty-list test does.
			/// </summary>
			public readonly Dictionary<string, string> Lists = new()
			{
				["DictListEmpCategory"] = "[{\"orders\":\"E1\",\"value\":\"员工\"}]",
				["DictListJobTypeName"] = "[{\"orders\":\"T1\",\"value\":\"工种\"}]",
				["DictListJobName"] = "[{\"orders\":\"J1\",\"value\":\"项目经理\"},{\"orders\":\"J2\",\"value\":\"木工\"}]",
				["GetCompanyType"] = "[{\"orders\":\"C1\",\"value\":\"总包\"}]",
			};
			/// <summary>
			/// Answers every other POST path, given its last segment; the default carries success
			/// code 00.
			/// </summary>
			public Func<string, string> Reply = name => "{\"code\":\"00\",\"message\":\"ok\"}";

			protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
			{
				Sent.Add((request, request.Content == null ? null : await request.Content.ReadAsStringAsync(cancellationToken)));
				if (Statuses.Count > 0) { return new HttpResponseMessage(Statuses.Dequeue()); }

				var path = request.RequestUri.AbsolutePath;
				// Every GET counts as an image fetch, which is what Base64 relies on.
				if (request.Method == HttpMethod.Get) { return new HttpResponseMessage(HttpStatusCode.OK) { Content = new ByteArrayContent(Encoding.UTF8.GetBytes(path)) }; }

				var name = path.Split('/').Last();
				// Lookup lists are nested under result_data.dict_list.
				var text = Lists.TryGetValue(name, out var list) ? "{\"code\":\"00\",\"result_data\":{\"dict_list\":" + list + "}}" : Reply(name);
				return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(text) };
			}
		}

		/// <summary>
		/// Records what is published on the message bus.
		/// </summary>
		class Publisher : ICapPublisher
		{
			public readonly List<JObject> Published = new();

			public Task PublishAsync<T>(string name, T contentObj)
			{
				// A publish under any other topic fails the test at once.
				Assert.Equal(BaseRealNameService.SyncResultTopic, name);
				// Converted to a JObject so tests can read the anonymous result's fields by name.
				Published.Add(JObject.FromObject(contentObj));
				return Task.CompletedTask;
			}
		}
	}
}
