namespace VelraTro.Security.Model
{
	/// <summary>
	/// Where and as whom a provider reports.
	/// </summary>
	public class AuthInfo
	{
		/// <summary>
		/// 平台地址
		/// </summary>
		public string EndPoint { get; set; }

		/// <summary>
		/// 项目外部编号; the ShenZhen provider packs '{appkey}:{appsecret}:{signature}:{projectId}' here.
		/// </summary>
		public string OrgOutId { get; set; }

		public string AppKey { get; set; }

		public string AppSecret { get; set; }

		public string Signature { get; set; }
	}
}
