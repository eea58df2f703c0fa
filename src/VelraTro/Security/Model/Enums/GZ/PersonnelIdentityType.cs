namespace VelraTro.Security.Model.Enums.GZ
{
	/// <summary>
	/// 人员身份
	/// </summary>
	public enum PersonnelIdentityType
	{
		管理人员 = 1,
		关键人员 = 2
	}
}
