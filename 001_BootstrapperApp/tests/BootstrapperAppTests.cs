using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FluentAssertions;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Microsoft.Win32;
using Moq;

namespace BootstrapperApp.Tests
{
    [TestClass]
    public class BootstrapperAppTests
    {
        private const string UninstallPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\BootstrapperAppTests";
        private const string OptionsPath = @"Software\Brisavia\ZalneVik PolyJet Server";

        [ClassInitialize]
        public static void InitLog(TestContext context)
        {
            // Log writes through the Burn engine: give it an application whose engine is a mock.
            var app = new Mock<BootstrapperApplication>().Object;
            var engine = Activator.CreateInstance(typeof(Engine), BindingFlags.Instance | BindingFlags.NonPublic, null,
                new object[] { new Mock<IBootstrapperEngine>().Object }, null);
            typeof(BootstrapperApplication).GetProperty("Engine").SetValue(app, engine);
            Log.Init(app);
        }

        [TestMethod]
        public void PrinterInfoConfig_ReadsEveryPrinterOfTheSection()
        {
            var printers = PrinterInfoConfig.GetConfig().PrinterInfoElements.Cast<PrinterInfoElement>().ToList();

            printers.Select(p => p.DbName).Should().Equal("Printer A", "Printer B");
            printers[0].DefaultIp.Should().Be("127.0.0.1");
            printers[0].ObfuscateName.Should().Be("a1");
            printers.Select(p => p.IsReleasedPrinter).Should().Equal(true, false);
        }

        [TestMethod]
        public void EarlierVersions_FindsOnlyAnMsiInstalledServerOfThePublisher()
        {
            try
            {
                using (var key = Registry.CurrentUser.CreateSubKey(UninstallPath))
                {
                    key.SetValue("DisplayName", "GCP Polyjet Server");
                    key.SetValue("Publisher", "Brisavia");
                    key.SetValue("UninstallString", "MsiExec.exe /X{00000000-0000-0000-0000-000000000001}");
                    new EarlierVersions().ServerInstalled.Should().BeTrue();

                    key.SetValue("UninstallString", "setup.exe /uninstall");
                    new EarlierVersions().ServerInstalled.Should().BeFalse();

                    key.SetValue("UninstallString", "MsiExec.exe /X{00000000-0000-0000-0000-000000000001}");
                    key.SetValue("Publisher", "Someone else");
                    new EarlierVersions().ServerInstalled.Should().BeFalse();
                }
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(UninstallPath, false);
            }
        }

        [TestMethod]
        public void InstallerOptions_SavedChoiceIsLoadedNextRun_AndAGivenArgumentWins()
        {
            try
            {
                new InstallerOptions("Printer A", "127.0.0.1").Save();

                var loaded = new InstallerOptions("", "");
                loaded.PrinterType.Should().Be("Printer A");
                loaded.PrinterIp.Should().Be("127.0.0.1");

                var overridden = new InstallerOptions("Printer B", "");
                overridden.PrinterType.Should().Be("Printer B");
                overridden.PrinterIp.Should().Be("127.0.0.1");
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(OptionsPath, false);
            }
        }

        [TestMethod]
        public void ErrorNotifier_AddsReportIdAndGlobalData_CallerKeysWin_AndGlobalDataCanBeLeftOut()
        {
            ErrorNotifier.SetCustomData("Printer A", "127.0.0.1");

            var withGlobal = new Dictionary<string, object> { { "IpAdress", "caller" } };
            ErrorNotifier.Send(null, "failed", withGlobal);
            withGlobal["Message"].Should().Be("failed");
            withGlobal["Report ID"].Should().BeOfType<Guid>();
            withGlobal["PrinterType"].Should().Be("Printer A");
            withGlobal["IpAdress"].Should().Be("caller");

            var withoutGlobal = new Dictionary<string, object>();
            ErrorNotifier.Send(new Exception("x"), "failed", withoutGlobal, sendCustomData: false);
            withoutGlobal.Keys.Should().BeEquivalentTo("Message", "Report ID");
        }

        [TestMethod]
        public void ErrorNotifier_ParsesStackLinesWithAndWithoutFileInfo_AndSkipsOtherLines()
        {
            var trace = string.Join(Environment.NewLine,
                @"   at A.B.Run() in C:\src\Runner.cs:line 12",
                "   at A.Helper.Go()",
                "--- End of stack trace ---");

            var lines = new ErrorNotifier.InternalRaygunClient().CreateRaygunStackTrace(trace);

            lines.Should().HaveCount(2);
            lines[0].Should().BeEquivalentTo(new { ClassName = "A.B", MethodName = "Run()", FileName = "Runner.cs", LineNumber = 12 });
            lines[1].Should().BeEquivalentTo(new { ClassName = "A.Helper", MethodName = "Go()", FileName = (string)null });
        }
    }
}
