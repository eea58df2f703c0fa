namespace VelraTro.Security.Model
{
	/// <summary>
	/// Outcome of one call to an upstream platform.
	/// </summary>
	public class UpstreamResult
	{
		public string Code { get; set; }

		public string Message { get; set; }

		public bool IsSuccessful { get; set; }
	}
}
