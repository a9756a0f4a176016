using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace devDept.CustomControls
{
    /// <summary>
    /// Orders ListView rows by the text of one column, comparing numbers as numbers. Rows that tie
    /// on that column are ordered by their cells from the first column on, so the order is fixed.
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        /// <summary>
        /// Index of the column to sort by
        /// </summary>
        public int SortColumn { get; set; }

        /// <summary>
        /// Ascending or descending order (None keeps the rows as added)
        /// </summary>
        public SortOrder Order { get; set; } = SortOrder.Ascending;

        public int Compare(object x, object y)
        {
            if (Order == SortOrder.None)
                return 0;

            var itemX = (ListViewItem)x;
            var itemY = (ListViewItem)y;

            int result = CompareCells(itemX, itemY, SortColumn);
            for (int i = 0; result == 0 && i < Math.Max(itemX.SubItems.Count, itemY.SubItems.Count); i++)
                result = CompareCells(itemX, itemY, i);

            return Order == SortOrder.Descending ? -result : result;
        }

        static int CompareCells(ListViewItem x, ListViewItem y, int column)
        {
            string textX = column < x.SubItems.Count ? x.SubItems[column].Text : "";
            string textY = column < y.SubItems.Count ? y.SubItems[column].Text : "";

            if (double.TryParse(textX, NumberStyles.Float, CultureInfo.InvariantCulture, out double numberX) &&
                double.TryParse(textY, NumberStyles.Float, CultureInfo.InvariantCulture, out double numberY))
                return numberX.CompareTo(numberY);

            return string.Compare(textX, textY, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
