// Stand-in for the Starksoft.Net.Proxy library: these classes only carry the proxy settings;
// FtpClient hands them on to FluentFTP's matching proxy client (FluentFTP.Proxy.SyncProxy).
// FluentFTP's SOCKS4a client sends no user id, so the one given here goes no further.
namespace Starksoft.Net.Proxy
{
    public interface IProxyClient
    {
        string ProxyHost { get; }
        int ProxyPort { get; }
    }

    public class Socks4ProxyClient : IProxyClient
    {
        public Socks4ProxyClient(string host, int port)
        {
            ProxyHost = host;
            ProxyPort = port;
        }
        public string ProxyHost { get; }
        public int ProxyPort { get; }
    }

    public class Socks4aProxyClient : Socks4ProxyClient
    {
        public Socks4aProxyClient(string host, int port, string userId) : base(host, port) { }
    }

    public class Socks5ProxyClient : IProxyClient
    {
        public Socks5ProxyClient(string host, int port, string user, string password)
        {
            ProxyHost = host;
            ProxyPort = port;
            UserName = user;
            Password = password;
        }
        public string ProxyHost { get; }
        public int ProxyPort { get; }
        internal string UserName { get; }
        internal string Password { get; }
    }

    public class HttpProxyClient : IProxyClient
    {
        public HttpProxyClient(string host, int port)
        {
            ProxyHost = host;
            ProxyPort = port;
        }
        public string ProxyHost { get; }
        public int ProxyPort { get; }
    }
}
