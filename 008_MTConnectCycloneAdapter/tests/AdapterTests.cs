/*
 * Drives the process-wide adapter over loopback TCP the way an agent would, reading the SHDR lines
 * it writes. The class starts it once on a free port. One test checks the connect snapshot, change
 * filtering, forced items, conditions and connection events, and another checks the ping answer.
 * Both tests share the adapter's recorded values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using static MTConnectCycloneAdapter.MTConnectCommon;

namespace MTConnectCycloneAdapter.Tests
{
    [TestClass]
    public class AdapterTests
    {
        private static int _port;

        [ClassInitialize]
        public static void StartAdapter(TestContext context)
        {
            // Port 0 makes the OS choose a free port; the probe is stopped so the adapter can bind
            // that number.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            _port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Started once per class, since the adapter is a singleton and ignores a second
            // StartAdapter call.
            MTConnectCycloneAdapter.GetInstance.StartAdapter("J750-0042", _port);
        }

        private static TcpClient ConnectAgent(out StreamReader reader, out StreamWriter writer)
        {
            var client = new TcpClient();
            client.Connect(IPAddress.Loopback, _port);
            client.ReceiveTimeout = 30000;
            reader = new StreamReader(client.GetStream());
            writer = new StreamWriter(client.GetStream()) { NewLine = "\n", AutoFlush = true };
            return client;
        }

        /// <summary>The line without its timestamp, after checking that the timestamp is UTC ISO 8601.</summary>
        private static string Data(StreamReader reader)
        {
            // At most two fields, so the pipes inside the value stay in place, e.g. a whole
            // condition line after its timestamp.
            string[] fields = reader.ReadLine().Split(new[] { '|' }, 2);
            DateTime.ParseExact(fields[0], "yyyy-MM-dd'T'HH:mm:ss.fff'Z'", null);
            return fields[1];
        }

        [TestMethod]
        public void Agent_GetsCurrentValuesOnConnect_ThenChangedOrForcedValuesAndConditions()
        {
            var adapter = MTConnectCycloneAdapter.GetInstance;
            var statuses = new List<AgentConnectionStatus>();
            adapter.OnAgentConnectionStatusChanged += statuses.Add;
            // Recorded before any agent connects, so it must arrive in the snapshot right after
            // the initial NORMAL condition.
            adapter.UpdateDataItem(DataItemIds.VacuumLevel, 1.5);

            using (ConnectAgent(out StreamReader reader, out _))
            {
                reader.ReadLine().Should().Be("* serialNumber: J750-0042");
                Data(reader).Should().Be("systemCondition|NORMAL||||");
                Data(reader).Should().Be("systemVacuum|1.5");
                adapter.IsAgentConnected.Should().BeTrue();

                // Unchanged from the snapshot, so the adapter drops it.
                adapter.UpdateDataItem(DataItemIds.VacuumLevel, 1.5);
                // The lines read next expect both identical functional-mode updates to be sent and
                // none for the wizard, which checks the mapping and forcing made when the id is
                // generated.
                adapter.UpdateDataItem(DataItemIds.FunctionalMode, "Printing", false);
                adapter.UpdateDataItem(DataItemIds.FunctionalMode, "Printing", false);
                adapter.UpdateDataItem(DataItemIds.Wizard, "Active", "Unknown wizard");
                adapter.UpdateCondition("Door open", "123", "Warning", false, MTConnectErrorAction.Added);
                adapter.UpdateCondition("Door open", "123", "Warning", false, MTConnectErrorAction.Cleared);
                // This second clear finds no stored condition and sends nothing.
                adapter.UpdateCondition("Door open", "123", "Warning", false, MTConnectErrorAction.Cleared);
                adapter.UpdateDataItem(DataItemIds.VacuumLevel, 2);

                Data(reader).Should().Be("functionalMode|PRODUCTION");
                Data(reader).Should().Be("functionalMode|PRODUCTION");
                Data(reader).Should().Be("systemCondition|WARNING|123|Warning||Door open");
                Data(reader).Should().Be("systemCondition|NORMAL|123|||");
                Data(reader).Should().Be("systemVacuum|2");
            }

            // The disconnect is handled on the adapter's serving task after the client closes, so
            // the test polls until both events are in.
            SpinWait.SpinUntil(() => !adapter.IsAgentConnected && statuses.Count == 2, 30000).Should().BeTrue();
            adapter.OnAgentConnectionStatusChanged -= statuses.Add;
            statuses.Should().Equal(AgentConnectionStatus.Connected, AgentConnectionStatus.Disconnected);
        }

        [TestMethod]
        public void Agent_Ping_IsAnsweredWithPongAndHeartbeat()
        {
            using (ConnectAgent(out StreamReader reader, out StreamWriter writer))
            {
                writer.WriteLine("* PING");
                // Up to 100 lines are read because the connect snapshot comes before the answer.
                Enumerable.Range(0, 100).Select(_ => reader.ReadLine()).First(line => line.StartsWith("* PONG"))
                    .Should().Be("* PONG 10000");
            }
        }
    }
}
