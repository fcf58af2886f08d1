namespace Quavitix.Lib
{
    using System.Windows.Forms;

    /// <summary>
    /// The base of every item that a QuavitixListView shows.
    /// </summary>
    public abstract class QuavitixListViewable
    {
        private ListViewItem row;

        /// <summary>
        /// The row that the list shows for this item: the same row each time, with its cells
        /// brought up to date.
        /// </summary>
        public ListViewItem ToListViewItem()
        {
            string[] cells = GetListViewCells();
            if (row == null)
            {
                row = new ListViewItem(cells);
                row.Tag = this;
            }
            else
            {
                for (int i = 0; i < cells.Length; i++)
                    row.SubItems[i].Text = cells[i];
            }
            return row;
        }

        /// <summary>The texts of the row's cells, one a column.</summary>
        protected abstract string[] GetListViewCells();
    }
}
