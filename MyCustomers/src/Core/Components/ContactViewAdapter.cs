using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;

namespace MyCustomers.Core.Components
{
    /// <summary>
    /// The contact list's rows, each with a delete and a recharge button.
    /// </summary>
    public class ContactViewAdapter : BaseAdapter<ContactViewInfo>
    {
        private readonly Activity _context;
        private readonly List<ContactViewInfo> _items;

        public ContactViewAdapter(Activity context, List<ContactViewInfo> items)
        {
            _context = context;
            // The list is kept by reference, and the search passes a new filtered list instead of
            // changing this one.
            _items = items;
        }

        public override ContactViewInfo this[int position] { get { return _items[position]; } }

        public override int Count { get { return _items.Count; } }

        public override long GetItemId(int position)
        {
            return _items[position].Id;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var contact = _items[position];
            // convertView is not reused, so each call inflates a fresh row. The Click handlers
            // below therefore attach once per view and never stack.
            var view = _context.LayoutInflater.Inflate(Resource.Layout.contact_row, null);
            view.FindViewById<TextView>(Resource.Id.rowName).Text = contact.Name;
            // For example, Prefix "1" and Phone "5551234" show as "+1 5551234".
            view.FindViewById<TextView>(Resource.Id.rowPhone).Text = $"+{contact.Prefix} {contact.Phone}";
            view.FindViewById<TextView>(Resource.Id.rowProduct).Text = $"{contact.ProductName} ({contact.Country})";
            // The buttons act on ContactListActivity.Instance, not on _context.
            view.FindViewById<Button>(Resource.Id.btnDelete).Click += (sender, e) => ContactListActivity.Instance.DeleteContactList(contact);
            view.FindViewById<Button>(Resource.Id.btnRecharge).Click += (sender, e) => ContactListActivity.Instance.Recharge(contact.Id);
            return view;
        }
    }
}
