/*
 * Builds a ClientInformation object from a JSON response string. Client fields come from a nested
 * contact object, while the token and its creation time come from the top level. Any failure while
 * reading those fields is reported as one generic exception.
 */
namespace ZalveVik.SymeRex.DAL.Client.Parsers
{
    using System;

    using ZalveVik.SymeRex.SDK;

    using Newtonsoft.Json;


    internal class ClientInfoParser : IParserTo<ClientInformation>
    {
        public ClientInformation ParseTo(string response)
        {
            // Parsing the outer JSON happens before the try, so a malformed response string throws
            // here and does not become the generic exception below.
            dynamic parsedObject = JsonConvert.DeserializeObject(response);
            var clientInformation = new ClientInformation();
            try
            {
                // The nested contacInformation value is turned back into text and parsed again,
                // which gives a separate dynamic object for reading the contact fields.
                dynamic contactInfo = JsonConvert.DeserializeObject(parsedObject.contacInformation.ToString());
                bool isDefaultDate = false;
                clientInformation.Id = int.Parse(contactInfo.id.ToString());
                clientInformation.Created = Utils.strToDateTime(contactInfo.created.ToString(), ref isDefaultDate);
                clientInformation.LastLogin = Utils.strToDateTime(contactInfo.lastLogin.ToString(), ref isDefaultDate);
                clientInformation.ContactIdHTK = int.Parse(contactInfo.contactId.ToString());
                clientInformation.Username = contactInfo.userName.ToString();
                clientInformation.Status = int.Parse(contactInfo.status.ToString());
                clientInformation.BalanceDue = double.Parse(contactInfo.balanceDue.ToString());
                clientInformation.Balance = double.Parse(contactInfo.balance.ToString());
                clientInformation.Language = contactInfo.lang.ToString();
                clientInformation.LastName = contactInfo.lastName.ToString();
                clientInformation.AgentIdHTK = int.Parse(contactInfo.agentId.ToString());
                clientInformation.Name = contactInfo.name.ToString();
                clientInformation.TokenInformation = new TokenInformation();
                clientInformation.TokenInformation.Token = parsedObject.token.ToString();
                clientInformation.TokenInformation.Created = Utils.strToDateTime(parsedObject.created.ToString(), ref isDefaultDate);
            }
            catch(Exception)
            {
                // A missing field or an unparsable number in any of the reads above ends here with
                // the same message.
                throw new Exception("Invalid Response. Reference#Parsing48");
            }
            return clientInformation;
        }
    }
}
