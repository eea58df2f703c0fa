using System;

namespace VelraTro.Security.Model
{
	/// <summary>
	/// Sends the property in the query string under the given name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class QueryAttribute : Attribute
	{
		public QueryAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; }
	}
}
