// Stand-in for Xam.Plugin.Connectivity: the device is online unless the host says otherwise; reachability probes are real.
using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading.Tasks;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity
{
    /// <summary>Entry point of the plugin.</summary>
    public static class CrossConnectivity
    {
        static readonly ConnectivityImplementation current = new ConnectivityImplementation();

        public static IConnectivity Current => current;
    }

    /// <summary>The device's connectivity; <see cref="IsConnected"/> can be set by the host.</summary>
    public class ConnectivityImplementation : IConnectivity
    {
        public bool IsConnected { get; set; } = true;

        /// <summary>
        /// Opens a TCP connection within <paramref name="msTimeout"/>. <paramref name="host"/> may be a
        /// host name or a URL; a URL gives its host, and its port when the URL names one.
        /// </summary>
        public async Task<bool> IsRemoteReachable(string host, int port = 80, int msTimeout = 5000)
        {
            if (string.IsNullOrWhiteSpace(host)) throw new ArgumentNullException(nameof(host));
            if (!IsConnected) return false;
            if (Uri.TryCreate(host, UriKind.Absolute, out var uri) && !string.IsNullOrEmpty(uri.Host))
            {
                host = uri.Host;
                if (!uri.IsDefaultPort) port = uri.Port;
            }
            try
            {
                using var client = new TcpClient();
                var connect = client.ConnectAsync(host, port);
                if (await Task.WhenAny(connect, Task.Delay(msTimeout)) != connect)
                    return false;
                await connect;
                return client.Connected;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>Pings <paramref name="host"/> within <paramref name="msTimeout"/>.</summary>
        public async Task<bool> IsReachable(string host, int msTimeout = 5000)
        {
            if (string.IsNullOrWhiteSpace(host)) throw new ArgumentNullException(nameof(host));
            if (!IsConnected) return false;
            try
            {
                using var ping = new Ping();
                var reply = await ping.SendPingAsync(host, msTimeout);
                return reply.Status == IPStatus.Success;
            }
            catch (PingException)
            {
                return false;
            }
        }
    }
}

namespace Plugin.Connectivity.Abstractions
{
    public interface IConnectivity
    {
        bool IsConnected { get; }
        Task<bool> IsRemoteReachable(string host, int port = 80, int msTimeout = 5000);
        Task<bool> IsReachable(string host, int msTimeout = 5000);
    }
}
