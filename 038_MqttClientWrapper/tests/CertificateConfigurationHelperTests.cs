using System.IO;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MTConnectCycloneAdapter;

namespace MqttClientWrapper.Tests
{
    [TestClass]
    public class CertificateConfigurationHelperTests
    {
        private string _folder;

        [TestInitialize]
        public void Init()
        {
            _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(_folder, "Certificates"));
            MTConnectCommon.MTConnectAgentPath = Path.Combine(_folder, "agent.exe");
        }

        [TestCleanup]
        public void Cleanup() => Directory.Delete(_folder, true);

        [TestMethod]
        public void CertificatesExistUntilDecommissioned()
        {
            CertificateConfigurationHelper.CertificationsExists().Should().BeFalse();
            foreach (var name in CertificateConfigurationHelper.CertificateFileNames)
            {
                File.WriteAllText(Path.Combine(_folder, "Certificates", name), "x");
            }
            CertificateConfigurationHelper.CertificationsExists().Should().BeTrue();

            CertificateConfigurationHelper.DecommissionFromGW();

            CertificateConfigurationHelper.CertificationsExists().Should().BeFalse();
        }

        [TestMethod]
        public void MigrationRenamesTheDeviceOnlyWhenEnabled()
        {
            var devices = Path.Combine(_folder, "Devices.xml");
            File.WriteAllText(devices, "<Device name=\"J0007\"/>");

            CertificateConfigurationHelper.MtConnectMigration("J0008", false, "J0007");
            File.ReadAllText(devices).Should().Contain("J0007");

            CertificateConfigurationHelper.MtConnectMigration("J0008", true, "J0007");
            File.ReadAllText(devices).Should().Be("<Device name=\"J0008\"/>");
        }
    }
}
