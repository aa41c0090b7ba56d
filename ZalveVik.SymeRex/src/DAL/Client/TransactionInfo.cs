using System;

namespace ZalveVik.SymeRex.DAL.Client
{
    public class TransactionInfo
    {
        public int TransactionIdHTK { get; set; }
        public double Amount { get; set; }
        public int Id { get; set; }
        public int AgentIdHTK { get; set; }
        public DateTime Created { get; set; }
        public string Operator { get; set; }
        public int ContactIdHTK { get; set; }
        public string Currency { get; set; }
        public double CurrencyValue { get; set; }
        public string Country { get; set; }
        public string PhoneNumber { get; set; }
        public int ContactPhoneId { get; set; }
        public string Label { get; set; }
        public string Delivery { get; set; }
    }
}
