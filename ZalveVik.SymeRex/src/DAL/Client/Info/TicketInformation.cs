using System;

namespace ZalveVik.SymeRex.DAL.Client.Info
{
    public class TicketInformation
    {
        public int Invoice { get; set; }
        public DateTime Created { get; set; }
        public string Amount { get; set; }
        public string Phone { get; set; }
        public string Country { get; set; }
        public string DeliveryAmount { get; set; }
        public string PaymentMethod { get; set; }
        public string Product { get; set; }
    }
}
