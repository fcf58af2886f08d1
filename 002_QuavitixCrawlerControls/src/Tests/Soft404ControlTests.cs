/*
 * Checks the soft-404 text editor on a hosted control. It starts with two default texts. Add trims
 * the input and ignores blank text, while a duplicate is rejected with a message box and left in
 * the text box. Delete and the Delete key remove the selected entry and keep a selection near it.
 * A double click moves an entry back into the text box for editing, and the hint label shows only
 * while the list is empty.
 */
using System.Windows.Forms;
using NUnit.Framework;

namespace Quavitix.Crawler.Controls.Tests
{
	[TestFixture]
	public class Soft404ControlTests
	{
		[Test]
		public void AddDeleteAndEditTexts()
		{
			Soft404Control soft404 = new Soft404Control();
			using (Form host = Ui.Host(soft404))
			using (ModalAnswerer answerer = new ModalAnswerer())
			{
				TextBox box = Ui.Get<TextBox>(soft404, "tbFileNotFoundText");
				ListBox list = Ui.Get<ListBox>(soft404, "lbItems");
				Label hint = Ui.Get<Label>(soft404, "lNo404Text");
				Assert.AreEqual(new[] { "Page not found", "404 Not Found" }, soft404.FileNotFoundText);
				Assert.IsFalse(hint.Visible);

				box.Text = "   ";
				Ui.Click(soft404, "bAdd");
				box.Text = "  Oops, nothing here  ";
				Ui.Click(soft404, "bAdd");
				Assert.AreEqual(new[] { "Page not found", "404 Not Found", "Oops, nothing here" }, soft404.FileNotFoundText);
				Assert.AreEqual("", box.Text);

				box.Text = "404 Not Found";
				Ui.Click(soft404, "bAdd");
				Assert.AreEqual(new[] { "That text already exists in the list." }, answerer.Messages);
				Assert.AreEqual("404 Not Found", box.Text);
				Assert.AreEqual(3, list.Items.Count);

				list.SelectedIndex = 1;
				Ui.Click(soft404, "bDelete");
				Assert.AreEqual(new[] { "Page not found", "Oops, nothing here" }, soft404.FileNotFoundText);
				// Deleting index 1 of three leaves the selection on the next entry, which is now
				// at index 1.
				Assert.AreEqual(1, list.SelectedIndex);
				list.SelectedIndex = 0;
				Ui.Call(soft404, "lbItems_KeyDown", list, new KeyEventArgs(Keys.Delete));
				Assert.AreEqual(new[] { "Oops, nothing here" }, soft404.FileNotFoundText);
				Assert.AreEqual(0, list.SelectedIndex);

				Ui.Call(soft404, "lbItems_MouseDoubleClick", list, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
				Assert.AreEqual(new string[0], soft404.FileNotFoundText);
				Assert.AreEqual("Oops, nothing here", box.Text);
				Assert.IsTrue(hint.Visible);

				soft404.FileNotFoundText = new[] { "Gone", "Missing" };
				Assert.AreEqual(new[] { "Gone", "Missing" }, soft404.FileNotFoundText);
				Assert.IsFalse(hint.Visible);
			}
		}
	}
}
