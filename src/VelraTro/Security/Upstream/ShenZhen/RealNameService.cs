/*
 * Sends a project's participating companies, worker entry and exit records, and single attendance
 * records to an upstream real-name platform. Every push first turns the caller's credential string
 * into an AuthInfo with GetGeneralContractor, then builds one request model per item. Each request
 * goes through RequestServerCommon and RequestServer into RequestServerAsync, which stamps, signs
 * and executes it with the named HttpClient. Each item's result is passed to SyncWriteResult, and
 * a batch stops at its first failure. Worker pushes also need three dictionary lookups and
 * download photos as Base64 before sending. The only shared state is the static JSON settings,
 * used both for signing request bodies and for logging responses.
 */
using VelraTro.CAP;
using VelraTro.Common;
using VelraTro.Security.Model;
using VelraTro.Security.Model.Enums.GZ;
using VelraTro.Security.Model.Labor;
using VelraTro.Security.Upstream.ShenZhen.Model;
using VelraTro.Security.Upstream.ShenZhen.Request;
using VelraTro.Security.Upstream.ShenZhen.Response;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace VelraTro.Security.Upstream.ShenZhen
{
	[Description("深圳市建筑业实名制和分账制管理平台")]
	[Provider(ProviderName)]
	public class RealNameService : BaseRealNameService
	{
		#region 字段

		/// <summary>
		/// Serves both as the provider key in the attribute and as the name of the HttpClient
		/// created for every outgoing call.
		/// </summary>
		internal const string ProviderName = "ShenZhen";
		private readonly IHttpClientFactory _clientFactory;
		private readonly IServiceProvider _service;
		private readonly ILogger _logger;
		private readonly ICapPublisher _capPublisher;

		static JsonSerializerSettings _jsonSettings;
		/// <summary>
		/// Built on first read and then reused. Null members are omitted, so a request's signed
		/// body text leaves out every property that is null.
		/// </summary>
		static JsonSerializerSettings JsonSettings
		{
			get
			{
				if (_jsonSettings == null)
				{
					var settings = new JsonSerializerSettings
					{
						Formatting = Formatting.None,
						TypeNameHandling = TypeNameHandling.None,
						MissingMemberHandling = MissingMemberHandling.Ignore,
						DateTimeZoneHandling = DateTimeZoneHandling.Local
						,
						NullValueHandling = NullValueHandling.Ignore
					};

					settings.Converters.Add(new JsonDateTimeConverter());
					_jsonSettings = settings;
				}

				return _jsonSettings;
			}
		}

		#endregion 字段

		public RealNameService(IHttpClientFactory clientFactory, IServiceProvider service, ICapPublisher capPublisher, IHostingEnvironment env, ILoggerFactory loggerFactory) : base(capPublisher, env, loggerFactory)
		{
			_clientFactory = clientFactory;
			_service = service;
			// The logger gets this class's own category rather than reusing one from the base
			// class.
			_logger = loggerFactory.CreateLogger<RealNameService>();
			_capPublisher = capPublisher;
		}

		#region 项目
		/// <summary>
		/// 企业进场
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public override async Task<bool> PushProjectAsync(IEnumerable<PushProjectRequest> request, AuthInfo auth)
		{
			// The unpacked OrgOutId, not the caller's raw string, becomes Project_ID in every
			// request below.
			var newAuth = GetGeneralContractor(auth);

			// An empty or null batch counts as a failed push, not as nothing to do.
			if (request == null || !request.Any())
			{
				return await Task.FromResult(false);
			}

			foreach (var projectRequest in request)
			{
				//推送参建单位
				if (projectRequest.Corps != null && projectRequest.Corps.Count() > 0)
				{
					foreach (var corp in projectRequest.Corps)
					{
						// Each company is posted on its own as a version 1.0 request.
						var corpResult = await RequestServerCommon<PerCompanyRequest, object>(new PerCompanyRequest
						{
							Project_ID = newAuth.OrgOutId,
							Company_Name = corp.CorpName,
							Capital = corp.RegisteredCapital.ToString(),
							Legal_Person = corp.LegalRepresentative,
							SUID = corp.CorpCode,
							Address = corp.Address,
							Contacts = corp.LinkMan,
							Mobile_Phone = corp.LinkPhone,
							Email = corp.Email,
							Version = "1.0"
						}, newAuth);

						// The result is recorded against the company before the check, so a
						// failing company is still written back. Companies sent before it stay
						// pushed.
						await SyncWriteResult(corpResult, corp);
						if (!corpResult.IsSuccessful) { return await Task.FromResult(false); }
					}
				}
			}

			return await Task.FromResult(true);
		}
		#endregion

		#region 人员
		/// <summary>
		/// 推送劳务人员
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public override async Task<bool> PushPersonnelAsync(IEnumerable<PushPersonnelRequest> request, AuthInfo auth)
		{
			var newAuth = GetGeneralContractor(auth);

			if (request == null || !request.Any())
			{
				return await Task.FromResult(false);
			}

			// These three lookups block on their calls before any worker is handled. If any of
			// them comes back null or empty, the whole batch returns false and nothing is sent.
			var empDataDictionary = GetDataDictionaryResults(1, newAuth);       //从业人员信息   
			var jobTypeDataDictionary = GetDataDictionaryResults(2, newAuth);   //工种类别
			var jobNameDataDictionary = GetDataDictionaryResults(3, newAuth);   //工种名称

			if (empDataDictionary == null || !empDataDictionary.Any() || jobTypeDataDictionary == null || !jobTypeDataDictionary.Any() || jobNameDataDictionary == null || !jobNameDataDictionary.Any())
			{
				return await Task.FromResult(false);
			}

			foreach (var item in request)
			{
				// Only the leave status sends a leave request that carries just the ID number.
				// Every other status sends a full entry record.
				if (item.Status == (int)WorkerStatus.离职)
				{
					//离职
					var workerLeaveOfficeRequest = new WorkerLeaveOfficeRequest
					{
						Project_ID = newAuth.OrgOutId,
						userLeaveProject_list = new List<UserLeaveProject>(),
						Version = "1.0"
					};

					workerLeaveOfficeRequest.userLeaveProject_list.Add(new UserLeaveProject { id_code = item.IDCard.IDNum });

					var result = await RequestServerCommon<WorkerLeaveOfficeRequest, object>(workerLeaveOfficeRequest, newAuth);
					await SyncWriteResult(result, item);
					if (!result.IsSuccessful) { return await Task.FromResult(false); }
				}
				else
				{
					//入职
					var workersRequest = new PerWorkerRequest
					{
						Project_ID = newAuth.OrgOutId,
						id_code = item.IDCard.IDNum,
						emp_name = item.Name.Value() ?? item.IDCard.Name,
						emp_phone = item.PhoneNum,
						emp_nativeplace = item.IDCard.Address,
						emp_nation = item.IDCard.Nation.GetText(),

						pass_period = $"{item.EntryTime:yyyy-MM-dd}" + ":" + (item.ExitTime > item.EntryTime ? $"{item.ExitTime:yyyy-MM-dd}" : ""),

						emp_company = item.CorpName,
						emp_category = item.IdentityType == (int)PersonnelIdentityType.管理人员 ? "00" : "05",
						emp_dept = null,
						job_typename = item.IdentityType == (int)PersonnelIdentityType.管理人员 ? "1" : "3",
						cwr_iskeypsn = (item.IdentityType == (int)PersonnelIdentityType.关键人员 ? "1" : "0"),
						job_name = jobNameDataDictionary?.Find(p => p.Name == item.PositionName || (item.PositionName != null && p.Name.Contains(item.PositionName)))?.Id ?? jobNameDataDictionary?.FirstOrDefault()?.Id,
						contract_status = item.Constract.HasVal() ? "1" : "0",    //是否签合同  1：是  0：否
						id_agency = item.IDCard.Authority,
						id_validdate = item.IDCard.DurationOfValidity,
						emp_bankname = item.Salary?.BankName,
						emp_cardnum = item.Salary?.BankCardNum,
						job_dept = null,
						facephoto = item.Mugshot.HasVal() ? item.Mugshot.ImageAbsoluteUri() : null,
						Version = "1.1"
					};

					// The URL is replaced by the Base64 of the downloaded image. The call blocks,
					// and a failed download throws out of this method rather than returning false.
					if (!string.IsNullOrWhiteSpace(workersRequest.facephoto))
					{
						workersRequest.facephoto = GetFileBase64StringByUrl(workersRequest.facephoto).Result;
					}

					// Photos are split on commas and semicolons, and blank pieces are dropped.
					var idCardPhotos = item.IDCard.Photograph?.Split(new char[] { ',', ';' })?.Where(p => !string.IsNullOrWhiteSpace(p))?.ToArray();

					if (idCardPhotos != null)
					{
						if (idCardPhotos.Any())
						{
							// The first photo fills both the scan field and the ID photo field.
							workersRequest.idphoto_scan = GetFileBase64StringByUrl(idCardPhotos.First()).Result;
							workersRequest.id_photo = workersRequest.idphoto_scan;
						}
						// With a single photo, the back scan repeats the front.
						if (idCardPhotos.Count() == 1)
						{
							workersRequest.idphoto_scan2 = workersRequest.idphoto_scan;
						}
						// With several photos only the last one is the back. For "a;b;c" the front
						// is a and the back is c, so b is never sent.
						if (idCardPhotos.Count() > 1)
						{
							workersRequest.idphoto_scan2 = GetFileBase64StringByUrl(idCardPhotos.Last()).Result;
						}
					}

					var result = await RequestServerCommon<PerWorkerRequest, object>(workersRequest, newAuth);
					await SyncWriteResult(result, item);
					if (!result.IsSuccessful) { return await Task.FromResult(false); }
				}
			}

			return await Task.FromResult(true);
		}
		#endregion 人员

		#region 考勤
		/// <summary>
		/// 推送考勤
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		public override async Task<bool> PushAttendAsync(AttendanceItem item, AuthInfo auth)
		{
			var newAuth = GetGeneralContractor(auth);

			if (item == null) { return await Task.FromResult(false); }

			var perAttendInfoRequest = new PerAttendInfoRequest
			{
				Project_ID = newAuth.OrgOutId,
				Device_ID = item.Sn,
				passedlog_list = new List<PassedLog>(),
				Version = "1.0"
			};

			perAttendInfoRequest.passedlog_list.Add(new PassedLog
			{
				person_id = string.IsNullOrWhiteSpace(item.ProjectPersonnelOutId) ? item.IDNum : item.ProjectPersonnelOutId,
				person_name = item.Name,
				passed_time = item.Time.ToString("yyyy-MM-dd HH:mm:ss"),
				direction = item.Status % 2 == 0 ? "1" : "2",
				Way = ((AttendWay)item.Verify).ConvertToAttendType()
			});

			var result = await RequestServerCommon<PerAttendInfoRequest, object>(perAttendInfoRequest, newAuth);
			await SyncWriteResult(result, item);

			// Unlike the batch pushes, a single record returns the platform's success flag
			// directly.
			return result.IsSuccessful;
		}
		#endregion 考勤

		/// <summary>
		/// Splits on ':' and fills the credentials only when there are exactly four parts. For
		/// "k:s:c:P1" this gives AppKey k, AppSecret s, Signature c and project P1. Any other shape
		/// leaves only EndPoint set, so the request is later signed with null values.
		/// </summary>
		private AuthInfo GetGeneralContractor(AuthInfo auth)
		{
			var newAuth = new AuthInfo
			{
				EndPoint = auth.EndPoint
			};

			//auth.OrgOutId = '{appkey}: {appsecret}:{signature}:{projectId}'
			if (!string.IsNullOrWhiteSpace(auth.OrgOutId))
			{
				var parts = auth.OrgOutId.Split(':');
				if (parts != null && parts.Length == 4)
				{
					newAuth.AppKey = parts[0];
					newAuth.AppSecret = parts[1];
					newAuth.Signature = parts[2];
					newAuth.OrgOutId = parts[3];
				}
			}

			return newAuth;
		}

		/// <summary>
		/// 获取base64
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		public async Task<string> GetFileBase64StringByUrl(string url)
		{
			// A successful response with an empty body yields an empty string.
			string result = string.Empty;

			using (var client = _clientFactory.CreateClient(ProviderName))
			{
				using (var req = new HttpRequestMessage(HttpMethod.Get, url))
				{
					try
					{
						// An error status throws rather than encoding the error page as an image.
						using (var res = await client.SendAsync(req))
						{
							// The error status goes to the catch block, which throws it again, so
							// the caller sees the failure.
							res.EnsureSuccessStatusCode();
							var bytes = await res.Content.ReadAsByteArrayAsync();
							result = Convert.ToBase64String(bytes);
						}
					}
					catch (Exception ex)
					{
						throw ex;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Types 1 to 4 choose the employee, job-type, job-name and company-type dictionaries, and
		/// any other number returns null. Each call blocks on its result. A failed call gives null
		/// because RequestServer sets no ResultData on failure.
		/// </summary>
		public List<DataDictionaryResult> GetDataDictionaryResults(int dataType, AuthInfo auth)
		{
			switch (dataType)
			{
				case 1:
					// With HasBody false, the signature uses "{}" as the body text.
					return RequestServerCommon<EmpDataDictionaryRequest, DictList>(new EmpDataDictionaryRequest { HasBody = false }, auth).Result?.ResultData?.Data;
				case 2:
					return RequestServerCommon<JobTypeDataDictionaryRequest, DictList>(new JobTypeDataDictionaryRequest { HasBody = false }, auth).Result?.ResultData?.Data;
				case 3:
					return RequestServerCommon<JobNameDataDictionaryRequest, DictList>(new JobNameDataDictionaryRequest { HasBody = false }, auth).Result?.ResultData?.Data;
				case 4:
					return RequestServerCommon<CompanyTypeDataDictionaryRequest, DictList>(new CompanyTypeDataDictionaryRequest { HasBody = false }, auth).Result?.ResultData?.Data;
				default:
					return null;
			}
		}

		/// <summary>
		/// Passes straight through to RequestServer and adds nothing.
		/// </summary>
		private async Task<UpstreamResultMessage<TResultData>> RequestServerCommon<TRequest, TResultData>(TRequest request, AuthInfo auth)
			where TRequest : BaseRequest
		{
			return await RequestServer<TRequest, TResultData>(request, auth);
		}

		/// <summary>
		/// 请求服务器通用
		/// </summary>
		/// <typeparam name="TRequest"></typeparam>
		/// <typeparam name="TResultData"></typeparam>
		/// <param name="request"></param>
		/// <returns></returns>
		private async Task<UpstreamResultMessage<TResultData>> RequestServer<TRequest, TResultData>(TRequest request, AuthInfo auth)
			where TRequest : BaseRequest
		{
			UpstreamResultMessage<TResultData> result = null;

			try
			{
				var responseResult = await RequestServerAsync<TRequest, TResultData>(request, auth);

				_logger.LogInformation($"深圳市建筑业实名制和分账制管理平台->{JsonConvert.SerializeObject(responseResult, JsonSettings)}");

				// A missing response becomes failure code 00001. The platform's code 00 is mapped
				// to 200 and any other code is kept unchanged. Success needs both a non-empty
				// response and its own flag.
				result = responseResult == null ? new UpstreamResultMessage<TResultData>
				{
					Code = "00001",
					IsSuccessful = false,
					Message = typeof(TRequest).FullName + " 请求失败"
				} : new UpstreamResultMessage<TResultData>
				{
					Code = responseResult.Code == "00" ? "200" : responseResult.Code,
					Message = responseResult.Message,
					IsSuccessful = responseResult.HasVal() && responseResult.IsSuccessful,
					Error = responseResult.Error,
					ResultData = responseResult.ResultData
				};

				// Only failures log the request, by its version and timestamp alone: the body holds
				// ID and bank card numbers and Base64 photos.
				if (result.IsSuccessful) { return result; }

				_logger.LogError(typeof(TRequest).FullName + " 请求失败->" + result.Message);
				_logger.LogError($"请求实例->api_version {request.Version} timestamp {request.Timestamp}");
			}
			catch (Exception ex)
			{
				_logger.LogError(ex, ex.Message);

				// Any exception from building, signing, sending or parsing becomes failure code
				// 00001, so callers get a result instead of an exception.
				result = new UpstreamResultMessage<TResultData>
				{
					Code = "00001",
					Message = "程序异常",
					IsSuccessful = false,
					Error = ex.Message
				};
			}

			return result;
		}

		/// <summary>
		/// 请求服务器
		/// </summary>
		/// <typeparam name="TRequest"></typeparam>
		/// <typeparam name="TResultData"></typeparam>
		/// <param name="request"></param>
		/// <returns></returns>
		private async Task<ResponseResult<TResultData>> RequestServerAsync<TRequest, TResultData>(TRequest request, AuthInfo auth)
			where TRequest : BaseRequest
		{
			ResponseResult<TResultData> result = null;

			using (var client = _clientFactory.CreateClient(ProviderName))
			{
				// EndPoint must be an absolute URI. If it is not, Uri throws here and
				// RequestServer turns that into a failure.
				request.EndPointBaseUri = new Uri(auth.EndPoint);
				request.ApiKey = auth.AppKey;
				request.ClientSerial = auth.Signature;
				// The timestamp is local time to the second, and it is both sent and signed.
				request.Timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

				// The signed text is the secret, then the name and value pairs in alphabetical
				// order of name, then the secret again. These fields must be set before this line
				// because it reads them. Changing their order or the JSON settings changes the
				// signature.
				var signText = auth.AppSecret
				+ "api_key" + request.ApiKey
				+ "api_version" + request.Version
				+ "body" + (request.HasBody ? JsonConvert.SerializeObject(request, JsonSettings) : "{}")
				+ "client_serial" + request.ClientSerial
				+ "timestamp" + request.Timestamp
				+ auth.AppSecret;

				// The MD5 hex is upper-cased, and Signature is assigned only after the body has
				// been serialized for signing.
				request.Signature = signText.MD5_32().ToUpper();

				request.Logger = _logger;
				request.Service = _service;
				// The request carries the logger and service provider so it can use them while
				// executing.
				result = await client.ExecuteAsync<ResponseResult<TResultData>>(request, JsonSettings, false);
			}

			return result;
		}
	}
}
