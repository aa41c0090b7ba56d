using System;
using System.IO;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;

namespace ZalveVik.SymeRex.SDK
{
    /// <summary>
    /// Sends the SDK's calls to the SymeRex server over HTTP; its address is SYMEREX_URL, else http://localhost:5050/.
    /// </summary>
    internal class Connection : IConnection
    {
        private static readonly HttpClient _client = new HttpClient();

        public SDKResponse SendRequest(SDKParameters parameters)
        {
            var baseUrl = new Uri(Environment.GetEnvironmentVariable("SYMEREX_URL") ?? "http://localhost:5050/");
            var request = new HttpRequestMessage(new HttpMethod(parameters.Method), new Uri(baseUrl, parameters.Resource));
            if (parameters.Token != null)
                request.Headers.Add("Token", parameters.Token);
            if (parameters.Body != null)
                request.Content = new StringContent(JsonConvert.SerializeObject(parameters.Body), Encoding.UTF8, "application/json");

            using (HttpResponseMessage response = _client.Send(request))
            using (var reader = new StreamReader(response.Content.ReadAsStream()))
            {
                return new SDKResponse { StatusCode = (int)response.StatusCode, Content = reader.ReadToEnd() };
            }
        }
    }
}
