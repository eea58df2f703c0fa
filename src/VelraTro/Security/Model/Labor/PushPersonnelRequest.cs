using System;
using VelraTro.Security.Model.Enums;

namespace VelraTro.Security.Model.Labor
{
	/// <summary>
	/// A worker entering or leaving a project.
	/// </summary>
	public class PushPersonnelRequest
	{
		/// <summary>
		/// 状态, a WorkerStatus value.
		/// </summary>
		public int Status { get; set; }

		/// <summary>
		/// 人员身份, a PersonnelIdentityType value.
		/// </summary>
		public int IdentityType { get; set; }

		public string Name { get; set; }

		public string PhoneNum { get; set; }

		/// <summary>
		/// 所属单位
		/// </summary>
		public string CorpName { get; set; }

		/// <summary>
		/// 职务
		/// </summary>
		public string PositionName { get; set; }

		/// <summary>
		/// 劳动合同
		/// </summary>
		public string Constract { get; set; }

		/// <summary>
		/// 人脸照片地址
		/// </summary>
		public string Mugshot { get; set; }

		public DateTime EntryTime { get; set; }

		public DateTime ExitTime { get; set; }

		public IDCardInfo IDCard { get; set; }

		public SalaryInfo Salary { get; set; }
	}

	/// <summary>
	/// 身份证
	/// </summary>
	public class IDCardInfo
	{
		public string IDNum { get; set; }

		public string Name { get; set; }

		public string Address { get; set; }

		public Nation Nation { get; set; }

		/// <summary>
		/// 签发机关
		/// </summary>
		public string Authority { get; set; }

		/// <summary>
		/// 有效期
		/// </summary>
		public string DurationOfValidity { get; set; }

		/// <summary>
		/// 正反面照片地址, separated by ',' or ';'.
		/// </summary>
		public string Photograph { get; set; }
	}

	/// <summary>
	/// 工资卡
	/// </summary>
	public class SalaryInfo
	{
		public string BankName { get; set; }

		public string BankCardNum { get; set; }
	}
}
