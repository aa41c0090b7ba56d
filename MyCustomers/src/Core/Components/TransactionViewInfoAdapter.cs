using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;

namespace MyCustomers.Core.Components
{
    /// <summary>
    /// The dashboard's rows of last transactions.
    /// </summary>
    public class TransactionViewInfoAdapter : BaseAdapter<TransactionViewInfo>
    {
        private readonly Activity _context;
        private readonly List<TransactionViewInfo> _items;

        public TransactionViewInfoAdapter(Activity context, List<TransactionViewInfo> items)
        {
            _context = context;
            _items = items;
        }

        public override TransactionViewInfo this[int position] { get { return _items[position]; } }

        public override int Count { get { return _items.Count; } }

        public override long GetItemId(int position)
        {
            // The row id is the transaction's id, not its position.
            return _items[position].TransactionId;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var transaction = _items[position];
            // Each call inflates a new row; convertView is ignored.
            var view = _context.LayoutInflater.Inflate(Resource.Layout.transaction_row, null);
            view.FindViewById<TextView>(Resource.Id.rowLabel).Text = transaction.Label;
            view.FindViewById<TextView>(Resource.Id.rowPhone).Text = transaction.Phone;
            // Amount uses the default double formatting of the current culture. For example, 12.5
            // shows "$12.5 USD" and 10 shows "$10 USD", with no fixed decimals.
            view.FindViewById<TextView>(Resource.Id.rowAmount).Text = "$" + transaction.Amount + " USD";
            view.FindViewById<TextView>(Resource.Id.rowOperator).Text = transaction.Operator;
            view.FindViewById<TextView>(Resource.Id.rowDate).Text = transaction.Date;
            return view;
        }
    }
}
