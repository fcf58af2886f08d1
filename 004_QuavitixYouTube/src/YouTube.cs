/*
 * Queries the YouTube Data API videos endpoint over HTTP and turns the JSON reply into answers
 * about one video. Both public methods build a query URL from ApiUrl and send a request bounded by
 * the constructor's timeout. They deserialize the body into Video.ListResponse and look only at
 * the first item. IsActive requests the status part, while GetDetails requests snippet, content
 * details and statistics and flattens them into a VideoInfo.
 */
using System;
using System.Linq;
using System.Net;
using System.IO;
using System.Xml;
using System.Configuration;

using Newtonsoft.Json;

namespace Quavitix.YouTube
{
    public class YouTube
    {
        /// <summary>
        /// Timeout in milliseconds, set on every request both methods send.
        /// </summary>
        private int timeout;

        /// <summary>
        /// The videos endpoint: the calling program's appSettings key YouTubeApiUrl, else the
        /// googleapis URL.
        /// </summary>
        private static string ApiUrl
        {
            get { return ConfigurationManager.AppSettings["YouTubeApiUrl"] ?? "https://www.googleapis.com/youtube/v3/videos"; }
        }

        /// <summary>
        /// Flattened result of GetDetails; rating is -1 when there are no likes or dislikes, else a
        /// value from 0 to 5.
        /// </summary>
        public class VideoInfo
        {
            public DateTime publicationDate;
            public string title;
            public string description;
            public string thumbnailUrl;
            public int durationInSecs;
            public decimal rating;
        }

        public YouTube(int timeoutMS)
        {
            timeout = timeoutMS;
        }

        public bool IsActive(string videoID)
        {
            // https://developers.google.com/youtube/v3/docs/videos/list?hl=pl_PL#examples

            string url = String.Format(ApiUrl + "?part=id,status&id={0}&key={1}", videoID, "YOUR_API_KEY");

            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Timeout = timeout;

            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                StreamReader streamReader = new StreamReader(response.GetResponseStream());
                string json = streamReader.ReadToEnd();

                Video.ListResponse responseObj = JsonConvert.DeserializeObject<Video.ListResponse>(json);

                // Active means the list has an item whose upload finished processing and which is
                // not private, so public and unlisted both pass; an empty list gives false.
                if (responseObj.items.Count() > 0 && responseObj.items[0].status.uploadStatus == Video.UploadStatus.processed && responseObj.items[0].status.privacyStatus != Video.PrivacyStatus.@private)
                    return true;
                else
                    return false;
            }
        }

        public VideoInfo GetDetails(string videoID)
        {
            // https://developers.google.com/youtube/v3/docs/videos/list?hl=pl_PL#examples

            string url = String.Format(ApiUrl + "?id={0}&key={1}&part={2}&fields={3}",
                                        videoID, "YOUR_API_KEY",
                                        "snippet,contentDetails,statistics",
                                        "items(snippet(publishedAt,title,description,thumbnails),contentDetails(duration),statistics(likeCount,dislikeCount))"
                                        );


            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Timeout = timeout;

            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                StreamReader streamReader = new StreamReader(response.GetResponseStream());
                string json = streamReader.ReadToEnd();

                Video.ListResponse responseObj = JsonConvert.DeserializeObject<Video.ListResponse>(json);

                // An empty items array skips this block and the method returns null.
                if (responseObj.items.Count() > 0)
                {
                    Video.Snippet snippet       =   responseObj.items[0].snippet;
                    Video.Statistics statistics =   responseObj.items[0].statistics;
                    VideoInfo vi = new VideoInfo();
                    vi.title            =   snippet.title;
                    vi.description      =   snippet.description;
                    vi.publicationDate  =   snippet.publishedAt;
                    vi.thumbnailUrl     =   snippet.thumbnails.@default.url;
                    // duration is an ISO 8601 span that XmlConvert parses, e.g. PT4M13S gives 253
                    // seconds.
                    vi.durationInSecs   =   (int)Math.Round(XmlConvert.ToTimeSpan(responseObj.items[0].contentDetails.duration).TotalSeconds);

                    // The ulong division truncates before the decimal step: 90 likes and 10
                    // dislikes give 50*90/100 = 45, then 4.5; 2 and 1 give 100/3 = 33, then 3.3.
                    vi.rating = -1;
                    // With no votes the division is skipped and rating stays -1.
                    if (statistics.likeCount + statistics.dislikeCount > 0)
                        vi.rating = Convert.ToDecimal(50 * statistics.likeCount / (statistics.likeCount + statistics.dislikeCount)) / 10;

                    return vi;
                }
            }

            return null;
        }
    }
}
