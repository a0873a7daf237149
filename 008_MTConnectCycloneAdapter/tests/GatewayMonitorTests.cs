/*
 * Checks GatewayMonitor.GetGwContentAsync against a local HttpListener that answers three requests
 * in turn: a JSON object wrapped in a JSON string, a plain object with a capitalized property, and
 * a literal null. Both JSON forms must parse. The null body and a blank host must each give an
 * error with its own id.
 */
using System.Net;
using System.Text;
using System.Threading.Tasks;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace MTConnectCycloneAdapter.Tests
{
    [TestClass]
    public class GatewayMonitorTests
    {
        [TestMethod]
        public async Task GetGwContent_ReadsQuotedOrPlainJson_AndReportsErrorsById()
        {
            (await GatewayMonitor.GetGwContentAsync(" ")).ErrorMessage.Id.Should().Be(1);

            // The background responder answers in this order, one body per request, so the three
            // calls below must keep the same order.
            var bodies = new[] { "\"{\\\"status\\\":\\\"HEALTHY\\\",\\\"iotCoreConnected\\\":true}\"", "{\"Status\":\"UNHEALTHY\"}", "null" };
            using (var gateway = new HttpListener())
            {
                gateway.Prefixes.Add("http://127.0.0.1:9443/v1/greengrass/");
                gateway.Start();
                _ = Task.Run(async () =>
                {
                    foreach (string body in bodies)
                    {
                        HttpListenerContext context = await gateway.GetContextAsync();
                        byte[] bytes = Encoding.UTF8.GetBytes(body);
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        context.Response.Close();
                    }
                });

                GatewayResponse quoted = await GatewayMonitor.GetGwContentAsync("127.0.0.1", 30000);
                quoted.Success.Should().BeTrue();
                quoted.Data.Status.Should().Be("HEALTHY");
                quoted.Data.IotCoreConnected.Should().BeTrue();
                (await GatewayMonitor.GetGwContentAsync("127.0.0.1", 30000)).Data.Status.Should().Be("UNHEALTHY");
                (await GatewayMonitor.GetGwContentAsync("127.0.0.1", 30000)).ErrorMessage.Id.Should().Be(3);
            }
        }
    }
}
