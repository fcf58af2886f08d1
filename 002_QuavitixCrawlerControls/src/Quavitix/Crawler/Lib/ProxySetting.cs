namespace Quavitix.Crawler.Lib
{
    using System;
    using System.Globalization;
    using Quavitix.Lib;

    /// <summary>
    /// A proxy the crawler may go through. Two settings are equal when all four values are.
    /// </summary>
    public class ProxySetting : QuavitixListViewable
    {
        public const int MAX_PORT_VALUE = 65535;

        public ProxySetting(string hostname, int port, string username, string password)
        {
            Hostname = hostname;
            Port = port;
            Username = username ?? string.Empty;
            Password = password ?? string.Empty;
        }

        public string Hostname { get; private set; }
        public int Port { get; private set; }
        public string Username { get; private set; }
        public string Password { get; private set; }

        /// <summary>
        /// Reads one line of the editor's copy format, "host:port" or "host:port,user,pass";
        /// null for a blank or malformed line.
        /// </summary>
        public static ProxySetting ParseClipboardProxy(string line)
        {
            string[] parts = (line ?? string.Empty).Split(',');
            string hostAndPort = parts[0].Trim();
            int colon = hostAndPort.LastIndexOf(':');
            int port;
            if ((parts.Length != 1 && parts.Length != 3) || colon <= 0 || !TryParsePort(hostAndPort.Substring(colon + 1), out port))
            {
                return null;
            }
            return new ProxySetting(hostAndPort.Substring(0, colon).Trim(), port,
                parts.Length == 3 ? parts[1].Trim() : string.Empty, parts.Length == 3 ? parts[2].Trim() : string.Empty);
        }

        /// <summary>True when the text is a port number from 1 to MAX_PORT_VALUE, digits only.</summary>
        public static bool TryParsePort(string text, out int port)
        {
            return int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out port) && port >= 1 && port <= MAX_PORT_VALUE;
        }

        public override bool Equals(object obj)
        {
            ProxySetting other = obj as ProxySetting;
            return other != null && other.Hostname == Hostname && other.Port == Port && other.Username == Username && other.Password == Password;
        }

        public override int GetHashCode()
        {
            return (Hostname + ":" + Port + "," + Username + "," + Password).GetHashCode();
        }

        protected override string[] GetListViewCells()
        {
            return new[] { Hostname, Port.ToString(CultureInfo.InvariantCulture), Username, new string('*', Password.Length) };
        }
    }
}
