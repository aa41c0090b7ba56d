using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZalveVik.SymeRex.SDK;
using System;
using System.Collections.Generic;

namespace ZalveVik.SymeRex.DAL.Client.Parsers
{
    internal class ContactInfoParser : IParserTo<List<ContactInfo>>
    {
        public List<ContactInfo> ParseTo(string response)
        {
            var items = new List<ContactInfo>();

            try
            {
                JArray array = (JArray)JsonConvert.DeserializeObject(response);

                foreach (var item in array)
                {
                    ContactInfo contact = _parseJson(item);

                    if (contact != null)
                        items.Add(contact);
                }

                return items;
            }
            catch (Exception)
            {
                return items;
            }
        }
        private ContactInfo _parseJson(JToken jToken)
        {
            try
            {
                ContactInfo info = new ContactInfo();
                info.Id = jToken.Value<int>("id");
                info.Name = jToken.Value<string>("name");
                info.Phone = jToken.Value<string>("phone");
                info.ProductName = jToken.Value<string>("productName");
                info.Prefix = jToken.Value<string>("prefix");
                info.Country = jToken.Value<string>("country");
                info.ProductId = jToken.Value<int>("productId");

                return info;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
