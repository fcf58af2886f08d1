/*
 * Checks how the YouTube client reads video data from the service at the configured address.
 * IsActive is false for private and still-processing clips. GetDetails fills the title,
 * description, publication time, thumbnail URL, duration in seconds and a decimal rating, which is
 * -1 when there are no votes. An HTTP error reaches the caller as a WebException that carries the
 * response.
 */
using System;
using System.Net;
using NUnit.Framework;

namespace Quavitix.YouTube.Tests
{
    [TestFixture]
    class YouTubeDetailsTests
    {
        /// <summary>
        /// One client, built with 5000, is shared by every test.
        /// </summary>
        private YouTube yt = new YouTube(5000);

        [Test]
        public void IsActiveIsFalseForPrivateAndUnprocessedClips()
        {
            Assert.IsFalse(yt.IsActive("pRiv4teClip"));
            Assert.IsFalse(yt.IsActive("uPl0adingCl"));
        }

        [Test]
        public void GetDetailsReadsTheClip()
        {
            YouTube.VideoInfo vi = yt.GetDetails("zc0s358b3Ys");

            Assert.AreEqual("Crawling a site in four minutes", vi.title);
            Assert.AreEqual("How the crawler walks a site and reports broken links.", vi.description);
            // Compared in UTC so the local time zone doesn't affect the result.
            Assert.AreEqual(new DateTime(2012, 3, 14, 9, 30, 0, DateTimeKind.Utc), vi.publicationDate.ToUniversalTime());
            Assert.AreEqual("https://i.ytimg.com/vi/zc0s358b3Ys/default.jpg", vi.thumbnailUrl);
            Assert.AreEqual(253, vi.durationInSecs);
            Assert.AreEqual(4.5m, vi.rating);
        }

        [Test]
        public void GetDetailsRatingIsMinusOneWithoutVotes()
        {
            Assert.AreEqual(-1m, yt.GetDetails("n0V0tesClip").rating);
        }

        [Test]
        public void HttpErrorReachesTheCallerAsWebException()
        {
            // The '#' cuts the key off the request, so the service answers 400.
            WebException ex = Assert.Throws<WebException>(() => yt.IsActive("zc0s358b3Ys#"));
            Assert.AreEqual(HttpStatusCode.BadRequest, ((HttpWebResponse)ex.Response).StatusCode);
        }
    }
}
