/*
 * An extension that fetches a URL as a string with cancellation. It awaits GetAsync with the
 * token, throws HttpRequestException on a non-success status, then reads the body as text.
 */
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace MTConnectCycloneAdapter
{
    /// <summary>
    /// HttpClient.GetStringAsync with a cancellation token, which net48 lacks.
    /// </summary>
    internal static class HttpClientExtensions
    {
        public static async Task<string> GetStringAsync(this HttpClient client, string url, CancellationToken cancellationToken)
        {
            // Disposing the response releases the connection once the body has been read.
            using (HttpResponseMessage response = await client.GetAsync(url, cancellationToken).ConfigureAwait(false))
            {
                return await response.EnsureSuccessStatusCode().Content.ReadAsStringAsync().ConfigureAwait(false);
            }
        }
    }
}
