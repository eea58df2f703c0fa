using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using VelraTro.CAP;
using VelraTro.Security.Abstractions;
using VelraTro.Security.Model;
using VelraTro.Security.Model.Labor;

namespace VelraTro.Security.Upstream
{
	/// <summary>
	/// Base of the platform providers: it reports how each pushed item went over the message bus.
	/// </summary>
	public abstract class BaseRealNameService : IRealNameService
	{
		/// <summary>
		/// The topic under which every sync result is published.
		/// </summary>
		public const string SyncResultTopic = "VelraTro.Security.Upstream.SyncResult";

		private readonly ICapPublisher _capPublisher;

		protected BaseRealNameService(ICapPublisher capPublisher, IHostingEnvironment env, ILoggerFactory loggerFactory)
		{
			_capPublisher = capPublisher;
		}

		public abstract Task<bool> PushProjectAsync(IEnumerable<PushProjectRequest> request, AuthInfo auth);

		public abstract Task<bool> PushPersonnelAsync(IEnumerable<PushPersonnelRequest> request, AuthInfo auth);

		public abstract Task<bool> PushAttendAsync(AttendanceItem item, AuthInfo auth);

		/// <summary>
		/// Publishes how the pushed item went, so that the back end can record it.
		/// </summary>
		protected Task SyncWriteResult(UpstreamResult result, object item)
		{
			return _capPublisher.PublishAsync(SyncResultTopic, new
			{
				Provider = GetType().GetCustomAttribute<ProviderAttribute>()?.Name,
				Item = item,
				result.IsSuccessful,
				result.Code,
				result.Message
			});
		}
	}
}
