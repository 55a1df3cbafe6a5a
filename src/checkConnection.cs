/*
 * Reports whether an HTTP GET of the address succeeds; the downloaded body is discarded, and any
 * WebException, such as a refused connection or error status, yields false.
 */
using System.Net;

namespace IRCTable
{
    /// <summary>
    /// Проверка доступности сервера обновлений
    /// </summary>
    public static class checkConnection
    {
        public static bool update(string address = "https://tableupdates.example/tablever.html")
        {
            using (WebClient client = new WebClient())
            {
                try
                {
                    client.DownloadString(address);
                    return true;
                }
                catch (WebException)
                {
                    return false;
                }
            }
        }
    }
}
