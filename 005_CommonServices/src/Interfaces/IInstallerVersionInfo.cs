/*
 * Read-only installer version details: display and version names, arrived-file version info and a
 * job manager file flag.
 */
using System;

namespace Common.Services.Interfaces
{
    public interface IInstallerVersionInfo
    {
        String UserFriendlyName { get; }
        String VersionName { get; }
        ArrivedInstallationFileVerion ArrivedInstallationFileVerion { get; }
        Boolean IsJobManagerFile { get; }
    }
}
