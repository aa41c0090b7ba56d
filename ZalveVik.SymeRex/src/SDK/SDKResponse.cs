using System;
using Newtonsoft.Json.Linq;

namespace ZalveVik.SymeRex.SDK
{
    internal class SDKResponse
    {
        public int StatusCode { get; set; }
        public string Content { get; set; }
        public bool Success { get { return StatusCode >= 200 && StatusCode < 300; } }

        /// <summary>
        /// The server's "message", its reason when it refuses a call.
        /// </summary>
        public string Message
        {
            get
            {
                try
                {
                    return JObject.Parse(Content).Value<string>("message");
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }
    }
}
