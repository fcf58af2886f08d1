/*
 * Drives ProxyEditor through its named child controls. The Ui helpers set fields, click buttons
 * and call private handlers, and ModalAnswerer answers the message boxes and dialogs the editor
 * opens. editor.Proxies is the result checked throughout: adding, editing by double-click,
 * deleting, clipboard copy, cut and paste, column sorting, the proxy test that prunes entries, and
 * CSV import through ProxyImporter. SetUp gives each test a fresh editor on its own host form,
 * which TearDown disposes; list is the editor's QuavitixListView named listView1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using Quavitix.Controls;
using Quavitix.Crawler.Lib;

namespace Quavitix.Crawler.Controls.Tests
{
	[TestFixture]
	public class ProxyEditorTests
	{
		private ProxyEditor editor;
		private Form host;
		private QuavitixListView list;

		[SetUp]
		public void SetUp()
		{
			editor = new ProxyEditor();
			host = Ui.Host(editor);
			list = Ui.Get<QuavitixListView>(editor, "listView1");
		}

		[TearDown]
		public void TearDown()
		{
			host.Dispose();
		}

		/// <summary>
		/// Fills the four entry fields and clicks Add, as a user would.
		/// </summary>
		private void Enter(string hostname, int port, string username, string password)
		{
			Ui.Get<TextBox>(editor, "tbHostname").Text = hostname;
			Ui.Get<NumericUpDown>(editor, "nubPort").Value = port;
			Ui.Get<TextBox>(editor, "tbUsername").Text = username;
			Ui.Get<TextBox>(editor, "tbPassword").Text = password;
			Ui.Click(editor, "bntAdd");
		}

		/// <summary>
		/// Reduces proxies to "host:port" strings so that order and content compare as plain
		/// arrays.
		/// </summary>
		private static string[] Names(IEnumerable<ProxySetting> proxies)
		{
			List<string> names = new List<string>();
			foreach (ProxySetting p in proxies) names.Add(p.Hostname + ":" + p.Port);
			return names.ToArray();
		}

		/// <summary>
		/// Calls the list's column-click handler directly, taking the same path a header click
		/// takes.
		/// </summary>
		private void SortBy(int column)
		{
			Ui.Call(list, "lvMain_ColumnClick", null, new ColumnClickEventArgs(column));
		}

		[Test]
		public void AddValidatesAddsAndReinsertsAnEditedEntry()
		{
			Button test = Ui.Get<Button>(editor, "bTestProxy");
			// The Test button is disabled while the list is empty.
			Assert.IsFalse(test.Enabled);
			using (ModalAnswerer answerer = new ModalAnswerer())
			{
				// An invalid hostname shows exactly one message and adds nothing.
				Enter("Bad Host!", 8080, "", "");
				Assert.AreEqual(1, answerer.Messages.Count);
				Assert.AreEqual(0, list.Count);
			}
			// The username " ann " is stored trimmed, as the Proxies[0] check below shows.
			Enter("alpha.local", 8080, " ann ", "secret");
			Enter("beta.local", 3128, "", "");
			Enter("gamma.local", 80, "", "");
			Assert.IsTrue(test.Enabled);
			// After each add, the hostname box is cleared and the port box is expected back at 88.
			Assert.AreEqual("", Ui.Get<TextBox>(editor, "tbHostname").Text);
			Assert.AreEqual(88, Ui.Get<NumericUpDown>(editor, "nubPort").Value);
			Assert.AreEqual(new ProxySetting("alpha.local", 8080, "ann", "secret"), editor.Proxies[0]);

			list.SelectedItem = list.Items[1];
			// Double-clicking row 1 moves beta.local back into the fields and out of the list,
			// leaving two rows. Adding it again with port 3129 puts it back at index 1, not at the
			// end.
			Ui.Call(list, "OnDoubleClick", EventArgs.Empty);
			Assert.AreEqual("beta.local", Ui.Get<TextBox>(editor, "tbHostname").Text);
			Assert.AreEqual(2, list.Count);
			Ui.Get<NumericUpDown>(editor, "nubPort").Value = 3129;
			Ui.Click(editor, "bntAdd");
			Assert.AreEqual(new[] { "alpha.local:8080", "beta.local:3129", "gamma.local:80" }, Names(editor.Proxies));

			NumericUpDown port = Ui.Get<NumericUpDown>(editor, "nubPort");
			port.Text = "70000";
			// Typing 70000 and validating clamps the value to MAX_PORT_VALUE.
			Ui.Call(port, "ValidateEditText");
			Assert.AreEqual(ProxySetting.MAX_PORT_VALUE, port.Value);

			list.SelectedItem = list.Items[0];
			Ui.Click(editor, "bDelete");
			list.SelectedItem = list.Items[0];
			// Rows can be removed with the Delete button or the Delete key alike. Removing the
			// last row disables Test again.
			Ui.Call(list, "OnKeyDown", new KeyEventArgs(Keys.Delete));
			Assert.AreEqual(new[] { "gamma.local:80" }, Names(editor.Proxies));
			list.SelectedItem = list.Items[0];
			Ui.Click(editor, "bDelete");
			Assert.IsFalse(test.Enabled);

			Ui.Get<TextBox>(editor, "tbHostname").Text = "delta.local";
			Ui.Get<TextBox>(editor, "tbPassword").Text = "pw";
			// Return in the password box adds the entry as the Add button would. The port still
			// holds MAX_PORT_VALUE from the clamp, since no add has reset it since then.
			Ui.Call(Ui.Get<TextBox>(editor, "tbPassword"), "OnKeyDown", new KeyEventArgs(Keys.Return));
			Assert.AreEqual(new[] { new ProxySetting("delta.local", ProxySetting.MAX_PORT_VALUE, "", "pw") }, editor.Proxies);
		}

		[Test]
		public void CopyCutAndPasteUseHostPortUserPass()
		{
			editor.Proxies = new[] { new ProxySetting("alpha.local", 8080, "ann", "secret"), new ProxySetting("beta.local", 3128, "", "") };
			list.SelectAll();
			// Copy writes one line per selected proxy as "host:port,user,pass". The user and
			// password are left off when empty, and every line ends with a newline.
			Ui.Click(editor, "copyToolStripMenuItem");
			Assert.AreEqual("alpha.local:8080,ann,secret" + Environment.NewLine + "beta.local:3128" + Environment.NewLine, Clipboard.GetText());

			list.SelectedItem = list.Items[0];
			Ui.Click(editor, "cutToolStripMenuItem");
			Assert.AreEqual(new[] { "beta.local:3128" }, Names(editor.Proxies));
			// Paste skips blank lines and the line that is not host:port, trims the spaces around
			// each field, and appends the rest after the existing entries.
			Clipboard.SetText("gamma.local:80\r\n\r\nnot a proxy\r\n delta.local:81 , bob , pw \r\n");
			Ui.Click(editor, "pasteToolStripMenuItem");
			Assert.AreEqual(new[] { "beta.local:3128", "gamma.local:80", "delta.local:81" }, Names(editor.Proxies));
			Assert.AreEqual(new ProxySetting("delta.local", 81, "bob", "pw"), editor.Proxies[2]);
		}

		[Test]
		public void ColumnsSortButNotThePassword()
		{
			editor.Proxies = new[] { new ProxySetting("b.local", 80, "zed", "1"), new ProxySetting("c.local", 8080, "amy", "333"), new ProxySetting("a.local", 3128, "kim", "22") };
			// Column 1 sorts by port as a number (80, 3128, 8080), and a second click reverses the
			// order. Column 0 sorts by hostname and column 2 by username (amy, kim, zed).
			SortBy(1);
			Assert.AreEqual(new[] { "b.local:80", "a.local:3128", "c.local:8080" }, Names(editor.Proxies));
			SortBy(1);
			Assert.AreEqual(new[] { "c.local:8080", "a.local:3128", "b.local:80" }, Names(editor.Proxies));
			SortBy(0);
			Assert.AreEqual(new[] { "a.local:3128", "b.local:80", "c.local:8080" }, Names(editor.Proxies));
			SortBy(2);
			Assert.AreEqual(new[] { "c.local:8080", "a.local:3128", "b.local:80" }, Names(editor.Proxies));
			// A click on the password column leaves the order unchanged. Sorted as text, "1",
			// "22", "333" would have put b.local first.
			SortBy(3);
			Assert.AreEqual(new[] { "c.local:8080", "a.local:3128", "b.local:80" }, Names(editor.Proxies));
		}

		[Test]
		public void ListConstructorStartsWithTheProxiesAndKeepsThePasswordUnsorted()
		{
			// Proxies passed to the constructor show in the given order, unsorted, and a password
			// column click again leaves them as they are.
			ProxyEditor given = new ProxyEditor(new List<ProxySetting> { new ProxySetting("b.local", 80, "", "2"), new ProxySetting("a.local", 80, "", "1") });
			using (Form other = Ui.Host(given))
			{
				Assert.AreEqual(new[] { "b.local:80", "a.local:80" }, Names(given.Proxies));
				Ui.Call(Ui.Get<QuavitixListView>(given, "listView1"), "lvMain_ColumnClick", null, new ColumnClickEventArgs(3));
				Assert.AreEqual(new[] { "b.local:80", "a.local:80" }, Names(given.Proxies));
			}
		}

		[Test]
		public void TestRemovesDuplicatesAndDeadProxies()
		{
			// Port 0 lets the system pick a free loopback port, which is then read back from
			// LocalEndpoint.
			TcpListener proxy = new TcpListener(IPAddress.Loopback, 0);
			proxy.Start();
			int alivePort = ((IPEndPoint)proxy.LocalEndpoint).Port;
			// A proxy that answers every request with 200.
			Thread server = new Thread(() =>
			{
				try
				{
					while (true)
					{
						using (TcpClient client = proxy.AcceptTcpClient())
						using (NetworkStream stream = client.GetStream())
						{
							StreamReader reader = new StreamReader(stream);
							// Reads request lines up to the blank line that ends the headers, then
							// answers 200 with a two-byte body, whatever was asked.
							while (!string.IsNullOrEmpty(reader.ReadLine())) { }
							byte[] answer = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
							stream.Write(answer, 0, answer.Length);
						}
					}
				}
				catch (SocketException) { }
			}) { IsBackground = true };
			// As a background thread, the server cannot keep the test process alive. proxy.Stop in
			// the finally block makes AcceptTcpClient throw, and the SocketException catch ends
			// the loop.
			server.Start();
			// A port is bound and then freed at once, so a connection to it finds nobody
			// listening.
			TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
			closed.Start();
			int deadPort = ((IPEndPoint)closed.LocalEndpoint).Port;
			closed.Stop();
			try
			{
				// Three entries: the live proxy, the dead port, and the live proxy again. Only one
				// copy of the live proxy is expected to remain.
				editor.Proxies = new[] { new ProxySetting("127.0.0.1", alivePort, "", ""), new ProxySetting("127.0.0.1", deadPort, "", ""), new ProxySetting("127.0.0.1", alivePort, "", "") };
				using (ModalAnswerer answerer = new ModalAnswerer())
				{
					// The callback clicks bClose on the opened form only once its progress bar has
					// reached Maximum.
					answerer.OnForm = form =>
					{
						ProgressBar progress = Ui.Get<ProgressBar>(form, "progressBar");
						if (progress.Value == progress.Maximum) Ui.Click(form, "bClose");
					};
					Ui.Click(editor, "bTestProxy");
				}
				Assert.AreEqual(new[] { "127.0.0.1:" + alivePort }, Names(editor.Proxies));
			}
			finally
			{
				proxy.Stop();
			}
		}

		[Test]
		public void ImportAddsTheMappedColumns()
		{
			string file = Path.GetTempFileName();
			// Semicolon-separated rows with the user in column 1, the host in column 2 and the
			// port in column 3. The header row and the empty ";;" row add no proxies, as the
			// expected list shows.
			File.WriteAllLines(file, new[] { "user;host;port", "ann;alpha.local;8080", "bob;beta.local;3128", ";;" });
			editor.Proxies = new[] { new ProxySetting("old.local", 80, "", "") };
			using (ModalAnswerer answerer = new ModalAnswerer())
			{
				answerer.OnForm = form =>
				{
					Ui.Get<TextBox>(form, "tbFile").Text = file;
					Ui.Get<ComboBox>(form, "cbDelimiter").Text = ";";
					// Column numbers count from 1: host 2 picks "alpha.local", the second field.
					Ui.Get<NumericUpDown>(form, "nudHostname").Value = 2;
					Ui.Get<NumericUpDown>(form, "nudPort").Value = 3;
					Ui.Get<NumericUpDown>(form, "nudUsername").Value = 1;
					Ui.Click(form, "bOK");
				};
				Ui.Call(editor, "llImportProxies_LinkClicked", null, null);
			}
			// Imported proxies are appended after the existing one, and each keeps its mapped
			// username.
			Assert.AreEqual(new[] { "old.local:80", "alpha.local:8080", "beta.local:3128" }, Names(editor.Proxies));
			Assert.AreEqual("ann", editor.Proxies[1].Username);
			File.Delete(file);
		}

		[Test]
		public void ImportRefusesWhatItCannotRead()
		{
			string file = Path.GetTempFileName();
			File.WriteAllText(file, "alpha.local,8080\n");
			using (ProxyImporter importer = new ProxyImporter())
			using (ModalAnswerer answerer = new ModalAnswerer())
			{
				importer.Show();
				TextBox name = Ui.Get<TextBox>(importer, "tbFile");
				ComboBox delimiter = Ui.Get<ComboBox>(importer, "cbDelimiter");
				// The five OK clicks below each fail one check, in this order: no file, a missing
				// file, an empty delimiter, the delimiter "x", and a hostname mapped to 0. Each
				// failure shows one message.
				Ui.Click(importer, "bOK");
				name.Text = file + ".missing";
				Ui.Click(importer, "bOK");
				name.Text = file;
				delimiter.Text = "";
				Ui.Click(importer, "bOK");
				delimiter.Text = "x";
				Ui.Click(importer, "bOK");
				delimiter.Text = ",";
				Ui.Get<NumericUpDown>(importer, "nudHostname").Value = 0;
				Ui.Click(importer, "bOK");

				Assert.AreEqual(new[] { "Please choose a file to import.", "The file you specified does not exist.", "Please enter a delimeter", "Invalid Delimiter Selected", "You must map the hostname/IP field." }, answerer.Messages);
				// Every click was refused, so no proxies were read and DialogResult stays None,
				// which leaves the dialog open.
				Assert.AreEqual(0, importer.Proxies.Length);
				Assert.AreEqual(DialogResult.None, importer.DialogResult);
			}
			File.Delete(file);
		}
	}
}
