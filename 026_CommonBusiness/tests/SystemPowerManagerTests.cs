/*
 * Checks that power-down commits cached parameters only when asked and then reports OFF. Otherwise
 * it power-cycles, with the first argument set to true when the printer restricts power cycling.
 * The timeout reaches the printer in milliseconds: one minute becomes 60000 and one second becomes
 * 1000.
 */
using System;
using Common.Business.Interfaces.Managers;
using Common.Business.Managers;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace Common.Business.Tests
{
    [TestClass]
    public class SystemPowerManagerTests
    {
        [TestMethod]
        public void PowerDown_CommitsWhenAsked_ReportsOff_AndRestartsUnlessRestricted()
        {
            var printer = new Mock<IPrinter>();
            var parameters = new Mock<IParameterManager>();
            printer.Setup(p => p.PowerDown(60000, true)).Returns(7);
            printer.Setup(p => p.PowerCycle(false, 1000, false)).Returns(8);
            var manager = new SystemPowerManager(printer.Object, parameters.Object);
            string state = null;
            manager.PowerStateChanged += (s, e) => state = e.ChangedData;

            manager.PowerDown(true, true, TimeSpan.FromMinutes(1), false).Should().Be(7);
            parameters.Verify(p => p.CommitCacheAllTables(), Times.Once);
            state.Should().Be("OFF");

            manager.PowerDown(false, false, TimeSpan.FromSeconds(1), true).Should().Be(8);
            // Still once: the second call did not commit.
            parameters.Verify(p => p.CommitCacheAllTables(), Times.Once);

            printer.Setup(p => p.Restrictions).Returns(Restrictions.PowerCycle);
            manager.PowerDown(false, false, TimeSpan.FromSeconds(1), true);
            // With the PowerCycle restriction in place, the first argument turns true.
            printer.Verify(p => p.PowerCycle(true, 1000, false), Times.Once);
        }
    }
}
