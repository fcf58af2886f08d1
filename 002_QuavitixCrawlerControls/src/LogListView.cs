/*
 * Shows log entries in a list inside a user control, with a context menu to clear, copy, select
 * all, save to a text file and open an entry's URL, and a forward text search for find commands.
 * Change events from the inner list are passed on to this control's subscribers. The search keeps
 * its position in one result object across calls. Repeated finds walk down from the selection,
 * report a wrap when they started partway down, and fail once they come back to where they began.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using Quavitix.Lib;

namespace Quavitix.Crawler.Controls
{
    public class LogListView : UserControl, ISearchable
    {
        public delegate void ItemsChangedDelegate(object sender, EventArgs e);
        public event ItemsChangedDelegate ItemsChanged;
        /// <summary>
        /// Search state kept between FindValue calls: the current term, where the pass began, the
        /// furthest row checked and the last row this control selected. The same object is returned
        /// to every caller.
        /// </summary>
        private SearchableFindResult _ret = new SearchableFindResult();

        private System.ComponentModel.IContainer components = null;
        private Quavitix.Controls.QuavitixListView ilvMain;
        private System.Windows.Forms.ContextMenuStrip cmslbMain;
        private System.Windows.Forms.ToolStripMenuItem tsmiCopySelected;
        private System.Windows.Forms.ToolStripMenuItem tsmiSaveAs;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem tsmiOpenURLInBrowser;
        private System.Windows.Forms.ColumnHeader chLog;
        private System.Windows.Forms.ToolStripMenuItem tsmiSelectAll;
        private System.Windows.Forms.ToolStripMenuItem tsmiClear;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ColumnHeader chDateTime;

        public LogListView()
        {
            InitializeComponent();
            // Overrides the true set by InitializeComponent, so the selected row stays highlighted
            // while the control lacks focus and a find result remains visible.
            ilvMain.HideSelection = false;
        }

        private void tsmiSaveAs_Click(object sender, EventArgs e)
        {
            SaveLog();
        }

        public Quavitix.Controls.QuavitixListView IlvMain
        {
            get
            {
                return ilvMain;
            }
        }

        /// <summary>
        /// Writes every row, in list order, as "timestamp - message" to a file the user picks,
        /// replacing any existing file. Each row must be a LogItem; a failed cast or an I/O error
        /// is shown in a message box rather than thrown.
        /// </summary>
        public void SaveLog()
        {
            saveFileDialog1.RestoreDirectory = true;
            saveFileDialog1.Filter = string.Format("{0}|*.txt|{1}|*.*", 
                Properties.Resources.TextFiles, Properties.Resources.AllFiles);
            saveFileDialog1.Title = Properties.Resources.SaveLog;

            if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                string fileName = saveFileDialog1.FileName;
                StreamWriter fStream = null;

                try
                {
                    fStream = new StreamWriter(File.Open(fileName, FileMode.Create, FileAccess.Write));

                    LogItem thisLog;
                    foreach (QuavitixListViewable item in ilvMain.Items)
                    {
                        thisLog = (LogItem)item;
                        fStream.WriteLine(thisLog.TimeStamp + " - " + thisLog.Message);
                    }
                    fStream.Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format(Properties.Resources.TheFollowingErrorOccurred0, 
                        ex.Message), Properties.Resources.UnexpectedError, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                finally
                {
                    // Closed also when a write fails, so the file is not left open.
                    if (fStream != null)
                        fStream.Close();
                }
            }
        }

        /// <summary>
        /// Copies the selected rows in the same "timestamp - message" form, one per line. Trim
        /// drops the final newline, and any outer whitespace, before the text goes to the
        /// clipboard.
        /// </summary>
        private void tsmiCopy_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();

            LogItem thisLog;
            foreach (QuavitixListViewable item in ilvMain.SelectedItems)
            {
                thisLog = (LogItem)item;
                sb.Append(thisLog.TimeStamp + " - " + thisLog.Message + Environment.NewLine);
            }

            Utilities.SetClipboardText(sb.ToString().Trim());
        }

        private void tsmiOpenURLInBrowser_Click(object sender, EventArgs e)
        {
            if (ilvMain.SelectedItem != null)
            {
                URLStarter.RunURL(((LogItem)ilvMain.SelectedItem).URL);
            }
        }

        /// <summary>
        /// Runs as the menu opens, so item states follow the list at that moment: opening a URL
        /// needs a selected row whose URL is not empty, and saving or copying needs at least one
        /// row.
        /// </summary>
        private void cmslbMain_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            tsmiOpenURLInBrowser.Enabled = !(ilvMain.SelectedItem == null || ((LogItem)ilvMain.SelectedItem).URL == string.Empty);
            tsmiSaveAs.Enabled = tsmiCopySelected.Enabled = (ilvMain.Items.Length > 0);
        }

        private void tsmiClear_Click(object sender, EventArgs e)
        {
            ilvMain.Clear();
        }

        private void tsmiSelectAll_Click(object sender, EventArgs e)
        {
            ilvMain.SelectAll();
        }

        /// <summary>
        /// Re-raises the inner list's event with this control as sender.
        /// </summary>
        private void ilvMain_ItemsChanged(object sender, EventArgs e)
        {
            if (ItemsChanged != null)
            {
                ItemsChanged(this, e);
            }
        }

        public Quavitix.Lib.QuavitixListViewable[] Items
        {
            get
            {
                return ilvMain.Items;
            }
        }

        public int ItemCount
        {
            get
            {
                return ilvMain.Count;
            }
        }

        /// <summary>
        /// Returns the character index of the first match in the first sub-item that matches, or
        /// -1; the value is regex-escaped and null is searched as empty. For "a.b" with matchWhole
        /// true and matchCase false the pattern is \b(?i)a\.b\b, so "see a.b now" matches at 4 but
        /// "xa.b" does not.
        /// </summary>
        private int IsFound(ListViewItem row, string value, bool matchWhole, bool matchCase)
        {
            int ret = -1;
            Match match;
            string preWhole = matchWhole ? @"\b" : string.Empty;
            string patternFormat = string.Format(@"{0}{1}{0}", preWhole, matchCase ? @"(?-i){0}" : @"(?i){0}");

            foreach (ListViewItem.ListViewSubItem sub in row.SubItems)
            {
                match = Regex.Match(sub.Text, string.Format(patternFormat, Regex.Escape(value ?? string.Empty)));
                if (match.Success)
                {
                    ret = match.Index;
                    break;
                }
            }
            return ret;
        }

        #region ISearchable Interface
        /// <summary>
        /// Finds the next row after the search start whose sub-items contain value, selects only
        /// that row and scrolls it into view. A new term resets the stored state; findFirst, or no
        /// selection, starts from row 0.
        /// </summary>
        SearchableFindResult ISearchable.FindValue(string value, bool matchWhole, bool matchCase, bool findFirst)
        {
            ListViewItem row = null;
            int startIndex = -1;
            int currSelect;

            if (_ret.resultSearch != value)
            {
                _ret.resultSearch = value;
                _ret.resultStart = -1;
                _ret.resultLastCheckedIndex = -1;
                _ret.resultLastSelected = -1;
            }

            // When the selection has moved since the last call, the selected row becomes the new
            // start of the pass and the checked range is cleared.
            if (!findFirst && ilvMain.SelectedIndices.Count > 0)
            {
                if (ilvMain.SelectedIndices.Count == 1)
                {
                    currSelect = ilvMain.SelectedIndices[0];
                    startIndex = currSelect;

                    //set the search start index
                    if (_ret.resultLastSelected != currSelect)
                    {
                        _ret.resultLastSelected = currSelect;
                        _ret.resultStart = currSelect;
                        _ret.resultLastCheckedIndex = -1;
                    }
                }
                else
                {
                    //find the last selected index
                    foreach (int resultLastSelected in ilvMain.SelectedIndices)
                    {
                        // Only the first index the collection yields is used, because both
                        // branches below break on the first pass.
                        startIndex = resultLastSelected;

                        if (_ret.resultLastSelected == resultLastSelected)
                        {
                            //we've already searched this one, just leave it
                            break;
                        }
                        else
                        {
                            _ret.resultLastSelected = resultLastSelected;
                            _ret.resultStart = resultLastSelected;
                            _ret.resultLastCheckedIndex = -1;
                            break;
                        }
                    }
                }
            }

            // goes through the collection after the selected item to select the next
            // item where the search value is found for any field
            int i = -1;
            // Rows up to startIndex are skipped. Example: five rows, row 2 selected, no later
            // match. Rows 3 and 4 are checked, resultLastCheckedIndex becomes 4, and because
            // resultStart is 2 the call returns Success_Circular. A next call with findFirst
            // checks rows 0 and 1, then at i == 2 sees the last row already checked and returns
            // Fail, resetting the pass.
            foreach (QuavitixListViewable item in Items)
            {
                i++;
                if (i == _ret.resultStart && _ret.resultLastCheckedIndex == ilvMain.Count - 1)
                {
                    //we've reached the end of the list, no more results
                    _ret.result = SearchableResult.Fail;
                    _ret.resultLastCheckedIndex = -1;
                    _ret.resultStart = _ret.resultLastSelected;
                    return _ret;
                }

                //always search beyond the selected item
                if (i > startIndex)
                {
                    // Records the furthest row examined, so the end-of-list test above can tell a
                    // completed wrap from a fresh pass.
                    if (_ret.resultLastCheckedIndex < i)
                    {
                        _ret.resultLastCheckedIndex = i;
                    }

                    row = item.ToListViewItem();
                    if (IsFound(row, value, matchWhole, matchCase) >= 0)
                    {
                        //select this item in the collection and make it visible
                        ilvMain.SelectedIndices.Clear();
                        ilvMain.SelectedIndices.Add(i);
                        ilvMain.Items[i].ToListViewItem().EnsureVisible();
                        _ret.resultLastSelected = i;
                        _ret.result = SearchableResult.Success;
                        _ret.resultIndex = i;
                        return _ret;
                    }
                }
            }

            // if we haven't found anything and the search started after the first item,
            // then we need to wrap and search from the beginning
            if (_ret.resultStart > 0)
            {
                // Nothing after the start row matched, but rows before it are still unsearched in
                // this pass. State is kept so that a call from the top stops at resultStart.
                _ret.result = SearchableResult.Success_Circular;
                return _ret;
            }
            else
            {
                // The pass began at row 0 or had no earlier start, so the whole list was checked.
                // The pass is reset to begin again at the last selected row.
                _ret.result = SearchableResult.Fail;
                _ret.resultLastCheckedIndex = -1;
                _ret.resultStart = _ret.resultLastSelected;
                return _ret;
            }
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Attaches the context menu to the inner list and wires each menu item and the list's
        /// ItemsChanged to the handlers above. Text and layout are loaded from resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogListView));
            this.cmslbMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiClear = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiCopySelected = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOpenURLInBrowser = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.ilvMain = new Quavitix.Controls.QuavitixListView();
            this.chDateTime = new System.Windows.Forms.ColumnHeader();
            this.chLog = new System.Windows.Forms.ColumnHeader();
            this.cmslbMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmslbMain
            // 
            this.cmslbMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiClear,
            this.toolStripSeparator1,
            this.tsmiCopySelected,
            this.tsmiSelectAll,
            this.tsmiSaveAs,
            this.tsmiOpenURLInBrowser});
            this.cmslbMain.Name = "cmslbMain";
            resources.ApplyResources(this.cmslbMain, "cmslbMain");
            this.cmslbMain.Opening += new System.ComponentModel.CancelEventHandler(this.cmslbMain_Opening);
            // 
            // tsmiClear
            // 
            this.tsmiClear.Name = "tsmiClear";
            resources.ApplyResources(this.tsmiClear, "tsmiClear");
            this.tsmiClear.Click += new System.EventHandler(this.tsmiClear_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tsmiCopySelected
            // 
            this.tsmiCopySelected.Name = "tsmiCopySelected";
            resources.ApplyResources(this.tsmiCopySelected, "tsmiCopySelected");
            this.tsmiCopySelected.Click += new System.EventHandler(this.tsmiCopy_Click);
            // 
            // tsmiSelectAll
            // 
            this.tsmiSelectAll.Name = "tsmiSelectAll";
            resources.ApplyResources(this.tsmiSelectAll, "tsmiSelectAll");
            this.tsmiSelectAll.Click += new System.EventHandler(this.tsmiSelectAll_Click);
            // 
            // tsmiSaveAs
            // 
            this.tsmiSaveAs.Name = "tsmiSaveAs";
            resources.ApplyResources(this.tsmiSaveAs, "tsmiSaveAs");
            this.tsmiSaveAs.Click += new System.EventHandler(this.tsmiSaveAs_Click);
            // 
            // tsmiOpenURLInBrowser
            // 
            this.tsmiOpenURLInBrowser.Name = "tsmiOpenURLInBrowser";
            resources.ApplyResources(this.tsmiOpenURLInBrowser, "tsmiOpenURLInBrowser");
            this.tsmiOpenURLInBrowser.Click += new System.EventHandler(this.tsmiOpenURLInBrowser_Click);
            // 
            // ilvMain
            // 
            this.ilvMain.AllowColumnReorder = true;
            this.ilvMain.AllowItemDeletion = false;
            this.ilvMain.AllowItemReorder = false;
            this.ilvMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ilvMain.CheckBoxes = false;
            this.ilvMain.CheckedStrikeout = false;
            this.ilvMain.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chDateTime,
            this.chLog});
            this.ilvMain.Comparer = null;
            this.ilvMain.ContextMenuStrip = this.cmslbMain;
            resources.ApplyResources(this.ilvMain, "ilvMain");
            this.ilvMain.HideSelection = true;
            this.ilvMain.MultiSelect = true;
            this.ilvMain.Name = "ilvMain";
            this.ilvMain.SelectedItem = null;
            this.ilvMain.ShowNoItemText = false;
            this.ilvMain.ItemsChanged += new Quavitix.Controls.QuavitixListView.ItemsChangedEventHandler(this.ilvMain_ItemsChanged);
            // 
            // chDateTime
            // 
            resources.ApplyResources(this.chDateTime, "chDateTime");
            // 
            // chLog
            // 
            resources.ApplyResources(this.chLog, "chLog");
            // 
            // LogListView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.ilvMain);
            this.Name = "LogListView";
            resources.ApplyResources(this, "$this");
            this.cmslbMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
