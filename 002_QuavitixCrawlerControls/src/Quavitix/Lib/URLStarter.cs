namespace Quavitix.Lib
{
    using System;
    using System.Diagnostics;

    public static class URLStarter
    {
        /// <summary>
        /// Opens the URL in the default browser: through the shell on Windows, through xdg-open
        /// elsewhere.
        /// </summary>
        public static void RunURL(string url)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                Process.Start(new ProcessStartInfo("xdg-open", "\"" + url + "\"") { UseShellExecute = false });
            else
                Process.Start(url);
        }
    }
}
