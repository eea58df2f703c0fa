/*
 * Three members numbered 1 to 3; a value of 0 names none.
 */
namespace VelraTro.Security.Model.Enums.GZ
{
	/// <summary>
	/// 考勤验证方式
	/// </summary>
	public enum AttendWay
	{
		FingerPrint = 1,
		Passcard = 2,
		IDCard = 3
	}
}
