/*
 * Configuration with a schema version string; Upgrade returns success and adds messages to a list
 * passed by ref.
 */
using System.Collections.Generic;

namespace Common.Hardware.Interfaces.Configuration
{
    public interface IVersionedConfiguration
    {
        string SchemaVersion { get; set; }

        bool UpgradeRequired();

        bool Upgrade(ref List<string> upgradeMessages);
    }
}
