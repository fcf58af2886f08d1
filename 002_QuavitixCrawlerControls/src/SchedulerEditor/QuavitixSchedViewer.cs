/*
 * Lists the task scheduler's root-folder tasks that launch the running executable, and lets the
 * user create, edit, delete, run, stop, enable or disable them. ReloadTasks rebuilds the list from
 * scratch and is called after every change. Selection changes decide which toolbar buttons and
 * context menu items are enabled. The context menu items forward to the toolbar handlers with null
 * event args. Creating and editing go through GetWizard, which derived forms supply. TaskComparer
 * sorts rows by the clicked column.
 */
using Quavitix.Lib;
using Quavitix.Lib.TaskScheduler;
using Babel.Code;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using Quavitix.Controls;
using Quavitix.Forms;


namespace Quavitix.Crawler.Controls.SchedulerEditor
{
    [ObfuscateAttribute(false)]
    public partial class QuavitixSchedViewer : QuavitixScalingForm
    {

        protected String[] projectFilenames;
        protected String currentProj;
        protected QuavitixVersion ver;
        /// <summary>
        /// Handed to the log viewer when the user opens the log.
        /// </summary>
        protected String commonAppDir;
        protected SuperTipGenerator superTipGenerator;

        /// <summary>
        /// Installs TaskComparer so column sorting compares Task objects, then registers one tip
        /// per toolbar button; the tips are only applied to the bar items in the Load handler.
        /// </summary>
        private QuavitixSchedViewer()
        {
            this.InitializeComponent();
            this.ilvTasks.Comparer = new TaskComparer();

            // Supertips
            superTipGenerator = new SuperTipGenerator();
            superTipGenerator.AddTip(blbNewTask, Properties.Resources.SuperTip_New_Title, Properties.Resources.SuperTip_New_Desc);
            superTipGenerator.AddTip(blbEditTask, Properties.Resources.SuperTip_Edit_Title, Properties.Resources.SuperTip_Edit_Desc);
            superTipGenerator.AddTip(blbDeleteTask, Properties.Resources.SuperTip_Delete_Title, Properties.Resources.SuperTip_Delete_Desc);
            superTipGenerator.AddTip(blbRunNow, Properties.Resources.SuperTip_Run_Title, Properties.Resources.SuperTip_Run_Desc);
            superTipGenerator.AddTip(blbStopNow, Properties.Resources.SuperTip_Stop_Title, Properties.Resources.SuperTip_Stop_Desc);
            superTipGenerator.AddTip(blbViewLog, Properties.Resources.SuperTip_Log_Title, Properties.Resources.SuperTip_Log_Desc);
            superTipGenerator.AddTip(blbRefresh, Properties.Resources.SuperTip_Refresh_Title, Properties.Resources.SuperTip_Refresh_Desc);
        }

        public QuavitixSchedViewer(String commonAppDir, String[] projectFilenames, String currentProj, QuavitixVersion version) 
            : this()
        {
            this.projectFilenames = projectFilenames;
            this.currentProj = currentProj;
            this.ver = version;
            this.commonAppDir = commonAppDir;
            // The form's resource title is used as a format string, and the product name fills its
            // placeholder.
            this.Text = String.Format(this.Text, version.ProductName());

            // Filling the list here means the tasks are already shown when the form first appears.
            this.ReloadTasks();
            
        }

        /// <summary>
        /// Clears the list and re-reads every root-folder task through a new TaskService. A task is
        /// added for each ExecAction whose path contains this executable's path, compared
        /// case-insensitively. A COMException skips that task, and a FileNotFoundException stops
        /// reading that task's actions, so one unreadable task does not abort the reload.
        /// </summary>
        private void ReloadTasks()
        {
            this.ilvTasks.Clear();
            TaskService ts = new TaskService();
            foreach (Task t in ts.RootFolder.Tasks)
            {
                try
                {
                    if (t != null)
                    {
                        try
                        {
                            foreach (Quavitix.Lib.TaskScheduler.Action action in t.Definition.Actions)
                            {
                                if (action is ExecAction)
                                {
                                    // Uses a substring test rather than equality, so a quoted
                                    // action path such as "\"C:\\App\\x.exe\"" still matches an
                                    // executable path of C:\App\x.exe.
                                    if (((ExecAction)action).Path.IndexOf(System.Windows.Forms.Application.ExecutablePath, StringComparison.InvariantCultureIgnoreCase) >= 0)
                                    {
                                        this.ilvTasks.Add(t);
                                    }
                                }
                            }
                        }
                        catch (System.IO.FileNotFoundException)
                        { }
                    }
                }
                catch (System.Runtime.InteropServices.COMException)
                { }
            }
        }

