namespace VelraTro.Security.Model.Enums.GZ
{
	/// <summary>
	/// 人员状态
	/// </summary>
	public enum WorkerStatus
	{
		离职 = 2
	}
}
