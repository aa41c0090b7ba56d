using System;
using ZalveVik.SymeRex.DAL.Client.Parsers;
using ZalveVik.SymeRex.SDK;

namespace ZalveVik.SymeRex.DAL.Client
{
    public class DashboardManager
    {
        private readonly IConnection _connection = new Connection();

        public string Token { get; set; }

        public DashboardInformation Get(int contactId, string from, string to)
        {
            SDKResponse response = _connection.SendRequest(new SDKParameters { Resource = $"dashboard?contactId={contactId}&from={from}&to={to}", Token = Token });
            if (!response.Success)
                throw new Exception(response.Message);
            return new DashboardInformationParser().ParseTo(response.Content) ?? throw new Exception("Invalid Response");
        }
    }
}
