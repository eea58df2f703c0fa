using Newtonsoft.Json;

namespace VelraTro.Security.Model
{
	/// <summary>
	/// Base of a platform's reply; each platform says what success is.
	/// </summary>
	public abstract class ResponseBase
	{
		[JsonIgnore]
		public abstract bool IsSuccessful { get; }
	}
}
