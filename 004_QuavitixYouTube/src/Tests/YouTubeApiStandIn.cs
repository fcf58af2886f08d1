using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using NUnit.Framework;

namespace Quavitix.YouTube.Tests
{
    /// <summary>
    /// Starts the YouTube Data API stand-in (stubs/YouTubeApi) on the address that the test
    /// config's YouTubeApiUrl names, and stops it after the tests.
    /// </summary>
    [SetUpFixture]
    public class YouTubeApiStandIn
    {
        private Process server;

        [OneTimeSetUp]
        public void Start()
        {
            Uri api = new Uri(ConfigurationManager.AppSettings["YouTubeApiUrl"]);
            string dir = TestContext.CurrentContext.TestDirectory;
            server = Process.Start(new ProcessStartInfo("mono")
            {
                Arguments = string.Format("\"{0}\" http://{1}:{2}/ \"{3}\"", Path.Combine(dir, "YouTubeApi.exe"), api.Host, api.Port, Path.Combine(dir, "videos.json")),
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // The stand-in prints one line once it listens.
            server.StandardOutput.ReadLine();
        }

        [OneTimeTearDown]
        public void Stop()
        {
            server.Kill();
            server.WaitForExit();
        }
    }
}
