/*
 * Hosts a screen with a support toolbar and a navigation drawer that opens from the start edge.
 * OnCreate inflates the layout, installs the toolbar as the action bar and links an
 * ActionBarDrawerToggle to the drawer, so both the home icon and an on-screen button open the
 * menu.
 */
using Android.App;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using System;
using Android.Support.V7.Widget;

using Android.Support.V4.Widget;
using Xamarin.Essentials;

namespace MyCustomers
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme.NoActionBar")]
    public class MainActivity : AppCompatActivity
    {
        private Android.Support.V7.Widget.Toolbar mToolBar;
        private DrawerLayout _drawerLayout;
        private ActionBarDrawerToggle _actionBarDrawerToggle;
        private ListView _leftMenu;

        private readonly string TAG = "MainActivity";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Xamarin.Essentials is initialised before the layout so its APIs can use this
            // activity.
            Platform.Init(this, savedInstanceState);

            SetContentView(Resource.Layout.activity_main);

            mToolBar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolBar);
            _drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawerLayout);
            _leftMenu = FindViewById<ListView>(Resource.Id.leftMenu);

            SetSupportActionBar(mToolBar);
            _actionBarDrawerToggle = new ActionBarDrawerToggle(this, _drawerLayout, Resource.String.MenuOpenText, Resource.String.MenuCloseText);

            // Registering the toggle as the drawer listener keeps its icon in step as the drawer
            // slides.
            _drawerLayout.SetDrawerListener(_actionBarDrawerToggle);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);

            // Aligns the toggle icon with the drawer's current open or closed state once setup is
            // done.
            _actionBarDrawerToggle.SyncState();

            _buttonOpen = FindViewById<Button>(Resource.Id.buttonOpen);
            _buttonOpen.Click += OpenDrawerClick;
        }

        Button _buttonOpen;

        private void OpenDrawerClick(object sender, EventArgs e)
        {
            Android.Util.Log.Debug(TAG, "OPEN DRAWER");

            _drawerLayout.OpenDrawer((int)GravityFlags.Start);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The toggle gets first look at the item and opens or closes the drawer for the home
            // button, but its result is ignored and the base call always decides the return value.
            _actionBarDrawerToggle.OnOptionsItemSelected(item);

            return base.OnOptionsItemSelected(item);
        }
    }
}