        /// <summary>
        /// Derived forms must override this to return a wizard. The base version throws, so New and
        /// Edit fail on the base class.
        /// </summary>
        protected virtual QuavitixSchedWizard GetWizard()
        {
            throw new NotImplementedException();
        }

        private void bClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Maps the selected task's state to commands. Ready enables run, delete and edit. Disabled
        /// enables delete and edit. Running enables only stop. Any other state, or no selection,
        /// disables all of them. Edit always follows delete, on both the toolbar and the context
        /// menu.
        /// </summary>
        private void ilvTasks_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool run = false;
            bool delete = false;
            bool stop = false;
            if (ilvTasks.SelectedIndex >= 0)
            {
                Task t = (Task)ilvTasks.SelectedItem;
                if (t.State == TaskState.Ready)
                {
                    run = true;
                    delete = true;
                }
                else if (t.State == TaskState.Disabled)
                {
                    delete = true;
                }
                else if (t.State == TaskState.Running)
                {
                    stop = true;
                    delete = false;
                }
            }


            blbDeleteTask.Enabled = delete;
            blbRunNow.Enabled = run;
            blbStopNow.Enabled = stop;
            blbEditTask.Enabled = delete;
            this.tsmiDeleteTask.Enabled = delete;
            this.tsmiEditTask.Enabled = delete;
            this.tsmiRunTask.Enabled = run;
            this.tsmiStopTaskNow.Enabled = stop;
        }

