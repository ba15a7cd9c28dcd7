using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZalteRia
{
    /// <summary>
    /// The error a request ends in: the HTTP status, the raw body and headers, and what kind of
    /// failure it was.
    /// </summary>
    public class RestException : Exception
    {
        public RestException(string message) : base(message)
        {
        }

        public RestException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public RestException(int statusCode, string body, Dictionary<string, string> headers)
            : base(string.Format("HTTP {0}: {1}", statusCode, body))
        {
            StatusCode = statusCode;
            Body = body;
            Headers = headers;
        }

        public int StatusCode { get; set; }

        public string Body { get; set; }

        public Dictionary<string, string> Headers { get; set; }

        public RestErrorType ErrorType { get; set; }

        /// <summary>
        /// Reads the body as the server's error object.
        /// </summary>
        public T GetError<T>()
        {
            return JsonConvert.DeserializeObject<T>(Body);
        }
    }
}
