using Android.App;
using Android.Content;
using Android.Support.V7.App;
using Android.Widget;

namespace MyCustomers.Core.Base
{
    /// <summary>
    /// What the app's activities share: the progress dialog, toasts and the signed-in client.
    /// </summary>
    public class ActivityBase : AppCompatActivity
    {
        private ProgressDialog _progressDialog;

        protected string Token { get { return AppInformation.Token; } }

        /// <summary>
        /// This needs a signed-in client: while ClientInformation is null, reading it throws.
        /// </summary>
        protected int ContactId { get { return AppInformation.ClientInformation.ContactIdHTK; } }

        public void ShowProgressDialog(Context context, string message)
        {
            // Only the latest dialog is kept. If a second one is shown before the first is
            // dismissed, the first has no reference left.
            _progressDialog = ProgressDialog.Show(context, "", message);
        }

        public void DismissProgressDialog()
        {
            // Nothing happens when no dialog has been shown.
            _progressDialog?.Dismiss();
        }

        public void ToastMessage(string text)
        {
            Toast.MakeText(this, text, ToastLength.Short).Show();
        }
    }
}