        private void blbDeleteTask_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (ilvTasks.SelectedItem != null)
            {
                DeleteScheduledTask();
            }
        }

        private void DeleteScheduledTask()
        {
            try
            {
                Task t = ((Task)ilvTasks.SelectedItem);
                // Deletes by name from the root folder after a Yes answer, which is the same
                // folder ReloadTasks reads.
                if (MessageBox.Show(String.Format(Properties.Resources.Scheduler_AreYouSure, t.Name), Properties.Resources.Scheduler_ConfirmDelete_Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    TaskService ts = new TaskService();
                    ts.RootFolder.DeleteTask(t.Name);
                    this.ReloadTasks();
                }
            }
            catch (UnauthorizedAccessException)
            {
                // Deleting a task without enough rights raises UnauthorizedAccessException, which
                // is reported here as needing administrator privileges.
                MessageBox.Show(String.Format(Properties.Resources.Scheduler_UnableToDeleteTask_AdminPrivRequired, ver.ProductName()), Properties.Resources.Scheduler_AdministratorPrivilegesRequired_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void blbNewTask_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            QuavitixSchedWizard wizard = GetWizard();
            if (wizard.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                this.ReloadTasks();
            }
        }

        private void blbRunNow_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Expects a selected task, because the button and menu item are only enabled for a
            // Ready task. The task is run with no arguments. The UI thread then sleeps for two
            // seconds so the reload is likely to show the new state.
            Cursor.Current = Cursors.WaitCursor;
            Task t = ((Task)ilvTasks.SelectedItem);
            t.Run(new string[0]);
            Thread.Sleep(2000);
            this.ReloadTasks();
            Cursor.Current = Cursors.Default;
        }

        private void blbViewLog_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            QuavitixSchedLogViewer logViewer = new QuavitixSchedLogViewer(this.commonAppDir);
            logViewer.ShowDialog(this);
        }

        private void blbEditTask_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            QuavitixSchedWizard wizard = GetWizard();
            // Loads the selected task into the wizard, and the list is only reloaded when the
            // wizard returns OK.
            wizard.SetTask((Task)ilvTasks.SelectedItem);
            if (wizard.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                this.ReloadTasks();
            }
        }

        private void blbRefresh_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ReloadTasks();
        }

        private void ilvTasks_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && ilvTasks.SelectedItem != null)
            {
                DeleteScheduledTask();
            }
        }

        private void tsmiDeleteTask_Click(object sender, EventArgs e)
        {
            // Passes null args; the toolbar handler only reads the selection, so this is harmless.
            blbDeleteTask_ItemClick(sender, null);
        }

        private void tsmiEditTask_Click(object sender, EventArgs e)
        {
            blbEditTask_ItemClick(sender, null);
        }

        private void tsmiRunTask_Click(object sender, EventArgs e)
        {
            blbRunNow_ItemClick(sender, null);
        }

        private void tsmiTaskActive_Click(object sender, EventArgs e)
        {
            // Flips the task's Enabled flag and mirrors it in the check mark. The reload then
            // refreshes the State column, since disabling moves a task to Disabled.
            Task t = ((Task)ilvTasks.SelectedItem);
            t.Enabled = !t.Enabled;
            tsmiTaskActive.Checked = t.Enabled;
            this.ReloadTasks();
        }

        private void cmsTask_Opening(object sender, CancelEventArgs e)
        {
            // With no selection, the whole menu is disabled. Otherwise the Active check mark is
            // synced to the selected task before the menu shows.
            if (this.ilvTasks.SelectedItem != null)
            {
                this.cmsTask.Enabled = true;
                Task t = (Task)ilvTasks.SelectedItem;
                this.tsmiTaskActive.Checked = t.Enabled;
            }
            else
            {
                cmsTask.Enabled = false;
                this.tsmiTaskActive.Checked = false;
            }
        }

        private void QuavitixSchedViewer_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Cancels the title-bar help mode and sends F1 instead, so the form's normal F1 help
            // handling runs.
            e.Cancel = true;
            System.Windows.Forms.SendKeys.Send("{F1}");
        }

        private void blbStopNow_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Unlike Run, this handler guards against an empty selection itself. After stopping
            // the task, it waits two seconds before reloading, just as Run does.
            if (ilvTasks.SelectedItem == null)
            {
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            Task t = ((Task)ilvTasks.SelectedItem);
            t.Stop();
            Thread.Sleep(2000);
            this.ReloadTasks();
            Cursor.Current = Cursors.Default;
        }

        private void tsmiStopTaskNow_Click(object sender, EventArgs e)
        {
            this.blbStopNow_ItemClick(sender, null);
        }

        private void QuavitixSchedViewer_Load(object sender, EventArgs e)
        {
            // Builds a super tip for each bar item from the tips registered in the constructor.
            foreach (DevExpress.XtraBars.BarItem item in barManager1.Items)
            {
                superTipGenerator.GenerateSuperTip(item);
            }
        }
    }

    /// <summary>
    /// Sorts Task objects for the list view using the base class's column and ascending fields.
    /// </summary>
    public class TaskComparer : QuavitixListViewItemComparer
    {
        public override int Compare(object x, object y)
        {
            int result = 0;

            Task tx = (Task)x;
            Task ty = (Task)y;

            // The column indexes match the order of the six list columns. Any other index leaves
            // the result at 0, so the rows compare as equal.
            switch (column)
            {
                case 0:
                    result = tx.Name.CompareTo(ty.Name);
                    break;
                case 1:
                    result = tx.Definition.RegistrationInfo.Description.CompareTo(ty.Definition.RegistrationInfo.Description);
                    break;
                case 2:
                    result = tx.NextRunTime.CompareTo(ty.NextRunTime);
                    break;
                case 3:
                    result = tx.LastRunTime.CompareTo(ty.LastRunTime);
                    break;
                case 4:
                    result = tx.State.CompareTo(ty.State);
                    break;
                case 5:
                    result = tx.LastTaskResult.CompareTo(ty.LastTaskResult);
                    break;                    
            }

            // When ascending is set, the natural order is negated. For example, names "A" and "B"
            // compare as -1, which is returned as 1, so "B" is placed first.
            if (ascending)
            {
                return -result;
            }
            else
            {
                return result;
            }
        }

    }

}
