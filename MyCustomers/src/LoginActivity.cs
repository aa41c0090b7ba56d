/*
 * Shows the launcher login screen, checks the entered username and password, and signs in on a
 * background task. A button tap runs the checks, shows a progress dialog, then starts a task that
 * calls _login. On success, one continuation stores the returned client data in AppInformation and
 * opens DashboardActivity. On failure, another records the error and increments the shared attempt
 * counter. A final callback reads _error, set by the failure branch, to show a translated toast.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using Android.App;
using Android.OS;
using Android.Util;
using MyCustomers.Core;
using MyCustomers.Core.Base;
using Android.Widget;
using Android.Content;
using System.Threading.Tasks;
using ZalveVik.SymeRex.DAL.Client;

namespace MyCustomers
{
    [Activity(Label = "@string/app_name", MainLauncher = true, Theme = "@style/AppTheme.NoActionBar.Login", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class LoginActivity : ActivityBase
    {
        private readonly String TAG = "LoginActivity";
        
        Button _loginBtn;

        /// <summary>
        /// Carries the failure message from the faulted continuation to the completion callback,
        /// which shows it and then resets it to null.
        /// </summary>
        private string _error;
        
        EditText _usernameText;
        EditText _passwordText;
        TextView _txtGetStarted;
        
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.activity_login);

            _loginBtn = FindViewById<Button>(Resource.Id.loginBtn);
            _loginBtn.Click += LoginEventClick;

            _usernameText = FindViewById<EditText>(Resource.Id.usernametext);
            _passwordText = FindViewById<EditText>(Resource.Id.passwordtext);
            _txtGetStarted = FindViewById<TextView>(Resource.Id.txtGetStarted);

            _txtGetStarted.Text = AppInformation.Translate("LET'S GET STARTED");
            _loginBtn.Text = AppInformation.Translate("Login").ToUpper();
            _usernameText.Hint = AppInformation.Translate("username");
            _passwordText.Hint = AppInformation.Translate("password");            
        }

        void LoginEventClick(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_usernameText.Text))
            {
                ToastMessage(AppInformation.Translate("Access Denied"));
                return;
            }

            if (string.IsNullOrEmpty(_passwordText.Text))
            {
                ToastMessage(AppInformation.Translate("Access Denied"));
                return;
            }

            // The counter grows only when a login task faults, so after seven failed logins every
            // later tap is refused here before any server call.
            if (AppInformation.LoginAttemps > 6)
            {
                ToastMessage(AppInformation.Translate("Access Denied"));
                return;
            }

            ShowProgressDialog(this, AppInformation.Translate("Loading") + "...");
            try
            {
                // The task is created cold and started explicitly, so _login reads the text fields
                // only once the task actually runs.
                var clientInfoTask = new Task<ClientInformation>(_login);
                clientInfoTask.Start();
                
                // OnlyOnRanToCompletion and OnlyOnFaulted make exactly one of the two
                // continuations run; the other is cancelled.
                var loggedIn = clientInfoTask.ContinueWith((a) =>
                {
                    ClientInformation clientInfo = a.Result;
                    AppInformation.ClientInformation = clientInfo;
                    AppInformation.Token = clientInfo.TokenInformation.Token;
                    AppInformation.Language = clientInfo.Language;
                    Log.Debug(TAG, "Go to DashboardActivity");
                    var intent = new Intent(this, typeof(DashboardActivity));
                    // NewTask together with ClearTask replaces the task's existing activities, so
                    // pressing back on the dashboard does not return to this login screen.
                    intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
                    StartActivity(intent);
                }, TaskContinuationOptions.OnlyOnRanToCompletion);

                var failed = clientInfoTask.ContinueWith((a) =>
                    {
                        _error = a.Exception.GetBaseException().Message;
                        Log.Debug(TAG, "Loading Error:" + _error);
                        DismissProgressDialog();
                        AppInformation.LoginAttemps = AppInformation.LoginAttemps + 1;
                    }, TaskContinuationOptions.OnlyOnFaulted);

                // WhenAll finishes once both continuations have either run or been cancelled, so
                // this callback fires after success and failure alike and toasts only when the
                // failure branch left a message.
                Task.WhenAll(loggedIn, failed).GetAwaiter().OnCompleted(() =>
                {
                    if (_error != null)
                    {
                        ToastMessage(AppInformation.Translate(_error));
                        _error = null;
                    }
                });
            }
            catch (Exception ex)
            {
                // Only exceptions thrown while setting up the tasks reach here; a failing login is
                // handled by the faulted continuation instead.
                Log.Debug(TAG, "Error: " + ex.Message);
            }
        }
        
        public override void OnBackPressed()
        {
            // The whole task moves to the background rather than this activity finishing, so back
            // never closes the login screen.
            this.MoveTaskToBack(true);
        }

        private ClientInformation _login()
        {
            ClientManager clientManager = new ClientManager();

            // Any exception thrown by Login faults the task and is routed to the failure
            // continuation.
            return clientManager.Login(_usernameText.Text, _passwordText.Text, AppInformation.Version);
        }
    }
}
