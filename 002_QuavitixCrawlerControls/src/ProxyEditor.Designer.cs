namespace Quavitix.Crawler.Controls
{
    partial class ProxyEditor
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProxyEditor));
            Quavitix.Crawler.Controls.ProxySettingComparer proxySettingComparer1 = new Quavitix.Crawler.Controls.ProxySettingComparer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lbHostname = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tbHostname = new System.Windows.Forms.TextBox();
            this.nubPort = new System.Windows.Forms.NumericUpDown();
            this.tbUsername = new Quavitix.Controls.QuavitixSpecialTextBox();
            this.tbPassword = new Quavitix.Controls.QuavitixSpecialTextBox();
            this.bntAdd = new DevExpress.XtraEditors.SimpleButton();
            this.bDelete = new DevExpress.XtraEditors.SimpleButton();
            this.bTestProxy = new DevExpress.XtraEditors.SimpleButton();
            this.llImportProxies = new System.Windows.Forms.LinkLabel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listView1 = new Quavitix.Controls.QuavitixListView();
            this.chHostname = new System.Windows.Forms.ColumnHeader();
            this.chPort = new System.Windows.Forms.ColumnHeader();
            this.chUsername = new System.Windows.Forms.ColumnHeader();
            this.chPassword = new System.Windows.Forms.ColumnHeader();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nubPort)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.lbHostname, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.tbHostname, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.nubPort, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.tbUsername, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.tbPassword, 1, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // lbHostname
            // 
            resources.ApplyResources(this.lbHostname, "lbHostname");
            this.lbHostname.Name = "lbHostname";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // tbHostname
            // 
            this.tbHostname.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbHostname, "tbHostname");
            this.tbHostname.Name = "tbHostname";
            this.tbHostname.TextChanged += new System.EventHandler(this.tbHostname_TextChanged);
            // 
            // nubPort
            // 
            this.nubPort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.nubPort, "nubPort");
            this.nubPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nubPort.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nubPort.Name = "nubPort";
            this.nubPort.Value = new decimal(new int[] {
            88,
            0,
            0,
            0});
            this.nubPort.ValueChanged += new System.EventHandler(this.nubPort_ValueChanged);
            // 
            // tbUsername
            // 
            this.tbUsername.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbUsername, "tbUsername");
            this.tbUsername.ForeColor = System.Drawing.Color.Silver;
            this.tbUsername.Name = "tbUsername";
            // 
            // tbPassword
            // 
            this.tbPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbPassword, "tbPassword");
            this.tbPassword.ForeColor = System.Drawing.Color.Silver;
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbPassword_KeyDown);
            // 
            // bntAdd
            // 
            resources.ApplyResources(this.bntAdd, "bntAdd");
            this.bntAdd.Name = "bntAdd";
            this.bntAdd.Click += new System.EventHandler(this.bntAdd_Click);
            // 
            // bDelete
            // 
            resources.ApplyResources(this.bDelete, "bDelete");
            this.bDelete.Image = ((System.Drawing.Image)(resources.GetObject("bDelete.Image")));
            this.bDelete.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.bDelete.Name = "bDelete";
            this.bDelete.Click += new System.EventHandler(this.bDelete_Click);
            // 
            // bTestProxy
            // 
            resources.ApplyResources(this.bTestProxy, "bTestProxy");
            this.bTestProxy.Image = ((System.Drawing.Image)(resources.GetObject("bTestProxy.Image")));
            this.bTestProxy.Name = "bTestProxy";
            this.bTestProxy.Click += new System.EventHandler(this.bTestProxy_Click);
            // 
            // llImportProxies
            // 
            resources.ApplyResources(this.llImportProxies, "llImportProxies");
            this.llImportProxies.Name = "llImportProxies";
            this.llImportProxies.TabStop = true;
            this.llImportProxies.VisitedLinkColor = System.Drawing.Color.Blue;
            this.llImportProxies.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llImportProxies_LinkClicked);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            resources.ApplyResources(this.cutToolStripMenuItem, "cutToolStripMenuItem");
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            resources.ApplyResources(this.pasteToolStripMenuItem, "pasteToolStripMenuItem");
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // listView1
            // 
            this.listView1.AllowColumnReorder = false;
            this.listView1.AllowItemDeletion = false;
            this.listView1.AllowItemReorder = false;
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.BackColor = System.Drawing.Color.Transparent;
            this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listView1.CheckBoxes = false;
            this.listView1.CheckedStrikeout = false;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chHostname,
            this.chPort,
            this.chUsername,
            this.chPassword});
            proxySettingComparer1.SortColumn = 0;
            this.listView1.Comparer = proxySettingComparer1;
            this.listView1.ContextMenuStrip = this.contextMenuStrip1;
            this.listView1.HideSelection = true;
            this.listView1.MultiSelect = true;
            this.listView1.Name = "listView1";
            this.listView1.SelectedItem = null;
            this.listView1.ShowNoItemText = true;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            this.listView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView1_KeyDown);
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            this.listView1.ItemsChanged += new Quavitix.Controls.QuavitixListView.ItemsChangedEventHandler(this.listView1_ItemsChanged);
            // 
            // chHostname
            // 
            resources.ApplyResources(this.chHostname, "chHostname");
            // 
            // chPort
            // 
            resources.ApplyResources(this.chPort, "chPort");
            // 
            // chUsername
            // 
            resources.ApplyResources(this.chUsername, "chUsername");
            // 
            // chPassword
            // 
            resources.ApplyResources(this.chPassword, "chPassword");
            // 
            // ProxyEditor
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.llImportProxies);
            this.Controls.Add(this.bDelete);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.bTestProxy);
            this.Controls.Add(this.bntAdd);
            this.Name = "ProxyEditor";
            resources.ApplyResources(this, "$this");
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nubPort)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Quavitix.Controls.QuavitixListView listView1;
        private System.Windows.Forms.ColumnHeader chHostname;
        private System.Windows.Forms.ColumnHeader chPort;
        private System.Windows.Forms.ColumnHeader chUsername;
        private System.Windows.Forms.ColumnHeader chPassword;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lbHostname;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbHostname;
        private System.Windows.Forms.NumericUpDown nubPort;
        private DevExpress.XtraEditors.SimpleButton bntAdd;
        private Quavitix.Controls.QuavitixSpecialTextBox tbUsername;
        private Quavitix.Controls.QuavitixSpecialTextBox tbPassword;
        private DevExpress.XtraEditors.SimpleButton bDelete;
        private DevExpress.XtraEditors.SimpleButton bTestProxy;
        private System.Windows.Forms.LinkLabel llImportProxies;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
    }
}
