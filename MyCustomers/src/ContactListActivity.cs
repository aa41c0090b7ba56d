/*
 * Shows the signed-in client's saved contacts in a searchable list, lets them be deleted, and
 * opens a recharge page for a phone. OnCreate starts a background load through ClientManager, and
 * when it finishes the full list is kept in _listContacts and bound to the ListView. Each
 * keystroke in the search box rebuilds the adapter from a filtered copy of that list, and never
 * changes the list itself. A deletion runs on a worker thread and then removes the matching entry
 * from _listContacts before rebinding. Background results come back through task continuations,
 * and the awaiter callback updates the UI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Content.PM;
using Android.Util;
using Android.Views.InputMethods;
using Android.Widget;
using MyCustomers.Core;
using MyCustomers.Core.Base;
using MyCustomers.Core.Components;
using ZalveVik.SymeRex.DAL.Client;

namespace MyCustomers
{
    /// <summary>
    /// Portrait-only activity for the contact list, with an up button in the action bar that closes
    /// it.
    /// </summary>
    [Activity(Label = "@string/app_name", Theme = "@style/Theme.AppCompat.Light.DarkActionBar.ContactList", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ContactListActivity : ActivityBase
    {
        private readonly String TAG = "ContactListActivity";

        private TextView _txtSearch;
        private ListView _contactList;
        /// <summary>
        /// The master list behind both the full view and every search result. It is replaced as a
        /// whole when loading completes and shrunk in place after a deletion.
        /// </summary>
        private List<ContactViewInfo> _listContacts = new List<ContactViewInfo>();
        private string _error;
        /// <summary>
        /// Static, so it holds the most recently created instance of this activity. It stays null
        /// until the first OnCreate reaches its last line.
        /// </summary>
        private static ContactListActivity _instance;
        public static ContactListActivity Instance { get { return _instance; } }
        /// <summary>
        /// The contact being deleted. It is stored here because the Task&lt;bool&gt; delegate takes
        /// no arguments, and it is read later by _deleteContact and _updateAfterDeletion.
        /// </summary>
        private ContactViewInfo _contactViewInfo;


        protected override void OnCreate(Bundle bundle)
        {
            Log.Debug(TAG, "ContactListActivity");

            base.OnCreate(bundle);
            SetContentView(Resource.Layout.contact_list);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
            _txtSearch = FindViewById<TextView>(Resource.Id.txtSearch);
            _txtSearch.Hint = AppInformation.Translate("Search");
            _contactList = FindViewById<ListView>(Resource.Id.lstContact);

            // Returns at once. The adapter is only set when the background load completes, so the
            // list stays empty until then.
            _loadInformation();

            _txtSearch.FocusChange += FocusChange;

            _txtSearch.TextChanged += TextChanged;
            Log.Debug(TAG, "Received: " + Intent.GetStringExtra("contactId"));
            _instance = this;

        }
        protected override void OnResume()
        {
            base.OnResume();
            Log.Debug(TAG, "RESUME");
        }
        /// <summary>
        /// Builds a MenuInfo whose URL carries phoneId as a query value, then opens it in
        /// ExternalActivity through _goToExternal.
        /// </summary>
        public void Recharge(int phoneId)
        {
            var menuInfo = new MenuInfo();
            menuInfo.Label = "Recharge";
            menuInfo.Url = $"https://app1.topup.example/mobile/render/topup/recharge?phoneId={phoneId}";
            _goToExternal(menuInfo);
        }
        /// <summary>
        /// Delete the contact Selected
        /// </summary>
        /// <param name="contactViewInfo"></param>
        public void DeleteContactList(ContactViewInfo contactViewInfo)
        {
            _contactViewInfo = contactViewInfo;
            ShowProgressDialog(this, AppInformation.Translate("Loading") + "...");
            // Captured by the success continuation. If the delete task faults, only the failure
            // continuation runs, so this stays false and no row is removed.
            var result = false;
            try
            {
                // Created and then started, so _deleteContact runs on the thread pool while the
                // progress dialog is showing.
                var deleteContact = new Task<bool>(_deleteContact);
                deleteContact.Start();
                // reload the contact list
                var deleted = deleteContact.ContinueWith(antecedent =>
                {
                    DismissProgressDialog();
                    result = antecedent.Result;
                    Log.Debug(TAG, "Reload List");
                }, TaskContinuationOptions.OnlyOnRanToCompletion); // Run when the task complete
                var failed = deleteContact.ContinueWith(antecedent =>
                { // if there is an error show it 
                    Log.Debug(TAG, "Error while trying to delete");
                    DismissProgressDialog();
                }, TaskContinuationOptions.OnlyOnFaulted);
                // Exactly one of the two continuations runs and the other is canceled, so WhenAll
                // settles in either case. The awaiter's OnCompleted callback then resumes on the
                // captured UI context, which is where the list is rebound.
                Task.WhenAll(deleted, failed).GetAwaiter().OnCompleted(() =>
                { // When Task Complete
                    if (result)
                    {
                        // if the result is true, the contact was deleted
                        Log.Debug(TAG, "The contact was deleted");
                        // reload the list
                        _updateAfterDeletion();
                    }
                    else
                    {
                        // else, not
                        Log.Debug(TAG, "Error while trying to delete the contact");
                    }
                });
            }
            catch (System.Exception ex)
            {
                Log.Debug(TAG, "ERROR: " + ex.Message);
            }

        }

        /// <summary>
        /// Matches by Id. If no entry matches, FirstOrDefault gives null, Remove returns false and
        /// the list stays as it was. The adapter is rebuilt from the full list whatever the search
        /// box holds.
        /// </summary>
        private void _updateAfterDeletion()
        {
            Log.Debug(TAG, "_updateAfterDeletion");
            var toDelete = _listContacts.FirstOrDefault(l => l.Id == _contactViewInfo.Id);
            _listContacts.Remove(toDelete);
            _contactList.Adapter = new ContactViewAdapter(this, _listContacts);
        }

        /// <summary>
        /// Runs on a worker thread. It passes the signed-in contact's ContactIdHTK and the selected
        /// contact's Id, and the returned message is not used.
        /// </summary>
        private bool _deleteContact()
        {
            string message = null;
            var clientManager = new ClientManager();
            clientManager.Token = Token;
            var result = clientManager.DeleteContact(AppInformation.ClientInformation.ContactIdHTK, _contactViewInfo.Id, out message);
            Log.Debug(TAG, $"Result: {result}");
            return result;

        }

        private void TextChanged(object sender, TextChangedEventArgs e)
        {
            Log.Debug(TAG, "Result: " + _txtSearch.Text);
            // Names are compared in lower case and phones as typed. For example, "ana" matches
            // "Banana", and "555" matches any phone containing those digits.
            var searchResult =
                _listContacts.Where(
                    c => c.Name.ToLower().Contains(_txtSearch.Text.ToLower()) || c.Phone.Contains(_txtSearch.Text))
                    .ToList();
            Log.Debug(TAG, "Result: " + searchResult.Count);
            // An empty or blank query falls back to the full list rather than the filtered one,
            // even though an empty string would match every entry anyway.
            if (!string.IsNullOrWhiteSpace(_txtSearch.Text))
            {

                _contactList.Adapter = new ContactViewAdapter(this, searchResult);
            }
            else
                _contactList.Adapter = new ContactViewAdapter(this, _listContacts);
        }

        private void ContactListOnScroll(object sender, AbsListView.ScrollEventArgs e)
        {
            Log.Debug(TAG, "ContactListOnScroll");
        }

        private void FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            // The keyboard is hidden only when the search box loses focus, not when it gains
            // focus.
            if (!e.HasFocus)
            {
                Log.Debug(TAG, "HideKeyBoard");
                _hideKeyboard();
            }
        }

        private void _hideKeyboard()
        {
            var inputManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
            inputManager.HideSoftInputFromWindow(_txtSearch.WindowToken, 0);
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // The up button finishes this activity, which returns to the screen that started
                // it.
                case Android.Resource.Id.Home: // ID Up button or ActionBar
                    Log.Debug(TAG, "Go Dashboard");
                    Finish();
                    return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Same pattern as the delete flow: exactly one continuation runs, and the WhenAll callback
        /// decides from _error whether to bind the list.
        /// </summary>
        private void _loadInformation()
        {
            ShowProgressDialog(this, AppInformation.Translate("Loading") + "...");
            Task<List<ContactViewInfo>> taskLoadContact = new Task<List<ContactViewInfo>>(_loadContactList);
            taskLoadContact.Start(); // Start the Task

            var failed = taskLoadContact.ContinueWith(t =>
            {
                // GetBaseException unwraps the task's AggregateException, so the message comes
                // from the original error.
                _error = taskLoadContact.Exception.GetBaseException().Message;
                Log.Debug(TAG, "Error: " + _error);
                DismissProgressDialog();
            }, TaskContinuationOptions.OnlyOnFaulted);

            var loaded = taskLoadContact.ContinueWith(t =>
            {
                _listContacts = taskLoadContact.Result;
                DismissProgressDialog();
            }, TaskContinuationOptions.OnlyOnRanToCompletion);

            Task.WhenAll(failed, loaded).GetAwaiter().OnCompleted(() =>
            {
                // _error is never cleared in this class, so a null value here means no load has
                // failed on this instance.
                if (_error == null)
                {
                    Log.Debug(TAG, "OnCompleted");
                    Log.Debug(TAG, $"Total: {_listContacts.Count}");
                    _setResults();
                }
                else
                {
                    Log.Debug(TAG, "Completed with Error: " + _error);
                }
            });
        }


        /// <summary>
        /// Passes the signed-in contact id together with the menu's label and URL as string extras
        /// for ExternalActivity.
        /// </summary>
        private void _goToExternal(MenuInfo menuInfo)
        {
            Log.Debug(TAG, "_goToExternal");
            Intent goToMenuExternal = new Intent(this, typeof(ExternalActivity));
            goToMenuExternal.PutExtra("contactId", AppInformation.ClientInformation.ContactIdHTK.ToString());
            goToMenuExternal.PutExtra("title", menuInfo.Label);
            goToMenuExternal.PutExtra("url", menuInfo.Url);
            StartActivity(goToMenuExternal);
        }
        private void _setResults()
        {
            _contactList.Adapter = new ContactViewAdapter(this, _listContacts);
        }
        /// <summary>
        /// Runs on a worker thread and maps each client contact one to one into a ContactViewInfo,
        /// keeping the server's order.
        /// </summary>
        private List<ContactViewInfo> _loadContactList()
        {
            var listToReturn = new List<ContactViewInfo>();
            string message = null;
            var clientManager = new ClientManager();
            var resultContactList = clientManager.GetContactsList(AppInformation.ClientInformation.ContactIdHTK, out message);
            foreach (var contact in resultContactList)
            {
                var contactViewInfo = new ContactViewInfo(
                    contact.Id,
                    contact.Name,
                    contact.Phone,
                    contact.ProductName,
                    contact.Prefix,
                    contact.Country,
                    contact.ProductId);
                listToReturn.Add(contactViewInfo);
            }
            return listToReturn;
        }

    }
}
