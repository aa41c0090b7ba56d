/*
 * Each test launches an activity with the host's Start, replays touches with Execute and looks for
 * expected lines in the text Screen prints. A view's id, type, text, color, visibility and list
 * rows all appear there as plain lines to compare. The constructor clears the static state that
 * Device and AppInformation keep between tests: the activity stack, queued toasts, the signed-in
 * client and the count of login attempts. _login and _contacts chain the commands that reach the
 * dashboard and the contact list, and later tests build on them.
 */
using Android.App;
using MyCustomers.Core;
using Xunit;
using static AndroidHost.Program;

namespace MyCustomers.Tests
{
    /// <summary>
    /// The app on the Android stand-in, driven through the host's commands, against the replacement server.
    /// </summary>
    public class AppTests : ServerTest
    {
        /// <summary>
        /// Without this reset, a test would start on top of the previous test's activities and
        /// toasts, or would still be signed in.
        /// </summary>
        public AppTests()
        {
            Device.Stack.Clear();
            Device.Toasts.Clear();
            AppInformation.Logout();
            // A test below sets this to 7 to force a refusal; left at that count, later logins
            // would be refused as well.
            AppInformation.LoginAttemps = 0;
        }

        /// <summary>
        /// Start(null) opens the MainLauncher activity, which these tests expect to be the login
        /// screen. The returned screen is whichever activity is on top after the button press, so
        /// callers check it for either the dashboard or a refusal.
        /// </summary>
        private static string _login(string username, string password)
        {
            Start(null);
            Execute("type usernametext " + username);
            Execute("type passwordtext " + password);
            Execute("click loginBtn");
            return Screen();
        }

        /// <summary>
        /// The contact tile on ana's dashboard opens ContactListActivity, which the row and search
        /// commands below act on.
        /// </summary>
        private static string _contacts()
        {
            _login("ana", "ana123");
            Execute("click linearLayoutContact");
            return Screen();
        }

        [Fact]
        public void Login_ReachesTheDashboardWithTheClientsBalancesInItsLanguage()
        {
            string screen = _login("jean", "jean123");

            Assert.StartsWith("== DashboardActivity", screen);
            // The \n inside the expected text also checks that the amount's view directly follows
            // its label in the printed view order.
            Assert.Contains("txtTopupBalanceLabel TextView \"Balans disponib\"\ntxtTopupBalance TextView \"$ 45\"", screen);
            Assert.Contains("txtBalanceDue TextView \"$ 0\"\n", screen);
        }

        [Fact]
        public void Login_Refused_StaysOnTheLoginScreenWithAToast()
        {
            Start(null);
            // Pressing login with both fields empty is refused with Access Denied, not with the
            // server's message for a wrong password.
            Execute("click loginBtn");
            Assert.Contains("toast \"Access Denied\"", Screen());

            string screen = _login("jean", "wrong");
            Assert.StartsWith("== LoginActivity", screen);
            Assert.Contains("toast \"Invalid username or password\"", screen);

            // With seven attempts already counted, even the right password stays on the login
            // screen with Access Denied.
            AppInformation.LoginAttemps = 7;
            screen = _login("jean", "jean123");
            Assert.StartsWith("== LoginActivity", screen);
            Assert.Contains("toast \"Access Denied\"", screen);
        }

        [Fact]
        public void Back_OnTheLoginScreen_SendsTheAppToTheBackground()
        {
            Start(null);
            Execute("back");
            // Back on the first activity keeps it on the stack, only marked as in the background,
            // instead of closing the app.
            Assert.StartsWith("== LoginActivity \"MyCustomers\" (in the background)", Screen());
        }

        [Fact]
        public void MainActivity_ButtonOpensTheDrawer()
        {
            Start("MainActivity");
            Execute("click buttonOpen");
            Assert.Contains("drawerLayout DrawerLayout open\ntoolBar Toolbar", Screen());
        }

        [Fact]
        public void Dashboard_ShowsBalancesContactsTransactionsAndTheDrawer()
        {
            string screen = _login("ana", "ana123");

            // Screen prints a color only when TextColor holds a value, so this checks that the due
            // amount is drawn in an explicit color.
            Assert.Contains("txtBalanceDue TextView \"$ 30\" color #FFFF0000", screen);
            Assert.Contains("txtTotalContact TextView \"3\"", screen);
            // Each list row prints as the texts of its TextViews joined by " | ".
            Assert.Contains("[0] Telcel $10 | 5512345678 | $10 USD | Telcel", screen);
            Assert.Contains("[1] Claro $5 | 3001234567 | $5 USD | Claro", screen);
            Assert.DoesNotContain("Altice", screen);
            // Menu items print by ItemId and title, indented directly under the NavigationView
            // line, and the header's texts follow them.
            Assert.Contains("item 1 \"Contactos\"\n  item 2 \"Soporte\"\n  item 3 \"Promotions\"\n"
                + "nav_header_title TextView \"Bienvenido Ana Pérez\"\nnav_header_subtitle_account TextView \"Cuenta: #1001\"\n"
                + "nav_header_subtitle_agent TextView \"Agente: #77\"", screen);
        }

