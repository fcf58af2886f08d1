using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;

[assembly: Apartment(ApartmentState.STA)]

namespace Quavitix.Crawler.Controls.Tests
{
	/// <summary>
	/// Test helpers: a shown host form, private members of a control, and a Forms timer that
	/// answers the modal windows (message boxes, file dialogs, forms) that a job opens.
	/// </summary>
	public static class Ui
	{
		public static Form Host(Control control)
		{
			Form form = new Form { Width = 800, Height = 600 };
			control.Dock = DockStyle.Fill;
			form.Controls.Add(control);
			form.Show();
			Application.DoEvents();
			return form;
		}

		public static T Get<T>(object target, string name)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (f != null) return (T)f.GetValue(target);
			}
			throw new MissingMemberException(target.GetType().Name, name);
		}

		public static object Call(object target, string name, params object[] args)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (m != null) return m.Invoke(target, args);
			}
			throw new MissingMemberException(target.GetType().Name, name);
		}

		public static void Click(object target, string menuOrButton)
		{
			object item = Get<object>(target, menuOrButton);
			if (item is ToolStripItem) ((ToolStripItem)item).PerformClick();
			else ((Button)item).PerformClick();
		}
	}

	public sealed class ModalAnswerer : IDisposable
	{
		/// <summary>The texts of the message boxes answered, in order.</summary>
		public readonly List<string> Messages = new List<string>();
		/// <summary>What each message box is answered with.</summary>
		public DialogResult Answer = DialogResult.OK;
		/// <summary>Called for any other modal form that shows; it should close it.</summary>
		public Action<Form> OnForm;
		private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
		private FileDialog fileDialog;
		private string fileName;
		private bool acting;

		public ModalAnswerer()
		{
			timer.Tick += Tick;
			timer.Start();
		}

		/// <summary>The next time the dialog shows, its file name is typed in and confirmed.</summary>
		public void ChooseFile(FileDialog dialog, string path)
		{
			fileDialog = dialog;
			fileName = path;
		}

		private void Tick(object sender, EventArgs e)
		{
			if (fileDialog != null)
			{
				ComboBox name = Ui.Get<ComboBox>(fileDialog, "fileNameComboBox");
				if (name.FindForm() != null && name.FindForm().Visible)
				{
					name.Text = fileName;
					Ui.Get<Button>(fileDialog, "openSaveButton").PerformClick();
					fileDialog = null;
					return;
				}
			}
			foreach (Form form in new List<Form>(OpenForms()))
			{
				if (!form.Visible || !form.Modal) continue;
				if (form.GetType().Name == "MessageBoxForm")
				{
					Messages.Add(Ui.Get<string>(form, "msgbox_text"));
					form.DialogResult = Answer;
				}
				else if (OnForm != null && !acting)
				{
					// Run outside this tick, so that a message box the step opens is answered too.
					acting = true;
					Form shown = form;
					form.BeginInvoke(new MethodInvoker(() =>
					{
						try { OnForm(shown); }
						finally { acting = false; }
					}));
				}
			}
		}

		private static IEnumerable<Form> OpenForms()
		{
			foreach (Form f in Application.OpenForms) yield return f;
		}

		public void Dispose()
		{
			timer.Stop();
			timer.Dispose();
		}
	}
}
