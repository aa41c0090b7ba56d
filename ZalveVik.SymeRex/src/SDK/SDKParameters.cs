namespace ZalveVik.SymeRex.SDK
{
    internal class SDKParameters
    {
        public string Method { get; set; } = "GET";
        public string Resource { get; set; }
        public string Token { get; set; }
        public object Body { get; set; }
    }
}
