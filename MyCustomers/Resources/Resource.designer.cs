// The MyCustomers.Resource class that the Xamarin.Android build generates from Resources/, kept as
// classic Xamarin projects keep it: one constant a resource.
namespace MyCustomers
{
    public partial class Resource
    {
        public partial class Color
        {
            public const int ColorRed = 0x7f040000;
        }

        public partial class Id
        {
            public const int btnDelete = 0x7f070000;
            public const int btnOpenMenu = 0x7f070001;
            public const int btnRecharge = 0x7f070002;
            public const int buttonOpen = 0x7f070003;
            public const int drawer_layout = 0x7f070004;
            public const int drawerLayout = 0x7f070005;
            public const int lblAmount = 0x7f070006;
            public const int lblDelivery = 0x7f070007;
            public const int lblOperator = 0x7f070008;
            public const int lblPhone = 0x7f070009;
            public const int lblProduct = 0x7f07000a;
            public const int lblTransactionId = 0x7f07000b;
            public const int leftMenu = 0x7f07000c;
            public const int linearLayoutContact = 0x7f07000d;
            public const int lnMenuDashboard = 0x7f07000e;
            public const int lnTransactionTicket = 0x7f07000f;
            public const int loginBtn = 0x7f070010;
            public const int lstContact = 0x7f070011;
            public const int lstTransactions = 0x7f070012;
            public const int nav_header_subtitle_account = 0x7f070013;
            public const int nav_header_subtitle_agent = 0x7f070014;
            public const int nav_header_title = 0x7f070015;
            public const int nav_view = 0x7f070016;
            public const int passwordtext = 0x7f070017;
            public const int rowAmount = 0x7f070018;
            public const int rowDate = 0x7f070019;
            public const int rowLabel = 0x7f07001a;
            public const int rowName = 0x7f07001b;
            public const int rowOperator = 0x7f07001c;
            public const int rowPhone = 0x7f07001d;
            public const int rowProduct = 0x7f07001e;
            public const int toolBar = 0x7f07001f;
            public const int txtBalanceDue = 0x7f070020;
            public const int txtBalanceDueLabel = 0x7f070021;
            public const int txtClose = 0x7f070022;
            public const int txtGetStarted = 0x7f070023;
            public const int txtLastTransactions = 0x7f070024;
            public const int txtSearch = 0x7f070025;
            public const int txtTopupBalance = 0x7f070026;
            public const int txtTopupBalanceLabel = 0x7f070027;
            public const int txtTotalContact = 0x7f070028;
            public const int txtTransactionAmount = 0x7f070029;
            public const int txtTransactionCreated = 0x7f07002a;
            public const int txtTransactionDelivery = 0x7f07002b;
            public const int txtTransactionId = 0x7f07002c;
            public const int txtTransactionOperator = 0x7f07002d;
            public const int txtTransactionPhone = 0x7f07002e;
            public const int txtTransactionProduct = 0x7f07002f;
            public const int usernametext = 0x7f070030;
            public const int webView = 0x7f070031;
        }

        public partial class Layout
        {
            public const int activity_external = 0x7f090000;
            public const int activity_login = 0x7f090001;
            public const int activity_main = 0x7f090002;
            public const int contact_list = 0x7f090003;
            public const int contact_row = 0x7f090004;
            public const int main = 0x7f090005;
            public const int nav_header = 0x7f090006;
            public const int transaction_row = 0x7f090007;
        }

        public partial class Menu
        {
            public const int dashboard_menu = 0x7f0a0000;
        }

        public partial class String
        {
            public const int app_name = 0x7f0b0000;
            public const int MenuCloseText = 0x7f0b0001;
            public const int MenuOpenText = 0x7f0b0002;
        }
    }
}
