/*
 * Each test calls the ZalveVik.SymeRex managers and parsers in-process against its own replacement
 * server and checks the values they read from its JSON. Refusals surface in two ways. Login and
 * DashboardManager.Get throw an Exception carrying the server's message, while DeleteContact
 * returns false and passes the message out. The two parsers are also fed raw text:
 * ClientInfoParser throws on an incomplete response, and DashboardInformationParser returns null
 * on a bad value.
 */
using System;
using System.Linq;
using Xunit;
using ZalveVik.SymeRex.DAL.Client;
using ZalveVik.SymeRex.DAL.Client.Parsers;
using ZalveVik.SymeRex.DAL.Translator;

namespace MyCustomers.Tests
{
    public class LibraryTests : ServerTest
    {
        /// <summary>
        /// This is the same pattern as the server's DateFormat, which parses the from and to of the
        /// dashboard call.
        /// </summary>
        private const string Format = "yyyy-MM-dd HH:mm:ss";

        private static ClientManager _signedIn()
        {
            // One ClientManager logs in and only its token is kept. The token is set on a new
            // manager, which callers use as the signed-in client.
            return new ClientManager { Token = new ClientManager().Login("ana", "ana123", "1.0").TokenInformation.Token };
        }

        [Fact]
        public void Login_ReturnsTheClient()
        {
            ClientInformation client = new ClientManager().Login("ana", "ana123", "1.0");

            // ContactIdHTK is the 1001 that the dashboard and contact calls below take as the
            // client's id.
            Assert.Equal(("Ana", 1001, "ES", 30.0), (client.Name, client.ContactIdHTK, client.Language, client.BalanceDue));
            Assert.NotEmpty(client.TokenInformation.Token);
        }

        [Fact]
        public void Login_WrongPassword_ThrowsTheServersReason()
        {
            var error = Assert.Throws<Exception>(() => new ClientManager().Login("ana", "wrong", "1.0"));
            Assert.Equal("Invalid username or password", error.Message);
        }

        [Fact]
        public void Dashboard_ReturnsBalancesContactsTransactionsOfTheWindowAndMenu()
        {
            var now = DateTime.Now;
            // The window runs from 50 days back to five minutes ahead. The server dates each
            // transaction by its age in days from when it started, and keeps only those between
            // from and to.
            DashboardInformation dashboard = new DashboardManager { Token = _signedIn().Token }
                .Get(1001, ZalveVik.Utils.AddDays(now, -50).ToString(Format), now.AddMinutes(5).ToString(Format));

            Assert.Equal((120.5, 30.0, 3), (dashboard.Balance, dashboard.BalanceDue, dashboard.TotalContacts));
            Assert.Equal(new[] { "Telcel $10", "Claro $5" }, dashboard.Transactions.Select(t => t.Label));
            // Only the date is compared, since the server's start time and this test's now differ
            // slightly; the second transaction is ten days old.
            Assert.Equal(now.AddDays(-10).Date, dashboard.Transactions[1].Created.Date);
            Assert.Equal(new[] { 1, 2, 3 }, dashboard.Menu.Select(m => m.Id));
        }

        [Fact]
        public void Dashboard_RefusedOrUnparsable_Throws()
        {
            // The server finds no session for a made-up token and answers 401 with Invalid token,
            // which Get raises as the exception's message.
            var error = Assert.Throws<Exception>(() => new DashboardManager { Token = "forged" }.Get(1001, "2026-01-01 00:00:00", "2026-12-31 00:00:00"));
            Assert.Equal("Invalid token", error.Message);
            // A balance that isn't a number makes this parser return null instead of throwing.
            Assert.Null(new DashboardInformationParser().ParseTo("{\"name\": \"Ana\", \"lastName\": \"Pérez\", \"balance\": \"lots\"}"));
        }

        [Fact]
        public void GetContactsList_ReturnsTheClientsContacts()
        {
            // The server's /contacts route checks no token, so a manager that never logged in
            // still gets the list.
            var contacts = new ClientManager().GetContactsList(1001, out string message);

            Assert.Equal(new[] { "Carlos Gómez", "María López", "Luis Ramos" }, contacts.Select(c => c.Name));
            Assert.Equal((11, "5512345678", "52", 5), (contacts[0].Id, contacts[0].Phone, contacts[0].Prefix, contacts[0].ProductId));
        }

        [Fact]
        public void DeleteContact_RemovesItOnTheServer()
        {
            // Contact 12 is María López, the second of ana's three contacts.
            Assert.True(_signedIn().DeleteContact(1001, 12, out string message));
            Assert.Equal(new[] { 11, 13 }, new ClientManager().GetContactsList(1001, out message).Select(c => c.Id));
        }

        [Fact]
        public void DeleteContact_Refused_ReturnsFalseWithTheServersReason()
        {
            // 21 isn't a contact of client 1001, so the server answers 404. The next call's
            // manager has no token and gets 401 instead. The final count of 3 shows that neither
            // call removed anything.
            Assert.False(_signedIn().DeleteContact(1001, 21, out string message));
            Assert.Equal("Contact not found", message);
            Assert.False(new ClientManager().DeleteContact(1001, 11, out message));
            Assert.Equal("Invalid token", message);
            Assert.Equal(3, new ClientManager().GetContactsList(1001, out message).Count);
        }

        [Fact]
        public void Translate_FollowsTheLanguage()
        {
            var translator = new TranslatorManager();

            Assert.Equal("Saldo disponible", translator.Translate("Available Balance", "ES"));
            Assert.Equal("Balans disponib", translator.Translate("Available Balance", "CR"));
            // A text with no entry for the language comes back unchanged.
            Assert.Equal("Good night", translator.Translate("Good night", "ES"));
        }

        [Fact]
        public void ClientInfoParser_IncompleteResponse_ThrowsInvalidResponse()
        {
            // A response whose contact information lacks the expected fields fails with this fixed
            // message.
            var error = Assert.Throws<Exception>(() => new ClientInfoParser().ParseTo("{\"token\": \"abc\", \"contacInformation\": {\"id\": 1}}"));
            Assert.Equal("Invalid Response. Reference#Parsing48", error.Message);
        }
    }
}
