using System;
using System.Collections;
using System.Windows.Forms;

namespace SelviBex.Services.Controls
{
    /// <summary>
    /// Sorts a ListView by the clicked column: ascending first, descending on a second click of
    /// the same column. Numbers and dates compare by value, other text case-insensitively.
    /// </summary>
    public class ListViewSorter : IComparer
    {
        private readonly int mColumn;
        private readonly SortOrder mOrder;

        private ListViewSorter(int column, SortOrder order)
        {
            mColumn = column;
            mOrder = order;
        }

        public static void SortListView(ListView lv, ColumnClickEventArgs e)
        {
            ListViewSorter last = lv.ListViewItemSorter as ListViewSorter;
            // Descending only on a second click of the same column that is now ascending. Any
            // other click starts ascending.
            SortOrder order = last != null && last.mColumn == e.Column && last.mOrder == SortOrder.Ascending
                ? SortOrder.Descending : SortOrder.Ascending;
            // Column and order are readonly, so each click makes a new sorter.
            lv.ListViewItemSorter = new ListViewSorter(e.Column, order);
            lv.Sort();
        }

        public int Compare(object x, object y)
        {
            string a = Text(x), b = Text(y);
            double da, db;
            DateTime ta, tb;
            // Numbers win over dates, and dates over text. Both cells must parse, so "10" against
            // "abc" compares as text. Parsing uses the current culture.
            int result = double.TryParse(a, out da) && double.TryParse(b, out db) ? da.CompareTo(db)
                : DateTime.TryParse(a, out ta) && DateTime.TryParse(b, out tb) ? ta.CompareTo(tb)
                : string.Compare(a, b, StringComparison.CurrentCultureIgnoreCase);
            return mOrder == SortOrder.Descending ? -result : result;
        }

        private string Text(object item)
        {
            ListViewItem li = (ListViewItem)item;
            // A row with fewer subitems than the column sorts as empty text.
            return mColumn < li.SubItems.Count ? li.SubItems[mColumn].Text : string.Empty;
        }
    }
}
