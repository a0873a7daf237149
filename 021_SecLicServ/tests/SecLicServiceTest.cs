/*
 * Starts the licence broker through its program entry point. It then checks that, with no licence
 * engine installed, each licence, dongle and cartridge call on SecLicService returns its failure
 * value.
 */
using System;
using System.IO;
using System.Threading;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace SecLicServ.Tests
{
    [TestClass]
    public class SecLicServiceTest
    {
        [TestMethod]
        public void StartedBroker_AnswersEveryLicenceAndCartridgeCallWithARefusal()
        {
            var output = new StringWriter();
            TextWriter console = Console.Out;
            // Synchronized because the broker thread writes to the capture while this thread reads
            // it.
            Console.SetOut(TextWriter.Synchronized(output));
            try
            {
                // A background thread, so the broker cannot keep the test process alive after the
                // test ends.
                new Thread(() => typeof(SecLicService).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "Tests" } })) { IsBackground = true }.Start();
                SpinWait.SpinUntil(() => output.ToString().Contains("started"), 30000).Should().BeTrue();

                // No licence engine is installed here, so the engine refuses every call.
                var service = new SecLicService();
                service.InitSecurityLicense("package.lic").Should().Be(LicenseManagerConnectionStatus.lmErrorOther);
                service.GetLicensedMaterialList("package").Status.Should().Be(SECURITY_LICENSE_RC.RC_FAIL);
                service.IsMaterialLicensed("material").Should().BeFalse();
                service.CheckPlugValidityDirectly().Should().Be(TDongleConnectionStatus.hsInvalid);
                service.AuthenticateCartridge(1).Should().Be(RACCOON_RC.RError);
                service.GetBatchNo(1).Status.Should().Be(RACCOON_RC.RError);
            }
            finally
            {
                // The broker is stopped before the console is restored, so its output up to that
                // point still goes to the capture.
                Program.Terminate();
                Console.SetOut(console);
            }
        }
    }
}
