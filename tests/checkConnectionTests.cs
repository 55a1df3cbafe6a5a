/*
 * Tests the availability check against a local HttpListener on a free loopback port: one request
 * served in the background must yield true, and a request after the listener stops must yield
 * false.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace test.Tests
{
    /// <summary>
    /// Проверка ответа сервера обновлений
    /// </summary>
    public class checkConnectionTests
    {
        [Fact]
        public void UpdateIsTrueWhileServerAnswersAndFalseAfterItStops()
        {
            // Port 0 makes the system pick a free port, released before HttpListener binds it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            string prefix = "http://127.0.0.1:" + port + "/";
            string address = prefix + "tablever.html";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            // The handler serves a single request, matching the one update call made while
            // listening.
            Task.Run(() =>
            {
                HttpListenerContext context = listener.GetContext();
                byte[] body = Encoding.UTF8.GetBytes("1.1");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });

            Assert.True(IRCTable.checkConnection.update(address));
            listener.Stop();
            Assert.False(IRCTable.checkConnection.update(address));
        }
    }
}
