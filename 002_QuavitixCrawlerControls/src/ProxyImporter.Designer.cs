namespace Quavitix.Crawler.Controls {
	partial class ProxyImporter {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProxyImporter));
			this.lFile = new System.Windows.Forms.Label();
			this.tbFile = new System.Windows.Forms.TextBox();
			this.bBrowse = new DevExpress.XtraEditors.SimpleButton();
			this.lDelimiter = new System.Windows.Forms.Label();
			this.cbDelimiter = new System.Windows.Forms.ComboBox();
			this.lColumns = new System.Windows.Forms.Label();
			this.lHostname = new System.Windows.Forms.Label();
			this.nudHostname = new System.Windows.Forms.NumericUpDown();
			this.lPort = new System.Windows.Forms.Label();
			this.nudPort = new System.Windows.Forms.NumericUpDown();
			this.lUsername = new System.Windows.Forms.Label();
			this.nudUsername = new System.Windows.Forms.NumericUpDown();
			this.lPassword = new System.Windows.Forms.Label();
			this.nudPassword = new System.Windows.Forms.NumericUpDown();
			this.bOK = new DevExpress.XtraEditors.SimpleButton();
			this.bCancel = new DevExpress.XtraEditors.SimpleButton();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.nudHostname)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudPort)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudUsername)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudPassword)).BeginInit();
			this.SuspendLayout();
			// 
			// lFile
			// 
			resources.ApplyResources(this.lFile, "lFile");
			this.lFile.Name = "lFile";
			// 
			// tbFile
			// 
			resources.ApplyResources(this.tbFile, "tbFile");
			this.tbFile.Name = "tbFile";
			// 
			// bBrowse
			// 
			resources.ApplyResources(this.bBrowse, "bBrowse");
			this.bBrowse.Name = "bBrowse";
			this.bBrowse.Click += new System.EventHandler(this.bBrowse_Click);
			// 
			// lDelimiter
			// 
			resources.ApplyResources(this.lDelimiter, "lDelimiter");
			this.lDelimiter.Name = "lDelimiter";
			// 
			// cbDelimiter
			// 
			resources.ApplyResources(this.cbDelimiter, "cbDelimiter");
			this.cbDelimiter.Items.AddRange(new object[] {
				resources.GetString("cbDelimiter.Items"),
				resources.GetString("cbDelimiter.Items1"),
				resources.GetString("cbDelimiter.Items2"),
				resources.GetString("cbDelimiter.Items3")});
			this.cbDelimiter.Name = "cbDelimiter";
			// 
			// lColumns
			// 
			resources.ApplyResources(this.lColumns, "lColumns");
			this.lColumns.Name = "lColumns";
			// 
			// lHostname
			// 
			resources.ApplyResources(this.lHostname, "lHostname");
			this.lHostname.Name = "lHostname";
			// 
			// nudHostname
			// 
			resources.ApplyResources(this.nudHostname, "nudHostname");
			this.nudHostname.Maximum = new decimal(new int[] {
			50,
			0,
			0,
			0});
			this.nudHostname.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.nudHostname.Name = "nudHostname";
			// 
			// lPort
			// 
			resources.ApplyResources(this.lPort, "lPort");
			this.lPort.Name = "lPort";
			// 
			// nudPort
			// 
			resources.ApplyResources(this.nudPort, "nudPort");
			this.nudPort.Maximum = new decimal(new int[] {
			50,
			0,
			0,
			0});
			this.nudPort.Value = new decimal(new int[] {
			2,
			0,
			0,
			0});
			this.nudPort.Name = "nudPort";
			// 
			// lUsername
			// 
			resources.ApplyResources(this.lUsername, "lUsername");
			this.lUsername.Name = "lUsername";
			// 
			// nudUsername
			// 
			resources.ApplyResources(this.nudUsername, "nudUsername");
			this.nudUsername.Maximum = new decimal(new int[] {
			50,
			0,
			0,
			0});
			this.nudUsername.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.nudUsername.Name = "nudUsername";
			// 
			// lPassword
			// 
			resources.ApplyResources(this.lPassword, "lPassword");
			this.lPassword.Name = "lPassword";
			// 
			// nudPassword
			// 
			resources.ApplyResources(this.nudPassword, "nudPassword");
			this.nudPassword.Maximum = new decimal(new int[] {
			50,
			0,
			0,
			0});
			this.nudPassword.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.nudPassword.Name = "nudPassword";
			// 
			// bOK
			// 
			resources.ApplyResources(this.bOK, "bOK");
			this.bOK.Name = "bOK";
			this.bOK.Click += new System.EventHandler(this.bOK_Click);
			// 
			// bCancel
			// 
			resources.ApplyResources(this.bCancel, "bCancel");
			this.bCancel.Name = "bCancel";
			this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			// 
			// ProxyImporter
			// 
			this.AcceptButton = this.bOK;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.bCancel;
			this.Controls.Add(this.bCancel);
			this.Controls.Add(this.bOK);
			this.Controls.Add(this.nudPassword);
			this.Controls.Add(this.lPassword);
			this.Controls.Add(this.nudUsername);
			this.Controls.Add(this.lUsername);
			this.Controls.Add(this.nudPort);
			this.Controls.Add(this.lPort);
			this.Controls.Add(this.nudHostname);
			this.Controls.Add(this.lHostname);
			this.Controls.Add(this.lColumns);
			this.Controls.Add(this.cbDelimiter);
			this.Controls.Add(this.lDelimiter);
			this.Controls.Add(this.bBrowse);
			this.Controls.Add(this.tbFile);
			this.Controls.Add(this.lFile);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProxyImporter";
			this.ShowInTaskbar = false;
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.nudHostname)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudPort)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudUsername)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudPassword)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label lFile;
		private System.Windows.Forms.TextBox tbFile;
		private DevExpress.XtraEditors.SimpleButton bBrowse;
		private System.Windows.Forms.Label lDelimiter;
		private System.Windows.Forms.ComboBox cbDelimiter;
		private System.Windows.Forms.Label lColumns;
		private System.Windows.Forms.Label lHostname;
		private System.Windows.Forms.NumericUpDown nudHostname;
		private System.Windows.Forms.Label lPort;
		private System.Windows.Forms.NumericUpDown nudPort;
		private System.Windows.Forms.Label lUsername;
		private System.Windows.Forms.NumericUpDown nudUsername;
		private System.Windows.Forms.Label lPassword;
		private System.Windows.Forms.NumericUpDown nudPassword;
		private DevExpress.XtraEditors.SimpleButton bOK;
		private DevExpress.XtraEditors.SimpleButton bCancel;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
	}
}
