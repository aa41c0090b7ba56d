using Android.App;
using Android.OS;
using Android.Util;
using Android.Webkit;
using MyCustomers.Core.Base;

namespace MyCustomers
{
    /// <summary>
    /// Shows the page of a menu option or a recharge: the "title" extra as title, the "url" extra in a web view.
    /// </summary>
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme")]
    public class ExternalActivity : ActivityBase
    {
        private readonly string TAG = "ExternalActivity";

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.activity_external);
            Title = Intent.GetStringExtra("title");
            Log.Debug(TAG, "Load: " + Intent.GetStringExtra("url"));
            FindViewById<WebView>(Resource.Id.webView).LoadUrl(Intent.GetStringExtra("url"));
        }
    }
}
