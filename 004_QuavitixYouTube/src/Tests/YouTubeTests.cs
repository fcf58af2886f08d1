/*
 * Runs live lookups through YouTube with a five-second timeout, expecting one ID to be active with
 * details and the other inactive with null details.
 */
using Quavitix.YouTube;

using NUnit.Framework;

namespace Quavitix.YouTube.Tests
{
    [TestFixture]
    class YouTubeTests
    {
        [Test]
        public void TestYouTube()
        {
            YouTube yt = new YouTube(5000);

            Assert.IsTrue(yt.IsActive("zc0s358b3Ys"));
            Assert.IsFalse(yt.IsActive("cKXzrWSdgOE"));         // video deleted

            yt.GetDetails("zc0s358b3Ys");
            Assert.IsNull(yt.GetDetails("cKXzrWSdgOE"));        // video deleted
        }
    }
}
