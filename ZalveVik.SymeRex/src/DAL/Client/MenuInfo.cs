namespace ZalveVik.SymeRex.DAL.Client
{
    public class MenuInfo
    {
        public int Id { get; set; }
        public string Label { get; set; }
        public string Url { get; set; }
    }
}
