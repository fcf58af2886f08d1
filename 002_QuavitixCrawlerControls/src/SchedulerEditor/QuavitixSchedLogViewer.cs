/*
 * Fills a read-only list of scheduled-crawl log entries from a text file when the form is built.
 * The Close button is also the form's cancel button, and it only closes the form.
 */
using Quavitix.Forms;
using Quavitix.Lib;
using System;
using System.IO;

namespace Quavitix.Crawler.Controls.SchedulerEditor
{
    /// <summary>
    /// Shows the log of scheduled crawls: the "TimeStamp - Message" lines of LOG_FILE_NAME in the
    /// common application folder. Without the file the list stays empty.
    /// </summary>
    public partial class QuavitixSchedLogViewer : QuavitixScalingForm
    {
        public const String LOG_FILE_NAME = "SchedulerLog.txt";

        public QuavitixSchedLogViewer(String commonAppDir)
        {
            this.InitializeComponent();
            String logFile = Path.Combine(commonAppDir, LOG_FILE_NAME);
            if (File.Exists(logFile))
            {
                foreach (String line in File.ReadAllLines(logFile))
                {
                    // Splits at the first " - " only, so "10:00:01 - Error - retry" gives the time
                    // "10:00:01" and the message "Error - retry". The ordinal comparison keeps
                    // culture rules out of the match.
                    int separator = line.IndexOf(" - ", StringComparison.Ordinal);
                    if (separator >= 0)
                    {
                        this.logListView.IlvMain.Add(new LogItem(line.Substring(0, separator), line.Substring(separator + 3), String.Empty));
                    }
                    else if (line.Trim() != String.Empty)
                    {
                        // A line without the separator is kept whole with an empty time. Blank or
                        // whitespace-only lines are dropped.
                        this.logListView.IlvMain.Add(new LogItem(String.Empty, line, String.Empty));
                    }
                }
            }
        }

        private void bClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
