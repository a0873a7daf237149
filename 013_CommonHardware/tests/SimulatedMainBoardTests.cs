/*
 * Builds a simulated main board through SimulatedHardwareFactory and drives it with real
 * MessageRouter, ResourceFactory and MessageFactory objects, then checks message packets, reply
 * parsing, resource creation and UV lamp status separately. Send returns the synchronous replies,
 * while resources and async completions reach the test later through router events. Those tests
 * therefore collect them with a wait handle or a blocking collection and bound every wait at 30 s.
 * Each test creates its own router and factory, so no state is shared between tests.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Common.Hardware.Configuration;
using Common.Hardware.Devices;
using Common.Hardware.Factories;
using Common.Hardware.Interfaces.Devices;
using Common.Hardware.Interfaces.Messages;
using Common.Hardware.Interfaces.Resources;
using Common.Hardware.Messages;
using Common.Hardware.Printer;
using Common.Hardware.Simulation;
using Common.Hardware.Simulation.Devices;
using Common.Services;
using Common.Services.Interfaces.Errors;
using FluentAssertions;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Devices.Common.Interfaces;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace Common.Hardware.Tests
{
    [TestClass]
    public class SimulatedMainBoardTests
    {
        /// <summary>
        /// Every board-level test builds its factory here around the router it listens on, so the
        /// events raised on that router carry the simulated board's replies.
        /// </summary>
        private static SimulatedHardwareFactory CreateFactory(MessageRouter router) =>
            new SimulatedHardwareFactory(new SimulatedDeviceFactory(), router, MachineType.Solvato, new MainBoardConfiguration { UsbResponseTimeout = TimeSpan.FromSeconds(15) },
                "no-cartridges.csv", 2, 12, 6, Mock.Of<IErrorHandler>(), 30000);

        [TestMethod]
        public void MainBoard_GetsTheSimulatedFirmwareVersion_ThroughPacketsRouterAndResourceFactory()
        {
            var router = new MessageRouter(new ResourceFactory());
            // The version resource arrives on a router event rather than from Send, so the handler
            // stores it and sets this handle for the wait below.
            var versionReceived = new ManualResetEvent(false);
            IVersionResource version = null;
            router.ResourceReceived += (sender, e) =>
            {
                if (e.Resource is IVersionResource v) { version = v; versionReceived.Set(); }
            };
            var mainBoard = CreateFactory(router).CreateMainBoard(null);
            mainBoard.Initialize();

            // The third out value is the async id, which this synchronous request does not use.
            var replies = mainBoard.Send(new MessageFactory().CreateGetUtilsVersionMessage(), out var isOk, out _);

            isOk.Should().BeTrue();
            // Two replies come back: first a data manager message whose MessageFormat is Json,
            // then the JSON response itself.
            replies.Should().HaveCount(2);
            ((IDataManagerMessage)replies[0]).MessageFormat.Should().Be(MessageFormat.Json);
            var reply = (IJsonResponseMessage)replies[1];
            (reply.Resource, reply.Action, reply.Method).Should().Be(("utils", "version", JsonMethod.Get));
            versionReceived.WaitOne(30000).Should().BeTrue();
            version.FirmwareVersion.Should().Be("simulated");
            // The project name is the machine type as text, which may be any name of an aliased value.
            Enum.Parse(typeof(MachineType), version.ProjectName, true).Should().Be(MachineType.Solvato);
            version.BoardRevision.Should().Be("6");
            version.Headboard.AgileNumber.Should().Be(0x9001);
            mainBoard.Dispose();
        }

        [TestMethod]
        public void AsyncCompletion_WhenAnotherAsyncRequestArrivesDuringTheDelay_CarriesItsOwnAsyncId()
        {
            var router = new MessageRouter(new ResourceFactory());
            var completions = new BlockingCollection<IJsonResponseMessage>();
            // Only completions for the tcl resource are collected, so the sleep's own completion
            // cannot satisfy the wait.
            router.AsyncResponseReceived += (sender, e) => { if (e.Message.Resource == "tcl") completions.Add(e.Message); };
            var mainBoard = CreateFactory(router).CreateMainBoard(null);
            mainBoard.Initialize();

            // The simulated board answers a request it does not route with its completion 5 s later.
            mainBoard.Send(new JsonRequestMessage("tcl", "abort", JsonMethod.Post, true, new Newtonsoft.Json.Linq.JObject()), out _, out var abortId);
            // This second async request arrives while the abort completion is still pending and
            // gets an async id of its own.
            mainBoard.Send(new JsonRequestMessage("utils", "sleep", JsonMethod.Post, true, new Newtonsoft.Json.Linq.JObject { ["time_ms"] = 0 }), out _, out var sleepId);

            completions.TryTake(out var completion, 30000).Should().BeTrue();
            sleepId.Should().NotBe(abortId);
            // The pending completion must keep the id of the request it answers, not the id of the
            // request issued most recently.
            completion.AsyncId.Should().Be(abortId);
            mainBoard.Dispose();
        }

        [TestMethod]
        public void SleepCompletion_WhenAnotherAsyncRequestArrivesDuringTheSleep_CarriesTheSleepsAsyncId()
        {
            var router = new MessageRouter(new ResourceFactory());
            var completions = new BlockingCollection<IJsonResponseMessage>();
            router.AsyncResponseReceived += (sender, e) => { if (e.Message.Action == "sleep") completions.Add(e.Message); };
            var mainBoard = CreateFactory(router).CreateMainBoard(null);
            mainBoard.Initialize();

            // The 2000 ms sleep is sent first and the 0 ms sleep second, so the second one
            // finishes first.
            mainBoard.Send(new JsonRequestMessage("utils", "sleep", JsonMethod.Post, true, new Newtonsoft.Json.Linq.JObject { ["time_ms"] = 2000 }), out _, out var longSleepId);
            mainBoard.Send(new JsonRequestMessage("utils", "sleep", JsonMethod.Post, true, new Newtonsoft.Json.Linq.JObject { ["time_ms"] = 0 }), out _, out var shortSleepId);

            completions.TryTake(out var first, 30000).Should().BeTrue();
            completions.TryTake(out var second, 30000).Should().BeTrue();
            (first.AsyncId, second.AsyncId).Should().Be((shortSleepId, longSleepId));
            mainBoard.Dispose();
        }

        [TestMethod]
        public void LowLatencySend_WhenNoReplyMatchesWhileTheDeviceStaysConnected_ReturnsNullAfterTheResponseTimeout()
        {
            // A real HardwareFactory with a 500 ms response timeout, so the null result comes long
            // before the 30 s bound.
            var factory = new HardwareFactory(Mock.Of<IDeviceFactory>(), new MessageRouter(new ResourceFactory()),
                new MainBoardConfiguration { UsbResponseTimeout = TimeSpan.FromMilliseconds(500) }, Mock.Of<IErrorHandler>(), 30000);
            // The mocked device always reports connected and accepts every write but never
            // delivers data, so no reply can arrive.
            factory.CreateMessageCommunicationsManager(Mock.Of<IPollingUsbDevice>(d => d.IsConnected && d.Write(It.IsAny<ICollection<byte>>())));

            // The send runs on a task so that one blocking forever fails the bounded wait below
            // instead of hanging the test.
            var send = Task.Run(() => factory.GetLowLatencyCommunicationsManager().LowLatencySend(
                new JsonRequestMessage("cartridge", "gm_read_block", JsonMethod.Post, false, new Newtonsoft.Json.Linq.JObject()), "\"gm_read_block\""));

            send.Wait(30000).Should().BeTrue();
            // Once the timeout passes, the send gives null rather than throwing.
            send.Result.Should().BeNull();
        }

        [TestMethod]
        public void SimulatedHardwareFactory_BuildsAPrinterThatConnectsAndReadsTheBoard()
        {
            var router = new MessageRouter(new ResourceFactory());
            var factory = CreateFactory(router);
            factory.CreateDeviceMonitor(IntPtr.Zero);

            // The printer shares the factory's router and board; the single LED strip
            // configuration and the one-hour TimeSpan reappear below as RgbLedStrips and
            // PrintTime.
            var printer = new Printer.Printer(factory.CreateMainBoard(null), new MessageFactory(), router, factory,
                new List<RgbLedStripConfiguration> { new RgbLedStripConfiguration { Index = 0, Name = "Top" } },
                Mock.Of<IErrorHandler>(), new SaferTimer(true) { Interval = 200 }, new SaferTimer(true) { Interval = 2000 },
                TimeSpan.FromHours(1), TimeSpan.Zero, TimeSpan.Zero, false, HardwareType.SimulatedSolvato,
                new FanThresholdsMap(), 0, MachineType.Solvato);

            // The printer is connected as soon as it is built, but the version arrives
            // asynchronously, so it is waited for before being read.
            printer.IsConnected.Should().BeTrue();
            printer.IsVersionResponseArrived().WaitOne(30000).Should().BeTrue();
            printer.Version.FirmwareVersion.Should().Be("simulated");
            printer.MachineType.Should().Be(MachineType.Solvato);
            printer.IsFwImageMatch.Should().BeTrue();
            printer.RgbLedStrips.Single().Name.Should().Be("Top");
            printer.PrintTime.Should().Be(TimeSpan.FromHours(1));

            // The printheads are counted only after SystemInit has run and the heads-ready handle
            // is set.
            printer.SystemInit();
            printer.IsHeadsReadyEvent().WaitOne(30000).Should().BeTrue();
            printer.Printheads.Should().HaveCount(6);
            printer.Dispose();
        }

        [TestMethod]
        public void Messages_AreCutIntoPacketsAndJoinedBack_AndRepliesAreRead()
        {
            // A 100-character value makes the serialized request span several packets.
            var request = new JsonRequestMessage("print", "travels", JsonMethod.Post, false,
                new Newtonsoft.Json.Linq.JObject { ["travels"] = new string('x', 100) });
            var packets = request.ToPackets();
            // With P the payload length, the data is between 3P+1 and 4P bytes. It therefore
            // splits into packets 0 to 3, the first three full and the last holding the rest, and
            // their sizes sum to the data length.
            packets.Select(p => p.Sequence).Should().Equal(Enumerable.Range(0, 4));
            packets.Should().OnlyContain(p => p.Total == 4 && p.Format == MessageFormat.Json);
            packets.Take(3).Should().OnlyContain(p => p.Size == HardwareConstants.DataPacketPayloadLength);
            packets.Select(p => (int)p.Size).Sum().Should().Be(request.Data.Count);
            // A full packet's bytes are its header followed by a full payload.
            packets[0].ToBytes().Should().HaveCount(HardwareConstants.DataPacketHeaderLength + HardwareConstants.DataPacketPayloadLength);

            // Reassembling the packets restores the request with all its fields and the full
            // 100-character value.
            var joined = (IJsonRequestMessage)Message.FromPackets(packets);
            (joined.Resource, joined.Action, joined.Method, joined.Async).Should().Be(("print", "travels", JsonMethod.Post, false));
            ((string)joined.Request["travels"]).Should().HaveLength(100);

            // The method text ASYNC maps to JsonMethod.Async, the error code is read as an
            // unsigned number, and a reply without a response field gives a null Response.
            var reply = new JsonResponseMessage(Encoding.ASCII.GetBytes(
                "{\"resource\":\"print\",\"action\":\"prepare\",\"method\":\"ASYNC\",\"async\":true,\"async_id\":7,\"error\":268435469}"));
            (reply.Method, reply.Async, reply.AsyncId, reply.Error, reply.Response).Should().Be((JsonMethod.Async, true, 7, 268435469u, null));

            // A single received manager message is cut into one packet and joined back, and the
            // result is read as a data manager message.
            var ack = (IDataManagerMessage)Message.FromPackets(new[] { new Message(MessageFormat.Manager, MessageDirection.Received,
                new byte[] { 0, 0, 0, 0, 0, 0, 1, 44, 0, 0, 0, 1, 0, 0, 0, 1, (byte)MessageFormat.Json, 0, 0, 0 }).ToPackets()[0] });
            (ack.Status, ack.BytesTransferred, ack.MessageFormat).Should().Be((DataTransferStatus.Complete, 300u, MessageFormat.Json));
        }

        [TestMethod]
        public void ResourceFactory_MakesResourcesOnlyFromRepliesThatCarryThem()
        {
            var factory = new ResourceFactory();
            // Parses a JSON reply text and passes it to the factory.
            IResource Create(string json) => factory.CreateResource(new JsonResponseMessage(Encoding.ASCII.GetBytes(json)));

            Create("{\"resource\":\"print\",\"action\":\"travel_done\",\"method\":\"ASYNC\",\"error\":0,\"response\":{\"travel_id\":12,\"platter_absolute_position\":150.5}}")
                .Should().BeOfType<Resources.PrintTravelDoneResource>().Which.TravelId.Should().Be(12);
            // Parameter values keep their JSON types: whole numbers come back as long and true as
            // bool.
            var parameters = (IParameterValueResource)Create("{\"resource\":\"parameter\",\"action\":\"get\",\"method\":\"GET\",\"error\":0,\"response\":{\"system.printed_travels\":5,\"mds.pv.enable\":true}}");
            parameters.Values["system.printed_travels"].Should().Be(5L);
            parameters.Values["mds.pv.enable"].Should().Be(true);
            ((ITravelAppendResource)Create("{\"resource\":\"print\",\"action\":\"travels\",\"method\":\"POST\",\"error\":3}")).IsSuccessful.Should().BeFalse();
            // A POST reply that only acknowledges an async request carries no response, so no
            // resource is made.
            Create("{\"resource\":\"print\",\"action\":\"prepare\",\"method\":\"POST\",\"async\":true,\"async_id\":1,\"error\":0}").Should().BeNull();
            // The level text of a log reply is mapped onto FirmwareLogLevel.
            Create("{\"resource\":\"log\",\"action\":\"log\",\"method\":\"ASYNC\",\"response\":{\"level\":\"warning\",\"message\":\"m\",\"time_stamp\":1250,\"has_details\":false}}")
                .Should().BeAssignableTo<ILogResource>().Which.Level.Should().Be(FirmwareLogLevel.Warning);
        }

        [TestMethod]
        public void MainUvLampStatus_ReadsWorkTimeAndDoseBeyondTwentyFourDays()
        {
            var status = new MainUvLampStatus(TimeSpan.Zero, TimeSpan.Zero);
            // A uv_work_time of 3,600,000,000 ms is 1000 h and exceeds int.MaxValue (2,147,483,647
            // ms, about 24.8 days), so it must be read as a 64-bit value; a uv_dose of 3,600,000
            // ms is one hour.
            status.Update(Newtonsoft.Json.Linq.JToken.Parse("{\"enabled\":true,\"intensity_percent\":50,\"ready\":true,\"uv_work_time\":3600000000,\"uv_dose\":3600000}"));

            (status.UvWorkTime, status.UvDose).Should().Be((TimeSpan.FromHours(1000), TimeSpan.FromHours(1)));
        }
    }
}
