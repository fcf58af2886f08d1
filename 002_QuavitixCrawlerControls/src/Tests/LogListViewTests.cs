/*
 * Tests LogListView with five entries that SetUp adds to a control placed on a host form:
 * counting, select-all and copy, clearing, saving to a file, opening an entry's URL, and the
 * find-box search. Entries 0 and 2 carry URLs, entries 1 and 3 contain "error" in different case,
 * and the timestamps run from 10:00:00 to 10:00:04; the expected strings below rely on all of
 * this. Each test gets a fresh control, and its host form is disposed after the test.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;
using Quavitix.Lib;

namespace Quavitix.Crawler.Controls.Tests
{
	[TestFixture]
	public class LogListViewTests
	{
		private LogListView log;
		private Form host;

		[SetUp]
		public void SetUp()
		{
			log = new LogListView();
			host = Ui.Host(log);
			log.IlvMain.Add(new LogItem("10:00:00", "Crawl started", "http://127.0.0.1/"));
			log.IlvMain.Add(new LogItem("10:00:01", "Error 404 at /a", ""));
			log.IlvMain.Add(new LogItem("10:00:02", "Page ok", "http://127.0.0.1/ok"));
			log.IlvMain.Add(new LogItem("10:00:03", "error in pager", ""));
			log.IlvMain.Add(new LogItem("10:00:04", "Crawl finished", ""));
		}

		[TearDown]
		public void TearDown()
		{
			host.Dispose();
		}

		[Test]
		public void ShowsSelectsCopiesAndClears()
		{
			object sender = null;
			log.ItemsChanged += (s, e) => sender = s;

			Assert.AreEqual(5, log.ItemCount);
			Assert.AreEqual("Error 404 at /a", log.Items[1].ToListViewItem().SubItems[1].Text);
			Ui.Click(log, "tsmiSelectAll");
			Assert.AreEqual(5, log.IlvMain.SelectedItems.Length);
			// Deselecting rows 0, 2 and 3 leaves rows 1 and 4. The copy therefore holds those two
			// lines as "time - message", joined by a newline, with no newline after the last.
			log.IlvMain.SelectedIndices.Remove(0);
			log.IlvMain.SelectedIndices.Remove(2);
			log.IlvMain.SelectedIndices.Remove(3);
			Ui.Click(log, "tsmiCopySelected");
			Assert.AreEqual("10:00:01 - Error 404 at /a" + Environment.NewLine + "10:00:04 - Crawl finished", Clipboard.GetText());
			Ui.Click(log, "tsmiClear");
			Assert.AreEqual(0, log.ItemCount);
			Assert.AreSame(log, sender);
		}

		[Test]
		public void SaveWritesTheLinesAndShowsAWriteError()
		{
			// A fresh name in the temp folder, so no earlier file is read back.
			string file = Path.Combine(Path.GetTempPath(), "log-" + Guid.NewGuid().ToString("N") + ".txt");
			using (ModalAnswerer answerer = new ModalAnswerer())
			{
				answerer.ChooseFile(Ui.Get<SaveFileDialog>(log, "saveFileDialog1"), file);
				Ui.Click(log, "tsmiSaveAs");
				Assert.AreEqual(new[] { "10:00:00 - Crawl started", "10:00:01 - Error 404 at /a", "10:00:02 - Page ok", "10:00:03 - error in pager", "10:00:04 - Crawl finished" }, File.ReadAllLines(file));
				File.Delete(file);

				// Nothing can create a file in /proc.
				answerer.ChooseFile(Ui.Get<SaveFileDialog>(log, "saveFileDialog1"), "/proc/log.txt");
				// SaveLog reports the failed write with one message box and returns instead of
				// throwing.
				Assert.DoesNotThrow(() => log.SaveLog());
				Assert.AreEqual(1, answerer.Messages.Count);
				Assert.That(answerer.Messages[0], Does.StartWith("The following error occurred"));
			}
		}

		[Test]
		public void OpenUrlStartsTheSelectedItemsUrl()
		{
			string dir = Path.Combine(Path.GetTempPath(), "browser-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string opened = Path.Combine(dir, "opened.txt");
			// The default browser is this machine's xdg-open: here a script that notes the URL.
			File.WriteAllText(Path.Combine(dir, "xdg-open"), "#!/bin/sh\necho \"$1\" > '" + opened + "'\n");
			System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(dir, "xdg-open")).WaitForExit();
			// On Unix, URLStarter.RunURL starts xdg-open without the shell. Putting the script's
			// folder first on PATH makes that lookup find the script, which the chmod above made
			// executable.
			Environment.SetEnvironmentVariable("PATH", dir + ":" + Environment.GetEnvironmentVariable("PATH"));
			ContextMenuStrip menu = Ui.Get<ContextMenuStrip>(log, "cmslbMain");
			ToolStripItem openUrl = Ui.Get<ToolStripItem>(log, "tsmiOpenURLInBrowser");

			log.IlvMain.SelectedItem = log.Items[1];
			// The menu's Opening handler decides whether Open URL is enabled. Row 1 has an empty
			// URL, so the item stays off; row 2 has a URL, so it turns on.
			Ui.Call(log, "cmslbMain_Opening", menu, new CancelEventArgs());
			Assert.IsFalse(openUrl.Enabled);
			log.IlvMain.SelectedItem = log.Items[2];
			Ui.Call(log, "cmslbMain_Opening", menu, new CancelEventArgs());
			Assert.IsTrue(openUrl.Enabled);
			openUrl.PerformClick();

			// The browser runs as a separate process, so the test polls up to 100 times at 50 ms,
			// about five seconds, for the script's file.
			for (int i = 0; i < 100 && !File.Exists(opened); i++) System.Threading.Thread.Sleep(50);
			Assert.AreEqual("http://127.0.0.1/ok", File.ReadAllText(opened).Trim());
		}

		[Test]
		public void FindValueFindsTheNextRowWrapsAndFails()
		{
			ISearchable search = log;
			log.IlvMain.SelectedItem = log.Items[2];

			// With row 2 selected, the case-insensitive "error" next matches row 3 ("error in
			// pager"). The following call passes the end and wraps to row 1 ("Error 404 at /a"),
			// which is reported as Success_Circular.
			Assert.AreEqual(SearchableResult.Success, search.FindValue("error", false, false, false).result);
			Assert.AreEqual(3, log.IlvMain.SelectedIndex);
			Assert.AreEqual(SearchableResult.Success_Circular, search.FindValue("error", false, false, false).result);
			// findFirst starts from the top and finds row 1 as plain Success.
			SearchableFindResult wrapped = search.FindValue("error", false, false, true);
			Assert.AreEqual(SearchableResult.Success, wrapped.result);
			Assert.AreEqual(1, wrapped.resultIndex);
			Assert.AreEqual(1, log.IlvMain.SelectedIndex);
			// Row 3 still matches and row 1 is selected, yet this call, made right after the
			// findFirst one, is expected to fail. The outcome therefore depends on search state
			// kept between calls, not only on the selected row.
			Assert.AreEqual(SearchableResult.Fail, search.FindValue("error", false, false, false).result);
		}

		[Test]
		public void FindValueHonoursWholeWordAndMatchCase()
		{
			ISearchable search = log;

			// Whole-word matching finds "Page ok" at row 2 and not "pager" at row 3. With match
			// case on, "Error" hits only row 1 and "error" only row 3.
			Assert.AreEqual(2, search.FindValue("page", true, false, true).resultIndex);
			Assert.AreEqual(1, search.FindValue("Error", false, true, true).resultIndex);
			Assert.AreEqual(3, search.FindValue("error", false, true, true).resultIndex);
			Assert.AreEqual(SearchableResult.Fail, search.FindValue("timeout", false, false, true).result);
		}
	}
}
