using System;

namespace ZalveVik.SymeRex.DAL.Client
{
    public class ClientInformation
    {
        public int Id { get; set; }
        public DateTime Created { get; set; }
        public DateTime LastLogin { get; set; }
        public int ContactIdHTK { get; set; }
        public string Username { get; set; }
        public int Status { get; set; }
        public double BalanceDue { get; set; }
        public double Balance { get; set; }
        public string Language { get; set; }
        public string LastName { get; set; }
        public int AgentIdHTK { get; set; }
        public string Name { get; set; }
        public TokenInformation TokenInformation { get; set; }
    }
}
