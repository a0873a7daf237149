/*
 * Tests MrwMotionPlanGenerator.GenerateJson by writing template fragment files to a temporary
 * folder. It points the generator's static folder settings at that folder and compares the
 * generated plan file with the expected text.
 */
using System.IO;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Models;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace Common.Utilities.Tests
{
    [TestClass]
    public class MrwMotionPlanGeneratorTest
    {
        [TestMethod]
        public void GenerateJson_WhenTheMixTargetHasNoMixTemplates_WritesItsTravelsFromItsOwnTemplates()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            // Header, start, close and footer fragments, each with its own marker text.
            foreach (var (name, text) in new[] { ("MRW_header.txt", "H"), ("MRW_arc_ch_start.txt", "S,"), ("MRW_CloseTravel.txt", "C"), ("MRW_footer.txt", "F") })
                File.WriteAllText(Path.Combine(folder, name), text);
            // One template for each channel 0 to 2 and each interlace 1 to 2.
            for (int channel = 0; channel < 3; channel++)
                for (int interlace = 1; interlace <= 2; interlace++)
                    File.WriteAllText(Path.Combine(folder, $"MRW_arc_ch{channel}Int{interlace}.txt"), $"<ch{channel}Int{interlace}>");
            // Both folder settings are static, so they stay set after this test.
            MrwMotionPlanGenerator.MrwCommonJsonPartsFolder = MrwMotionPlanGenerator.MrwSpecificJsonPartsFolder = folder;
            // A mix material scheduled on channel 2, with no partner material ranked for mixing.
            var mix = new PrintMrwMixSelector(new[] { 1, 2, 3 }, new[] { -1, -1, 7 }, new[] { 1, 2, 7 }, new IChannelInfo[0],
                new[] { new MaterialData { MaterialId = 7, UsageGroup = (uint)ChannelType.Mix } }, false);
            var carpet = new PrintMrwCarpetSelector(new[] { Mock.Of<IChannelInfo>() }, new IMaterialData[0], new IModeMaterialData[0], new string[0], 0, 0);
            var travels = new uint[2, 3];
            // The only nonzero travel entry.
            travels[1, 2] = 2;
            var plan = Path.Combine(folder, "plan.json");

            MrwMotionPlanGenerator.GenerateJson(carpet, mix, travels, 0.1f, plan).Should().BeTrue();

            // The expected text holds only channel 2 templates, for both interlaces, framed by the
            // header, start, close and footer fragments.
            File.ReadAllText(plan).Should().Be("H1<ch2Int1>0.00000000CS,2<ch2Int2>0.00000000CF");
            Directory.Delete(folder, true);
        }
    }
}
