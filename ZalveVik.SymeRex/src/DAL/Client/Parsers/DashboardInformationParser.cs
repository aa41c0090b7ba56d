/*
 * Turns a JSON dashboard response into a DashboardInformation, reading scalar fields through a
 * dynamic object and handing each transactions and menu entry to TransactionInfoParser or
 * MenuInfoParser. A failure while filling the object yields null, never a partial result.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZalveVik.SymeRex.SDK;
using System;
using System.Collections.Generic;

namespace ZalveVik.SymeRex.DAL.Client.Parsers
{
    class DashboardInformationParser : IParserTo<DashboardInformation>
    {
        public DashboardInformation ParseTo(string response)
        {
            // Parsing happens before the try, so malformed JSON throws to the caller instead of
            // returning null.
            dynamic responseObject = JsonConvert.DeserializeObject(response);
            DashboardInformation dashInfo = new DashboardInformation();
            try
            {
                // A missing property is null here, so ToString throws and the catch returns null.
                dashInfo.Name = responseObject.name.ToString();
                dashInfo.LastName = responseObject.lastName.ToString();
                dashInfo.Balance = double.Parse(responseObject.balance.ToString());
                dashInfo.BalanceDue = double.Parse(responseObject.balanceDue.ToString());
                dashInfo.TotalContacts = int.Parse(responseObject.totalContacts.ToString());
                dashInfo.Transactions = new List<TransactionInfo>();
                dashInfo.Menu = new List<MenuInfo>();


                // Each array is serialized back to text and reparsed; a non-array value makes the
                // cast throw.
                JArray transactions = (JArray)JsonConvert.DeserializeObject(responseObject.transactions.ToString());
                JArray menu = (JArray)JsonConvert.DeserializeObject(responseObject.menu.ToString());

                TransactionInfoParser transactionParser = new TransactionInfoParser();

                foreach (JToken transactionObject in transactions)
                {
                    TransactionInfo transaction = transactionParser.ParseJson(transactionObject);

                    // Transactions the parser returns as null are dropped; menu items are added
                    // unchecked.
                    if (transaction != null)
                    {
                        dashInfo.Transactions.Add(transaction);
                    }
                }

                MenuInfoParser menuInfoParser = new MenuInfoParser();

                foreach (JToken menuItem in menu)
                {
                    MenuInfo menuInfo = menuInfoParser.ParseTo(menuItem);
                    dashInfo.Menu.Add(menuInfo);
                }

                return dashInfo;
            }
            catch (Exception)
            {
                // Every exception ends here, so callers must treat null as a failed parse.
                return null;
            }
        }
    }
}
