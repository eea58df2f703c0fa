using System;

namespace VelraTro.Security.Model
{
	/// <summary>
	/// Marks a property that is never sent as a request parameter.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class NotParameterAttribute : Attribute
	{
	}
}
