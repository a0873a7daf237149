/*
 * Checks that the waste monitor, at the start of a primitive on a watched inlet, passes that
 * inlet's per-channel waste volumes to the material manager as millilitres. Both channels use
 * cartridge 0, are enabled and have a cure factor of 1. Every cartridge maps to a material of
 * density 1.25.
 */
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Models;
using Common.Business.Operations;
using Common.Hardware;
using Common.Services;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace Common.Business.Tests
{
    [TestClass]
    public class WasteTests
    {
        [TestMethod]
        public void PrimitiveStarting_WithADenseMaterial_ReportsTheWasteVolumeInMillilitres()
        {
            var material = Mock.Of<IMaterial>(m => m.Configuration == Mock.Of<IMaterialConfiguration>(c => c.Density == 1.25f));
            var materials = new Mock<IMaterialManager>();
            materials.Setup(m => m.ChannelCount).Returns(2);
            materials.Setup(m => m.ActiveCartridge).Returns(new[] { ActiveCartridgeInChannel.CartridgeIndex0, ActiveCartridgeInChannel.CartridgeIndex0 });
            materials.Setup(m => m.ChannelsEnabled).Returns(new[] { true, true });
            materials.Setup(m => m.CureFactors).Returns(new[] { 1f, 1f });
            materials.Setup(m => m.GetMaterialForCartridge(It.IsAny<int>())).Returns(material);
            IList<double> used = null;
            materials.Setup(m => m.UpdateMaterialUsed(It.IsAny<IList<double>>())).Callback<IList<double>>(u => used = u);
            // The only waste adder listens on the high-rate service-station inlet, which is the
            // inlet the primitive reports below.
            var monitor = new WasteMonitor(new[] { Mock.Of<IWasteAdder>(a => a.Inlet == WasteInlet.ServiceStationHighRate) }, materials.Object, 0.2f,
                new float[2], Mock.Of<IWasteChannelVolumeMonitor>());

            // 2 millilitres on channel 0 and none on channel 1. If density were applied, channel 0
            // would read 2.5, but the test expects 2.0.
            monitor.PrimitiveStarting(OperationPrimitive.None, WasteInlet.ServiceStationHighRate, new[] { 2f, 0f });

            // The material manager converts millilitres to weight with the density itself.
            used.Should().Equal(2.0, 0.0);
        }
    }
}
