using System.IO;
using System.Linq;
using Jaldetia.Common.Utilities.Logging;
using MTConnectCycloneAdapter;

namespace MqttClientWrapper
{
    /// <summary>
    /// The certificate files of the printer's connection to the MTConnect gateway and the MTConnect agent's configuration files.
    /// </summary>
    public static class CertificateConfigurationHelper
    {
        public const string AgentConfigurationFileName = "agent.cfg";
        public const string DeviceConfigurationFileName = "Devices.xml";
        public static readonly string[] CertificateFileNames = { "certificate.pem.crt", "private.pem.key", "rootCA.pem" };

        /// <summary>
        /// The agent's folder, which holds its configuration files.
        /// </summary>
        public static string AgentFolder => Path.GetDirectoryName(MTConnectCommon.MTConnectAgentPath) ?? string.Empty;

        public static string CertificatesFolder => Path.Combine(AgentFolder, "Certificates");

        /// <summary>
        /// True when every certificate file of the gateway connection is present.
        /// </summary>
        public static bool CertificationsExists()
        {
            return CertificateFileNames.All(name => File.Exists(Path.Combine(CertificatesFolder, name)));
        }

        /// <summary>
        /// Logs each configuration file of the agent that is missing.
        /// </summary>
        public static void VerifyAgentAndDeviceConfigurations()
        {
            foreach (var name in new[] { AgentConfigurationFileName, DeviceConfigurationFileName })
            {
                if (!File.Exists(Path.Combine(AgentFolder, name)))
                {
                    Logger.Log(LogLevel.Warning, $"MT CONNECT: configuration file {name} is missing in '{AgentFolder}'");
                }
            }
        }

        /// <summary>
        /// After an upgrade that changed the printer id, renames the device in the device configuration of an enabled printer.
        /// </summary>
        public static void MtConnectMigration(string printerId, bool isMTConnectEnabled, string previousSerialId)
        {
            var devicesPath = Path.Combine(AgentFolder, DeviceConfigurationFileName);
            if (!isMTConnectEnabled || string.IsNullOrEmpty(previousSerialId) || previousSerialId == printerId || !File.Exists(devicesPath))
            {
                return;
            }

            Logger.Log(LogLevel.Info, $"MT CONNECT: device {previousSerialId} renamed to {printerId}");
            File.WriteAllText(devicesPath, File.ReadAllText(devicesPath).Replace(previousSerialId, printerId));
        }

        /// <summary>
        /// Takes the printer off the gateway by removing its certificates; the gateway server itself is not contacted here.
        /// </summary>
        public static void DecommissionFromGW()
        {
            foreach (var path in CertificateFileNames.Select(name => Path.Combine(CertificatesFolder, name)).Where(File.Exists))
            {
                File.Delete(path);
            }
        }
    }
}
