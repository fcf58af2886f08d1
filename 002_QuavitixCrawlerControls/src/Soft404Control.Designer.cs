namespace Quavitix.Crawler.Controls {
	partial class Soft404Control {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Soft404Control));
			this.label18 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.lbItems = new DevExpress.XtraEditors.ListBoxControl();
			this.bAdd = new DevExpress.XtraEditors.SimpleButton();
			this.bDelete = new DevExpress.XtraEditors.SimpleButton();
			this.lNo404Text = new System.Windows.Forms.Label();
			this.tbFileNotFoundText = new Quavitix.Controls.QuavitixSpecialTextBox();
			((System.ComponentModel.ISupportInitialize)(this.lbItems)).BeginInit();
			this.SuspendLayout();
			// 
			// label18
			// 
			resources.ApplyResources(this.label18, "label18");
			this.label18.Name = "label18";
			// 
			// label17
			// 
			resources.ApplyResources(this.label17, "label17");
			this.label17.Name = "label17";
			// 
			// lbItems
			// 
			resources.ApplyResources(this.lbItems, "lbItems");
			this.lbItems.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.lbItems.Items.AddRange(new object[] {
				resources.GetString("lbItems.Items"),
				resources.GetString("lbItems.Items1")});
			this.lbItems.Name = "lbItems";
			this.lbItems.SelectedIndexChanged += new System.EventHandler(this.lbItems_SelectedIndexChanged);
			this.lbItems.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lbItems_KeyDown);
			this.lbItems.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lbItems_MouseDoubleClick);
			// 
			// bAdd
			// 
			resources.ApplyResources(this.bAdd, "bAdd");
			this.bAdd.Name = "bAdd";
			this.bAdd.Click += new System.EventHandler(this.bAdd_Click);
			// 
			// bDelete
			// 
			resources.ApplyResources(this.bDelete, "bDelete");
			this.bDelete.Image = ((System.Drawing.Image)(resources.GetObject("bDelete.Image")));
			this.bDelete.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
			this.bDelete.Name = "bDelete";
			this.bDelete.Click += new System.EventHandler(this.bDelete_Click);
			// 
			// lNo404Text
			// 
			resources.ApplyResources(this.lNo404Text, "lNo404Text");
			this.lNo404Text.BackColor = System.Drawing.Color.Transparent;
			this.lNo404Text.ForeColor = System.Drawing.SystemColors.ControlDark;
			this.lNo404Text.Name = "lNo404Text";
			// 
			// tbFileNotFoundText
			// 
			resources.ApplyResources(this.tbFileNotFoundText, "tbFileNotFoundText");
			this.tbFileNotFoundText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbFileNotFoundText.ForeColor = System.Drawing.Color.Silver;
			this.tbFileNotFoundText.Name = "tbFileNotFoundText";
			this.tbFileNotFoundText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbFileNotFoundText_KeyDown);
			// 
			// Soft404Control
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.lNo404Text);
			this.Controls.Add(this.bDelete);
			this.Controls.Add(this.bAdd);
			this.Controls.Add(this.tbFileNotFoundText);
			this.Controls.Add(this.lbItems);
			this.Controls.Add(this.label17);
			this.Controls.Add(this.label18);
			this.Name = "Soft404Control";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.lbItems)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label label18;
		private Quavitix.Controls.QuavitixSpecialTextBox tbFileNotFoundText;
		private System.Windows.Forms.Label label17;
		private DevExpress.XtraEditors.ListBoxControl lbItems;
		private DevExpress.XtraEditors.SimpleButton bAdd;
		private DevExpress.XtraEditors.SimpleButton bDelete;
		private System.Windows.Forms.Label lNo404Text;
	}
}
