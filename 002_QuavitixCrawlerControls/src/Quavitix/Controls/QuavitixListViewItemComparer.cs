namespace Quavitix.Controls
{
    using System.Collections;

    /// <summary>
    /// Compares two items of a QuavitixListView by the sort column.
    /// </summary>
    public abstract class QuavitixListViewItemComparer : IComparer
    {
        protected int column;
        protected bool ascending;
        private bool sorted;

        public int SortColumn
        {
            get { return column; }
            set { column = value; }
        }

        /// <summary>
        /// A click on a column header: the same column again flips the order, another one sorts
        /// by it.
        /// </summary>
        internal void ColumnClicked(int clickedColumn)
        {
            if (sorted && clickedColumn == column)
            {
                ascending = !ascending;
            }
            else
            {
                column = clickedColumn;
                ascending = false;
                sorted = true;
            }
        }

        public abstract int Compare(object x, object y);
    }
}
