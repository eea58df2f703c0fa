using System.Collections.Generic;
using System.Threading.Tasks;
using VelraTro.Security.Model;
using VelraTro.Security.Model.Labor;

namespace VelraTro.Security.Abstractions
{
	/// <summary>
	/// A real-name platform provider: what the back end pushes to it.
	/// </summary>
	public interface IRealNameService
	{
		/// <summary>
		/// 企业进场
		/// </summary>
		Task<bool> PushProjectAsync(IEnumerable<PushProjectRequest> request, AuthInfo auth);

		/// <summary>
		/// 推送劳务人员
		/// </summary>
		Task<bool> PushPersonnelAsync(IEnumerable<PushPersonnelRequest> request, AuthInfo auth);

		/// <summary>
		/// 推送考勤
		/// </summary>
		Task<bool> PushAttendAsync(AttendanceItem item, AuthInfo auth);
	}
}
