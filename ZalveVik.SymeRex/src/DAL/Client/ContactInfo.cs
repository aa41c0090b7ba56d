namespace ZalveVik.SymeRex.DAL.Client
{
    public class ContactInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string ProductName { get; set; }
        public string Prefix { get; set; }
        public string Country { get; set; }
        public int ProductId { get; set; }
    }
}
