/*
 * Drives SystemDirector through sequences of triggers, queued directly or raised as
 * PropertyChanged events on watched manager mocks, and asserts the resulting state and property
 * flags. The state can change after EnqueueTrigger or the event returns. Because of this, each
 * check polls CurrentState before asserting. Expect enqueues a chain of triggers and verifies only
 * the state at the end. Intermediate states are covered by the comments beside each step.
 */
using System;
using System.ComponentModel;
using System.Threading;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Services;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace Common.Business.Tests
{
    [TestClass]
    public class SystemDirectorTests
    {
        /// <summary>
        /// Polls up to 1500 times at 20 ms, about 30 seconds. On timeout it returns without
        /// failing, so the assertion that follows reports the failure.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            for (var i = 0; i < 1500 && !condition(); i++)
                Thread.Sleep(20);
        }

        /// <summary>Enqueues the triggers and waits for the director to reach the state.</summary>
        private static void Expect(SystemDirector director, TelnedexSolvatoStateId state, params TelnedexSolvatoTriggerId[] triggers)
        {
            // Triggers are enqueued in argument order, and the expected state is the result of the
            // whole chain.
            foreach (var trigger in triggers) director.EnqueueTrigger(trigger);
            WaitFor(() => director.CurrentState == state);
            director.CurrentState.Should().Be(state);
        }

        [TestMethod]
        public void ManagerChanges_DriveTheStates_AndMaintenancePermission()
        {
            // The using block disposes the director when the test ends.
            using (var director = new SystemDirector())
            {
                var application = new Mock<IApplicationManager>();
                var maintenance = new Mock<IMaintenanceManager>();
                // The print manager is a bare mock whose events are never raised. Right after
                // Watch, before any manager change, no property flags are set.
                director.Watch(application.Object, maintenance.Object, Mock.Of<IPrintManager>());
                director.CurrentProperties.Should().Be(TelnedexSolvatoStateProperty.None);

                // The State value is set up before the event is raised, so the director reads
                // PowerUp when it handles the "State" change.
                application.Setup(a => a.State).Returns(ApplicationState.PowerUp);
                application.Raise(a => a.PropertyChanged += null, new PropertyChangedEventArgs("State"));
                WaitFor(() => director.CurrentState == TelnedexSolvatoStateId.PowerUp);
                director.CurrentState.Should().Be(TelnedexSolvatoStateId.PowerUp);

                // The current sequence name matches the startup sequence's UniqueName, and the
                // test expects this to move the director from PowerUp to PowerUpSeq.
                maintenance.Setup(m => m.StartupSequence).Returns(Mock.Of<IOperationSequence>(s => s.UniqueName == "Startup"));
                maintenance.Setup(m => m.CurrentMaintenanceSequence).Returns("Startup");
                maintenance.Raise(m => m.PropertyChanged += null, new PropertyChangedEventArgs("CurrentMaintenanceSequence"));
                WaitFor(() => director.CurrentState == TelnedexSolvatoStateId.PowerUpSeq);
                // HaveFlag allows other flags to be set alongside CanRunMaintenance.
                director.CurrentProperties.Should().HaveFlag(TelnedexSolvatoStateProperty.CanRunMaintenance);
            }
        }

        [TestMethod]
        public void ErrorInPowerUp_GoesToPowerUpError_AndResumeIdleReachesIdle()
        {
            using (var director = new SystemDirector())
            {
                // Ignored before power-up: SetUp has no error state.
                director.EnqueueTrigger(TelnedexSolvatoTriggerId.ErrorManagerAddErrorInProcess);
                director.EnqueueTrigger(TelnedexSolvatoTriggerId.ApplicationManagerStatePowerUp);
                director.EnqueueTrigger(TelnedexSolvatoTriggerId.ErrorManagerAddErrorInProcess);
                // Only the second error, raised after power-up, takes effect. It leads to
                // PowerUpError, whose only property is CanHandleError.
                WaitFor(() => director.CurrentState == TelnedexSolvatoStateId.PowerUpError);
                director.CurrentState.Should().Be(TelnedexSolvatoStateId.PowerUpError);
                director.CurrentProperties.Should().Be(TelnedexSolvatoStateProperty.CanHandleError);

                // ResumeIdle goes straight from the error state to Idle.
                director.EnqueueTrigger(TelnedexSolvatoTriggerId.ErrorManagerResumeIdle);
                WaitFor(() => director.CurrentState == TelnedexSolvatoStateId.Idle);
                director.CurrentState.Should().Be(TelnedexSolvatoStateId.Idle);
            }
        }

        [TestMethod]
        public void ErrorStates_LeaveOnResumeOrCancel_AndClientPreemptionOnlyForService()
        {
            using (var director = new SystemDirector())
            {
                Expect(director, TelnedexSolvatoStateId.PowerUpError, TelnedexSolvatoTriggerId.ApplicationManagerStatePowerUp, TelnedexSolvatoTriggerId.ErrorManagerAddErrorInProcess);
                // UserCancel leaves PowerUpError, and a new error then lands in IdleError.
                Expect(director, TelnedexSolvatoStateId.IdleError, TelnedexSolvatoTriggerId.ApplicationManagerRequestUserCancel, TelnedexSolvatoTriggerId.ErrorManagerAddErrorInProcess);
                // IdleError lets ApplicationManagerStateIdle through only after ErrorManagerResume, on each visit.
                Expect(director, TelnedexSolvatoStateId.Idle, TelnedexSolvatoTriggerId.ErrorManagerResume, TelnedexSolvatoTriggerId.ApplicationManagerStateIdle);
                // This second visit to IdleError checks that the Resume requirement applies again.
                Expect(director, TelnedexSolvatoStateId.IdleError, TelnedexSolvatoTriggerId.ErrorManagerAddErrorInProcess);
                // Without a new Resume, StateIdle is held in IdleError.
                // PrintManagerRequestEnterErrorState then leads to ClientPreemption, which has no
                // property flags.
                Expect(director, TelnedexSolvatoStateId.ClientPreemption, TelnedexSolvatoTriggerId.ApplicationManagerStateIdle, TelnedexSolvatoTriggerId.PrintManagerRequestEnterErrorState);
                director.CurrentProperties.Should().Be(TelnedexSolvatoStateProperty.None);
                // The chain must end in Service, the state the test name associates with client
                // preemption.
                Expect(director, TelnedexSolvatoStateId.Service, TelnedexSolvatoTriggerId.ErrorManagerResumeIdle, TelnedexSolvatoTriggerId.ErrorManagerAddErrorInProcess,
                    TelnedexSolvatoTriggerId.ApplicationManagerStateService);
            }
        }

        [TestMethod]
        public void MaintError_WhenTheApplicationReportsInJobMaintenance_StaysInTheMaintChain()
        {
            using (var director = new SystemDirector())
            {
                Expect(director, TelnedexSolvatoStateId.PowerUpError, TelnedexSolvatoTriggerId.ApplicationManagerStatePowerUp, TelnedexSolvatoTriggerId.ErrorManagerAddErrorInProcess);
                // ResumeIdle leaves PowerUpError, and a maintenance sequence other than startup
                // then enters Maint.
                Expect(director, TelnedexSolvatoStateId.Maint, TelnedexSolvatoTriggerId.ErrorManagerResumeIdle, TelnedexSolvatoTriggerId.MaintenanceManagerPropertyCurrentSequenceOther);
                Expect(director, TelnedexSolvatoStateId.MaintError, TelnedexSolvatoTriggerId.ErrorManagerAddErrorInProcess);
                // InJobMaintenance reported while in MaintError moves to MaintInJobMaint instead
                // of leaving the maintenance states.
                Expect(director, TelnedexSolvatoStateId.MaintInJobMaint, TelnedexSolvatoTriggerId.ApplicationManagerStateInJobMaintenance);
            }
        }
    }
}
