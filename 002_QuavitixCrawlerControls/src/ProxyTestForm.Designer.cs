namespace Quavitix.Crawler.Controls {
	partial class ProxyTestForm {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProxyTestForm));
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.lProgress = new System.Windows.Forms.Label();
			this.bClose = new DevExpress.XtraEditors.SimpleButton();
			this.SuspendLayout();
			// 
			// progressBar
			// 
			resources.ApplyResources(this.progressBar, "progressBar");
			this.progressBar.Name = "progressBar";
			// 
			// lProgress
			// 
			resources.ApplyResources(this.lProgress, "lProgress");
			this.lProgress.Name = "lProgress";
			// 
			// bClose
			// 
			resources.ApplyResources(this.bClose, "bClose");
			this.bClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bClose.Name = "bClose";
			this.bClose.Click += new System.EventHandler(this.bClose_Click);
			// 
			// ProxyTestForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.bClose;
			this.Controls.Add(this.bClose);
			this.Controls.Add(this.lProgress);
			this.Controls.Add(this.progressBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProxyTestForm";
			this.ShowInTaskbar = false;
			resources.ApplyResources(this, "$this");
			this.Shown += new System.EventHandler(this.ProxyTestForm_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProxyTestForm_FormClosing);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Label lProgress;
		private DevExpress.XtraEditors.SimpleButton bClose;
	}
}
