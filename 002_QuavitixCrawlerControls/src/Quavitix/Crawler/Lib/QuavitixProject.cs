namespace Quavitix.Crawler.Lib
{
    /// <summary>
    /// A crawl project as the project tree sees it: its display name.
    /// </summary>
    public class QuavitixProject
    {
        public QuavitixProject(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; private set; }
    }
}
