namespace Quavitix.Crawler.Controls.SchedulerEditor
{
    partial class QuavitixSchedLogViewer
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuavitixSchedLogViewer));
            this.logListView = new Quavitix.Crawler.Controls.LogListView();
            this.bClose = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // logListView
            // 
            resources.ApplyResources(this.logListView, "logListView");
            this.logListView.Name = "logListView";
            // 
            // bClose
            // 
            resources.ApplyResources(this.bClose, "bClose");
            this.bClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bClose.Name = "bClose";
            this.bClose.Click += new System.EventHandler(this.bClose_Click);
            // 
            // QuavitixSchedLogViewer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.bClose;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.bClose);
            this.Controls.Add(this.logListView);
            this.Name = "QuavitixSchedLogViewer";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Quavitix.Crawler.Controls.LogListView logListView;
        private DevExpress.XtraEditors.SimpleButton bClose;
    }
}
