/*
 * Stores a title and body text per bar item, keyed by the item's Name, and GenerateSuperTip turns
 * them into a DevExpress super tooltip. Items with no stored entry are left untouched, and a later
 * AddTip for the same name replaces the earlier pair.
 */
namespace Quavitix.Crawler.Controls {
	using System.Collections.Generic;
	using System.Windows.Forms;
	using DevExpress.Utils;
	using DevExpress.XtraBars;

	public class SuperTipGenerator {
		private Dictionary<string, string[]> superTipText;
		
		public SuperTipGenerator() {
			superTipText = new Dictionary<string, string[]>();
		}
		public void GenerateSuperTip(BarItem item) {
			if (superTipText.ContainsKey(item.Name)) {
				SuperToolTipSetupArgs args = new SuperToolTipSetupArgs();
				// A null title, as the two-argument AddTip stores, falls back to the item's
				// caption when the tip is built.
				if (superTipText[item.Name][0] != null) {
					args.Title.Text = superTipText[item.Name][0];
				} else {
					args.Title.Text = item.Caption;
				}
				args.Contents.Text = superTipText[item.Name][1];
				item.SuperTip = new SuperToolTip();
				item.SuperTip.Setup(args);
			}
		}

		public void AddTip(BarItem item, string text) {
			AddTip(item, (string)null, text);
		}
		public void AddTip(BarItem item, string title, string text) {
			if (!superTipText.ContainsKey(item.Name)) {
				superTipText.Add(item.Name, new[] { title, text });
			} else {
				superTipText[item.Name] = new[] { title, text };
			}
		}
	}
}
