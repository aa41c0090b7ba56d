using System.Collections.Generic;

namespace ZalveVik.SymeRex.DAL.Client
{
    public class DashboardInformation
    {
        public string Name { get; set; }
        public string LastName { get; set; }
        public double Balance { get; set; }
        public double BalanceDue { get; set; }
        public int TotalContacts { get; set; }
        public List<TransactionInfo> Transactions { get; set; }
        public List<MenuInfo> Menu { get; set; }
    }
}
