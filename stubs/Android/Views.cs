// Stand-in for Mono.Android's Android.Views, Android.Views.InputMethods and Android.Text: only the
// members that MyCustomers and its host call; see Device.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.App;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public enum GravityFlags { Start = 8388611 }

    public class View : Java.Lang.Object
    {
        public int Id { get; set; } = -1;
        public ViewStates Visibility { get; set; }
        /// <summary>
        /// Gives the view itself, whereas Android gives the window's binder token, or null while
        /// the view is detached.
        /// </summary>
        public object WindowToken => this;

        public event EventHandler Click;
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public virtual IEnumerable<View> Children => Enumerable.Empty<View>();

        /// <summary>
        /// This view and all the views inside it, depth first.
        /// </summary>
        public IEnumerable<View> All() => Children.SelectMany(child => child.All()).Prepend(this);

        public T FindViewById<T>(int id) where T : View => (T)All().FirstOrDefault(view => view.Id == id);

        public bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        /// <summary>
        /// Raises FocusChange with false even when the view had no focus, whereas Android's
        /// clearFocus does nothing in that case.
        /// </summary>
        public void ClearFocus() => FocusChange?.Invoke(this, new FocusChangeEventArgs(false));

        /// <summary>
        /// The body is empty here, whereas Android moves the view to the top of its parent's
        /// drawing order.
        /// </summary>
        public void BringToFront() { }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) => HasFocus = hasFocus;

            public bool HasFocus { get; }
        }
    }

    public class ViewGroup : View
    {
        private readonly List<View> _children = new List<View>();

        public override IEnumerable<View> Children => _children;

        public void AddView(View child) => _children.Add(child);
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        string Title { get; }
    }

    public interface IMenu
    {
        IMenuItem Add(int groupId, int itemId, int order, string title);
        void Clear();
        int Size();
        IMenuItem GetItem(int index);
    }

    public class MenuItem : IMenuItem
    {
        public MenuItem(int itemId, string title)
        {
            ItemId = itemId;
            Title = title;
        }

        public int ItemId { get; }
        public string Title { get; }
    }

    public class MenuBuilder : List<IMenuItem>, IMenu
    {
        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItem(itemId, title);
            Add(item);
            return item;
        }

        public int Size() => Count;

        public IMenuItem GetItem(int index) => this[index];
    }

    public class MenuInflater
    {
        public void Inflate(int menuRes, IMenu menu)
        {
            XNamespace android = "http://schemas.android.com/apk/res/android";
            foreach (var item in Device.Load("menu", menuRes).Elements("item"))
                menu.Add(0, Device.Id((string)item.Attribute(android + "id")), 0, Device.Value((string)item.Attribute(android + "title")));
        }
    }

    public class LayoutInflater
    {
        public View Inflate(int resource, ViewGroup root)
        {
            var view = Device.Inflate(resource);
            root?.AddView(view);
            return view;
        }
    }
}

namespace Android.Views.InputMethods
{
    public class InputMethodManager
    {
        public bool HideSoftInputFromWindow(object windowToken, int flags)
        {
            // Ignores both arguments and always returns true, whereas Android's method returns
            // whether the keyboard was actually hidden.
            Device.KeyboardShown = false;
            return true;
        }
    }
}

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs { }
}
