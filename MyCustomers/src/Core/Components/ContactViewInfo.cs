namespace MyCustomers.Core.Components
{
    /// <summary>
    /// This is immutable row data. Id is what DeleteContactList matches on and what Recharge sends.
    /// </summary>
    public class ContactViewInfo
    {
        public ContactViewInfo(int id, string name, string phone, string productName, string prefix, string country, int productId)
        {
            Id = id;
            Name = name;
            Phone = phone;
            ProductName = productName;
            Prefix = prefix;
            Country = country;
            ProductId = productId;
        }

        public int Id { get; }
        public string Name { get; }
        public string Phone { get; }
        public string ProductName { get; }
        public string Prefix { get; }
        public string Country { get; }
        public int ProductId { get; }
    }
}
