using System;

namespace VelraTro.Security.Upstream
{
	/// <summary>
	/// The path a request class is POSTed to, below the platform's end point, and its body's content type.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class PostRequestAttribute : Attribute
	{
		public PostRequestAttribute(string path)
		{
			Path = path;
		}

		public string Path { get; }

		public string ContentType { get; set; } = "application/json";
	}
}
