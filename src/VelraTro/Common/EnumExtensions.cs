using System;
using System.ComponentModel;
using System.Reflection;

namespace VelraTro.Common
{
	/// <summary>
	/// Enum helpers.
	/// </summary>
	public static class EnumExtensions
	{
		/// <summary>
		/// The member's [Description] text where it has one, else its name.
		/// </summary>
		public static string GetText(this Enum value)
		{
			var name = value.ToString();
			return value.GetType().GetField(name)?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? name;
		}
	}
}
