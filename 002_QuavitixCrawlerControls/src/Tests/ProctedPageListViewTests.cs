/*
 * Checks that ProctedPageListView shows its no-items label only while empty, keeps added PassSite
 * entries in order, and reports a selection made through the QuavitixListView base. It also checks
 * that the password column shows asterisks.
 */
using System.Windows.Forms;
using NUnit.Framework;
using Quavitix.Crawler.Lib;

namespace Quavitix.Crawler.Controls.Tests
{
	[TestFixture]
	public class ProctedPageListViewTests
	{
		[Test]
		public void ShowsPassSitesAndTheNoItemTextWhileEmpty()
		{
			ProctedPageListView list = new ProctedPageListView();
			using (Form host = Ui.Host(list))
			{
				Label noItems = Ui.Get<Label>(list, "lNoItemText");
				Assert.IsTrue(noItems.Visible);
				Assert.AreEqual("No Passwords or Forms added.", noItems.Text);
				PassSite members = new PassSite("http://127.0.0.1/members", "ann", "secret");
				PassSite admin = new PassSite("http://127.0.0.1/admin", "bob", "pw");

				list.Add(members);
				list.Add(admin);
				((Quavitix.Controls.QuavitixListView)list).SelectedItem = admin;

				Assert.IsFalse(noItems.Visible);
				Assert.AreEqual(new[] { members, admin }, list.PassSites);
				Assert.AreSame(admin, list.SelectedItem);
				// Only the password cell is masked; the URL and user cells show the stored text.
				Assert.AreEqual(new[] { "http://127.0.0.1/members", "ann", "******" }, new[] { members.ToListViewItem().SubItems[0].Text, members.ToListViewItem().SubItems[1].Text, members.ToListViewItem().SubItems[2].Text });
			}
		}
	}
}
