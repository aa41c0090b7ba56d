/*
 * Maps a JSON ticket payload onto a TicketInformation by reading each field through a dynamic
 * object. The invoice is parsed as an integer and the creation time goes through a shared date
 * helper. The money, contact and product fields stay as text.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZalveVik.SymeRex.DAL.Client.Info;
using System;

namespace ZalveVik.SymeRex.DAL.Client.Parsers
{
    internal class TicketInfoParser : SymeRex.SDK.IParserTo<TicketInformation>
    {
        public TicketInformation ParseTo(string response)
        {
            dynamic ticketInfo = JsonConvert.DeserializeObject(response);
            TicketInformation ticketInformation = new TicketInformation();
            try
            {
                // A non-integer invoice such as "12a" makes Int32.Parse throw, so the whole ticket
                // comes back null rather than partly filled.
                ticketInformation.Invoice = Int32.Parse(ticketInfo.invoice.ToString());
                ticketInformation.Created = Utils.strToDateTime(ticketInfo.created.ToString(), out bool success);
                ticketInformation.Amount = ticketInfo.amount.ToString();
                ticketInformation.Phone = ticketInfo.phone.ToString();
                ticketInformation.Country = ticketInfo.country.ToString();
                ticketInformation.DeliveryAmount = ticketInfo.deliveredAmount.ToString();
                ticketInformation.PaymentMethod = ticketInfo.paymentMethod.ToString();
                ticketInformation.Product = ticketInfo.product.ToString();
                return ticketInformation;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
