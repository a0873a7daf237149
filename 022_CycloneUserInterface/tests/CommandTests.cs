/*
 * Tests for the command history and main toolbar view models, which are created by reflection
 * through Create because the tests cannot name their types. Before each test, Setup registers a
 * connected printer adapter mock in InterfaceRepository, and it routes every history Add into a
 * blocking collection. A test can then wait for an add that may happen off the test thread and
 * afterwards verify which printer call was made. The last test checks that both view models take a
 * connection change without throwing.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Threading.Tasks;
using Common.CommandClient.Interfaces;
using Common.Hardware;
using Common.Utilities;
using Cyclone.Business.Interfaces.Models;
using Cyclone.Business.Models;
using Cyclone.UserInterface.Interfaces;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace Cyclone.UserInterface.Tests
{
    [TestClass]
    public class CommandTests
    {
        private readonly Mock<IPrinterAdapter> _printer = new Mock<IPrinterAdapter>();
        private readonly Mock<ICommandHistory> _history = new Mock<ICommandHistory>();
        /// <summary>
        /// Receives every item passed to the mocked history's Add; TryTake on it waits up to a
        /// timeout, so adds made on another thread can still be observed.
        /// </summary>
        private readonly BlockingCollection<ICommandHistoryItem> _added = new BlockingCollection<ICommandHistoryItem>();

        /// <summary>Builds one of 022's internal view models as App does, with the printer adapter in InterfaceRepository.</summary>
        internal static T Create<T>(string typeName, params object[] args)
        {
            // The type is looked up by full name in the assembly that defines ICommandsViewModel;
            // a misspelt name makes GetType return null, and CreateInstance then throws
            // ArgumentNullException.
            return (T)Activator.CreateInstance(typeof(ICommandsViewModel).Assembly.GetType("Cyclone.UserInterface.ViewModels." + typeName), args);
        }

        [TestInitialize]
        public void Setup()
        {
            _printer.Setup(p => p.IsConnected).Returns(true);
            // The mock is removed first so that each test's fresh mock replaces the one registered
            // by the test before it.
            InterfaceRepository.Remove(typeof(IPrinterAdapter));
            InterfaceRepository.Add(typeof(IPrinterAdapter), _printer.Object);
            _history.Setup(h => h.Add(It.IsAny<ICommandHistoryItem>())).Callback<ICommandHistoryItem>(_added.Add);
        }

        [TestMethod]
        public void HistorySendsTheSelectedItemByItsFormatAndAddsItAgain()
        {
            var vm = Create<ICommandHistoryViewModel>("CommandHistoryViewModel", _history.Object);
            var send = vm.SendToPrinterCommand;
            var remove = vm.RemoveSelectedCommand;
            // With no command selected, both commands start disabled.
            send.CanExecute(null).Should().BeFalse();
            remove.CanExecute(null).Should().BeFalse();

            var tcl = new CommandHistoryItem(MessageFormat.Tcl, "puts 1", new DateTime(2020, 1, 2));
            vm.SelectedCommand = tcl;
            remove.CanExecute(null).Should().BeTrue();
            send.Execute(null);
            // TryTake waits up to 5000 ms for the send to record the item in history.
            _added.TryTake(out var again, 5000).Should().BeTrue();
            // The recorded item is a new instance that compares equal to the selected one and
            // keeps its original timestamp.
            again.Should().NotBeSameAs(tcl).And.Be(tcl);
            again.Timestamp.Should().Be(tcl.Timestamp);
            _printer.Verify(p => p.ExecuteTclScript("puts 1"), Times.Once);

            var json = new CommandHistoryItem(MessageFormat.Json, "{}", DateTime.Now);
            vm.SelectedCommand = json;
            send.Execute(null);
            _added.TryTake(out again, 5000).Should().BeTrue();
            again.Command.Should().Be("{}");
            _printer.Verify(p => p.ExecuteJsonCommand("{}"), Times.Once);
            // The count for ExecuteTclScript stays at one, which shows that the JSON item was
            // routed only to ExecuteJsonCommand.
            _printer.Verify(p => p.ExecuteTclScript(It.IsAny<string>()), Times.Once);

            // Removal goes through the history's Remove with the item that is currently selected.
            remove.Execute(null);
            _history.Verify(h => h.Remove(json));
            // Once the printer reports disconnected, sending is disabled even though an item is
            // still selected.
            _printer.Setup(p => p.IsConnected).Returns(false);
            send.CanExecute(null).Should().BeFalse();
        }

        [TestMethod]
        public async Task ToolbarSendsTypedTclAndRecordsItInHistory()
        {
            var vm = Create<IMainToolbarViewModel>("MainToolbarViewModel", new Mock<ICommandsViewModel>().Object, _history.Object);
            var send = vm.SendTclCommand;
            send.CanExecute(null).Should().BeFalse();

            vm.NewCommand = "puts 2";
            send.CanExecute(null).Should().BeTrue();
            // Awaiting ExecuteAsync ensures that the history add and the printer call have
            // finished before the assertions run.
            await send.ExecuteAsync();
            _added.Should().ContainSingle(i => i.Format == MessageFormat.Tcl && i.Command == "puts 2");
            vm.SelectedCommand.Command.Should().Be("puts 2");
            _printer.Verify(p => p.ExecuteTclScript("puts 2"));

            // Clearing drops the selection, and with it the typed command, so sending is disabled
            // again.
            vm.ClearTclCommand.Execute(null);
            vm.SelectedCommand.Should().BeNull();
            send.CanExecute(null).Should().BeFalse();
        }

        [TestMethod]
        public void ToolbarAndHistoryTakeAConnectionChangeBeforeTheirCommandsAreRead()
        {
            Create<IMainToolbarViewModel>("MainToolbarViewModel", new Mock<ICommandsViewModel>().Object, _history.Object);
            Create<ICommandHistoryViewModel>("CommandHistoryViewModel", _history.Object);

            // Both view models are created but none of their commands are read; an IsConnected
            // change is then raised on the printer mock, and the handlers must not throw.
            _printer.Invoking(p => p.Raise(a => a.PropertyChanged += null, new PropertyChangedEventArgs("IsConnected"))).Should().NotThrow();
        }
    }
}
