using System.Collections.Generic;

namespace VelraTro.Security.Model
{
	/// <summary>
	/// A project whose participating companies are reported.
	/// </summary>
	public class PushProjectRequest
	{
		/// <summary>
		/// 参建单位
		/// </summary>
		public List<ProjectCorp> Corps { get; set; }
	}

	/// <summary>
	/// 参建单位
	/// </summary>
	public class ProjectCorp
	{
		/// <summary>
		/// 企业名称
		/// </summary>
		public string CorpName { get; set; }

		/// <summary>
		/// 注册资本(万)
		/// </summary>
		public decimal? RegisteredCapital { get; set; }

		/// <summary>
		/// 法人
		/// </summary>
		public string LegalRepresentative { get; set; }

		/// <summary>
		/// 统一社会信用代码
		/// </summary>
		public string CorpCode { get; set; }

		public string Address { get; set; }

		/// <summary>
		/// 联系人
		/// </summary>
		public string LinkMan { get; set; }

		public string LinkPhone { get; set; }

		public string Email { get; set; }
	}
}
