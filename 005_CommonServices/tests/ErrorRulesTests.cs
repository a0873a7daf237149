/*
 * Unit tests that fix how error codes are read. They cover the bit decoding of the static
 * ErrorEvaluator, how Error and Alert take their priority, source and clear sources from a code,
 * and the raise, acknowledge and clear cycle of AlertIndicationLogic. The two constants feed both
 * of the first tests, so changing either one shifts several expectations at once.
 */
using Common.Services.Errors;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Common.Services.Tests
{
    [TestClass]
    public class ErrorRulesTests
    {
        private const uint SoftwareWarning = 0x88350000;  // priority 8, software bit, subsystem 0x003, id nibble 5
        private const uint FirmwarePrintError = 0x41330000; // priority 4, firmware, print subsystem 0x013, id nibble 3

        [TestMethod]
        public void ErrorEvaluator_DecodesPriorityOriginSubsystemAndIds()
        {
            ErrorEvaluator.IsWarning(SoftwareWarning).Should().BeTrue();
            ErrorEvaluator.IsCycloneError(SoftwareWarning).Should().BeTrue();
            ErrorEvaluator.IsPrintError(SoftwareWarning).Should().BeFalse();
            ErrorEvaluator.GetErrorSeverity(SoftwareWarning).Should().Be(ErrorSeverity.Warning);
            ErrorEvaluator.ErrorId(SoftwareWarning).Should().Be(5);
            ErrorEvaluator.ChannelId(SoftwareWarning).Should().Be(2);
            ErrorEvaluator.BayId(SoftwareWarning).Should().Be(1);

            ErrorEvaluator.IsFirmwareError(FirmwarePrintError).Should().BeTrue();
            ErrorEvaluator.IsPrintError(FirmwarePrintError).Should().BeTrue();
            ErrorEvaluator.IsRestartableHigh(FirmwarePrintError).Should().BeTrue();
            ErrorEvaluator.IsNotRestartable(FirmwarePrintError).Should().BeFalse();
            ErrorEvaluator.ErrorId(FirmwarePrintError).Should().Be(2);

            // Code zero is not fatal to IsFatal yet counts as printer-fatal, so the two checks
            // test different conditions on the same code.
            ErrorEvaluator.IsFatal(0).Should().BeFalse();
            ErrorEvaluator.IsPrinterFatal(0).Should().BeTrue();
            ErrorEvaluator.IsFatal(0x00010000).Should().BeTrue();
            ErrorEvaluator.IsNotRestartableMedium(0x20000000).Should().BeTrue();
            // 5 is 101 and 3 is 011 in binary, so bits 1 and 2 differ (counting from zero), which
            // gives the expected list 1, 2.
            ErrorEvaluator.FindDifferentBits(5, 3).Should().Equal(1, 2);
        }

        [TestMethod]
        public void ErrorAndAlert_TakePriorityAndClearSourcesFromTheCode()
        {
            var warning = new Error(SoftwareWarning, "warning");
            warning.Source.Should().Be("Cyclone");
            warning.Priority.Should().Be(ErrorSeverity.Warning);
            var printError = new Error(FirmwarePrintError);
            printError.Source.Should().Be("Printer");
            printError.Priority.Should().Be(ErrorSeverity.RestartableHigh);
            new Error(0).Priority.Should().Be(ErrorSeverity.Note);

            (warning == new Error(SoftwareWarning, "other text")).Should().BeTrue();
            // The operator and Equals disagree here: == accepts the same code with other text,
            // while Equals returns false for it.
            warning.Equals(new Error(SoftwareWarning, "other text")).Should().BeFalse();

            // The software warning can be cleared by all four sources, but the firmware print
            // error only by recovery.
            new Alert(warning).ClearableBy.Should().Be(Alert.ClearSource.Detector | Alert.ClearSource.Recovery | Alert.ClearSource.User | Alert.ClearSource.Timeout);
            new Alert(printError).ClearableBy.Should().Be(Alert.ClearSource.Recovery);
            // An Alert compares equal to its bare uint code.
            new Alert(warning).Equals(SoftwareWarning).Should().BeTrue();
            new Alert(warning).Equals(new Alert(printError)).Should().BeFalse();
        }

        [TestMethod]
        public void AlertIndication_IndicatesOnlyUntilAcknowledged_AndClearRearms()
        {
            var logic = new AlertIndicationLogic();

            // Acknowledging before any raise gives false. The first raise indicates, a raise after
            // acknowledging stays silent, and only Clear rearms the next raise to indicate.
            logic.Acknowledge().Should().BeFalse();
            logic.Raise().Should().BeTrue();
            logic.Acknowledge().Should().BeFalse();
            logic.Raise().Should().BeFalse();
            logic.Clear().Should().BeFalse();
            logic.Raise().Should().BeTrue();
        }
    }
}
