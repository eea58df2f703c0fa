namespace VelraTro
{
	/// <summary>
	/// Presence checks used across the providers.
	/// </summary>
	public static class ValueExtensions
	{
		/// <summary>
		/// True when the text is not null or white space.
		/// </summary>
		public static bool HasVal(this string value)
		{
			return !string.IsNullOrWhiteSpace(value);
		}

		/// <summary>
		/// True when the object is not null.
		/// </summary>
		public static bool HasVal(this object value)
		{
			return value != null;
		}
	}
}
