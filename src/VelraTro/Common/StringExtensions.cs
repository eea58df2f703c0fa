using System;
using System.Security.Cryptography;
using System.Text;

namespace VelraTro.Common
{
	/// <summary>
	/// Text helpers for signing requests and locating images.
	/// </summary>
	public static class StringExtensions
	{
		/// <summary>
		/// Base that relative image paths are resolved against; the host program sets it at start.
		/// </summary>
		public static Uri ImageBaseUri { get; set; }

		/// <summary>
		/// The MD5 of the UTF-8 text as 32 lower-case hex digits.
		/// </summary>
		public static string MD5_32(this string text)
		{
			return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text)));
		}

		/// <summary>
		/// An absolute http(s) URL stays as it is; a relative image path is resolved against ImageBaseUri.
		/// </summary>
		public static string ImageAbsoluteUri(this string path)
		{
			return path.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || path.StartsWith("https://", StringComparison.OrdinalIgnoreCase)
				? path
				: new Uri(ImageBaseUri, path).AbsoluteUri;
		}
	}
}
