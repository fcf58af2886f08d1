/*
 * Drives the scheduled-crawl viewer against the real task scheduler through TaskService. SetUp
 * deletes every task in the root folder, registers three tasks, two of them running this test
 * program's own executable, and opens the viewer with a fresh temporary folder. Only the two tasks
 * for this executable are expected in the list. DevExpress bar buttons are reached through Button,
 * which matches a ToolStrip item by the bar item's caption. ModalAnswerer answers message boxes
 * and, through OnForm, steps through the wizard and log forms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraBars;
using NUnit.Framework;
using Quavitix.Controls;
using Quavitix.Crawler.Controls.SchedulerEditor;
using Quavitix.Lib;
using Quavitix.Lib.TaskScheduler;

namespace Quavitix.Crawler.Controls.Tests
{
	[TestFixture]
	public class QuavitixSchedViewerTests
	{
		/// <summary>The program's own viewer: New and Edit open the wizard for its projects.</summary>
		private class ProgramSchedViewer : QuavitixSchedViewer
		{
			/// <summary>
			/// The first project starts as the current one.
			/// </summary>
			public ProgramSchedViewer(string commonAppDir, string[] projects)
				: base(commonAppDir, projects, projects[0], new QuavitixVersion())
			{
			}

			/// <summary>
			/// Hands the wizard the project file names and current project the base class received,
			/// which fill the project combo box the tests pick from.
			/// </summary>
			protected override QuavitixSchedWizard GetWizard()
			{
				return new QuavitixSchedWizard(projectFilenames, currentProj);
			}
		}

		/// <summary>
		/// Index 1 is what the wizard's combo box picks in the New test.
		/// </summary>
		private static readonly string[] Projects = { "/projects/Acme.qvx", "/projects/Beta.qvx" };
		private string commonAppDir;
		private ProgramSchedViewer viewer;
		private QuavitixListView tasks;
		private ModalAnswerer answerer;

		/// <summary>
		/// Each task stores its project in the description and as one quoted argument, with one
		/// trigger starting an hour from now so it won't fire during a test.
		/// </summary>
		private static void Register(string name, string program, string project)
		{
			TaskService ts = new TaskService();
			TaskDefinition td = ts.NewTask();
			td.RegistrationInfo.Description = project;
			td.Actions.Add(new ExecAction(program, "\"" + project + "\""));
			td.Triggers.Add(new Trigger(DateTime.Now.AddHours(1), 0));
			ts.RootFolder.RegisterTaskDefinition(name, td);
		}

		[SetUp]
		public void SetUp()
		{
			TaskService ts = new TaskService();
			// Clears the root folder so every test starts with exactly these three tasks.
			foreach (Task t in ts.RootFolder.Tasks) ts.RootFolder.DeleteTask(t.Name);
			Register("Other program", "/usr/bin/other", Projects[0]);
			Register("Nightly Acme", Application.ExecutablePath, Projects[0]);
			Register("Beta crawl", Application.ExecutablePath, Projects[1]);
			// A unique temporary folder serves as the common app directory where the log file is
			// read; TearDown deletes it.
			commonAppDir = Path.Combine(Path.GetTempPath(), "sched-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(commonAppDir);
			viewer = new ProgramSchedViewer(commonAppDir, Projects);
			viewer.Show();
			// Lets the shown form finish loading before its controls are read.
			Application.DoEvents();
			tasks = Ui.Get<QuavitixListView>(viewer, "ilvTasks");
			answerer = new ModalAnswerer { Answer = DialogResult.Yes };
		}

		[TearDown]
		public void TearDown()
		{
			answerer.Dispose();
			viewer.Dispose();
			Directory.Delete(commonAppDir, true);
		}

		private ToolStripItem Button(string item)
		{
			// The matching ToolStripItem is found by caption in the first control of the top dock;
			// the result is null if nothing matches.
			BarItem barItem = Ui.Get<BarItem>(viewer, item);
			foreach (ToolStripItem button in ((ToolStrip)Ui.Get<Control>(viewer, "barDockControlTop").Controls[0]).Items)
				if (button.Text == barItem.Caption) return button;
			return null;
		}

		private string[] Listed()
		{
			List<string> names = new List<string>();
			foreach (Task t in tasks.Items) names.Add(t.Name);
			return names.ToArray();
		}

		/// <summary>
		/// Selects the last task with that name and returns whatever is selected afterwards, which
		/// may be another task or null if the name isn't listed.
		/// </summary>
		private Task Select(string name)
		{
			foreach (Task t in tasks.Items)
				if (t.Name == name) tasks.SelectedItem = t;
			return (Task)tasks.SelectedItem;
		}

		/// <summary>
		/// Button states in a fixed order: run, edit, delete, stop.
		/// </summary>
		private bool[] RunEditDeleteStop()
		{
			return new[] { Button("blbRunNow").Enabled, Button("blbEditTask").Enabled, Button("blbDeleteTask").Enabled, Button("blbStopNow").Enabled };
		}

		[Test]
		public void ListsThisProgramsTasksWithButtonsForTheirState()
		{
			// "Other program" isn't listed because its action runs a different executable.
			Assert.AreEqual(new[] { "Nightly Acme", "Beta crawl" }, Listed());
			Assert.That(viewer.Text, Does.EndWith(" - Scheduled crawls").And.Not.Contains("{0}"));
			Register("Added later", Application.ExecutablePath, Projects[1]);
			Button("blbRefresh").PerformClick();
			// Refresh rereads the scheduler, so the task registered after loading appears.
			Assert.AreEqual(3, tasks.Count);

			Select("Beta crawl");
			// A ready, enabled task can be run, edited and deleted but not stopped.
			Assert.AreEqual(new[] { true, true, true, false }, RunEditDeleteStop());
			// After disabling the task and refreshing, Run turns off while Edit and Delete stay
			// on.
			Select("Beta crawl").Enabled = false;
			Button("blbRefresh").PerformClick();
			Select("Beta crawl");
			Assert.AreEqual(new[] { false, true, true, false }, RunEditDeleteStop());
			// Selecting another task and back rereads the state; while the task runs only Stop is
			// on, in the context menu too.
			Select("Nightly Acme").Run(new string[0]);
			Select("Beta crawl");
			Select("Nightly Acme");
			Assert.AreEqual(new[] { false, false, false, true }, RunEditDeleteStop());
			Assert.IsTrue(Ui.Get<ToolStripMenuItem>(viewer, "tsmiStopTaskNow").Enabled);
			Assert.IsFalse(Ui.Get<ToolStripMenuItem>(viewer, "tsmiRunTask").Enabled);

			// A click on the first column header sorts the list by name.
			Ui.Call(tasks, "lvMain_ColumnClick", null, new ColumnClickEventArgs(0));
			Assert.AreEqual(new[] { "Added later", "Beta crawl", "Nightly Acme" }, Listed());
		}

		[Test]
		public void NewAndEditGoThroughTheWizard()
		{
			// Each modal form takes the next step: an empty name, then a name that differs from
			// "Beta crawl" only in case, then a valid entry.
			Queue<Action<Form>> steps = new Queue<Action<Form>>();
			steps.Enqueue(wizard => Ui.Click(wizard, "bOK"));
			steps.Enqueue(wizard => { Ui.Get<TextBox>(wizard, "tbTaskName").Text = "beta CRAWL"; Ui.Click(wizard, "bOK"); });
			steps.Enqueue(wizard =>
			{
				Ui.Get<TextBox>(wizard, "tbTaskName").Text = "Weekly Beta";
				Ui.Get<ComboBox>(wizard, "cbProject").SelectedIndex = 1;
				Ui.Get<RadioButton>(wizard, "rbDaily").Checked = true;
				Ui.Click(wizard, "bOK");
			});
			// Steps run only while the queue still holds any, so forms after the last step are
			// left alone.
			answerer.OnForm = form => { if (steps.Count > 0) steps.Dequeue()(form); };
			Button("blbNewTask").PerformClick();

			// The empty name and the case-insensitive duplicate each raised one message box and
			// kept the wizard open.
			Assert.AreEqual(new[] { "Please enter a task name.", "A task with that name already exists. Please choose another task name." }, answerer.Messages);
			Task created = Select("Weekly Beta");
			// The chosen project becomes the quoted action argument, and Daily gives a one-day
			// interval.
			Assert.AreEqual("\"" + Projects[1] + "\"", ((ExecAction)created.Definition.Actions[0]).Arguments);
			Assert.AreEqual(1, created.Definition.Triggers[0].DaysInterval);

			string prefilled = null;
			answerer.OnForm = form =>
			{
				// Edit opens the wizard filled from the selected task: its name and the project's
				// display text, which is the file name without path or extension.
				prefilled = Ui.Get<TextBox>(form, "tbTaskName").Text + " " + Ui.Get<ComboBox>(form, "cbProject").Text;
				Ui.Get<TextBox>(form, "tbTaskName").Text = "Daily Beta";
				Ui.Click(form, "bOK");
			};
			Button("blbEditTask").PerformClick();
			Assert.AreEqual("Weekly Beta Beta", prefilled);
			// The edited task is listed under its new name, and Weekly Beta is gone.
			Assert.AreEqual(new[] { "Nightly Acme", "Beta crawl", "Daily Beta" }, Listed());
		}

		[Test]
		public void RunStopActiveAndDelete()
		{
			Select("Nightly Acme");
			Button("blbRunNow").PerformClick();
			Assert.AreEqual(TaskState.Running, Select("Nightly Acme").State);
			// LastRunTime is set once the task has actually run.
			Assert.AreNotEqual(DateTime.MinValue, Select("Nightly Acme").LastRunTime);
			Button("blbStopNow").PerformClick();
			Assert.AreEqual(TaskState.Ready, Select("Nightly Acme").State);

			// The Opening handler sets the Active item's tick from the selected task.
			Ui.Call(viewer, "cmsTask_Opening", null, new System.ComponentModel.CancelEventArgs());
			Assert.IsTrue(Ui.Get<ToolStripMenuItem>(viewer, "tsmiTaskActive").Checked);
			// Each click toggles the task between Disabled and Ready.
			Ui.Click(viewer, "tsmiTaskActive");
			Assert.AreEqual(TaskState.Disabled, Select("Nightly Acme").State);
			Ui.Click(viewer, "tsmiTaskActive");
			Assert.AreEqual(TaskState.Ready, Select("Nightly Acme").State);

			// Answering No to the confirmation keeps the task.
			answerer.Answer = DialogResult.No;
			Button("blbDeleteTask").PerformClick();
			Assert.AreEqual(2, tasks.Count);
			answerer.Answer = DialogResult.Yes;
			Select("Nightly Acme");
			Ui.Click(viewer, "tsmiDeleteTask");
			Assert.AreEqual(new[] { "Beta crawl" }, Listed());
			// Both delete attempts asked for confirmation.
			Assert.AreEqual(2, answerer.Messages.Count);
		}

		[Test]
		public void ActionsTurnOffWhenTheSelectedTaskIsGoneAfterAReload()
		{
			Select("Beta crawl");
			// The task is deleted outside the viewer, so after refresh the former selection no
			// longer exists and every action is off.
			new TaskService().RootFolder.DeleteTask("Beta crawl");
			Button("blbRefresh").PerformClick();
			Assert.AreEqual(new[] { "Nightly Acme" }, Listed());
			Assert.AreEqual(new[] { false, false, false, false }, RunEditDeleteStop());
		}

		[Test]
		public void ViewLogShowsTheSchedulerLog()
		{
			// Each line is a timestamp, " - ", then a message, which the log list splits apart and
			// the test joins back.
			File.WriteAllLines(Path.Combine(commonAppDir, QuavitixSchedLogViewer.LOG_FILE_NAME), new[] { "2026-12-01 02:00 - Crawl of Acme started", "2026-12-01 02:10 - Crawl of Acme finished" });
			string[] shown = null;
			answerer.OnForm = form =>
			{
				List<string> lines = new List<string>();
				foreach (LogItem item in Ui.Get<LogListView>(form, "logListView").Items) lines.Add(item.TimeStamp + " - " + item.Message);
				shown = lines.ToArray();
				Ui.Click(form, "bClose");
			};
			Button("blbViewLog").PerformClick();

			Assert.AreEqual(new[] { "2026-12-01 02:00 - Crawl of Acme started", "2026-12-01 02:10 - Crawl of Acme finished" }, shown);
		}

		[Test]
		public void BarButtonsCarryTheSuperTipsOnceLoaded()
		{
			// The tooltip holds the supertip's title and text on separate lines.
			Assert.That(Button("blbNewTask").ToolTipText, Does.StartWith("New").And.Contains(Environment.NewLine));
			// The tooltip ends with the second line of the supertip's text form, trimmed.
			Assert.That(Button("blbViewLog").ToolTipText, Does.EndWith(Ui.Get<BarItem>(viewer, "blbViewLog").SuperTip.ToString().Split('\n')[1].Trim()));
		}
	}
}
