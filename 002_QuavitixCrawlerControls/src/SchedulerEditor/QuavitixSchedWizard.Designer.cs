namespace Quavitix.Crawler.Controls.SchedulerEditor
{
    partial class QuavitixSchedWizard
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuavitixSchedWizard));
            this.lTaskName = new System.Windows.Forms.Label();
            this.tbTaskName = new Quavitix.Controls.QuavitixSpecialTextBox();
            this.lProject = new System.Windows.Forms.Label();
            this.cbProject = new System.Windows.Forms.ComboBox();
            this.lStart = new System.Windows.Forms.Label();
            this.dtpStart = new System.Windows.Forms.DateTimePicker();
            this.rbOnce = new System.Windows.Forms.RadioButton();
            this.rbDaily = new System.Windows.Forms.RadioButton();
            this.bOK = new DevExpress.XtraEditors.SimpleButton();
            this.bCancel = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // lTaskName
            // 
            resources.ApplyResources(this.lTaskName, "lTaskName");
            this.lTaskName.Name = "lTaskName";
            // 
            // tbTaskName
            // 
            resources.ApplyResources(this.tbTaskName, "tbTaskName");
            this.tbTaskName.Name = "tbTaskName";
            // 
            // lProject
            // 
            resources.ApplyResources(this.lProject, "lProject");
            this.lProject.Name = "lProject";
            // 
            // cbProject
            // 
            resources.ApplyResources(this.cbProject, "cbProject");
            this.cbProject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProject.Name = "cbProject";
            // 
            // lStart
            // 
            resources.ApplyResources(this.lStart, "lStart");
            this.lStart.Name = "lStart";
            // 
            // dtpStart
            // 
            resources.ApplyResources(this.dtpStart, "dtpStart");
            this.dtpStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpStart.Name = "dtpStart";
            // 
            // rbOnce
            // 
            resources.ApplyResources(this.rbOnce, "rbOnce");
            this.rbOnce.Checked = true;
            this.rbOnce.Name = "rbOnce";
            // 
            // rbDaily
            // 
            resources.ApplyResources(this.rbDaily, "rbDaily");
            this.rbDaily.Name = "rbDaily";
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
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Name = "bCancel";
            // 
            // QuavitixSchedWizard
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.bCancel;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.rbDaily);
            this.Controls.Add(this.rbOnce);
            this.Controls.Add(this.dtpStart);
            this.Controls.Add(this.lStart);
            this.Controls.Add(this.cbProject);
            this.Controls.Add(this.lProject);
            this.Controls.Add(this.tbTaskName);
            this.Controls.Add(this.lTaskName);
            this.Name = "QuavitixSchedWizard";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lTaskName;
        private Quavitix.Controls.QuavitixSpecialTextBox tbTaskName;
        private System.Windows.Forms.Label lProject;
        private System.Windows.Forms.ComboBox cbProject;
        private System.Windows.Forms.Label lStart;
        private System.Windows.Forms.DateTimePicker dtpStart;
        private System.Windows.Forms.RadioButton rbOnce;
        private System.Windows.Forms.RadioButton rbDaily;
        private DevExpress.XtraEditors.SimpleButton bOK;
        private DevExpress.XtraEditors.SimpleButton bCancel;
    }
}
