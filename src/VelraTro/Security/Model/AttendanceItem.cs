using System;

namespace VelraTro.Security.Model
{
	/// <summary>
	/// One pass through a gate.
	/// </summary>
	public class AttendanceItem
	{
		/// <summary>
		/// 设备序列号
		/// </summary>
		public string Sn { get; set; }

		/// <summary>
		/// 项目人员外部编号
		/// </summary>
		public string ProjectPersonnelOutId { get; set; }

		/// <summary>
		/// 身份证号
		/// </summary>
		public string IDNum { get; set; }

		public string Name { get; set; }

		public DateTime Time { get; set; }

		/// <summary>
		/// 进出: even is in, odd is out.
		/// </summary>
		public int Status { get; set; }

		/// <summary>
		/// 验证方式, an AttendWay value.
		/// </summary>
		public int Verify { get; set; }
	}
}
