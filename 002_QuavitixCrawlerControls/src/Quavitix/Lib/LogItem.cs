namespace Quavitix.Lib
{
    /// <summary>
    /// One line of a log: when, what, and the URL it concerns (empty for none). It lives in
    /// Quavitix.Lib, the namespace that LogListView imports.
    /// </summary>
    public class LogItem : QuavitixListViewable
    {
        public LogItem(string timeStamp, string message, string url)
        {
            TimeStamp = timeStamp;
            Message = message;
            URL = url;
        }

        public string TimeStamp { get; private set; }
        public string Message { get; private set; }
        public string URL { get; private set; }

        protected override string[] GetListViewCells()
        {
            return new[] { TimeStamp, Message };
        }
    }
}
