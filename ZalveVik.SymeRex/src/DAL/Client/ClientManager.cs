using System;
using System.Collections.Generic;
using ZalveVik.SymeRex.DAL.Client.Parsers;
using ZalveVik.SymeRex.SDK;

namespace ZalveVik.SymeRex.DAL.Client
{
    public class ClientManager
    {
        private readonly IConnection _connection = new Connection();

        public string Token { get; set; }

        public ClientInformation Login(string username, string password, string version)
        {
            SDKResponse response = _connection.SendRequest(new SDKParameters { Method = "POST", Resource = "client/login", Body = new { username, password, version } });
            if (!response.Success)
                throw new Exception(response.Message);
            return new ClientInfoParser().ParseTo(response.Content);
        }

        public List<ContactInfo> GetContactsList(int contactId, out string message)
        {
            SDKResponse response = _connection.SendRequest(new SDKParameters { Resource = $"contacts?contactId={contactId}" });
            message = response.Message;
            return new ContactInfoParser().ParseTo(response.Content);
        }

        public bool DeleteContact(int contactId, int id, out string message)
        {
            SDKResponse response = _connection.SendRequest(new SDKParameters { Method = "DELETE", Resource = $"contacts/{id}?contactId={contactId}", Token = Token });
            message = response.Message;
            return response.Success;
        }

        public List<TranslationInfo> GetTranslationDictionary()
        {
            return new TranslationParser().ParseTo(_connection.SendRequest(new SDKParameters { Resource = "translations" }).Content);
        }
    }
}