        [Fact]
        public void Dashboard_WithNobodyLoggedIn_GoesToTheLoginScreen()
        {
            Start("DashboardActivity");
            // Opening the dashboard directly while signed out lands on the login screen instead.
            Assert.StartsWith("== LoginActivity", Screen());
        }

        [Fact]
        public void TransactionRow_ShowsItsTicketUntilClosed()
        {
            _login("ana", "ana123");

            // The last word is a zero-based position, so 1 clicks the second transaction; the list
            // is then gone and the ticket panel shows that transaction.
            Execute("item lstTransactions 1");
            string screen = Screen();
            Assert.Contains("lstTransactions ListView gone", screen);
            Assert.Contains("lnTransactionTicket LinearLayout\ntxtTransactionId TextView \"502\"", screen);
            Assert.Contains("txtTransactionProduct TextView \"Claro $5\"", screen);
            Assert.Contains("txtTransactionDelivery TextView \"NA\"", screen);

            Execute("click txtClose");
            Assert.Contains("lnTransactionTicket LinearLayout gone", Screen());
        }

        [Fact]
        public void DrawerMenu_OpensTheExternalPageOrTheContactList()
        {
            _login("ana", "ana123");
            Execute("click btnOpenMenu");
            Assert.Contains("drawer_layout DrawerLayout open", Screen());

            // nav matches the item's ItemId, not its position, so nav 2 picks the line printed as
            // item 2.
            Execute("nav 2");
            // Assert.Equal compares the whole screen, so the external page must show nothing but
            // its web view.
            Assert.Equal("== ExternalActivity \"Support\"\nwebView WebView url https://support.topup.example/\n", Screen());
            Execute("back");
            // Back returns to the dashboard with the drawer shut, though it was open when the item
            // was chosen.
            Assert.Contains("drawer_layout DrawerLayout closed", Screen());

            Execute("nav 1");
            Assert.StartsWith("== ContactListActivity", Screen());
        }

        [Fact]
        public void ContactList_SearchesByNameOrPhone()
        {
            // Before any search, all three contacts are listed, with the third at position 2.
            Assert.Contains("[2] Luis Ramos", _contacts());

            // Upper case with an accent still matches María López, so the search ignores case.
            Execute("type txtSearch LÓPEZ");
            string screen = Screen();
            Assert.Contains("[0] María López", screen);
            Assert.DoesNotContain("[1]", screen);
            // A run of digits matches against the phone number.
            Execute("type txtSearch 8095");
            Assert.Contains("[0] Luis Ramos", Screen());
            // With no third word, Execute types an empty string, which brings back the whole list.
            Execute("type txtSearch");
            Assert.Contains("[2] Luis Ramos", Screen());

            // Typing sets the keyboard flag, and losing focus must clear it.
            Execute("blur txtSearch");
            Assert.DoesNotContain("keyboard shown", Screen());
            Execute("up");
            Assert.StartsWith("== DashboardActivity", Screen());
        }

        [Fact]
        public void DeleteButton_RemovesTheContactHereAndOnTheServer_OrNowhereWhenTheServerFails()
        {
            _contacts();
            // Row 1 is María López; the row command builds that row's view from the adapter and
            // clicks its delete button.
            Execute("row lstContact 1 btnDelete");
            Assert.DoesNotContain("María", Screen());

            Execute("up");
            // The dashboard count drops from 3 to 2, so the delete reached the server and not just
            // the list.
            Assert.Contains("txtTotalContact TextView \"2\"", Screen());

            Execute("click linearLayoutContact");
            // Stopping this test's server makes the next delete fail, and Carlos must then still
            // be row 0.
            Dispose();
            Execute("row lstContact 0 btnDelete");
            Assert.Contains("[0] Carlos", Screen());
            Execute("up");
            Execute("click linearLayoutContact");
            // María, deleted while the server was up, must not come back once the list is
            // reopened.
            Execute("type txtSearch mar");
            Assert.DoesNotContain("[0]", Screen());
        }

        [Fact]
        public void RechargeButton_OpensTheTopUpPageOfThatContact()
        {
            _contacts();
            // Row 2 is Luis Ramos, whose contact id is 13, and that id becomes the phoneId of the
            // recharge URL.
            Execute("row lstContact 2 btnRecharge");
            Assert.Equal("== ExternalActivity \"Recharge\"\nwebView WebView url https://app1.topup.example/mobile/render/topup/recharge?phoneId=13\n", Screen());
            Execute("back");
            Assert.StartsWith("== ContactListActivity", Screen());
        }
    }
}
