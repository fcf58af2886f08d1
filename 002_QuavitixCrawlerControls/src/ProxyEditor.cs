/*
 * Edits a list of proxy settings in a list view. Entries come from the hostname, port, username
 * and password fields, from the clipboard or from an import dialog, and can be tested in a modal
 * dialog that reports dead proxies back. Double-clicking a row removes it and loads it into the
 * fields, with its position stored in oldIndex. Pressing Add reinserts it at that position. The
 * Proxies property is the way in and out, as an array of ProxySetting.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Quavitix.Crawler.Lib;
using Quavitix.Lib;
using Quavitix.Controls;
using System.Net;

namespace Quavitix.Crawler.Controls
{
    public partial class ProxyEditor : UserControl
    {
        /// <summary>
        /// Row position of the entry being edited, or -1 when no edit is in progress; set by the
        /// double-click handler, read by bntAdd_Click and cleared by ResetForm.
        /// </summary>
        private int oldIndex = -1;
        /// <summary>
        /// Lets ptf_DeadProxyFound re-invoke itself on the control's UI thread.
        /// </summary>
        private delegate void DeadProxyFoundDelegate(object sender, ProxySetting deadProxy);

        public ProxyEditor()
        {
            InitializeComponent();
            // The password column is excluded from sorting.
            listView1.AddToDoNotSortColumns(chPassword);
        }
        public ProxyEditor(List<ProxySetting> proxySettings)
        {
            InitializeComponent();
            listView1.AddToDoNotSortColumns(chPassword);
            // Goes through the Proxies setter, which clears the list before adding.
            this.Proxies = proxySettings.ToArray();
        }

        private void tbPassword_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter in the password box acts like pressing Add.
                this.bntAdd_Click(sender, e);
            }
        }
        /// <summary>
        /// ValidateInput sees the untrimmed text, and trimming happens only after it passes. If an
        /// edit is pending and its old position still exists, the new entry is inserted there. For
        /// example, editing row 2 of 5 leaves 4 rows, and Add puts it back at 2. If the list has
        /// since shrunk to 2 rows, it is appended instead.
        /// </summary>
        private void bntAdd_Click(object sender, EventArgs e)
        {
            if (!ValidateInput())
            {
                return;
            }
            this.tbHostname.Text = this.tbHostname.Text.Trim();
            this.tbUsername.Text = this.tbUsername.Text.Trim();
            this.tbPassword.Text = this.tbPassword.Text.Trim();
            if (this.oldIndex != -1 && this.oldIndex < this.listView1.Count)
            {
                this.listView1.Add(new ProxySetting(this.tbHostname.Text, Convert.ToInt32(this.nubPort.Value), this.tbUsername.Text, this.tbPassword.Text), oldIndex);
            }
            else
            {
                this.listView1.Add(new ProxySetting(this.tbHostname.Text, Convert.ToInt32(this.nubPort.Value), this.tbUsername.Text, this.tbPassword.Text));
            }
            ResetForm();
        }
        private void ResetForm()
        {
            this.oldIndex = -1;
            this.tbHostname.Text = string.Empty;
            // Same default port the designer gives nubPort.
            this.nubPort.Value = 88;
            this.tbUsername.Text = string.Empty;
            this.tbPassword.Text = string.Empty;
        }

        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            // The index is read before DeleteSelected, because after deletion it no longer refers
            // to this entry.
            this.oldIndex = this.listView1.SelectedIndex;
            ProxySetting proxy = (ProxySetting)this.listView1.SelectedItem;
            // The entry leaves the list while being edited; Add restores it, so abandoning the
            // edit loses it.
            this.listView1.DeleteSelected();
            if (proxy != null)
            {
                this.tbHostname.Text = proxy.Hostname;
                this.nubPort.Value = proxy.Port;
                this.tbUsername.Text = proxy.Username;
                this.tbPassword.Text = proxy.Password;
            }
        }

        private void listView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && listView1.SelectedIndex > -1)
            {
                this.listView1.DeleteSelected();
            }
        }

        /// <summary>
        /// Each get builds a new array by casting every list item to ProxySetting.
        /// </summary>
        public ProxySetting[] Proxies
        {
            get
            {
                List<ProxySetting> retVal = new List<ProxySetting>();
                ProxySetting proxy;
                foreach (QuavitixListViewable item in this.listView1.Items)
                {
                    proxy = (ProxySetting)item;
                    retVal.Add(proxy);
                }
                return retVal.ToArray();
            }

            set
            {
                // Setting replaces the whole list rather than appending.
                this.listView1.Clear();
                this.listView1.AddRange(value);
            }
        }

        /// <summary>
        /// Clamps the port to ProxySetting.MAX_PORT_VALUE, on top of the 1 to 65535 range set on
        /// the control.
        /// </summary>
        private void nubPort_ValueChanged(object sender, EventArgs e)
        {
            if (Convert.ToInt32(nubPort.Value) > ProxySetting.MAX_PORT_VALUE)
                this.nubPort.Value = ProxySetting.MAX_PORT_VALUE;
        }

        private void bDelete_Click(object sender, EventArgs e)
        {
            this.listView1.DeleteSelected();
        }

        private void tbHostname_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Keeps the first occurrence of each proxy, as judged by List.Contains and ProxySetting's
        /// equality, and passes each later one to Remove. For items A, B, A, the test list is [A,
        /// B] and one A is removed.
        /// </summary>
        private void bTestProxy_Click(object sender, EventArgs e)
        {
            List<ProxySetting> deduped = new List<ProxySetting>();
            List<ProxySetting> toBeDeleted = new List<ProxySetting>();
            ProxySetting ps;
            foreach (QuavitixListViewable ilv in this.listView1.Items)
            {
                ps = (ProxySetting)ilv;
                if (!deduped.Contains(ps))
                    deduped.Add(ps);
                else
                    toBeDeleted.Add(ps);
            }

            foreach (ProxySetting duplicate in toBeDeleted)
            {
                this.listView1.Remove(duplicate);
            }

            // The dialog gets only the deduplicated list, and dead proxies are removed through the
            // event while it is open.
            ProxyTestForm ptf = new ProxyTestForm(deduped, 10);
            ptf.DeadProxyFound += new ProxyTestForm.DeadProxyFoundHandler(this.ptf_DeadProxyFound);
            ptf.ShowDialog(this);
            // Disposed explicitly because a form shown with ShowDialog is not disposed on close.
            ptf.Dispose();

        }

        private void ptf_DeadProxyFound(object sender, ProxySetting deadProxy)
        {
            // The event may arrive from another thread, so the call is marshalled to the UI thread
            // and then returns, leaving removal to the marshalled call.
            if (this.InvokeRequired)
            {
                this.Invoke(new DeadProxyFoundDelegate(this.ptf_DeadProxyFound), sender, deadProxy);
                return;
            }
            this.listView1.Remove(deadProxy);
        }
        /// <summary>
        /// Reports success only for HTTP 200; any other code is shown as text via
        /// CrawlerResponse.ResponseCodeToString. Either way the wait cursor is reset.
        /// </summary>
        private void c_OnPageCrawled(object sender, CrawlerResponse cr)
        {
            if (cr.ResponseCode == HttpStatusCode.OK)
            {
                MessageBox.Show(Properties.Resources.ProxyConnectionSuccessful, Properties.Resources.Success, MessageBoxButtons.OK, MessageBoxIcon.None);
            }
            else
            {
                MessageBox.Show(string.Format(Properties.Resources.UnableToConnectToTheTestSiteTheProxyReturnedTheFollowingError, CrawlerResponse.ResponseCodeToString(cr.ResponseCode)), Properties.Resources.ProxyFailed, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Shows the exception message and resets the cursor.
        /// </summary>
        private void c_OnCrawlException(object sender, Exception ex)
        {
            MessageBox.Show(string.Format(Properties.Resources.UnableToConnectToTheTestSiteTheFollowingErrorOccurred, ex.Message), Properties.Resources.ProxyFailed, MessageBoxButtons.OK, MessageBoxIcon.Error);
            Cursor.Current = Cursors.Default;
        }

        private void llImportProxies_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ProxyImporter pi = new ProxyImporter();
            if (pi.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                // Imported proxies are appended; existing entries stay.
                listView1.AddRange(pi.Proxies);
            }
            pi.Dispose();
        }
        /// <summary>
        /// The hostname must be one or more lowercase ASCII letters, digits, dots or hyphens.
        /// "proxy-1.local" passes, but "Proxy.local" or "a b" fail on the first check.
        /// </summary>
        private bool ValidateInput()
        {
            System.Text.RegularExpressions.Regex validChars = new System.Text.RegularExpressions.Regex(@"^[a-z0-9\.-]+$");

              if (!validChars.IsMatch(tbHostname.Text))
            {
                MessageBox.Show(Quavitix.Crawler.Controls.Properties.Resources.InvalidProxyHostnameMessage, Quavitix.Crawler.Controls.Properties.Resources.InvalidProxyHostname, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
              if (tbHostname.Text.Equals(String.Empty) || this.nubPort.Value == 0)
              {
                  MessageBox.Show(this, Crawler.Controls.Properties.Resources.PleaseSpecifyAHostnameAndPortNumber, Crawler.Controls.Properties.Resources.InputError, MessageBoxButtons.OK, MessageBoxIcon.None);
                return false;
            }
            return true;
        }

        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copy runs first so the clipboard holds the rows before they are removed.
            this.copyToolStripMenuItem_Click(sender, e);
            this.listView1.DeleteSelected();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            ProxySetting ps;
            foreach (QuavitixListViewable item in this.listView1.SelectedItems)
            {
                ps = (ProxySetting)item;
                sb.Append(ps.Hostname);
                sb.Append(":");
                // Invariant culture keeps the port free of locale digit grouping.
                sb.Append(ps.Port.ToString(System.Globalization.CultureInfo.InvariantCulture));
                if (ps.Username != String.Empty || ps.Password != String.Empty)
                {
                    sb.Append(",");
                    sb.Append(ps.Username);
                    sb.Append(",");
                    sb.Append(ps.Password);
                }
                sb.Append(Environment.NewLine);
            }
            if (sb.Length > 0)
                Utilities.SetClipboardText(sb.ToString());
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DoProxyPaste();
        }

        private void bPaste_Click(object sender, EventArgs e)
        {
            DoProxyPaste();
        }

        /// <summary>
        /// Splits on '\n' only, so CRLF text leaves a trailing '\r' on each line for
        /// ParseClipboardProxy. Lines it returns null for are skipped, and parsed ones are
        /// appended.
        /// </summary>
        private void DoProxyPaste()
        {
            string clipText = Clipboard.GetText();
            ProxySetting ps;
            foreach (string line in clipText.Split(new char[] { '\n' }))
            {
                ps = ProxySetting.ParseClipboardProxy(line);
                if (ps != null)
                    this.listView1.Add(ps);
            }
        }

        private void listView1_ItemsChanged(object sender, EventArgs e)
        {
            // Testing is possible only while the list has at least one entry.
            this.bTestProxy.Enabled = listView1.Count > 0;
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Delete is enabled only while a row is selected.
            this.bDelete.Enabled = listView1.SelectedItem != null;
        }
    }
    /// <summary>
    /// Orders rows by hostname, port or username for the list view's column sort.
    /// </summary>
    public class ProxySettingComparer : QuavitixListViewItemComparer
    {
        public override int Compare(object x, object y)
        {
            int result = 0;
            ProxySetting proxySettingX = (ProxySetting)x;
            ProxySetting proxySettingY = (ProxySetting)y;
            // Columns 0 to 2 are compared. Any other column leaves result at 0, so items count as
            // equal.
            switch (this.column)
            {
                case 0: //Hostname
                    // String.CompareTo is culture-sensitive.
                    result = proxySettingX.Hostname.CompareTo(proxySettingY.Hostname);
                    break;
                case 1: //Port
                    if (proxySettingX.Port == proxySettingY.Port)
                    {
                        result = 0;
                    }
                    else if (proxySettingX.Port > proxySettingY.Port)
                    {
                        result = 1;
                    }
                    else
                    {
                        result = -1;
                    }
                    break;
                case 2: //Username
                    result = proxySettingX.Username.CompareTo(proxySettingY.Username);
                    break;
            }
            // When ascending is set the sign is flipped. Ports 80 against 8080 give -1, which
            // becomes 1.
            if (this.ascending)
            {
                result = -result;
            }
            return result;
        }
    }
}
