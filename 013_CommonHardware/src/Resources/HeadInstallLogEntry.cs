/*
 * Records one printhead installation as a serial number and a Unix timestamp, plus the timestamp
 * converted to a DateTime.
 */
using Common.Utilities;
using Common.Hardware.Interfaces.Resources;
using System;

namespace Common.Hardware.Resources
{
  public class HeadInstallLogEntry : IHeadInstallLogEntry
  {

    /// <summary>
    /// Leaves every property at its default, so InstalledTime is not derived from
    /// InstalledTimestamp.
    /// </summary>
    public HeadInstallLogEntry()
    {
    }

    public HeadInstallLogEntry(string serialNumber, uint installTimestamp)
    {
      SerialNumber = serialNumber;
      InstalledTimestamp = installTimestamp;
      // InstalledTime is derived only here; setting InstalledTimestamp later does not update it.
      InstalledTime = UnixTimeConverter.GetTimeFromUnixTimestamp(InstalledTimestamp);
    }

    public string SerialNumber { get; set; }
    public uint InstalledTimestamp { get; set; }
    public DateTime InstalledTime { get; set; }
  }
}
