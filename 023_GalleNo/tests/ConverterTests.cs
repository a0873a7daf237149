/*
 * Round-trip tests for ClassToMessage and MessageToClass. Each test builds a protobuf message from
 * domain objects, serialises it to bytes, and parses it back with the generated parser. The result
 * is then converted back to domain objects, so the checks cover the wire form and not only the
 * in-memory message. The tests also pin down edge cases: null inputs give empty or default
 * messages, and empty messages or null lists give null results. Null entries in arrays are
 * dropped, and fields that were never set come back as empty strings or zero.
 */
using System;
using System.Linq;
using Common.Business.Interfaces.Models;
using Common.Business.Models;
using Common.CommandServer.Utilities;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Printer;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Models;
using FluentAssertions;
using GalleNo;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace GalleNo.Tests
{
    [TestClass]
    public class ConverterTests
    {
        [TestMethod]
        public void ParameterValuesTravelGroupedByTypeAndComeBackWithIdsAndValues()
        {
            // The four values are given in the order string, integer, float, boolean.
            var message = ClassToMessage.BuildParameterValuesMessage(new IParameterValue[]
            {
                new Common.Services.Models.StringParameterValue(ParameterIDs.MachineSerialNum_Prefix, "RP"),
                new Common.Services.Models.IntegerParameterValue(ParameterIDs.ScatterFactor, 7),
                new FloatParameterValue(ParameterIDs.FireAllPeriod, 2.5f),
                new Common.Services.Models.BooleanParameterValue(ParameterIDs.MaxScatter, true),
            });
            // The message is serialised and parsed again so that only what survives the wire is
            // converted back.
            var received = ParameterValuesMessage.Parser.ParseFrom(message.ToByteArray());

            var values = MessageToClass.BuildParameterValueList(received);

            // Values come back grouped by type in the order integer, float, boolean, string, so
            // the string value moves from first to last.
            values.Select(v => v.ParameterIDs).Should().Equal(ParameterIDs.ScatterFactor, ParameterIDs.FireAllPeriod, ParameterIDs.MaxScatter, ParameterIDs.MachineSerialNum_Prefix);
            ((IIntegerParameterValue)values[0]).Value.Should().Be(7);
            ((FloatParameterValue)values[1]).Value.Should().Be(2.5f);
            ((Common.Services.Models.BooleanParameterValue)values[2]).Value.Should().BeTrue();
            ((Common.Services.Models.StringParameterValue)values[3]).Value.Should().Be("RP");
            // A null list builds an empty message, which serialises to zero bytes.
            ClassToMessage.BuildParameterValuesMessage(null).CalculateSize().Should().Be(0);
        }

        [TestMethod]
        public void PrintheadKeepsChannelStatusHeaterAndReservoir()
        {
            // The printhead is on channel 2 with status Present; the heater and reservoir values
            // are checked below only for the fields they assert.
            var printhead = new Common.Hardware.Printer.Printhead(2, PrintheadStatus.Present,
                new Heater(61.5f, 65f, 0.4f, false), new Common.Hardware.Printer.MaterialReservoirStatus(true, 80, 70, 12, 3));

            var message = ClassToMessage.BuildPrintheadsMessage(new IPrinthead[] { printhead });
            var received = MessageToClass.BuildPrintheadsList(PrintheadsMessage.Parser.ParseFrom(message.ToByteArray()).PrintheadsList).Single();

            // On the message side, the status is mapped to the generated ePrintheadStatus enum.
            message.PrintheadsList[0].EStatus.Should().Be(GalleNo.Printhead.Types.ePrintheadStatus.Present);
            received.Channel.Should().Be(2);
            received.Status.Should().Be(PrintheadStatus.Present);
            // The heater comes back carrying the printhead's channel, 2.
            received.Heater.Channel.Should().Be(2);
            received.Heater.CurrentTemperature.Should().Be(61.5f);
            received.Heater.SetTemperature.Should().Be(65f);
            received.MaterialReservoirStatus.Level.Should().Be(80);
            received.MaterialReservoirStatus.IsFull.Should().BeTrue();
            // A null printhead converts to a default message; protobuf messages compare by value,
            // so this equals a new Printhead.
            ClassToMessage.BuildPrinthead(null).Should().Be(new GalleNo.Printhead());
        }

        [TestMethod]
        public void MaterialCartridgeComesBackWithItsDataAndCureFactor()
        {
            var expiration = new DateTime(2031, 5, 4, 12, 0, 0, DateTimeKind.Local);
            var material = new Mock<IMaterial>();
            material.Setup(m => m.CartridgeInfo).Returns(new Common.Business.Models.CartridgeInfo
            {
                CartridgeIndex = 3, Present = true, SerialNumber = "SN-9", ExpirationDate = expiration,
                NetWeightMg = 1200, AuthenticationStatus = GmAuthenticationStatus.Cleared + 1
            });

            var message = ClassToMessage.BuildMaterialMessage(material.Object);
            var received = MessageToClass.BuildMaterial(MaterialMessage.Parser.ParseFrom(message.ToByteArray()));

            // BatchNumber was never set, yet it goes out as an empty string, because protobuf
            // string fields do not take null.
            message.CartridgeInfo.BatchNumber.Should().BeEmpty();
            received.CartridgeInfo.CartridgeIndex.Should().Be(3);
            received.CartridgeInfo.Present.Should().BeTrue();
            received.CartridgeInfo.SerialNumber.Should().Be("SN-9");
            received.CartridgeInfo.ExpirationDate.Should().Be(expiration);
            received.CartridgeInfo.NetWeightMg.Should().Be(1200);
            // The authentication status comes back as the same enum value that was sent.
            received.CartridgeInfo.AuthenticationStatus.Should().Be(GmAuthenticationStatus.Cleared + 1);
            // The mock supplies no configuration, yet one comes back, with cure factor 0.
            received.Configuration.CureFactor.Should().Be(0);
            // A message without cartridge data converts to null rather than to a material with
            // default fields.
            MessageToClass.BuildMaterial(new MaterialMessage()).Should().BeNull();
        }

        [TestMethod]
        public void MaterialsArrayWithAnEmptySlotComesBackWithTheOtherCartridges()
        {
            var material = new Mock<IMaterial>();
            material.Setup(m => m.CartridgeInfo).Returns(new Common.Business.Models.CartridgeInfo { CartridgeIndex = 0, SerialNumber = "SN-1" });

            // The second slot is null.
            var message = ClassToMessage.BuildMaterialsArrayMessage(new[] { material.Object, null });
            var received = MessageToClass.BuildMaterialsArray(MaterialsArrayMessage.Parser.ParseFrom(message.ToByteArray()));

            // The null slot is dropped, so only the one real cartridge comes back.
            received.Should().ContainSingle().Which.CartridgeInfo.SerialNumber.Should().Be("SN-1");
        }

        [TestMethod]
        public void AlertsComeBackAsErrorsWithCodeTextAndTime()
        {
            var time = new DateTime(2024, 1, 2, 3, 4, 5, DateTimeKind.Local);
            // One error carries a code, description, time and the popup flag; the other carries
            // only code 7 and a time.
            var alerts = new RepeatedField<Alert>
            {
                ClassToMessage.BuildAlert(new Common.Services.Errors.Error(0x2001, "Door open") { DateAndTime = time, ErrorPopupable = true }),
                ClassToMessage.BuildAlert(new Common.Services.Errors.Error(7) { DateAndTime = time }),
            };

            var received = MessageToClass.BuildAlerts(alerts);

            // Codes come back as uint, in the order the alerts were added.
            received.Select(a => a.Code).Should().Equal(0x2001u, 7u);
            received[0].Description.Should().Be("Door open");
            received[0].DateAndTime.Should().Be(time);
            received[0].ErrorPopupable.Should().BeTrue();
            // The error built without text comes back with an empty description, not null.
            received[1].Description.Should().BeEmpty();
            // A null alert list gives null, not an empty list.
            MessageToClass.BuildAlerts(null).Should().BeNull();
        }

        [TestMethod]
        public void CurrentPrintJobTravelsAsEmptyWhenThereIsNoneAndAsAJobOtherwise()
        {
            // With no job, every field keeps its default, so the message is empty and, after the
            // round trip, converts back to null.
            var none = ClassToMessage.BuildCurrentPrintJob(null);
            none.IsEmpty.Should().BeTrue();
            MessageToClass.BuilCurrentPrintJob(CurrentPrintJob.Parser.ParseFrom(none.ToByteArray())).Should().BeNull();

            // Status travels as an int, and here it is set from PrintJobStatus.Paused cast to int.
            var job = MessageToClass.BuilCurrentPrintJob(new CurrentPrintJob { JobId = 42, Owner = "op", Status = (int)PrintJobStatus.Paused });

            job.JobId.Should().Be(42u);
            job.Owner.Should().Be("op");
            job.Status.Should().Be(PrintJobStatus.Paused);
        }
    }
}
