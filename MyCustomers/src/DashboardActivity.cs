/*
 * Main screen after login: it shows balances, the contact count and recent transactions, and hosts
 * a navigation drawer built from a server-supplied menu. _loadInformation fetches a
 * DashboardInformation on a worker thread, and on success _setBalances copies it into the views,
 * replaces AppInformation.Menu and rebuilds the drawer. The stored _dashboardInformation is read
 * later by transaction clicks to fill the ticket panel, and the drawer uses AppInformation.Menu to
 * decide where each item leads. Data is fetched once in OnCreate and again on every later resume.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Widget;
using MyCustomers.Core.Base;
using ZalveVik.SymeRex.DAL.Client;
using Android.Content.PM;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using MyCustomers.Core;
using MyCustomers.Core.Components;
using Java.Lang;
using ZalveVik;
using String = System.String;

namespace MyCustomers
{
    /// <summary>
    /// Portrait activity that also serves as the navigation drawer's item listener.
    /// </summary>
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme.NoActionBar.Dashboard", ScreenOrientation = ScreenOrientation.Portrait)]
    public class DashboardActivity : ActivityBase, NavigationView.IOnNavigationItemSelectedListener
    {
        private readonly String TAG = "DashboardActivity";

        private TextView _txtTopupBalance;

        private TextView _txtTopupBalanceLabel;
        private TextView _txtBalanceDueLabel;
        private TextView _txtBalanceDue;
        private TextView _txtTotalContact;
        private TextView _txtLastTransactions;

        private LinearLayout _lnContact;

        /// <summary>
        /// Result of the last successful load. It is shared by _setBalances and TransactionClick,
        /// so the list positions and this object's Transactions stay in the same order.
        /// </summary>
        private DashboardInformation _dashboardInformation;

        private TextView _txtClose;

        /// <summary>
        /// Null means the current load succeeded. It is reset at the start of every load so that an
        /// earlier failure does not block later ones.
        /// </summary>
        private string _error;

        private ListView _listView;

        private LinearLayout _lnTicket;

        private LinearLayout _lnMenu;

        /// <summary>
        /// False until the first OnResume, which follows the load done in OnCreate. Every resume
        /// after that reloads the data.
        /// </summary>
        private bool _reload;

        private ImageButton _btnOpenMenu;

        private DrawerLayout _drawerLayout;

        private NavigationView _navigationView;

        /// <summary>
        /// Drawer items carry each menu entry's Id as their ItemId, so the entry is found by
        /// position.
        /// </summary>
        public bool OnNavigationItemSelected(IMenuItem item)
        {
            
                // This works when menu ids run 1, 2, 3 in list order: item id 3 reads
                // AppInformation.Menu[2].
                var selectedOption = item.ItemId - 1;
                Log.Debug(TAG, "OnNavigationItemSelected");
                Log.Debug(TAG, "Selected: " + AppInformation.Menu[selectedOption].Label);
                Log.Debug(TAG, "(Selected URL: " + AppInformation.Menu[selectedOption].Url + ")");
                Log.Debug(TAG, $"(Selected ID: {AppInformation.Menu[selectedOption].Id})");
                switch (AppInformation.Menu[selectedOption].Id)
                {
                    // Menu id 1 opens the native contact list, and any other id opens its URL in
                    // ExternalActivity.
                    case 1:
                        ListContactClick(this, null);
                        break;
                    default:
                        _goToExternal(AppInformation.Menu[selectedOption]);
                        break;


                }
                
                // Returning true marks the selection as handled.
                FindViewById<DrawerLayout>(Resource.Id.drawer_layout).CloseDrawer(GravityCompat.Start);
            
            return true;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.dashboard_menu, menu);
            return true;
        }

        protected override void OnResume()
        {
            base.OnResume();
            Log.Debug(TAG, "RESUME");
            // Skips the first resume, because OnCreate has just loaded the data, and reloads on
            // every resume after that, such as returning from the contact list.
            if (_reload)
            {
                Log.Debug(TAG, "RESUME");
                _loadInformation();
            }


            if (!_reload)
            {
                _reload = true;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            Log.Debug(TAG, "DashboardActivity");

            // Runs before the layout is set. If no client is signed in, it starts LoginActivity on
            // a cleared task, and the rest of OnCreate still runs.
            _validateCredentials();
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.main);
            _txtTopupBalance = FindViewById<TextView>(Resource.Id.txtTopupBalance);
            _txtBalanceDue = FindViewById<TextView>(Resource.Id.txtBalanceDue);
            _txtTopupBalanceLabel = FindViewById<TextView>(Resource.Id.txtTopupBalanceLabel);
            _txtTopupBalanceLabel.Text = AppInformation.Translate("Available Balance");
            _txtBalanceDueLabel = FindViewById<TextView>(Resource.Id.txtBalanceDueLabel);
            _txtBalanceDueLabel.Text = AppInformation.Translate("Balance Due");
            _txtTotalContact = FindViewById<TextView>(Resource.Id.txtTotalContact);
            _txtLastTransactions = FindViewById<TextView>(Resource.Id.txtLastTransactions);
            // Placeholder text shown until _setBalances writes the real balance.
            _txtTopupBalance.Text = "-1";

            _lnContact = FindViewById<LinearLayout>(Resource.Id.linearLayoutContact);
            // Raised above sibling views so these panels are drawn on top and receive touches.
            _lnContact.BringToFront();

            _lnMenu = FindViewById<LinearLayout>(Resource.Id.lnMenuDashboard);
            _lnMenu.BringToFront();

            _listView = FindViewById<ListView>(Resource.Id.lstTransactions);

            _lnTicket = FindViewById<LinearLayout>(Resource.Id.lnTransactionTicket);

            _txtClose = FindViewById<TextView>(Resource.Id.txtClose);

            FindViewById<TextView>(Resource.Id.lblTransactionId).Text = AppInformation.Translate("Created") + ":";
            FindViewById<TextView>(Resource.Id.lblOperator).Text = AppInformation.Translate("Sent To") + ":";
            FindViewById<TextView>(Resource.Id.lblProduct).Text = AppInformation.Translate("Product") + ":";
            FindViewById<TextView>(Resource.Id.lblPhone).Text = AppInformation.Translate("Phone") + ":";
            FindViewById<TextView>(Resource.Id.lblAmount).Text = AppInformation.Translate("Amount") + ":";
            FindViewById<TextView>(Resource.Id.lblDelivery).Text = AppInformation.Translate("Delivery") + ":";

            _btnOpenMenu = FindViewById<ImageButton>(Resource.Id.btnOpenMenu);
            _drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            _navigationView = FindViewById<NavigationView>(Resource.Id.nav_view);

            _navigationView.SetNavigationItemSelectedListener(this);
            _listView.ItemClick += TransactionClick;
            _lnContact.Click += ListContactClick;
            _txtClose.Click += CloseTicketClick;
            _txtClose.Text = AppInformation.Translate("close");
            _btnOpenMenu.Click += OpenMenuClick;
            _loadInformation();
        }

        /// <summary>
        /// Uses header view 0. The menu is cleared before the items are re-added so that repeated
        /// reloads do not add duplicates.
        /// </summary>
        private void _loadNavigationViewInformation()
        {
            var headerView = _navigationView.GetHeaderView(0);
            headerView.FindViewById<TextView>(Resource.Id.nav_header_title).Text = AppInformation.Translate("Welcome") + " " + AppInformation.ClientInformation.Name + " " + AppInformation.ClientInformation.LastName;
            headerView
                .FindViewById<TextView>(Resource.Id.nav_header_subtitle_account)
                .Text = $"{AppInformation.Translate("Account:")} #{AppInformation.ClientInformation.ContactIdHTK}";
            headerView
                .FindViewById<TextView>(Resource.Id.nav_header_subtitle_agent)
                .Text = $"{AppInformation.Translate("Agent:")} #{AppInformation.ClientInformation.AgentIdHTK}";
            _navigationView.Menu.Clear();

            var menu = _navigationView.Menu;
            foreach (var item in AppInformation.Menu)
            {
                // Group 0 and order 0 for every item. The item id is the menu entry's Id, which
                // OnNavigationItemSelected turns back into an index.
                menu.Add(0, item.Id, 0, AppInformation.Translate(item.Label));
            }
        }

        private void OpenMenuClick(object sender, EventArgs e)
        {
            Log.Debug(TAG, "OPEN MENU");
            _drawerLayout.OpenDrawer(GravityCompat.Start);
        }

        /// <summary>
        /// Go to Contact List Activity
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListContactClick(object sender, EventArgs e)
        {
            Log.Debug(TAG, "Click on Total Contact");
            Intent goToContact = new Intent(this, typeof(ContactListActivity));            
            // The signed-in contact id is sent as a string extra, and ContactListActivity logs it
            // on creation.
            goToContact.PutExtra("contactId", AppInformation.ClientInformation.ContactIdHTK.ToString());
            StartActivity(goToContact);
        }
        /// <summary>
        /// Go Dashboard from Transaction Ticket Detail
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseTicketClick(object sender, EventArgs e)
        {
            _listView.Visibility = ViewStates.Visible;
            _lnTicket.Visibility = ViewStates.Gone;
        }
        /// <summary>
        /// Go Transaction Ticket Detail
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TransactionClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            Log.Debug(TAG, $"Click Transaction -> {e.Position}");
            // The clicked position indexes Transactions directly, which holds because _setBalances
            // builds the adapter rows in that same order.
            Log.Debug(TAG, "Transaction Info: " + _dashboardInformation.Transactions[e.Position]);

            _txtLastTransactions.Text = AppInformation.Translate("Transaction Detail");
            FindViewById<TextView>(Resource.Id.txtTransactionId).Text = _dashboardInformation.Transactions[e.Position].Id.ToString();
            // Month and day are not zero-padded, so the seventh of March shows as the year
            // followed by -3-7.
            FindViewById<TextView>(Resource.Id.txtTransactionCreated).Text = _dashboardInformation.Transactions[e.Position].Created.ToString("yyyy-M-d");
            FindViewById<TextView>(Resource.Id.txtTransactionProduct).Text = _dashboardInformation.Transactions[e.Position].Label;
            FindViewById<TextView>(Resource.Id.txtTransactionOperator).Text = _dashboardInformation.Transactions[e.Position].Operator;
            FindViewById<TextView>(Resource.Id.txtTransactionPhone).Text = _dashboardInformation.Transactions[e.Position].PhoneNumber;
            // An amount of 10.5 shows as "$10.5 USD".
            FindViewById<TextView>(Resource.Id.txtTransactionAmount).Text = "$" + _dashboardInformation.Transactions[e.Position].Amount + " USD";
            FindViewById<TextView>(Resource.Id.txtTransactionDelivery).Text = _dashboardInformation.Transactions[e.Position].Delivery;

            // Swaps the list out for the ticket panel, and CloseTicketClick swaps them back.
            _listView.Visibility = ViewStates.Gone;
            _lnTicket.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Check that the user is authenticate
        /// </summary>
        private void _validateCredentials()
        {
            // Only a missing ClientInformation sends the user to log in; the token is not checked
            // here.
            if (AppInformation.ClientInformation == null)
            {
                _goToLogin();
            }
        }


        /// <summary>
        /// Load Dashboard Information
        /// </summary>
        private void _loadInformation()
        {
            // Cleared first because the same field carries the outcome of each new load.
            _error = null;
            ShowProgressDialog(this, "Loading...");
            var dashboardTask = new Task<DashboardInformation>(_getDashboardInformation);
            dashboardTask.Start();


            // Runs only on success, so dh.Result does not throw here.
            var loaded = dashboardTask.ContinueWith(dh =>
            {
                _dashboardInformation = dh.Result;
                Log.Debug(TAG, _dashboardInformation.ToString());
                DismissProgressDialog();

            }, TaskContinuationOptions.OnlyOnRanToCompletion);

            var failed = dashboardTask.ContinueWith(dh =>
            {
                _error = dashboardTask.Exception.GetBaseException().Message;
                Log.Debug(TAG, "Error: " + _error);
                DismissProgressDialog();

            }, TaskContinuationOptions.OnlyOnFaulted);

            // One continuation runs and the other is canceled, so WhenAll always settles. The
            // callback then resumes on the UI context and updates the views there.
            Task.WhenAll(loaded, failed).GetAwaiter().OnCompleted(() =>
            {
                if (_error == null)
                {
                    Log.Debug(TAG, "Completed OK");
                    _setBalances();
                    _error = null;
                }
                else
                {
                    Log.Debug(TAG, "Completed with Error: " + _error);
                }
            });

        }

        /// <summary>
        /// Goto the login screen
        /// </summary>
        private void _goToLogin()
        {
            // Signs out before starting login. ClearTask together with NewTask removes this
            // activity's task, so back cannot return to the dashboard.
            AppInformation.Logout();
            Intent goToLogin = new Intent(this, typeof(LoginActivity));
            goToLogin.AddFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
            StartActivity(goToLogin);
        }

        /// <summary>
        /// Go to External URL - Menu option
        /// </summary>
        /// <param name="menuInfo"> Dashboard Menu information</param>
        private void _goToExternal(ZalveVik.SymeRex.DAL.Client.MenuInfo menuInfo)
        {
            Log.Debug(TAG, "_goToExternal");
            Intent goToMenuExternal = new Intent(this, typeof(ExternalActivity));
            goToMenuExternal.PutExtra("contactId", AppInformation.ClientInformation.ContactIdHTK.ToString());
            goToMenuExternal.PutExtra("title", menuInfo.Label);
            goToMenuExternal.PutExtra("url", menuInfo.Url);
            StartActivity(goToMenuExternal);
        }

        /// <summary>
        /// Get the information from server
        /// </summary>
        /// <returns></returns>
        private DashboardInformation _getDashboardInformation()
        {
            // Runs on a worker thread and authenticates with the activity's Token.
            DashboardManager dashboardManager = new DashboardManager();
            dashboardManager.Token = Token;
            // The range ends five minutes after the current local time: if it is 10:00, to is
            // 10:05. From is computed by Utils.AddDays with -50, and both use the "yyyy-MM-dd
            // HH:mm:ss" format.
            var now = DateTime.Now;
            var to = now.AddMinutes(5).ToString("yyyy-MM-dd HH:mm:ss");
            var from = ZalveVik.Utils.AddDays(now, -50).ToString("yyyy-MM-dd HH:mm:ss");
            return dashboardManager.Get(ContactId, from, to);
        }


        /// <summary>
        /// Load the information to the UI
        /// </summary>
        private void _setBalances()
        {

            // Clears the old menu list before replacing the reference. The drawer is then rebuilt
            // from the new list, so item ids and AppInformation.Menu stay in step.
            AppInformation.Menu.Clear();
            AppInformation.Menu = _dashboardInformation.Menu;
            _loadNavigationViewInformation();
            _txtTopupBalance.Text = "$ " + _dashboardInformation.Balance;

            // Only a positive amount due turns the text red. A zero or negative amount leaves the
            // color as it was.
            if (_dashboardInformation.BalanceDue > 0)
            {
                _txtBalanceDue.SetTextColor(Resources.GetColor(Resource.Color.ColorRed));
            }
            _txtBalanceDue.Text = "$ " + _dashboardInformation.BalanceDue;
            _txtTotalContact.Text = _dashboardInformation.TotalContacts.ToString();

            _txtLastTransactions.Text = AppInformation.Translate("Last Transactions");
            var listTransactions = new List<TransactionViewInfo>();
            foreach (var transaction in _dashboardInformation.Transactions)
            {
                // Each row keeps the order of _dashboardInformation.Transactions, which
                // TransactionClick relies on when it looks up positions.
                listTransactions.Add(new TransactionViewInfo(
                    transaction.TransactionIdHTK,
                    transaction.Label,
                    transaction.PhoneNumber,
                    transaction.Amount,
                    transaction.CurrencyValue,
                    transaction.Operator,
                    transaction.Created.ToString("yyyy-M-d")));
            }

            _listView.Adapter = new TransactionViewInfoAdapter(this, listTransactions);
        }
    }
}
