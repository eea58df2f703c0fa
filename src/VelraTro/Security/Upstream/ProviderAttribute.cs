using System;

namespace VelraTro.Security.Upstream
{
	/// <summary>
	/// Names the provider in the sync results that it publishes.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class ProviderAttribute : Attribute
	{
		public ProviderAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; }
	}
}
