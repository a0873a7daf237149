using System;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;

namespace MTConnectCycloneAdapter
{
    /// <summary>
    /// Data contract for Cyclone Gateway health response.
    /// </summary>

    public class GatewayContent
    {
        [JsonPropertyName("timestamp")]
        public string? Timestamp { get; set; }

        [JsonPropertyName("status")]
        public string? Status { get; set; }

        [JsonPropertyName("iotCoreConnected")]
        public bool? IotCoreConnected { get; set; }
    }

    public class ErrorContent
    {
        [JsonPropertyName("description")]
        public string? Description { get; set; }

        [JsonPropertyName("id")]
        public int? Id { get; set; }
    }

    /// <summary>
    /// Data contract for CXCloneAdapter to return from "GetGwContentAsync()" method. 
    /// ex) GetGwContentAsync() -> { GatewayResponse class }
    /// </summary>
    public sealed class GatewayResponse
    {
        public bool Success { get; init; }

        public GatewayContent? Data { get; init; }

        public ErrorContent? ErrorMessage { get; init; }
    }

    /// <summary>
    /// Static helpers that never throw to the caller; every outcome is a GatewayResponse with
    /// Success set and either Data or ErrorMessage filled.
    /// </summary>
    public static class GatewayMonitor
    {
        /// <summary>
        /// One shared client for all calls so sockets are reused; its own timeout is disabled, so
        /// without the linked token below a hung request would never end.
        /// </summary>
        private static readonly HttpClient _http = new HttpClient
        {
            Timeout = System.Threading.Timeout.InfiniteTimeSpan // use CancellationToken for timeout control
        };

        // Public API surface to call from CXCloneAdapter:
        public static async Task<GatewayResponse> GetGwContentAsync(string ip, int timeoutMs = 5000, CancellationToken ct = default)
        {
            if (string.IsNullOrWhiteSpace(ip))
                return Error(new ErrorContent { Id = 1, Description = "Missing or empty IP address" });

            // The synchronous ping blocks the calling thread for up to one second before any HTTP
            // work, and an unreachable host gets error 8 without a request.
            if (!PingGateway(ip))
                return Error(new ErrorContent { Id = 8, Description = "No ping to IP address=" + ip });
            
            string url = $"http://{ip}:9443/v1/greengrass/_health";

            using CancellationTokenSource cts = CancellationTokenSource.CreateLinkedTokenSource(ct);
            // The timeout runs from here, after the ping, so the whole call can take about
            // timeoutMs plus one second. A caller's cancellation also ends the request through the
            // link.
            cts.CancelAfter(timeoutMs);

            try
            {
                string body = await _http.GetStringAsync(url, cts.Token).ConfigureAwait(false);

                if (string.IsNullOrWhiteSpace(body))
                    return Error(new ErrorContent { Id = 2, Description = "Empty response body" });

                // Cyclone wraps JSON in quotes + escaped characters
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
                string json =  body.Trim();
                // A body such as "{\"status\":\"HEALTHY\"}" is first read as a JSON string, which
                // yields the inner object text; an unquoted body is parsed directly.
                if (json.StartsWith("\"", StringComparison.Ordinal))
                    json = JsonSerializer.Deserialize<string>(json)!; // double-quoted string -> inner JSON text

                // Parse inner JSON
                GatewayContent? content = JsonSerializer.Deserialize<GatewayContent>(json, options);
                // A literal null body deserializes to null and becomes error 3 rather than a
                // success with no data.
                return content is null
                    ? Error(new ErrorContent { Id = 3, Description = "Failed to deserialize gateway content" })
                    : Ok(content);
            }
            catch (TaskCanceledException)
            {
                // Both the timeout and the caller's cancellation land here, so they share error 4.
                return Error(new ErrorContent { Id = 4, Description = "Request timeout or cancelled" });
            }
            catch (HttpRequestException ex)
            {
                return Error(new ErrorContent { Id = 5, Description = "Network error: " + ex.Message });
            }
            catch (JsonException ex)
            {
                return Error(new ErrorContent { Id = 6, Description = "JSON parse error: " + ex.Message });
            }
            catch (System.Exception ex)
            {
                // Error ids run 1 to 8; ids 4 to 7 come from exceptions and carry the exception
                // message.
                return Error(new ErrorContent { Id = 7, Description = "Unexpected error: " + ex.Message });
            }
        }

        /// <summary>
        /// Checks if the specified gateway address is reachable by sending a ping request.
        /// </summary>
        /// <param name="gatewayAddress">The IP address or hostname of the gateway to ping. Cannot be null or empty.</param>
        /// <returns>true if the ping request is successful; otherwise, false.</returns>
        private static bool PingGateway(string gatewayAddress)
        {
            // Any ping failure, including a bad host name, is caught and reported as unreachable.
            using (var pingSender = new Ping())
            {
                try
                {
                    // Send a ping request to the gateway address
                    PingReply reply = pingSender.Send(gatewayAddress, 1000); // Timeout set to 1 second

                    // Return true if the ping was successful, otherwise false
                    return reply.Status == IPStatus.Success;
                }
                catch
                {
                    // Return false if an exception occurs (e.g., unreachable or invalid address)
                    return false;
                }
            }
        }

        // Helpers:
        internal static GatewayResponse Ok(GatewayContent data) => new GatewayResponse { Success = true, Data = data };
        internal static GatewayResponse Error(ErrorContent msg) => new GatewayResponse { Success = false, ErrorMessage = msg };

    }
}
