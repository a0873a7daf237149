/*
 * Checks that cancelling a secondary-board FPGA programming run partway through still ends the
 * upgrade on the printer. The test builds the manager through reflection, giving each constructor
 * parameter a mock, and initializes it. It cancels the token from inside the first packet write,
 * then waits for the end-of-upgrade call to be signalled.
 */
using System;
using System.Linq;
using System.Threading;
using Common.Business.Interfaces.Managers;
using Common.Business.Managers;
using Common.Hardware.Interfaces.Printer;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace Common.Business.Tests
{
    [TestClass]
    public class PrintManagerTests
    {
        [TestMethod]
        public void ProgramSecondaryBoardFpga_WhenCancelledPartway_EndsTheUpgrade()
        {
            // With DefaultValue.Mock, members that are not set up return mocks instead of null, so
            // the manager can use nested objects without extra setups.
            var printer = new Mock<IPrinter> { DefaultValue = DefaultValue.Mock };
            var controller = new Mock<IPrintController> { DefaultValue = DefaultValue.Mock };
            controller.Setup(c => c.IsInitialized).Returns(true);
            // PrintManager is internal: it is built with a mock for each dependency, as the model factory would pass them.
            var ctor = typeof(ManagerBase).Assembly.GetType("Common.Business.Managers.PrintManager").GetConstructors().First();
            // Only the first constructor is used. Printer and controller parameters get the
            // configured mocks, a TimeSpan gets one second, other value types get their default,
            // and every other parameter gets a new loose mock.
            var manager = (IPrintManager)ctor.Invoke(ctor.GetParameters().Select(p => p.ParameterType == typeof(IPrinter) ? printer.Object
                : p.ParameterType == typeof(IPrintController) ? controller.Object : p.ParameterType == typeof(TimeSpan) ? TimeSpan.FromSeconds(1)
                : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType)
                : ((Mock)Activator.CreateInstance(typeof(Mock<>).MakeGenericType(p.ParameterType), new object[] { MockBehavior.Default })).Object).ToArray());
            manager.Initialize();
            var cancel = new CancellationTokenSource();
            var ended = new ManualResetEventSlim();
            // Cancelling inside the first packet write means cancellation arrives after
            // programming has started and before all four pages are sent.
            printer.Setup(p => p.WriteSecondaryBoardPacket(It.IsAny<string>())).Callback(cancel.Cancel);
            printer.Setup(p => p.EndUpgradeSecondaryBoard()).Callback(ended.Set);

            // A 16-byte version header and four 256-byte pages.
            manager.ProgramSecondaryBoardFpga(new byte[16 + 1024], cancel.Token);

            // The wait times out after ten seconds, and false means EndUpgradeSecondaryBoard was
            // never called.
            ended.Wait(10000).Should().BeTrue();
        }
    }
}
