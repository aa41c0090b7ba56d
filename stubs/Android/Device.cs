// Stand-in for the Android device that runs the app: one UI thread, the activity back stack, the app's
// resources read from its Resources folder, and the toasts, progress dialogs and keyboard it shows.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public static class Device
    {
        public static readonly List<Activity> Stack = new List<Activity>();
        public static readonly List<string> Toasts = new List<string>();
        public static readonly List<ProgressDialog> Dialogs = new List<ProgressDialog>();
        public static bool InBackground;
        public static bool KeyboardShown;

        private static readonly UiThread _ui = new UiThread();
        private static readonly Dictionary<string, int> _ids = new Dictionary<string, int>();
        private static readonly Dictionary<int, string> _names = new Dictionary<int, string>();
        private static readonly Dictionary<string, string> _values = new Dictionary<string, string>();
        private static string _dir;
        private static Exception _crash;

        public static Activity Top => Stack.LastOrDefault();

        /// <summary>
        /// Reads the app's Resource class, and the values in the Resources folder beside the program.
        /// </summary>
        public static void Init(Type resource)
        {
            _dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            foreach (var kind in resource.GetNestedTypes())
                foreach (var field in kind.GetFields())
                {
                    _ids[kind.Name.ToLower() + "/" + field.Name] = (int)field.GetValue(null);
                    _names[(int)field.GetValue(null)] = field.Name;
                }
            foreach (var file in Directory.GetFiles(Path.Combine(_dir, "values")))
                foreach (var element in XElement.Load(file).Elements())
                    _values[element.Name.LocalName + "/" + (string)element.Attribute("name")] = element.Value;
        }

        /// <summary>
        /// The number of a resource reference such as @+id/name or id/name.
        /// </summary>
        public static int Id(string reference) => _ids[reference.TrimStart('@', '+')];

        /// <summary>
        /// The text itself, or the value of a reference such as @string/name.
        /// </summary>
        public static string Value(string text) => text != null && text.StartsWith("@") ? _values[text.Substring(1)] : text;

        public static string Name(int id) => _names[id];

        internal static int Color(int id) => (int)Convert.ToUInt32(_values["color/" + _names[id]].TrimStart('#'), 16);

        internal static XElement Load(string folder, int id) => XElement.Load(Path.Combine(_dir, folder, _names[id] + ".xml"));

        /// <summary>
        /// Builds the views that a layout declares.
        /// </summary>
        internal static View Inflate(int layout) => _build(Load("layout", layout));

        private static View _build(XElement element)
        {
            var type = typeof(View).Assembly.GetTypes().First(t => t.Name == element.Name.LocalName.Split('.').Last());
            var view = (View)Activator.CreateInstance(type);
            foreach (var attribute in element.Attributes())
                switch (attribute.Name.LocalName)
                {
                    case "id": view.Id = Id(attribute.Value); break;
                    case "text": ((TextView)view).Text = Value(attribute.Value); break;
                    case "hint": ((TextView)view).Hint = Value(attribute.Value); break;
                    case "visibility": view.Visibility = Enum.Parse<ViewStates>(attribute.Value, true); break;
                    case "headerLayout": ((ViewGroup)view).AddView(Inflate(Id(attribute.Value))); break;
                }
            foreach (var child in element.Elements())
                ((ViewGroup)view).AddView(_build(child));
            return view;
        }

        /// <summary>
        /// Queues work on the UI thread; an exception it throws is the app's crash.
        /// </summary>
        public static void Post(Action action) => new Task(() =>
        {
            try { action(); }
            catch (Exception e) { _crash = _crash ?? e; }
        }).Start(_ui);

        /// <summary>
        /// Runs an event on the UI thread with all that it queues, to the end; rethrows a crash.
        /// </summary>
        public static void Run(Action action)
        {
            Post(action);
            _ui.Pump();
            var crash = _crash;
            _crash = null;
            if (crash != null)
                ExceptionDispatchInfo.Throw(crash);
        }

        /// <summary>
        /// Creates the activity an intent names, puts it on the back stack and takes it through its start.
        /// </summary>
        public static void Start(Intent intent)
        {
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            if (intent.Flags.HasFlag(ActivityFlags.ClearTask))
                Stack.Clear();
            Stack.Add(activity);
            InBackground = KeyboardShown = false;
            activity.Intent = intent;
            activity.Title = Value(intent.Component.GetCustomAttribute<ActivityAttribute>()?.Label);
            activity.OnCreate(null);
            activity.OnResume();
            activity.OnCreateOptionsMenu(activity.OptionsMenu);
        }

        internal static void Finish(Activity activity)
        {
            bool wasTop = activity == Top;
            Stack.Remove(activity);
            if (wasTop && Top != null)
                Top.OnResume();
        }

        private class UiThread : TaskScheduler
        {
            private readonly ConcurrentQueue<Task> _tasks = new ConcurrentQueue<Task>();

            protected override void QueueTask(Task task) => _tasks.Enqueue(task);

            protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued) => false;

            protected override IEnumerable<Task> GetScheduledTasks() => _tasks.ToArray();

            /// <summary>
            /// Runs the queued tasks in order until none is left, with no SynchronizationContext (a test
            /// runner's own would take the activities' awaiter callbacks off this thread).
            /// </summary>
            public void Pump()
            {
                var context = SynchronizationContext.Current;
                SynchronizationContext.SetSynchronizationContext(null);
                while (_tasks.TryDequeue(out Task task))
                    TryExecuteTask(task);
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }
    }
}
