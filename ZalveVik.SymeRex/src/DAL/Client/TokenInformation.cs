using System;

namespace ZalveVik.SymeRex.DAL.Client
{
    public class TokenInformation
    {
        public string Token { get; set; }
        public DateTime Created { get; set; }
    }
}
