/*
 * Maintains an editable list of unique, trimmed text entries. Typed text is added with the Add
 * button or Enter, and entries are removed with the Delete button, the Delete key, or a
 * double-click that moves the entry back into the box for editing. After each list change,
 * DoNoItemText refreshes the empty-list placeholder.
 */
namespace Quavitix.Crawler.Controls {
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;

	public partial class Soft404Control : UserControl {

		public Soft404Control() {
			InitializeComponent();
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			lNo404Text.BackColor = lbItems.BackColor;
			DoNoItemText();
		}

		private void bAdd_Click(object sender, EventArgs e) {
			string text = tbFileNotFoundText.Text.Trim();
			if (text == string.Empty) return;
			// Duplicates are refused and the typed text stays in the box; only a successful add
			// clears it.
			if (lbItems.Items.IndexOf(text) < 0) {
				lbItems.Items.Add(text);
				tbFileNotFoundText.Text = string.Empty;
			} else {
				MessageBox.Show(Properties.Resources.ThatTextAlreadyExistsInTheList, Properties.Resources.DuplicateText, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			DoNoItemText();
		}
		private void DoNoItemText() {
			lNo404Text.Visible = lbItems.ItemCount <= 0;
		}
		private void lbItems_SelectedIndexChanged(object sender, EventArgs e) {
			bDelete.Enabled = lbItems.SelectedIndex >= 0;
		}
		private void bDelete_Click(object sender, EventArgs e) {
			int index = lbItems.SelectedIndex;
			if (index >= 0) {
				lbItems.Items.RemoveAt(lbItems.SelectedIndex);
				// Reselects the same position so the following entry becomes selected. For
				// example, removing index 2 of three entries leaves Count at 2, so nothing is
				// reselected.
				if (index < lbItems.Items.Count) lbItems.SelectedIndex = index;
			}
			DoNoItemText();
		}
		public string[] FileNotFoundText {
			get {
				// Convert Items collection to string array
				string[] a = new string[lbItems.Items.Count];
				for (int i = 0; i < a.Length; i++)
					a[i] = lbItems.Items[i].ToString();
				return a;
			}
			set {
				// Replaces the whole list with the array; entries here are not trimmed or checked
				// for duplicates.
				lbItems.Items.Clear();
				lbItems.Items.AddRange(value);
				DoNoItemText();
			}
		}
		private void lbItems_MouseDoubleClick(object sender, MouseEventArgs e) {
			int index = lbItems.SelectedIndex;
			if (index >= 0) {
				// Remove the item and place text back into the textbox
				string text = (string)lbItems.Items[index];
				lbItems.Items.RemoveAt(index);
				tbFileNotFoundText.Text = text;
			}
			DoNoItemText();
		}
		private void lbItems_KeyDown(object sender, KeyEventArgs e) {
			// Delete the item
			if (e.KeyCode == Keys.Delete && lbItems.SelectedIndex >= 0) bDelete_Click(sender, e);
		}
		private void tbFileNotFoundText_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Return) bAdd_Click(sender, e);
		}
	}
}
