/*
 * Holds one protected URL and its credentials, fixed after construction, and supplies the list-row
 * cells for it.
 */
namespace Quavitix.Crawler.Lib
{
    using Quavitix.Lib;

    /// <summary>
    /// A protected page and the credentials that open it.
    /// </summary>
    public class PassSite : QuavitixListViewable
    {
        public PassSite(string url, string username, string password)
        {
            URL = url;
            Username = username;
            Password = password;
        }

        public string URL { get; private set; }
        public string Username { get; private set; }
        public string Password { get; private set; }

        protected override string[] GetListViewCells()
        {
            // The password is masked with one '*' per character, so "abc" shows as "***".
            return new[] { URL, Username, new string('*', Password.Length) };
        }
    }
}
