/*
 * Tests for ServiceViewModel, each of which registers mock command-handler and state-machine
 * adapters in InterfaceRepository before constructing it. The first test passes four linear and
 * two rotational axes and checks that each of the six named axis properties ends up non-null. The
 * second test makes the handler's GetServiceControlData block for 500 ms and return null, so that
 * a poll is still in flight when the service is ended. It then checks that beginning the service
 * again at that point does not throw.
 */
using System.Collections.Generic;
using System.Threading;
using Common.CommandClient.Interfaces;
using Common.Services;
using Common.Utilities;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.ViewModels;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace Cyclone.UserInterface.Tests
{
    [TestClass]
    public class ServiceTests
    {
        /// <summary>
        /// ViewModelFactory.CreateServiceViewModel does not load under Mono (its IOpenSaveFileService
        /// returns a WPF MessageBoxResult), so the service screen gets the axes that it builds.
        /// </summary>
        [TestMethod]
        public void TheServiceScreenFindsTheSixAxesThatTheFactoryBuildsForIt()
        {
            // Registered before construction, replacing any adapter left by another test.
            InterfaceRepository.Remove(typeof(ICommandHandlerAdapter));
            InterfaceRepository.Add(typeof(ICommandHandlerAdapter), Mock.Of<ICommandHandlerAdapter>());
            InterfaceRepository.Remove(typeof(IStateMachineAdapter));
            InterfaceRepository.Add(typeof(IStateMachineAdapter), Mock.Of<IStateMachineAdapter>());
            // Each axis is identified by its Axis value; the assertion relies on the view model
            // matching these to RAxis, ZAxis, UvAxis, ServiceStationAxis, ThetaAxis and
            // RollerAxis.
            var axes = new IAxisViewModel[]
            {
                new LinearAxisViewModel(Axis.PlatterLinear, 0), new LinearAxisViewModel(Axis.Printhead, 0), new LinearAxisViewModel(Axis.Uv, 0),
                new LinearAxisViewModel(Axis.RollerLinear, 0), new RotationalAxisViewModel(Axis.PlatterTheta), new RotationalAxisViewModel(Axis.RollerTheta)
            };

            var service = new ServiceViewModel(axes, new List<IRgbLedStripViewModel>(), Mock.Of<IMainUvLampViewModel>(), Mock.Of<ISSLedViewModel>(),
                Mock.Of<IDoorsViewModel>(), Mock.Of<IWasteCuringMonitorViewModel>(), Mock.Of<IEnvironmentMonitorViewModel>(), Mock.Of<IPressvacMonitorViewModel>(),
                Mock.Of<IPrintBlockServiceMonitorViewModel>(), new List<IFanMonitorViewModel>(), new List<IMaterialPumpMonitorViewModel>());

            new object[] { service.RAxis, service.ZAxis, service.UvAxis, service.ServiceStationAxis, service.ThetaAxis, service.RollerAxis }
                .Should().NotContainNulls();
        }

        [TestMethod]
        public void ServiceCanBeBegunAgainBeforeTheEndedPollHasStopped()
        {
            var handler = new Mock<ICommandHandlerAdapter>();
            // Each poll sleeps for 500 ms and yields no data, which keeps the first poll running
            // across the End and the second Begin.
            handler.Setup(h => h.GetServiceControlData()).Returns(() => { Thread.Sleep(500); return null; });
            InterfaceRepository.Remove(typeof(ICommandHandlerAdapter));
            InterfaceRepository.Add(typeof(ICommandHandlerAdapter), handler.Object);
            InterfaceRepository.Remove(typeof(IStateMachineAdapter));
            InterfaceRepository.Add(typeof(IStateMachineAdapter), Mock.Of<IStateMachineAdapter>());
            var service = new ServiceViewModel(new IAxisViewModel[0], new List<IRgbLedStripViewModel>(), Mock.Of<IMainUvLampViewModel>(), Mock.Of<ISSLedViewModel>(),
                Mock.Of<IDoorsViewModel>(), Mock.Of<IWasteCuringMonitorViewModel>(), Mock.Of<IEnvironmentMonitorViewModel>(), Mock.Of<IPressvacMonitorViewModel>(),
                Mock.Of<IPrintBlockServiceMonitorViewModel>(), new List<IFanMonitorViewModel>(), new List<IMaterialPumpMonitorViewModel>());

            service.BeginServiceCommand.Execute(null);
            service.EndServiceCommand.Execute(null);
            // This Begin is issued while the ended poll is still inside its 500 ms sleep.
            service.Invoking(s => s.BeginServiceCommand.Execute(null)).Should().NotThrow();
        }
    }
}
