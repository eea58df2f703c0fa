/*
 * Five codes numbered 0 to 4, in declared order.
 */
namespace VelraTro.Security.Model.Enums.GZ
{
	/// <summary>
	/// 政治面貌
	/// </summary>
	public enum PoliticsType
	{
		CPC = 0,
		Probation = 1,
		YCPL = 2,
		DP = 3,
		Other = 4
	}
}
