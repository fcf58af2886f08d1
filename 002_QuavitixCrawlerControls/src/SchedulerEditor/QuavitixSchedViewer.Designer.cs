namespace Quavitix.Crawler.Controls.SchedulerEditor
{
    partial class QuavitixSchedViewer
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuavitixSchedViewer));
            this.bClose = new DevExpress.XtraEditors.SimpleButton();
            this.ilvTasks = new Quavitix.Controls.QuavitixListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.cmsTask = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiDeleteTask = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEditTask = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRunTask = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiStopTaskNow = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiTaskActive = new System.Windows.Forms.ToolStripMenuItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.blbNewTask = new DevExpress.XtraBars.BarLargeButtonItem();
            this.blbEditTask = new DevExpress.XtraBars.BarLargeButtonItem();
            this.blbDeleteTask = new DevExpress.XtraBars.BarLargeButtonItem();
            this.blbRunNow = new DevExpress.XtraBars.BarLargeButtonItem();
            this.blbStopNow = new DevExpress.XtraBars.BarLargeButtonItem();
            this.blbViewLog = new DevExpress.XtraBars.BarLargeButtonItem();
            this.blbRefresh = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barLargeButtonItem1 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cmsTask.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bClose
            // 
            resources.ApplyResources(this.bClose, "bClose");
            this.bClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bClose.Name = "bClose";
            this.bClose.Click += new System.EventHandler(this.bClose_Click);
            // 
            // ilvTasks
            // 
            this.ilvTasks.AllowColumnReorder = false;
            this.ilvTasks.AllowItemDeletion = false;
            this.ilvTasks.AllowItemReorder = false;
            resources.ApplyResources(this.ilvTasks, "ilvTasks");
            this.ilvTasks.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ilvTasks.CheckBoxes = false;
            this.ilvTasks.CheckedStrikeout = false;
            this.ilvTasks.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
            this.ilvTasks.Comparer = null;
            this.ilvTasks.ContextMenuStrip = this.cmsTask;
            this.ilvTasks.HideSelection = false;
            this.ilvTasks.MultiSelect = false;
            this.ilvTasks.Name = "ilvTasks";
            this.ilvTasks.SelectedItem = null;
            this.ilvTasks.ShowNoItemText = true;
            this.ilvTasks.SelectedIndexChanged += new System.EventHandler(this.ilvTasks_SelectedIndexChanged);
            this.ilvTasks.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ilvTasks_KeyDown);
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
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // columnHeader5
            // 
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            // 
            // columnHeader6
            // 
            resources.ApplyResources(this.columnHeader6, "columnHeader6");
            // 
            // cmsTask
            // 
            this.cmsTask.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDeleteTask,
            this.tsmiEditTask,
            this.tsmiRunTask,
            this.tsmiStopTaskNow,
            this.tsmiTaskActive});
            this.cmsTask.Name = "cmsTask";
            resources.ApplyResources(this.cmsTask, "cmsTask");
            this.cmsTask.Opening += new System.ComponentModel.CancelEventHandler(this.cmsTask_Opening);
            // 
            // tsmiDeleteTask
            // 
            this.tsmiDeleteTask.Name = "tsmiDeleteTask";
            resources.ApplyResources(this.tsmiDeleteTask, "tsmiDeleteTask");
            this.tsmiDeleteTask.Click += new System.EventHandler(this.tsmiDeleteTask_Click);
            // 
            // tsmiEditTask
            // 
            this.tsmiEditTask.Name = "tsmiEditTask";
            resources.ApplyResources(this.tsmiEditTask, "tsmiEditTask");
            this.tsmiEditTask.Click += new System.EventHandler(this.tsmiEditTask_Click);
            // 
            // tsmiRunTask
            // 
            this.tsmiRunTask.Name = "tsmiRunTask";
            resources.ApplyResources(this.tsmiRunTask, "tsmiRunTask");
            this.tsmiRunTask.Click += new System.EventHandler(this.tsmiRunTask_Click);
            // 
            // tsmiStopTaskNow
            // 
            this.tsmiStopTaskNow.Name = "tsmiStopTaskNow";
            resources.ApplyResources(this.tsmiStopTaskNow, "tsmiStopTaskNow");
            this.tsmiStopTaskNow.Click += new System.EventHandler(this.tsmiStopTaskNow_Click);
            // 
            // tsmiTaskActive
            // 
            this.tsmiTaskActive.Checked = true;
            this.tsmiTaskActive.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsmiTaskActive.Name = "tsmiTaskActive";
            resources.ApplyResources(this.tsmiTaskActive, "tsmiTaskActive");
            this.tsmiTaskActive.Click += new System.EventHandler(this.tsmiTaskActive_Click);
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barLargeButtonItem1,
            this.blbNewTask,
            this.blbEditTask,
            this.blbDeleteTask,
            this.blbRunNow,
            this.blbViewLog,
            this.blbRefresh,
            this.blbStopNow});
            this.barManager1.MaxItemId = 8;
            // 
            // bar1
            // 
            this.bar1.BarName = "Custom 2";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.blbNewTask),
            new DevExpress.XtraBars.LinkPersistInfo(this.blbEditTask),
            new DevExpress.XtraBars.LinkPersistInfo(this.blbDeleteTask),
            new DevExpress.XtraBars.LinkPersistInfo(this.blbRunNow, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.blbStopNow),
            new DevExpress.XtraBars.LinkPersistInfo(this.blbViewLog, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.blbRefresh)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar1, "bar1");
            // 
            // blbNewTask
            // 
            resources.ApplyResources(this.blbNewTask, "blbNewTask");
            this.blbNewTask.Id = 1;
            this.blbNewTask.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("blbNewTask.LargeGlyph")));
            this.blbNewTask.MinSize = new System.Drawing.Size(48, 0);
            this.blbNewTask.Name = "blbNewTask";
            this.blbNewTask.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.blbNewTask_ItemClick);
            // 
            // blbEditTask
            // 
            resources.ApplyResources(this.blbEditTask, "blbEditTask");
            this.blbEditTask.Enabled = false;
            this.blbEditTask.Id = 2;
            this.blbEditTask.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("blbEditTask.LargeGlyph")));
            this.blbEditTask.MinSize = new System.Drawing.Size(48, 0);
            this.blbEditTask.Name = "blbEditTask";
            this.blbEditTask.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.blbEditTask_ItemClick);
            // 
            // blbDeleteTask
            // 
            resources.ApplyResources(this.blbDeleteTask, "blbDeleteTask");
            this.blbDeleteTask.Enabled = false;
            this.blbDeleteTask.Id = 3;
            this.blbDeleteTask.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("blbDeleteTask.LargeGlyph")));
            this.blbDeleteTask.MinSize = new System.Drawing.Size(48, 0);
            this.blbDeleteTask.Name = "blbDeleteTask";
            this.blbDeleteTask.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.blbDeleteTask_ItemClick);
            // 
            // blbRunNow
            // 
            resources.ApplyResources(this.blbRunNow, "blbRunNow");
            this.blbRunNow.Enabled = false;
            this.blbRunNow.Id = 4;
            this.blbRunNow.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("blbRunNow.LargeGlyph")));
            this.blbRunNow.MinSize = new System.Drawing.Size(48, 0);
            this.blbRunNow.Name = "blbRunNow";
            this.blbRunNow.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.blbRunNow_ItemClick);
            // 
            // blbStopNow
            // 
            resources.ApplyResources(this.blbStopNow, "blbStopNow");
            this.blbStopNow.Id = 7;
            this.blbStopNow.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("blbStopNow.LargeGlyph")));
            this.blbStopNow.Name = "blbStopNow";
            this.blbStopNow.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.blbStopNow_ItemClick);
            // 
            // blbViewLog
            // 
            resources.ApplyResources(this.blbViewLog, "blbViewLog");
            this.blbViewLog.Id = 5;
            this.blbViewLog.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("blbViewLog.LargeGlyph")));
            this.blbViewLog.MinSize = new System.Drawing.Size(48, 0);
            this.blbViewLog.Name = "blbViewLog";
            this.blbViewLog.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.blbViewLog_ItemClick);
            // 
            // blbRefresh
            // 
            resources.ApplyResources(this.blbRefresh, "blbRefresh");
            this.blbRefresh.Id = 6;
            this.blbRefresh.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("blbRefresh.LargeGlyph")));
            this.blbRefresh.MinSize = new System.Drawing.Size(48, 0);
            this.blbRefresh.Name = "blbRefresh";
            this.blbRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.blbRefresh_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            // 
            // barLargeButtonItem1
            // 
            resources.ApplyResources(this.barLargeButtonItem1, "barLargeButtonItem1");
            this.barLargeButtonItem1.Id = 0;
            this.barLargeButtonItem1.Name = "barLargeButtonItem1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.bClose);
            this.panel1.Controls.Add(this.ilvTasks);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // QuavitixSchedViewer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.bClose;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.HelpButton = true;
            this.MinimizeBox = false;
            this.Name = "QuavitixSchedViewer";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.QuavitixSchedViewer_HelpButtonClicked);
            this.Load += new System.EventHandler(this.QuavitixSchedViewer_Load);
            this.cmsTask.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private Quavitix.Controls.QuavitixListView ilvTasks;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private DevExpress.XtraEditors.SimpleButton bClose;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarLargeButtonItem blbNewTask;
        private DevExpress.XtraBars.BarLargeButtonItem blbEditTask;
        private DevExpress.XtraBars.BarLargeButtonItem blbDeleteTask;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem1;
        private DevExpress.XtraBars.BarLargeButtonItem blbRunNow;
        private DevExpress.XtraBars.BarLargeButtonItem blbViewLog;
        private DevExpress.XtraBars.BarLargeButtonItem blbRefresh;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ContextMenuStrip cmsTask;
        private System.Windows.Forms.ToolStripMenuItem tsmiDeleteTask;
        private System.Windows.Forms.ToolStripMenuItem tsmiEditTask;
        private System.Windows.Forms.ToolStripMenuItem tsmiRunTask;
        private System.Windows.Forms.ToolStripMenuItem tsmiTaskActive;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraBars.BarLargeButtonItem blbStopNow;
        private System.Windows.Forms.ToolStripMenuItem tsmiStopTaskNow;
    }
}
