// Stand-in for the Android support libraries v4, v7 and design: only the members that MyCustomers and its
// host call; see Device.cs.
using Android.App;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Views;

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Activity
    {
        public ActionBar SupportActionBar { get; } = new ActionBar();

        /// <summary>
        /// Ignores the toolbar; the real method makes it the action bar.
        /// </summary>
        public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar) { }
    }

    public class ActionBar
    {
        public bool DisplayHomeAsUp { get; private set; }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => DisplayHomeAsUp = showHomeAsUp;

        public void SetHomeButtonEnabled(bool enabled) { }
    }

    public class ActionBarDrawerToggle
    {
        private readonly DrawerLayout _drawerLayout;

        public ActionBarDrawerToggle(Activity activity, DrawerLayout drawerLayout, int openDrawerContentDescRes, int closeDrawerContentDescRes)
        {
            _drawerLayout = drawerLayout;
        }

        public void SyncState() { }

        /// <summary>
        /// The home/up item opens the drawer, or closes it when open.
        /// </summary>
        public bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId != Android.Resource.Id.Home)
                return false;
            if (_drawerLayout.IsOpen)
                _drawerLayout.CloseDrawer(GravityCompat.Start);
            else
                _drawerLayout.OpenDrawer(GravityCompat.Start);
            return true;
        }
    }
}

namespace Android.Support.V7.Widget
{
    public class Toolbar : ViewGroup { }
}

namespace Android.Support.V4.View
{
    public static class GravityCompat
    {
        public const int Start = 8388611;
    }
}

namespace Android.Support.V4.Widget
{
    public class DrawerLayout : ViewGroup
    {
        public bool IsOpen { get; private set; }

        public void OpenDrawer(int gravity) => IsOpen = true;

        public void CloseDrawer(int gravity) => IsOpen = false;

        /// <summary>
        /// Drops the listener, which the real DrawerLayout calls on open and close.
        /// </summary>
        public void SetDrawerListener(object listener) { }
    }
}

namespace Android.Support.Design.Widget
{
    public class NavigationView : ViewGroup
    {
        public IMenu Menu { get; } = new MenuBuilder();
        public IOnNavigationItemSelectedListener Listener { get; private set; }

        public void SetNavigationItemSelectedListener(IOnNavigationItemSelectedListener listener) => Listener = listener;

        public Android.Views.View GetHeaderView(int index) => System.Linq.Enumerable.ElementAt(Children, index);

        public interface IOnNavigationItemSelectedListener
        {
            bool OnNavigationItemSelected(IMenuItem item);
        }
    }
}
