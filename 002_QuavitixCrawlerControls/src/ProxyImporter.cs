/*
 * Lets the user map columns of a delimited file to proxy fields and turns the file's lines into
 * ProxySetting values. Browse fills the path box from a file dialog. OK checks the path, the
 * delimiter and the hostname column in that order, then reads the file and sets DialogResult to OK
 * so the caller can take Proxies. Each of the four column spinners is read through Cell.
 */
namespace Quavitix.Crawler.Controls {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Windows.Forms;
	using Quavitix.Crawler.Lib;

	/// <summary>
	/// Reads proxies from a delimited text file: the user picks the file, its delimiter and the
	/// column (1-based, 0 for none) of each field. Lines without a hostname or a valid port are
	/// skipped.
	/// </summary>
	public partial class ProxyImporter : Form {
		/// <summary>
		/// Replaced only by a successful import and otherwise an empty array, so Proxies never
		/// returns null.
		/// </summary>
		private ProxySetting[] proxies = new ProxySetting[0];

		public ProxyImporter() {
			InitializeComponent();
			cbDelimiter.SelectedIndex = 0;
		}

		public ProxySetting[] Proxies {
			get { return proxies; }
		}

		private void bBrowse_Click(object sender, EventArgs e) {
			// Two filter entries, text and CSV files first and then all files, with their labels
			// taken from the resources.
			openFileDialog1.Filter = string.Format("{0}|*.txt;*.csv|{1}|*.*", Properties.Resources.TextFiles, Properties.Resources.AllFiles);
			if (openFileDialog1.ShowDialog(this) == DialogResult.OK) {
				tbFile.Text = openFileDialog1.FileName;
			}
		}

		private void bOK_Click(object sender, EventArgs e) {
			// The combo's text is what gets checked; only its first character is passed on, unless
			// it is the tab choice.
			string delimiter = cbDelimiter.Text;
			// The last delimiter choice is the tab.
			bool tab = delimiter == (string)cbDelimiter.Items[cbDelimiter.Items.Count - 1];
			if (tbFile.Text.Trim() == string.Empty) {
				MessageBox.Show(this, Properties.Resources.PleaseChooseAFileToImport, Properties.Resources.NoFileSelected, MessageBoxButtons.OK, MessageBoxIcon.Error);
			} else if (!File.Exists(tbFile.Text)) {
				MessageBox.Show(this, Properties.Resources.FileDoesNotExist, Properties.Resources.SelectedFiledoesNotExist, MessageBoxButtons.OK, MessageBoxIcon.Error);
			} else if (delimiter == string.Empty) {
				MessageBox.Show(this, Properties.Resources.PleaseEnterADelimeter, Properties.Resources.InvalidDelimiter, MessageBoxButtons.OK, MessageBoxIcon.Error);
			} else if (!tab && (delimiter.Length != 1 || char.IsLetterOrDigit(delimiter[0]) || delimiter == "." || delimiter == "-")) {
				// A hostname may hold letters, digits, '.' and '-', so none of them can delimit.
				MessageBox.Show(this, Properties.Resources.InvalidDelimiter, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			} else if (nudHostname.Value == 0) {
				// A value of 0 means the column is unmapped; Cell would then give an empty
				// hostname and every line would be skipped.
				MessageBox.Show(this, Properties.Resources.YouMustMapTheHostnameIPField, Properties.Resources.RequiredFieldMissing, MessageBoxButtons.OK, MessageBoxIcon.Error);
			} else {
				try {
					// For the tab choice the real tab character is passed, not the item's text.
					proxies = ReadProxies(tbFile.Text, tab ? '\t' : delimiter[0]);
					DialogResult = DialogResult.OK;
				} catch (Exception ex) {
					MessageBox.Show(this, string.Format(Properties.Resources.UnableToReadProxyFileTheFollowingErrorOccurred0, ex.Message), Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		private ProxySetting[] ReadProxies(string fileName, char delimiter) {
			List<ProxySetting> read = new List<ProxySetting>();
			foreach (string line in File.ReadAllLines(fileName)) {
				string[] cells = line.Split(delimiter);
				string hostname = Cell(cells, nudHostname);
				int port;
				if (hostname != string.Empty && ProxySetting.TryParsePort(Cell(cells, nudPort), out port)) {
					read.Add(new ProxySetting(hostname, port, Cell(cells, nudUsername), Cell(cells, nudPassword)));
				}
			}
			return read.ToArray();
		}

		/// <summary>
		/// Column 0 gives index -1 and a column past the line's cells is out of range; both yield
		/// an empty string instead of throwing. For example, value 3 on a two-cell line gives index
		/// 2, which is empty.
		/// </summary>
		private static string Cell(string[] cells, NumericUpDown column) {
			int index = (int)column.Value - 1;
			return index >= 0 && index < cells.Length ? cells[index].Trim() : string.Empty;
		}
	}
}
