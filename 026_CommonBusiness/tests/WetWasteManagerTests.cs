/*
 * Checks that the wet-waste manager's background polling survives a pass that throws and then
 * reports the container as full. The first read of WetWasteContainerFull throws and every later
 * read returns true, with a poll interval of 10 milliseconds.
 */
using System;
using System.Threading;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Managers;
using Common.Business.Managers;
using Common.DataAccess.Interfaces;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace Common.Business.Tests
{
    [TestClass]
    public class WetWasteManagerTests
    {
        [TestMethod]
        public void WetWasteManager_WhenAPollingPassFails_KeepsPollingAndSeesTheFullContainer()
        {
            // The manager looks its error codes up in the firmware error table, as on the printer.
            new ErrorHeaderDecoder();
            var reads = 0;
            var maintenance = new Mock<IMaintenance> { DefaultValue = DefaultValue.Mock };
            // The counter makes only the first read throw.
            maintenance.Setup(m => m.WetWasteContainerFull).Returns(() => ++reads == 1 ? throw new InvalidOperationException("board busy") : true);
            var printer = new Mock<IPrinter> { DefaultValue = DefaultValue.Mock };
            printer.Setup(p => p.Maintenance).Returns(maintenance.Object);
            var parameters = new Mock<IParameterManager> { DefaultValue = DefaultValue.Mock };
            // A new integer parameter mock on each call, so no parameter lookup returns null.
            parameters.Setup(p => p.GetParameter(It.IsAny<ParameterIDs>(), It.IsAny<bool>())).Returns(() => Mock.Of<IIntegerParameter>());
            // A full-weight threshold of 10000 grams.
            parameters.Setup(p => p.GetIntegerValue(ParameterIDs.WET_WASTE_FULL_WEIGHT_IN_GRAMS, It.IsAny<bool>())).Returns(10000);

            // Created inside using, so the manager is disposed when the test ends, whether it
            // passes or fails.
            using (var manager = new WetWasteManager(printer.Object, parameters.Object, TimeSpan.FromMilliseconds(10), Mock.Of<IErrorHandler>(), false,
                new Mock<IModelFactory> { DefaultValue = DefaultValue.Mock }.Object))
            {
                // Polls the manager's flag for up to 30 seconds; at 10 ms per pass, the second
                // pass should come long before then.
                var until = DateTime.Now.AddSeconds(30);
                while (!manager.WetWasteFull && DateTime.Now < until)
                    Thread.Sleep(10);

                manager.WetWasteFull.Should().BeTrue("the pass after the failed one reads the full container");
            }
        }
    }
}
