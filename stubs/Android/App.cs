// Stand-in for Mono.Android's Android.App, Android.Content, Android.OS and Android.Util, Java.Lang and
// Xamarin.Essentials: only the members that MyCustomers and its host call; see Device.cs.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label;
        public string Theme;
        public ScreenOrientation ScreenOrientation;
        public bool MainLauncher;
    }

    public class Activity : Android.Content.Context
    {
        public Android.Content.Intent Intent { get; internal set; }
        public string Title { get; set; }
        public View ContentView { get; private set; }
        public IMenu OptionsMenu { get; } = new MenuBuilder();
        public LayoutInflater LayoutInflater { get; } = new LayoutInflater();
        public MenuInflater MenuInflater { get; } = new MenuInflater();

        protected internal virtual void OnCreate(Bundle savedInstanceState) { }

        protected internal virtual void OnResume() { }

        /// <summary>
        /// Returns false in this stub, whereas Android's Activity.onCreateOptionsMenu returns true
        /// by default.
        /// </summary>
        public virtual bool OnCreateOptionsMenu(IMenu menu) => false;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public virtual void OnBackPressed() => Finish();

        public void SetContentView(int layoutResID) => ContentView = Device.Inflate(layoutResID);

        public T FindViewById<T>(int id) where T : View => ContentView?.FindViewById<T>(id);

        public void StartActivity(Android.Content.Intent intent) => Device.Post(() => Device.Start(intent));

        public void Finish() => Device.Finish(this);

        public bool MoveTaskToBack(bool nonRoot) => Device.InBackground = true;
    }

    public class ProgressDialog
    {
        public Android.Content.Context Context { get; private set; }
        public string Message { get; private set; }

        public static ProgressDialog Show(Android.Content.Context context, string title, string message)
        {
            var dialog = new ProgressDialog { Context = context, Message = message };
            Device.Dialogs.Add(dialog);
            return dialog;
        }

        public void Dismiss() => Device.Dialogs.Remove(this);
    }
}

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000, ClearTask = 0x8000 }

    public class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";

        public Resources Resources { get; } = new Resources();

        /// <summary>
        /// This stub returns null for any name other than "input_method", whereas Android returns
        /// the system service registered under that name.
        /// </summary>
        public object GetSystemService(string name) => name == InputMethodService ? new InputMethodManager() : null;
    }

    public class Intent
    {
        private readonly Dictionary<string, string> _extras = new Dictionary<string, string>();

        /// <summary>
        /// The package context is ignored here, whereas Android uses it to build the intent's
        /// component.
        /// </summary>
        public Intent(Context packageContext, Type type) => Component = type;

        public Type Component { get; }
        public ActivityFlags Flags { get; private set; }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            _extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name) => _extras.TryGetValue(name, out string value) ? value : null;
    }
}

namespace Android
{
    public static class Resource
    {
        public static class Id
        {
            public const int Home = 16908332;
        }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Unspecified = -1, Portrait = 1 }
}

namespace Android.Content.Res
{
    public class Resources
    {
        public int GetColor(int id) => Device.Color(id);
    }
}

namespace Android.OS
{
    public class Bundle { }
}

namespace Android.Util
{
    public static class Log
    {
        /// <summary>
        /// Writes to standard error and always returns 0, whereas Android's Log.d returns the
        /// number of bytes it wrote.
        /// </summary>
        public static int Debug(string tag, string msg)
        {
            Console.Error.WriteLine($"D/{tag}: {msg}");
            return 0;
        }
    }
}

namespace Java.Lang
{
    public class Object { }
}

namespace Xamarin.Essentials
{
    public static class Platform
    {
        /// <summary>
        /// The body is empty here, whereas Xamarin.Essentials records the activity for its later
        /// calls.
        /// </summary>
        public static void Init(Activity activity, Bundle bundle) { }
    }
}
