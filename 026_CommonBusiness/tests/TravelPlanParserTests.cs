using Common.Business.Helpers;
using Common.Business.Interfaces.Managers;
using Common.Business.Models.PrintJobs;
using Common.Services;
using FluentAssertions;
using Jaldetia.Common.Utilities.Wrappers;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace Common.Business.Tests
{
    [TestClass]
    public class TravelPlanParserTests
    {
        /// <summary>
        /// A version-2 plan with every field the parser reads but no travels is refused with the
        /// parser's own message.
        /// </summary>
        [TestMethod]
        public void InitializeFromFile_WhenPlanHasNoTravels_ReportsNoTravels()
        {
            var files = Mock.Of<IFileSystem>(f => f.FileExists("plan.json") &&
                f.FileReadAllText("plan.json") == "{ \"version\": 2, \"platter_speed_rps\": 1, \"roller_speed_rps\": 1, \"encoder_divide\": 1, \"fires_per_rev\": 100, \"start_height_offset_microns\": 0 }");
            var parser = new TravelPlanParser(files, Mock.Of<IParameterManager>(), Mock.Of<IMaterialManager>(), Mock.Of<IMachineConfiguration>());

            parser.InitializeFromFile("plan.json", 0, "HighMix", out var error).Should().BeFalse();

            error.Should().Be("File contains no travels");
        }

        /// <summary>
        /// A run still open at the end of the travel ends on its last set bit, as a run that a clear
        /// bit closes does.
        /// </summary>
        [TestMethod]
        public void FinishTravel_WhenTheLastWordEndsWithSetBits_EndsTheRunOnItsLastBit()
        {
            var parser = new EncoderEventParser();

            parser.AddData(0xC000).Should().BeEmpty();
            var fragment = parser.FinishTravel().Should().ContainSingle().Subject;

            fragment.Describe().Should().Be("14-15");
            fragment.Length.Should().Be(2);
        }
    }
}
