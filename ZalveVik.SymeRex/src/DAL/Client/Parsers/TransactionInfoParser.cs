/*
 * Turns a JSON array response into a list of TransactionInfo records. ParseTo walks the array and
 * hands each element to _parseJson, which maps the fields one by one. Elements that fail to
 * convert are dropped rather than failing the whole response.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZalveVik.SymeRex.SDK;
using System;
using System.Collections.Generic;

namespace ZalveVik.SymeRex.DAL.Client.Parsers
{
    internal class TransactionInfoParser : IParserTo<List<TransactionInfo>>
    {
        /// <summary>
        /// This method does not throw. A body that is not a JSON array, or is JSON null, lands in
        /// the catch and yields the list built so far.
        /// </summary>
        public List<TransactionInfo> ParseTo(string response)
        {
            var items = new List<TransactionInfo>();

            try
            {
                JArray array = (JArray)JsonConvert.DeserializeObject(response);

                foreach (var item in array)
                {
                    TransactionInfo transaction = _parseJson(item);

                    // Null marks an element that _parseJson could not convert, and skipping it
                    // keeps the remaining transactions.
                    if (transaction != null)
                        items.Add(transaction);
                }

                return items;
            }
            catch (Exception)
            {
                return items;
            }
        }
        public TransactionInfo ParseJson(JToken jToken)
        {
            return _parseJson(jToken);
        }
        private TransactionInfo _parseJson(JToken jToken)
        {
            try
            {
                bool ok = false;

                TransactionInfo info = new TransactionInfo();
                info.TransactionIdHTK = jToken.Value<int>("transactionId");
                info.Amount = jToken.Value<double>("amount");
                info.Id = jToken.Value<int>("id");
                info.AgentIdHTK = jToken.Value<int>("agentPhoneId");
                info.Created = Utils.strToDateTime(jToken.Value<string>("transactionDate"), out ok);
                info.Operator = jToken.Value<string>("operator");
                // This is written after agentPhoneId above, so AgentIdHTK ends up holding the
                // agentId value.
                info.AgentIdHTK = jToken.Value<int>("agentId");
                info.ContactIdHTK = jToken.Value<int>("contactId");
                info.Currency = jToken.Value<string>("currency");
                info.CurrencyValue = jToken.Value<double>("currencyValue");
                info.Country = jToken.Value<string>("country");
                info.PhoneNumber = jToken.Value<string>("phoneNumber");
                info.ContactPhoneId = jToken.Value<int>("agentPhoneId");
                info.Label = jToken.Value<string>("label");
                info.Delivery = jToken.Value<string>("delivery");
                // A delivery of "0" is stored as "NA"; any other text, including null, is kept as
                // is.
                if (info.Delivery == "0")
                    info.Delivery = "NA";

                return info;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
