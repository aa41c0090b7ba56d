namespace MyCustomers.Core.Components
{
    /// <summary>
    /// This is immutable row data. Date arrives already formatted as text; DashboardActivity uses
    /// "yyyy-M-d".
    /// </summary>
    public class TransactionViewInfo
    {
        public TransactionViewInfo(int transactionId, string label, string phone, double amount, double currencyValue, string operatorName, string date)
        {
            TransactionId = transactionId;
            Label = label;
            Phone = phone;
            Amount = amount;
            CurrencyValue = currencyValue;
            Operator = operatorName;
            Date = date;
        }

        public int TransactionId { get; }
        public string Label { get; }
        public string Phone { get; }
        public double Amount { get; }
        public double CurrencyValue { get; }
        public string Operator { get; }
        public string Date { get; }
    }
}
