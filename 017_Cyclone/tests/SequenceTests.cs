/*
 * Tests of the maintenance sequences and the BIT round, which save sequences through 014's
 * adapter, stop the back end by setting the registry application status to 0, and start it again
 * on the same data folder to check what it reads back. The data folder is shared by every test
 * here: two of them write files into it before a restart, and one deletes it first. Each run is
 * asked for only in Idle and right after a licence check, so the periodic licence refusal does not
 * cut it short.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Common.Business.Configuration.Logical;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Operations;
using Common.CommandClient.Adapters;
using Common.DataAccess;
using Common.Services;
using Common.Services.Errors;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Cyclone.Tests
{
    /// <summary>
    /// Maintenance sequences listed and saved through 014's adapter as the UI does, across a restart
    /// of the back end that keeps its data folder.
    /// </summary>
    [TestClass]
    public class SequenceTests
    {
        [TestMethod]
        public void ShippedSequencesAreListed_AndASavedSequenceIsListedAndRunsAfterARestart()
        {
            // The same string is used as the sequence's name and its description, and the run and
            // the completion log line are matched on it.
            const string name = "Saved Check";
            var backEnd = BackEnd.Start();
            try
            {
                using (var sequences = new MaintenanceSequencesAdapter(backEnd.Channel))
                {
                    sequences.SequenceNames.Should().Contain(new[] { "Startup", "Ready To Print", "Post Print" });

                    // A single 100 ms wait step keeps the saved sequence's run short.
                    var wait = new WaitConfiguration(OperationPrimitive.Wait, "Wait", 1, -1, "", WaitAction.None, TimeSpan.FromMilliseconds(100), false, 0);
                    var saved = new OperationSequenceConfiguration(name, Guid.NewGuid(), name, true, CycloneErrorsAlerts.Unscheduled.Code, 3, new List<IOperationConfiguration> { wait });
                    // The new sequence is appended to the configurations already listed, so the
                    // list sent still holds the shipped sequences.
                    sequences.UpdateMaintenanceSequenceConfiguration(sequences.OperationSequenceConfigurations.Concat(new[] { saved }).ToList()).Should().BeTrue();
                    sequences.SequenceNames.Should().Contain(name);
                }

                // Status 0 ends the first process, which must exit before the restart can start
                // another.
                Common.Business.Helpers.UpgradeRegistryHelper.SetApplicationStatus(0);
                backEnd.Process.WaitForExit(60000).Should().BeTrue();
                backEnd.Dispose();
                // Clearing the reference first means that if Restart throws, the finally block
                // does not dispose the stopped instance a second time.
                backEnd = null;
                // The restarted back end reads the data folder left by the first one, so a listed
                // name here shows the sequence was saved.
                backEnd = BackEnd.Restart();

                var stateMachine = new StateMachineAdapter(backEnd.Channel);
                using (stateMachine)
                using (var sequences = new MaintenanceSequencesAdapter(backEnd.Channel))
                {
                    sequences.SequenceNames.Should().Contain(name);

                    // The licence refusal returns to Idle every two seconds; the run is asked right
                    // after one.
                    BackEnd.WaitFor(() => stateMachine.State == ApplicationState.Idle, 120).Should().BeTrue();
                    StateCommandTests.WaitForALicenceCheck();
                    // The sequence is run by its name, the same way the shipped ones are.
                    new CommandHandlerAdapter(backEnd.Channel).PrepareForMaintenance(name).Should().Be(ResponseCode.Success);
                    BackEnd.WaitFor(() => BackEnd.Log.Contains($"Sequence {name} completed without errors"), 60).Should().BeTrue();
                }
            }
            finally
            {
                // Runs on failure too, so a back end left running does not block the next test's
                // start.
                Common.Business.Helpers.UpgradeRegistryHelper.SetApplicationStatus(0);
                // The null-conditional operators cover a Restart that threw after the reference
                // was cleared.
                backEnd?.Process.WaitForExit(60000);
                backEnd?.Dispose();
            }
        }

        [TestMethod]
        public void SequenceList_WhenAListedUserSequenceFileIsMissing_StartsWithTheOthers()
        {
            // The shipped list plus a user-created sequence whose file is gone from the data folder.
            if (Directory.Exists(PlatformSettings.DataFolderPath)) Directory.Delete(PlatformSettings.DataFolderPath, true);
            // Deleting the folder first leaves the list file as the only entry, so the fourth
            // listed name points at a file that does not exist.
            var folder = Path.Combine(PlatformSettings.DataFolderPath, "MaintenanceSequences");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "maintenanceSequencesList.txt"),
                "sequence_generated_startup.json\nsequence_generated_ready_to_print.json\nsequence_generated_post_print.json\nsequence_generated_saved_check.json\n");
            using (var backEnd = BackEnd.Restart())
            {
                // The process must still be running after it fails to load the missing file.
                backEnd.Process.HasExited.Should().BeFalse();
                // The three shipped names must still be listed without the missing user sequence.
                using (var sequences = new MaintenanceSequencesAdapter(backEnd.Channel))
                    sequences.SequenceNames.Should().Contain(new[] { "Startup", "Ready To Print", "Post Print" });
                Common.Business.Helpers.UpgradeRegistryHelper.SetApplicationStatus(0);
                backEnd.Process.WaitForExit(60000);
            }
        }

        /// <summary>
        /// Each test of the round runs its sequence, which returns to Idle; the round then goes on to
        /// the next test. The tests are read from the data folder's BitDefinitions.json at the start.
        /// </summary>
        [TestMethod]
        public void BitRound_OfTwoSavedSequences_StartedInIdle_RunsBoth()
        {
            var backEnd = BackEnd.Start();
            try
            {
                using (var sequences = new MaintenanceSequencesAdapter(backEnd.Channel))
                {
                    var wait = new WaitConfiguration(OperationPrimitive.Wait, "Wait", 1, -1, "", WaitAction.None, TimeSpan.FromMilliseconds(100), false, 0);
                    // Their names, Bit 1 and Bit 2, are what the BIT definitions written below
                    // refer to.
                    var added = new[] { "Bit 1", "Bit 2" }.Select(name => new OperationSequenceConfiguration(name, Guid.NewGuid(), name, true,
                        CycloneErrorsAlerts.Unscheduled.Code, 3, new List<IOperationConfiguration> { wait }));
                    sequences.UpdateMaintenanceSequenceConfiguration(sequences.OperationSequenceConfigurations.Concat(added).ToList()).Should().BeTrue();
                }
                // Builds one BIT definition; for example, Test(2) gives GroupId 1, TestId 2,
                // StepId 1 and TestSequenceName "Bit 2".
                string Test(int id) => $"{{\"MachineTypes\":[1],\"GlobalTestId\":{{\"GroupId\":1,\"TestId\":{id},\"StepId\":1}},\"TestSequenceName\":\"Bit {id}\",\"Dependencies\":[]}}";
                // The file is written while the first process runs, because it is read only when
                // the back end starts.
                File.WriteAllText(Path.Combine(PlatformSettings.DataFolderPath, "BitDefinitions.json"), $"[{Test(1)},{Test(2)}]");
                Common.Business.Helpers.UpgradeRegistryHelper.SetApplicationStatus(0);
                backEnd.Process.WaitForExit(60000).Should().BeTrue();
                backEnd.Dispose();
                backEnd = null;
                backEnd = BackEnd.Restart();

                using (var stateMachine = new StateMachineAdapter(backEnd.Channel))
                {
                    // The selection matches both written definitions by group, test and step IDs.
                    var selected = new GalleNo.GlobalTestIdList { GlobalTestIdArray = { new GalleNo.GlobalTestId { GroupId = 1, TestId = 1, StepId = 1 }, new GalleNo.GlobalTestId { GroupId = 1, TestId = 2, StepId = 1 } } };
                    new GalleNo.GalleNoService.GalleNoServiceClient(backEnd.Channel).SetSelectedBitDataList(selected);
                    BackEnd.WaitFor(() => stateMachine.State == ApplicationState.Idle, 120).Should().BeTrue();
                    StateCommandTests.WaitForALicenceCheck();
                    new CommandHandlerAdapter(backEnd.Channel).StartBitRound().Should().Be(ResponseCode.Success);
                    // This log line shows that the round reached its end, not that every step
                    // passed.
                    BackEnd.WaitFor(() => BackEnd.Log.Contains("== BIT Round finished"), 30).Should().BeTrue();
                    // Bit 1 must finish and Bit 2 must then be prepared, which shows the round
                    // went on to the next test.
                    BackEnd.Log.Should().Contain("Sequence Bit 1 completed without errors").And.Contain("PrepareForMaintenance (Bit 2)");
                }
            }
            finally
            {
                Common.Business.Helpers.UpgradeRegistryHelper.SetApplicationStatus(0);
                backEnd?.Process.WaitForExit(60000);
                backEnd?.Dispose();
            }
        }
    }
}
