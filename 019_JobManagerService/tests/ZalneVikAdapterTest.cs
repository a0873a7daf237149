/*
 * Tests ZalneVikAdapter.BuildJobData, which builds one job record from a job descriptor, an
 * optional live status and the printer history. The Descriptor helper fixes the shared inputs: one
 * hour estimated, ten minutes remaining, queue position 2 and mode 1. Each test then changes only
 * the status, snapshot, history or consumptions it checks. The expected values trace how durations
 * become seconds, how the history is read newest first, how end times are found or projected, and
 * how material names are matched.
 */
using System;
using System.Collections.Generic;
using Common.JobManagerClient.Utils;
using FluentAssertions;
using JobManagerService;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using static JobManagerService.PrinterHistoryParameters;

namespace Common.JobManagerClient.Tests
{
    [TestClass]
    public class ZalneVikAdapterTest
    {
        /// <summary>
        /// No test adds to this list, so one empty instance serves every test.
        /// </summary>
        private static readonly List<PrinterHistoryParametersSet> NoHistory = new List<PrinterHistoryParametersSet>();

        [TestMethod]
        public void BuildJobData_ConvertsTheDescriptorAndStatus()
        {
            var descriptor = Descriptor(eTrayState.Print);
            // The snapshot bytes 1, 2, 3 are expected back Base64-encoded as AQID.
            descriptor.TraySnapshotInBytes = new JobSnapshotStream { Stream = new byte[] { 1, 2, 3 } };
            // The last entry matches the current status, so History1 and History2 come from the
            // entries before it, newest first: Ready, then Queue.
            descriptor.StatusHistoryList = new[] { History(eTrayState.Queue), History(eTrayState.Ready), History(eTrayState.Print) };

            // The live status supplies slice 7 of 90. The one-hour and ten-minute estimates are
            // expected back as 3600 and 600 seconds.
            var job = ZalneVikAdapter.BuildJobData(descriptor, new JobStatusExtern { CurrentSliceNum = 7, TotalNumSlices = 90 }, NoHistory);

            // The first group of the tray id is hexadecimal 2a, which is 42, the JobId expected
            // here.
            job.JobId.Should().Be(42);
            job.Guid.Should().Be(descriptor.TrayId);
            (job.JobName, job.UserName, job.EncodedImage).Should().Be(("Tray", "Owner", "AQID"));
            (job.Duration, job.TimeRemaining, job.JobPositon, job.PrintingMode).Should().Be((3600, 600, 2, 1));
            (job.JobStatus, job.JobStatusHistory1, job.JobStatusHistory2).Should().Be(("Printing", "Ready", "Queue"));
            (job.CurrentSliceNum, job.TotalNumSlices, job.IsPrintingStarted).Should().Be((7, 90, true));
        }

        [TestMethod]
        public void BuildJobData_TakesTheEndTimeFromHistory_ElseProjectsItForUnfinishedJobs()
        {
            var history = new List<PrinterHistoryParametersSet> { new PrinterHistoryParametersSet { EndTime = "1700000000" } };
            // A finished job takes its end time from the first history set, parsed from text.
            ZalneVikAdapter.BuildJobData(Descriptor(eTrayState.Finish), null, history).EndTime.Should().Be(1700000000);
            history[0].EndTime = "not a number";
            // An unparseable end time gives 0 and does not throw.
            ZalneVikAdapter.BuildJobData(Descriptor(eTrayState.Finish), null, history).EndTime.Should().Be(0);
            // With no history at all, a finished job also gets 0.
            ZalneVikAdapter.BuildJobData(Descriptor(eTrayState.Finish), null, NoHistory).EndTime.Should().Be(0);

            // A null status and an empty snapshot give an empty image, no history label, slice 0
            // and printing not started.
            var queued = ZalneVikAdapter.BuildJobData(Descriptor(eTrayState.Queue), null, NoHistory);
            // An unfinished job's end is projected as now plus the ten minutes remaining, 600
            // seconds, with five seconds of slack for the test's own run time.
            queued.EndTime.Should().BeCloseTo(DateTimeOffset.Now.ToUnixTimeSeconds() + 600, 5);
            (queued.EncodedImage, queued.JobStatusHistory1, queued.CurrentSliceNum, queued.IsPrintingStarted).Should().Be(("", "", 0, false));
        }

        [TestMethod]
        public void BuildJobData_NamesMaterialsByLicenseName_AndKeepsOnlyMatchingConsumptions()
        {
            var descriptor = Descriptor(eTrayState.Print);
            // Each estimate tuple holds the key, the estimated amount and the display name.
            descriptor.EstimatedModelConsumptions = new[] { Tuple.Create("VeroTestCyan", 10f, "Vero Test Cyan") };
            descriptor.EstimatedSupportConsumptions = new[] { Tuple.Create("SUP-Test", 5f, "SUP-Test") };
            // Only the consumption whose display name matches an estimate is kept, so Other is
            // dropped.
            descriptor.CurrentConsumptions = new[]
            {
                new MaterialConsumption { MaterialDisplayName = "Other", Quantity = 1f },
                new MaterialConsumption { MaterialDisplayName = "Vero Test Cyan", Quantity = 4f },
            };

            var job = ZalneVikAdapter.BuildJobData(descriptor, null, NoHistory);

            // Model estimates come before support estimates, each keyed by the first tuple item.
            job.MaterialsInfo.Should().Equal(new[] { Pair("VeroTestCyan", 10f), Pair("SUP-Test", 5f) });
            // Each display name is mapped back to its key.
            job.MaterialsNames.Should().Equal(new[] { Pair("Vero Test Cyan", "VeroTestCyan"), Pair("SUP-Test", "SUP-Test") });
            // The kept consumption is rekeyed from its display name to VeroTestCyan and keeps its
            // quantity of 4.
            job.CurrentConsumptionMaterials.Should().Equal(new[] { Pair("VeroTestCyan", 4f) });
            // A cast value such as 99 is expected to map to Unknown.
            ZalneVikAdapter.jobStatusToString((eTrayState)99).Should().Be("Unknown");
        }

        private static JobDescriptorExtern Descriptor(eTrayState status) => new JobDescriptorExtern
        {
            TrayId = "0000002a-0000-0000-0000-000000000000",
            TrayName = "Tray",
            Owner = "Owner",
            TraySnapshotInBytes = new JobSnapshotStream(),
            EstimatedDuration = TimeSpan.FromHours(1),
            EstimatedTimeRemaining = TimeSpan.FromMinutes(10),
            Status = status,
            QueueOrder = 2,
            Mode = 1,
            EstimatedModelConsumptions = new Tuple<string, float, string>[0],
            EstimatedSupportConsumptions = new Tuple<string, float, string>[0],
            CurrentConsumptions = new MaterialConsumption[0],
        };

        /// <summary>
        /// A history entry is a time of 0, a state and empty text, and only the state matters to
        /// these tests.
        /// </summary>
        private static Tuple<long, eTrayState, string> History(eTrayState state) => Tuple.Create(0L, state, "");

        private static KeyValuePair<string, T> Pair<T>(string key, T value) => new KeyValuePair<string, T>(key, value);
    }
}
