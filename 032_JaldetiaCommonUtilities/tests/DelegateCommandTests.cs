/*
 * Checks all three command types. The plain command asks its predicate on each CanExecute and
 * fires one CanExecuteChanged per RaiseCanExecuteChanged. The generic command passes its parameter
 * through. The async command stays disabled while its task is pending.
 */
using System.Threading.Tasks;
using FluentAssertions;
using Jaldetia.Common.Utilities.MVVM;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Jaldetia.Common.Utilities.Tests
{
    [TestClass]
    public class DelegateCommandTests
    {
        [TestMethod]
        public void DelegateCommand_RunsActionAndAsksPredicate()
        {
            int runs = 0, changes = 0;
            bool enabled = false;
            var command = new DelegateCommand(() => runs++, () => enabled);
            command.CanExecuteChanged += (s, e) => changes++;

            command.CanExecute(null).Should().BeFalse();
            enabled = true;
            // Only this explicit call raises the event; changing enabled alone does not, so
            // changes ends at 1.
            command.RaiseCanExecuteChanged();
            command.CanExecute(null).Should().BeTrue();
            command.Execute(null);

            runs.Should().Be(1);
            changes.Should().Be(1);
            new DelegateCommand(() => { }).CanExecute(null).Should().BeTrue();
            // The object-taking predicate receives the null parameter, so p is string is false.
            new DelegateCommand(() => { }, p => p is string).CanExecute(null).Should().BeFalse();
        }

        [TestMethod]
        public void GenericDelegateCommand_PassesTheParameter()
        {
            string received = null;
            var command = new DelegateCommand<string>(p => received = p, p => p == "go");

            command.CanExecute("stop").Should().BeFalse();
            command.CanExecute("go").Should().BeTrue();
            command.Execute("go");

            received.Should().Be("go");
        }

        [TestMethod]
        public async Task AsyncDelegateCommand_IsDisabledWhileItsTaskRuns()
        {
            // The task stays pending until SetResult, which keeps the command inside its try block
            // while CanExecute is checked.
            var gate = new TaskCompletionSource<bool>();
            int changes = 0;
            var command = new AsyncDelegateCommand(() => gate.Task, () => true);
            command.CanExecuteChanged += (s, e) => changes++;

            Task running = command.ExecuteAsync();
            command.CanExecute(null).Should().BeFalse();
            gate.SetResult(true);
            await running;

            command.CanExecute(null).Should().BeTrue();
            // One event on entering execution and one on leaving it.
            changes.Should().Be(2);
            new AsyncDelegateCommand(() => Task.CompletedTask, () => false).CanExecute(null).Should().BeFalse();
        }
    }
}
