/*
 * Checks that GenerateSuperTip builds each bar item's supertip from the tip stored for it. A
 * title-and-text tip is applied as given. A text-only tip takes its title from the item's caption
 * at generation time. A second AddTip for the same item replaces the first, and an item with no
 * stored tip keeps the supertip it already had.
 */
using DevExpress.XtraBars;
using NUnit.Framework;

namespace Quavitix.Crawler.Controls.Tests
{
	[TestFixture]
	public class SuperTipGeneratorTests
	{
		private static BarItem NewItem(string name, string caption)
		{
			return new BarLargeButtonItem { Name = name, Caption = caption };
		}

		[Test]
		public void GenerateSuperTipAppliesTheStoredTips()
		{
			BarItem run = NewItem("blbRun", "Run"), stop = NewItem("blbStop", "Stop"), log = NewItem("blbLog", "Log"), other = NewItem("blbOther", "Other");
			SuperTipGenerator generator = new SuperTipGenerator();
			generator.AddTip(run, "Run now", "Starts the crawl.");
			generator.AddTip(stop, "Stops the crawl.");
			generator.AddTip(log, "Old title", "Old text");
			generator.AddTip(log, "Log", "Shows the log.");
			stop.Caption = "Stop now";
			DevExpress.Utils.SuperToolTip kept = other.SuperTip = new DevExpress.Utils.SuperToolTip();

			foreach (BarItem item in new[] { run, stop, log, other })
				generator.GenerateSuperTip(item);

			Assert.That(run.SuperTip.ToString(), Does.StartWith("Run now").And.EndsWith("Starts the crawl."));
			Assert.That(stop.SuperTip.ToString(), Does.StartWith("Stop now").And.EndsWith("Stops the crawl."));
			Assert.That(log.SuperTip.ToString(), Does.StartWith("Log").And.EndsWith("Shows the log."));
			Assert.AreSame(kept, other.SuperTip);
		}
	}
}
