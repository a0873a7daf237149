using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common.CommandClient.Adapters;
using Common.Hardware;
using Common.Services;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Cyclone.Tests
{
    /// <summary>
    /// A travel file set as the next job through 014's print manager adapter, as the service UI
    /// does. The licence refusal cancels what runs every two seconds (and leaves the print manager
    /// stopped, so the job goes no further than PrePrint); here the job is cancelled through the
    /// adapter too.
    /// </summary>
    [TestClass]
    public class PrintingTests
    {
        /// <summary>
        /// The plan that the travel plan parser reads (a .json file, version 2, its travels with the
        /// main board's fields) and one .bin file per travel beside it, for the print controller.
        /// </summary>
        private static string WriteTravelFile(string folder, int travelCount)
        {
            Directory.CreateDirectory(folder);
            var travels = Enumerable.Range(1, travelCount).Select(id =>
            {
                File.WriteAllBytes(Path.Combine(folder, $"travel{id}.bin"), new byte[32]);
                return $"{{\"id\":{id},\"bin_file_name\":\"travel{id}\",\"theseDrops\":[1,1,1,1,1,1],\"z_axis_move_microns\":{(id % 4 == 0 ? 30 : 0)}," +
                       "\"ph_position_microns\":0,\"uv_position_microns\":0,\"uv_intensity_percent\":0}";
            });
            var plan = Path.Combine(folder, "plan.json");
            File.WriteAllText(plan, "{\"version\":2,\"platter_speed_rps\":0,\"roller_speed_rps\":1,\"encoder_divide\":1,\"fires_per_rev\":0," +
                                    $"\"start_height_offset_microns\":0,\"travels\":[{string.Join(",", travels)}]}}");
            return plan;
        }

        [TestMethod]
        public void TravelFile_SetAsTheNextJob_IsParsedAndPrepared_AndIsCancelled()
        {
            var folder = Path.Combine(Path.GetTempPath(), "cyclone-travel-file");
            var plan = WriteTravelFile(folder, 8);
            using (var backEnd = BackEnd.Start())
            using (var stateMachine = new StateMachineAdapter(backEnd.Channel))
            using (var printManager = new PrintManagerAdapter(backEnd.Channel))
            using (var printer = new PrinterAdapter(backEnd.Channel))
            {
                BackEnd.WaitFor(() => printManager.Status == PrintManagerStatus.Idle && stateMachine.State == ApplicationState.Idle, 120).Should().BeTrue();
                var statuses = new List<PrintManagerStatus>();
                printManager.PropertyChanged += (s, e) => { lock (statuses) statuses.Add(printManager.Status); };

                printManager.SetNextPrintJob(plan, false);
                BackEnd.WaitFor(() => { lock (statuses) return statuses.Contains(PrintManagerStatus.PrePrint); }, 30).Should().BeTrue("the travel file is parsed and the job prepared");
                printManager.PrintFileError.Should().BeNullOrEmpty();
                BackEnd.WaitFor(() => printer.Status == PrinterStatus.PrePrint, 30).Should().BeTrue("the main board was told to prepare the job");
                printManager.Cancel();

                BackEnd.WaitFor(() => printManager.Status == PrintManagerStatus.Idle && stateMachine.State == ApplicationState.Idle, 30).Should().BeTrue();
                BackEnd.Log.Should().Contain("GRPC Received Cancel command");
            }
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// While a job is prepared, the names that the print screen asks for pause and resume are
        /// allowed; emergency stop needs the research package licence, which is refused here.
        /// </summary>
        [TestMethod]
        public void PreparedJob_AllowsThePrintScreensPauseAndResume()
        {
            var folder = Path.Combine(Path.GetTempPath(), "cyclone-travel-file");
            var plan = WriteTravelFile(folder, 8);
            using (var backEnd = BackEnd.Start())
            using (var stateMachine = new StateMachineAdapter(backEnd.Channel))
            using (var printManager = new PrintManagerAdapter(backEnd.Channel))
            {
                var commands = new CommandHandlerAdapter(backEnd.Channel);
                BackEnd.WaitFor(() => stateMachine.State == ApplicationState.Idle, 120).Should().BeTrue();
                StateCommandTests.WaitForALicenceCheck();

                printManager.SetNextPrintJob(plan, false);
                BackEnd.WaitFor(() => stateMachine.State == ApplicationState.PrePrint, 30).Should().BeTrue();
                new[] { CommandType.PrintPauseCommand, CommandType.PrintContinueCommand }.Where(name => !commands.CanExecute(name)).Should().BeEmpty();
                commands.CanExecute(CommandType.EmergencyStopCommand).Should().BeFalse();
            }
            Directory.Delete(folder, true);
        }
    }
}
