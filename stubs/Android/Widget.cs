// Stand-in for Mono.Android's Android.Widget and Android.Webkit: only the members that MyCustomers and its
// host call; see Device.cs.
using System;
using Android.App;
using Android.Content;
using Android.Text;
using Android.Views;

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public class TextView : View
    {
        private string _text = "";

        public string Hint { get; set; }
        public int? TextColor { get; private set; }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public string Text
        {
            get => _text;
            set
            {
                _text = value ?? "";
                TextChanged?.Invoke(this, new TextChangedEventArgs());
            }
        }

        public void SetTextColor(int color) => TextColor = color;
    }

    public class EditText : TextView { }

    public class Button : TextView { }

    public class ImageButton : View { }

    public class LinearLayout : ViewGroup { }

    public class AdapterView : ViewGroup
    {
        public event EventHandler<ItemClickEventArgs> ItemClick;

        public bool PerformItemClick(View view, int position, long id)
        {
            // The view and id arguments are dropped, whereas Android passes them on to the item
            // click handler.
            ItemClick?.Invoke(this, new ItemClickEventArgs(position));
            return ItemClick != null;
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(int position) => Position = position;

            public int Position { get; }
        }
    }

    public class AbsListView : AdapterView
    {
        public class ScrollEventArgs : EventArgs { }
    }

    public class ListView : AbsListView
    {
        public BaseAdapter Adapter { get; set; }
    }

    public abstract class BaseAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
    }

    public class Toast
    {
        private string _text;

        /// <summary>
        /// The context and duration are ignored here.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { _text = text };

        /// <summary>
        /// Only adds the text to Device.Toasts, and nothing is displayed.
        /// </summary>
        public void Show() => Device.Toasts.Add(_text);
    }
}

namespace Android.Webkit
{
    public class WebView : View
    {
        public string Url { get; private set; }

        /// <summary>
        /// Only stores the URL, whereas Android's WebView loads the page.
        /// </summary>
        public void LoadUrl(string url) => Url = url;
    }
}
