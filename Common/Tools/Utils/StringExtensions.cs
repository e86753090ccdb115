using System.Net;

namespace Common.Tools.Utils
{
	public static class StringExtensions
	{
		/// <summary>
		/// Encodes a query value; spaces become '+', and null stays null.
		/// </summary>
		public static string UrlEncode(this string value)
		{
			return WebUtility.UrlEncode(value);
		}
	}
}
