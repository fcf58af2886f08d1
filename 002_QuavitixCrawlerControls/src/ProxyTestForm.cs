/*
 * Shows progress while worker threads test a fixed list of proxies. Shown starts the workers, and
 * each one dequeues from the shared queue until it is empty or the form is closing. Progress
 * reaches the UI through BeginInvoke. Closing sets a volatile flag that workers check between
 * proxies, so a test already running finishes but is neither reported nor counted on screen.
 */
namespace Quavitix.Crawler.Controls {
	using System;
	using System.Collections.Generic;
	using System.Configuration;
	using System.Net;
	using System.Threading;
	using System.Windows.Forms;
	using Quavitix.Crawler.Lib;

	/// <summary>
	/// Tests proxies off the UI thread, at most a given number at once: a proxy works when a GET
	/// of the test URL (appSettings key ProxyTestUrl) through it answers 200. Each other proxy is
	/// reported through DeadProxyFound, raised on a worker thread.
	/// </summary>
	public partial class ProxyTestForm : Form {
		public delegate void DeadProxyFoundHandler(object sender, ProxySetting deadProxy);
		public event DeadProxyFoundHandler DeadProxyFound;

		/// <summary>
		/// Shared by all workers and locked on itself for every access.
		/// </summary>
		private readonly Queue<ProxySetting> untested;
		private readonly int total;
		private readonly int threads;
		/// <summary>
		/// Incremented with Interlocked by the workers and read on the UI thread by ShowProgress.
		/// </summary>
		private int tested;
		private volatile bool closing;

		public ProxyTestForm(List<ProxySetting> proxies, int threads) {
			InitializeComponent();
			untested = new Queue<ProxySetting>(proxies);
			total = proxies.Count;
			// At least one worker and never more than there are proxies: 3 proxies with 10
			// requested gives 3, and an empty list gives 1 worker that returns at once.
			this.threads = Math.Max(1, Math.Min(threads, total));
			progressBar.Maximum = Math.Max(1, total);
		}

		private static string TestUrl {
			get { return ConfigurationManager.AppSettings["ProxyTestUrl"] ?? "http://www.example.com/"; }
		}

		private void ProxyTestForm_Shown(object sender, EventArgs e) {
			Text = string.Format(Properties.Resources.Testing0Proxies, total);
			ShowProgress();
			for (int i = 0; i < threads; i++) {
				// Background threads do not keep the process alive once the application exits.
				new Thread(TestProxies) { IsBackground = true }.Start();
			}
		}

		private void TestProxies() {
			while (!closing) {
				ProxySetting proxy;
				lock (untested) {
					// The check and the dequeue share one lock, so two workers can never take the
					// same proxy.
					if (untested.Count == 0) return;
					proxy = untested.Dequeue();
				}
				if (!Works(proxy) && !closing && DeadProxyFound != null) {
					DeadProxyFound(this, proxy);
				}
				Interlocked.Increment(ref tested);
				try {
					if (!closing) BeginInvoke(new MethodInvoker(ShowProgress));
				} catch (InvalidOperationException) {
					// The form closed meanwhile.
				}
			}
		}

		private static bool Works(ProxySetting proxy) {
			try {
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(TestUrl);
				// 15 seconds.
				request.Timeout = 15000;
				request.Proxy = new WebProxy(proxy.Hostname, proxy.Port);
				if (proxy.Username != string.Empty) {
					request.Proxy.Credentials = new NetworkCredential(proxy.Username, proxy.Password);
				}
				using (HttpWebResponse response = (HttpWebResponse)request.GetResponse()) {
					return response.StatusCode == HttpStatusCode.OK;
				}
			} catch (WebException) {
				// Timeouts, refused connections and error statuses surface as WebException, so
				// they count as dead.
				return false;
			}
		}

		private void ShowProgress() {
			progressBar.Value = tested;
			lProgress.Text = string.Format("{0} / {1}", tested, total);
		}

		private void bClose_Click(object sender, EventArgs e) {
			Close();
		}

		private void ProxyTestForm_FormClosing(object sender, FormClosingEventArgs e) {
			closing = true;
		}
	}
}
