namespace ZalveVik.SymeRex.DAL.Client
{
    public class TranslationInfo
    {
        public int Id { get; set; }
        public string Phrase { get; set; }
        public string Es { get; set; }
        public string Ht { get; set; }
    }
}
