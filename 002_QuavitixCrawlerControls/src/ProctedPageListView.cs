/*
 * Extends the shared list view with three resource-defined columns and a resource message shown
 * while it is empty, and returns its rows and selection typed as PassSite.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quavitix.Crawler.Lib;

namespace Quavitix.Crawler.Controls 
{
	public class ProctedPageListView : Quavitix.Controls.QuavitixListView
	{
		private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
    private System.Windows.Forms.ColumnHeader columnHeader3;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ProctedPageListView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            NoItemText = Quavitix.Crawler.Controls.Properties.Resources.NoPasswordsOrForms;
            ShowNoItemText = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProctedPageListView));
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // lvMain
            // 
            resources.ApplyResources(this.lvMain, "lvMain");
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // ProctedPageListView
            // 
            this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.Name = "ProctedPageListView";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

		}
		#endregion

        #region Public Properties
        public PassSite[] PassSites
        {
            get
            {
                // Returns a new array sized by Count, so changing the array does not change the
                // list. CopyTo casts each item and fails if one is not a PassSite.
                PassSite[] ret = new PassSite[Count];
                Items.CopyTo(ret, 0);
                return ret;
            }
        }

        /// <summary>
        /// Hides the base property to return the selection cast to PassSite; a null selection stays
        /// null.
        /// </summary>
        public new PassSite SelectedItem
        {
            get
            {
                return (PassSite)base.SelectedItem;
            }
        }
        #endregion


    }
}
