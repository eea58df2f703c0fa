using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;

namespace VelraTro.Security.Model
{
	/// <summary>
	/// Base of a platform's request. Logger and Service are set after signing and reach neither
	/// the body nor the query.
	/// </summary>
	public class RequestBase
	{
		public virtual Uri EndPointBaseUri { get; set; }

		[JsonIgnore]
		[NotParameter]
		public ILogger Logger { get; set; }

		[JsonIgnore]
		[NotParameter]
		public IServiceProvider Service { get; set; }
	}
}
