/*
 * Error payload of a code and a message read with Json.NET.
 */
using IxvoRa.Json;
using Newtonsoft.Json;

namespace ZalteRia
{
	public class ResponseError
	{

		[JsonConverter(typeof(ValueTypeNullToDefaultConverter))]
		public int Code { get; set; }

		public string Message { get; set; }


	}
}
