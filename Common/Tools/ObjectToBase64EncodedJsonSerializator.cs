using System;
using System.Text;
using Newtonsoft.Json;

namespace Common.Tools
{
	/// <summary>
	/// Writes an object as JSON and encodes its UTF-8 bytes as Base64.
	/// </summary>
	public static class ObjectToBase64EncodedJsonSerializator
	{
		public static string Serialize(object value)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value)));
		}
	}
}
