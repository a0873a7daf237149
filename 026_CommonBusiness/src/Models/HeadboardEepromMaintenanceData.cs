/*
 * Wraps a headboard EEPROM snapshot and flattens it into a single display line. The line holds the
 * main counters and serial number, then every slot of the head install log with each slot's
 * entries in order.
 */
using Common.Business.Interfaces.Models;
using Common.Hardware.Interfaces.Resources;
using System;
using System.Text;

namespace Common.Business.Models
{
  public class HeadboardEepromMaintenanceData : MaintenanceDataBase, IHeadboardEepromMaintenanceData
  {
    public HeadboardEepromMaintenanceData()
    {
    }

    public HeadboardEepromMaintenanceData(IHeadboardInfoResource headboardInfo)
    {
      // Only this constructor rejects null. The parameterless one leaves HeadboardInfo null until
      // it is assigned, and DisplayData throws if it is read before then.
      if (headboardInfo == null)
        throw new ArgumentNullException(nameof(headboardInfo));

      HeadboardInfo = headboardInfo;
    }

    public IHeadboardInfoResource HeadboardInfo { get; set; }

    public override string DisplayData
    {
      get
      {
        // i counts slots across the outer loop, and j restarts at zero for each slot. For example,
        // the first slot's second entry prints as Slot 0: ... Entry 1->.
        int i = 0;
        var sb = new StringBuilder();

        sb.Append("Headboard Info: ");

        sb.Append($"Programmed: {HeadboardInfo.Programmed} ");
        sb.Append($"MainBoardSerialNumber: {HeadboardInfo.MainBoardSerialNumber} ");
        sb.Append($"OnTimeSeconds1: {HeadboardInfo.OnTimeSeconds1} ");
        sb.Append($"OnTimeSeconds2: {HeadboardInfo.OnTimeSeconds2} ");
        sb.Append($"SecondsPrinting: {HeadboardInfo.SecondsPrinting} ");

        sb.Append("HeadInstallLog: ");

        foreach (var slot in HeadboardInfo.HeadInstallLog)
        {
          int j = 0;

          sb.Append($"Slot {i}: ");

          foreach (var entry in slot)
          {
            sb.Append($"Entry {j}-> ");
            sb.Append($"SerialNumber: {entry.SerialNumber} ");
            // The o format writes a round-trip ISO 8601 timestamp, so the text can be parsed back
            // without losing precision.
            sb.Append($"InstalledTime: {entry.InstalledTime.ToString("o")} ");
            j++;
          }

          i++;
        }

        return sb.ToString();
      }
    }
  }
}
