namespace Quavitix.Crawler.Lib
{
    using System.Net;

    /// <summary>
    /// What the crawler got back for a request.
    /// </summary>
    public class CrawlerResponse
    {
        public HttpStatusCode ResponseCode { get; set; }

        /// <summary>The code's number and name, such as "404 NotFound".</summary>
        public static string ResponseCodeToString(HttpStatusCode code)
        {
            return (int)code + " " + code;
        }
    }
}
