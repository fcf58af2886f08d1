/*
 * Builds a scheduler task from a task name, a project chosen from the given file list, a start
 * time and a once-or-daily choice, and registers it under that name in the scheduler's root
 * folder. The combo box items are added in the same order as projectFilenames, so SelectedIndex
 * indexes that array both when the form fills the box and when OK reads it. To edit a task, call
 * SetTask before the form is shown; OK then deletes the edited task and registers the new
 * definition in its place.
 */
using Quavitix.Crawler.Controls.Properties;
using Quavitix.Forms;
using Quavitix.Lib.TaskScheduler;
using System;
using System.IO;
using System.Windows.Forms;

namespace Quavitix.Crawler.Controls.SchedulerEditor
{
    /// <summary>
    /// Schedules a crawl of one project: a task whose action runs this program with the project
    /// file as its argument, started once or daily from a start time. SetTask fills it from an
    /// existing task, which OK then replaces.
    /// </summary>
    public partial class QuavitixSchedWizard : QuavitixScalingForm
    {
        /// <summary>
        /// Full project paths, parallel to cbProject.Items. editedTask stays null unless SetTask
        /// was called.
        /// </summary>
        private readonly String[] projectFilenames;
        private Task editedTask;

        public QuavitixSchedWizard(String[] projectFilenames, String currentProj)
        {
            this.InitializeComponent();
            this.projectFilenames = projectFilenames;
            foreach (String projectFilename in projectFilenames)
            {
                this.cbProject.Items.Add(Path.GetFileNameWithoutExtension(projectFilename));
            }
            if (projectFilenames.Length > 0)
            {
                // IndexOf gives -1 when currentProj is not in the list, and Math.Max turns that
                // into the first project.
                this.cbProject.SelectedIndex = Math.Max(0, Array.IndexOf(projectFilenames, currentProj));
            }
            // Defaults the start to midnight at the beginning of tomorrow.
            this.dtpStart.Value = DateTime.Today.AddDays(1);
        }

        public void SetTask(Task task)
        {
            this.editedTask = task;
            this.tbTaskName.Text = task.Name;
            foreach (Quavitix.Lib.TaskScheduler.Action action in task.Definition.Actions)
            {
                if (action is ExecAction)
                {
                    // bOK_Click writes the path wrapped in double quotes, so the quotes are
                    // trimmed before matching. An argument that is not in the list leaves the
                    // selection as it was.
                    int index = Array.IndexOf(this.projectFilenames, ((ExecAction)action).Arguments.Trim('"'));
                    if (index >= 0)
                    {
                        this.cbProject.SelectedIndex = index;
                    }
                }
            }
            // With several triggers, the last one sets the controls. A DaysInterval above zero
            // reads as daily and zero reads as once, matching the 1 or 0 that bOK_Click writes.
            foreach (Trigger trigger in task.Definition.Triggers)
            {
                this.dtpStart.Value = trigger.StartBoundary;
                this.rbDaily.Checked = trigger.DaysInterval > 0;
                this.rbOnce.Checked = trigger.DaysInterval == 0;
            }
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            String name = this.tbTaskName.Text.Trim();
            TaskService ts = new TaskService();
            if (name == String.Empty)
            {
                MessageBox.Show(this, Resources.Scheduler_EnterATaskName, Resources.Scheduler_SchedulingError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Names are compared ignoring case, and the task being edited is skipped so it can
            // keep its own name.
            foreach (Task t in ts.RootFolder.Tasks)
            {
                if (t != this.editedTask && String.Equals(t.Name, name, StringComparison.InvariantCultureIgnoreCase))
                {
                    MessageBox.Show(this, Resources.Scheduler_TaskNameAlreadyExists, Resources.Scheduler_SchedulingError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            try
            {
                // The definition is built before the old task is deleted, so an error while
                // building it leaves the edited task in place.
                TaskDefinition td = ts.NewTask();
                td.RegistrationInfo.Description = this.cbProject.Text;
                td.Actions.Add(new ExecAction(Application.ExecutablePath, "\"" + this.projectFilenames[this.cbProject.SelectedIndex] + "\""));
                td.Triggers.Add(new Trigger(this.dtpStart.Value, this.rbDaily.Checked ? 1 : 0));
                if (this.editedTask != null)
                {
                    ts.RootFolder.DeleteTask(this.editedTask.Name);
                }
                ts.RootFolder.RegisterTaskDefinition(name, td);
                // DialogResult is set only on success, so after any message the form stays open
                // for another try.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception)
            {
                MessageBox.Show(this, Resources.UnableToScheduleTheTask, Resources.Scheduler_SchedulingError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
