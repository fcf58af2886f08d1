/*
 * Wraps a ListView so that each row carries a QuavitixListViewable in its Tag, and exposes the
 * list's settings and selection in terms of those items. Adds and removals go through
 * OnItemsChanged, which updates the grey placeholder label and raises ItemsChanged. Removals also
 * pass through RemoveRows, which makes sure SelectedIndexChanged still fires when selected rows
 * vanish. A column header click updates the comparer, re-adds every row in sorted order and
 * restores the old selection.
 */
namespace Quavitix.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Quavitix.Lib;

    /// <summary>
    /// A details-view list of QuavitixListViewable items, sorted by its Comparer when a column
    /// header is clicked.
    /// </summary>
    public class QuavitixListView : UserControl
    {
        public delegate void ItemsChangedEventHandler(object sender, EventArgs e);
        public event ItemsChangedEventHandler ItemsChanged;
        public event EventHandler SelectedIndexChanged;

        /// <summary>
        /// The inner list, which fills the whole control.
        /// </summary>
        protected ListView lvMain;
        /// <summary>
        /// Placeholder text drawn over the empty list.
        /// </summary>
        private Label lNoItemText;
        private QuavitixListViewItemComparer comparer;
        private bool showNoItemText;
        /// <summary>
        /// Column indexes as ColumnHeader.Index gives them, which is also what ColumnClick reports.
        /// </summary>
        private readonly List<int> doNotSortColumns = new List<int>();
        /// <summary>
        /// Set by the inner list's SelectedIndexChanged handler; RemoveRows clears it and reads it
        /// back.
        /// </summary>
        private bool selectionChangeRaised;

        public QuavitixListView()
        {
            lvMain = new ListView();
            lvMain.Dock = DockStyle.Fill;
            lvMain.View = View.Details;
            lvMain.FullRowSelect = true;
            // Re-raised with this control as sender, and the flag is noted for RemoveRows.
            lvMain.SelectedIndexChanged += delegate(object sender, EventArgs e) { selectionChangeRaised = true; if (SelectedIndexChanged != null) SelectedIndexChanged(this, e); };
            // Key and double-click events are routed to this control's own handlers, since the
            // docked list receives the input.
            lvMain.KeyDown += delegate(object sender, KeyEventArgs e) { OnKeyDown(e); };
            lvMain.DoubleClick += delegate(object sender, EventArgs e) { OnDoubleClick(e); };
            lvMain.ColumnClick += lvMain_ColumnClick;
            lNoItemText = new Label();
            lNoItemText.AutoSize = true;
            lNoItemText.Location = new Point(8, 28);
            lNoItemText.ForeColor = SystemColors.ControlDark;
            // Matches the list so the label blends in; the BackColor setter keeps the two in step.
            lNoItemText.BackColor = lvMain.BackColor;
            lNoItemText.Visible = false;
            Controls.Add(lvMain);
            Controls.Add(lNoItemText);
            // Added after the docked list and then brought to the front, so it is drawn above it.
            lNoItemText.BringToFront();
        }

        public ListView.ColumnHeaderCollection Columns
        {
            get { return lvMain.Columns; }
        }

        /// <summary>The items in display order.</summary>
        public QuavitixListViewable[] Items
        {
            get { return ToItems(lvMain.Items); }
        }

        public int Count
        {
            get { return lvMain.Items.Count; }
        }

        public QuavitixListViewable[] SelectedItems
        {
            get { return ToItems(lvMain.SelectedItems); }
        }

        /// <summary>The first selected item, or null; setting it selects that item alone.</summary>
        public QuavitixListViewable SelectedItem
        {
            // Null when nothing is selected; the item comes from the row's Tag.
            get { return lvMain.SelectedItems.Count > 0 ? (QuavitixListViewable)lvMain.SelectedItems[0].Tag : null; }
            set
            {
                lvMain.SelectedItems.Clear();
                // The selection is cleared first, so the item ends up selected alone; null just
                // clears it.
                if (value != null) value.ToListViewItem().Selected = true;
            }
        }

        public int SelectedIndex
        {
            // -1 when nothing is selected.
            get { return lvMain.SelectedIndices.Count > 0 ? lvMain.SelectedIndices[0] : -1; }
        }

        public ListView.SelectedIndexCollection SelectedIndices
        {
            get { return lvMain.SelectedIndices; }
        }

        public QuavitixListViewItemComparer Comparer
        {
            get { return comparer; }
            set { comparer = value; }
        }

        public string NoItemText
        {
            get { return lNoItemText.Text; }
            set { lNoItemText.Text = value; }
        }

        public bool ShowNoItemText
        {
            get { return showNoItemText; }
            // Visibility is re-evaluated at once instead of waiting for the next change to the
            // items.
            set { showNoItemText = value; DoNoItemText(); }
        }

        public bool AllowColumnReorder
        {
            get { return lvMain.AllowColumnReorder; }
            set { lvMain.AllowColumnReorder = value; }
        }

        public bool CheckBoxes
        {
            get { return lvMain.CheckBoxes; }
            set { lvMain.CheckBoxes = value; }
        }

        public bool HideSelection
        {
            get { return lvMain.HideSelection; }
            set { lvMain.HideSelection = value; }
        }

        public bool MultiSelect
        {
            get { return lvMain.MultiSelect; }
            set { lvMain.MultiSelect = value; }
        }

        /// <summary>
        /// Hides the UserControl property so the border is drawn by the inner list.
        /// </summary>
        public new BorderStyle BorderStyle
        {
            get { return lvMain.BorderStyle; }
            set { lvMain.BorderStyle = value; }
        }

        /// <summary>The list takes the color too; a transparent one leaves it the window color.</summary>
        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;
                // Only a fully opaque color is passed on: Color.Transparent has alpha 0, so the
                // list gets SystemColors.Window instead.
                lvMain.BackColor = value.A == 255 ? value : SystemColors.Window;
                lNoItemText.BackColor = lvMain.BackColor;
            }
        }

        public override ContextMenuStrip ContextMenuStrip
        {
            get { return base.ContextMenuStrip; }
            set
            {
                base.ContextMenuStrip = value;
                // The list covers the whole control, so right-clicks land on it and it needs the
                // menu too.
                lvMain.ContextMenuStrip = value;
            }
        }

        public bool AllowItemDeletion { get; set; }
        public bool AllowItemReorder { get; set; }
        public bool CheckedStrikeout { get; set; }

        public void Add(QuavitixListViewable item)
        {
            lvMain.Items.Add(item.ToListViewItem());
            OnItemsChanged();
        }

        public void Add(QuavitixListViewable item, int index)
        {
            lvMain.Items.Insert(index, item.ToListViewItem());
            OnItemsChanged();
        }

        public void AddRange(QuavitixListViewable[] items)
        {
            foreach (QuavitixListViewable item in items)
                lvMain.Items.Add(item.ToListViewItem());
            // ItemsChanged is raised once for the whole batch, not once per row.
            OnItemsChanged();
        }

        public void Remove(QuavitixListViewable item)
        {
            // The row is found through the item's ToListViewItem.
            RemoveRows(delegate { lvMain.Items.Remove(item.ToListViewItem()); });
        }

        public void Clear()
        {
            RemoveRows(lvMain.Items.Clear);
        }

        public void DeleteSelected()
        {
            RemoveRows(delegate
            {
                // SelectedItems is a copied array, so removing rows does not disturb this loop.
                foreach (QuavitixListViewable item in SelectedItems)
                    lvMain.Items.Remove(item.ToListViewItem());
            });
        }

        /// <summary>
        /// Removing selected rows may raise no SelectedIndexChanged (Mono's ListView raises none),
        /// so it is raised here when the selection shrank without it.
        /// </summary>
        private void RemoveRows(Action remove)
        {
            // Example: with 2 rows selected and both deleted, the count drops from 2 to 0; if the
            // list raised nothing, the flag is still false and the event is raised once here.
            int selected = lvMain.SelectedIndices.Count;
            selectionChangeRaised = false;
            remove();
            if (lvMain.SelectedIndices.Count < selected && !selectionChangeRaised && SelectedIndexChanged != null)
                SelectedIndexChanged(this, EventArgs.Empty);
            // Runs even when nothing was removed.
            OnItemsChanged();
        }

        public void SelectAll()
        {
            foreach (ListViewItem row in lvMain.Items)
                row.Selected = true;
        }

        /// <summary>A click on this column's header leaves the order as it is.</summary>
        public void AddToDoNotSortColumns(ColumnHeader column)
        {
            doNotSortColumns.Add(column.Index);
        }

        private void lvMain_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Without a comparer, or on an excluded column, a header click leaves the order
            // unchanged.
            if (comparer == null || doNotSortColumns.Contains(e.Column)) return;
            // Must run before the sort, which reads the comparer's column and direction.
            comparer.ColumnClicked(e.Column);
            // Both arrays are taken before Clear, which drops the rows and their selection.
            QuavitixListViewable[] items = Items;
            QuavitixListViewable[] selected = SelectedItems;
            Array.Sort(items, comparer);
            // Suppresses redraws while every row is removed and re-added.
            lvMain.BeginUpdate();
            lvMain.Items.Clear();
            foreach (QuavitixListViewable item in items)
                lvMain.Items.Add(item.ToListViewItem());
            // The previous selection is reapplied to the re-added rows.
            foreach (QuavitixListViewable item in selected)
                item.ToListViewItem().Selected = true;
            lvMain.EndUpdate();
        }

        private void OnItemsChanged()
        {
            DoNoItemText();
            if (ItemsChanged != null) ItemsChanged(this, EventArgs.Empty);
        }

        private void DoNoItemText()
        {
            // Shown only when enabled and the list holds no rows.
            lNoItemText.Visible = showNoItemText && lvMain.Items.Count == 0;
        }

        private static QuavitixListViewable[] ToItems(System.Collections.IEnumerable rows)
        {
            List<QuavitixListViewable> items = new List<QuavitixListViewable>();
            // Rows are read in collection order, so Items follows display order.
            foreach (ListViewItem row in rows)
                items.Add((QuavitixListViewable)row.Tag);
            return items.ToArray();
        }
    }
}
