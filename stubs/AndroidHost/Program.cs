// Stand-in for the device's launcher and touch screen: starts MyCustomers on the Android stand-in, at the
// activity marked MainLauncher or the one named as the first argument, then plays the user's commands read
// from standard input, one a line, printing the screen after each (the README lists the commands).
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Content;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using MyCustomers;

namespace AndroidHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Start(args.FirstOrDefault());
            Console.Write(Screen());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try
                {
                    Execute(line);
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                }
                Console.Write(Screen());
            }
            return 0;
        }

        /// <summary>
        /// Starts the activity of that name, or the MainLauncher one, as the launcher does.
        /// </summary>
        public static void Start(string name)
        {
            Device.Init(typeof(Resource));
            // Unlike a device launcher, which offers only activities whose manifest declares the
            // MAIN and LAUNCHER intent filter, this one can start any type in the app's assembly
            // by its short or full name. With no name, it takes the first type found whose
            // ActivityAttribute sets MainLauncher. First throws when no type matches.
            var activity = typeof(Resource).Assembly.GetTypes().First(t => name == null
                ? t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true
                : t.Name == name || t.FullName == name);
            Device.Run(() => Device.Start(new Intent(null, activity)));
        }

        /// <summary>
        /// Plays one command of the user's on the top activity.
        /// </summary>
        public static void Execute(string line)
        {
            var words = line.Split(' ', 3);
            var activity = Device.Top;
            View view() => activity.FindViewById<View>(Device.Id("id/" + words[1]));
            Device.Run(() =>
            {
                switch (words[0])
                {
                    case "type":
                        Device.KeyboardShown = true;
                        ((TextView)view()).Text = words.Length > 2 ? words[2] : "";
                        break;
                    case "click": view().PerformClick(); break;
                    case "blur": view().ClearFocus(); break;
                    case "item": ((ListView)view()).PerformItemClick(null, int.Parse(words[2]), 0); break;
                    case "row":
                        var list = (ListView)view();
                        var cell = words[2].Split(' ');
                        list.Adapter.GetView(int.Parse(cell[0]), null, list).FindViewById<View>(Device.Id("id/" + cell[1])).PerformClick();
                        break;
                    case "nav":
                        var navigation = activity.ContentView.All().OfType<NavigationView>().First();
                        var menu = navigation.Menu;
                        var item = Enumerable.Range(0, menu.Size()).Select(menu.GetItem).First(i => i.ItemId == int.Parse(words[1]));
                        navigation.Listener.OnNavigationItemSelected(item);
                        break;
                    case "up": activity.OnOptionsItemSelected(new MenuItem(Android.Resource.Id.Home, "")); break;
                    case "back": activity.OnBackPressed(); break;
                    default: throw new ArgumentException("unknown command: " + line);
                }
            });
        }

        /// <summary>
        /// What the screen shows; the toasts are those shown since the last time.
        /// </summary>
        public static string Screen()
        {
            var screen = new StringBuilder();
            var activity = Device.Top;
            if (activity == null)
                return "(no activity: the app is closed)\n";
            screen.AppendLine($"== {activity.GetType().Name} \"{activity.Title}\"{(Device.InBackground ? " (in the background)" : "")}");
            if ((activity as AppCompatActivity)?.SupportActionBar.DisplayHomeAsUp == true)
                screen.AppendLine("up button");
            foreach (var view in activity.ContentView?.All() ?? Enumerable.Empty<View>())
            {
                var text = view as TextView;
                if (view.Id == -1 && string.IsNullOrEmpty(text?.Text))
                    continue;
                screen.Append($"{(view.Id == -1 ? "-" : Device.Name(view.Id))} {view.GetType().Name}");
                if (text != null)
                    screen.Append($" \"{text.Text}\"{(text.Hint != null ? $" hint \"{text.Hint}\"" : "")}{(text.TextColor is int color ? $" color #{color:X8}" : "")}");
                if (view.Visibility != ViewStates.Visible)
                    screen.Append(" " + view.Visibility.ToString().ToLower());
                if (view is DrawerLayout drawer)
                    screen.Append(drawer.IsOpen ? " open" : " closed");
                if (view is WebView web)
                    screen.Append(" url " + web.Url);
                screen.AppendLine();
                if (view is NavigationView navigation)
                    for (int i = 0; i < navigation.Menu.Size(); i++)
                        screen.AppendLine($"  item {navigation.Menu.GetItem(i).ItemId} \"{navigation.Menu.GetItem(i).Title}\"");
                if (view is ListView list && list.Adapter != null)
                    for (int i = 0; i < list.Adapter.Count; i++)
                        screen.AppendLine($"  [{i}] " + string.Join(" | ", list.Adapter.GetView(i, null, list).All().OfType<TextView>().Select(t => t.Text)));
            }
            foreach (var toast in Device.Toasts)
                screen.AppendLine($"toast \"{toast}\"");
            Device.Toasts.Clear();
            foreach (var dialog in Device.Dialogs.Where(d => d.Context == activity))
                screen.AppendLine($"progress dialog \"{dialog.Message}\"");
            if (Device.KeyboardShown)
                screen.AppendLine("keyboard shown");
            return screen.ToString();
        }
    }
}
