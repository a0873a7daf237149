/*
 * Parses the "headboard_info" JSON object into counters, a main board serial number, a fatal error
 * code and a per-head install history. IsEqual compares two such snapshots field by field.
 * HeadInstallLog is an outer list with one inner list of install entries per head, in the order
 * the JSON array gives. The parameterless constructor leaves that log null, so such an instance
 * can only be compared after HeadInstallLog is set.
 */
using Newtonsoft.Json.Linq;
using Common.Hardware.Interfaces.Resources;
using System.Collections.Generic;
using System.Linq;

namespace Common.Hardware.Resources
{
  public class HeadboardInfoResource : Resource, IHeadboardInfoResource
  {
    public HeadboardInfoResource()
    {

    }

    public HeadboardInfoResource(JObject jObject)
    {
      // The explicit uint casts throw if "headboard_info" or any of these keys is absent or null.
      var headboardInfoToken = (JObject)jObject["headboard_info"];
      Programmed = (uint)headboardInfoToken["programmed"];
      MainBoardSerialNumber = (string)headboardInfoToken["main_board_serial_number"];
      OnTimeSeconds1 = (uint)headboardInfoToken["on_seconds1"];
      OnTimeSeconds2 = (uint)headboardInfoToken["on_seconds2"];
      SecondsPrinting = (uint)headboardInfoToken["seconds_printing"];
      FatalErrorCode = (uint)headboardInfoToken["fatal_error_code"];
      // "head_install_log" is expected to be an array of arrays. For example, [[{...},{...}],[]]
      // gives two heads, the first with two entries and the second with none.
      var hilToken = headboardInfoToken["head_install_log"].ToArray();
      HeadInstallLog = new List<IList<IHeadInstallLogEntry>>();
      foreach (var hlToken in hilToken)
      {
        var headLog = hlToken.ToArray();
        var instLogHead = new List<IHeadInstallLogEntry>();
        foreach (var hh in headLog)
        {
          // Each entry converts its timestamp into InstalledTime through the HeadInstallLogEntry
          // constructor.
          instLogHead.Add(new HeadInstallLogEntry((string)hh["serial_number"], (uint)hh["installed_timestamp"]));
        }
        HeadInstallLog.Add(instLogHead);
      }

    }

    public uint Programmed { get; set; }

    public string MainBoardSerialNumber { get; set; }

    public uint OnTimeSeconds1 { get; set; }

    public uint OnTimeSeconds2 { get; set; }

    public uint SecondsPrinting { get; set; }

    public uint FatalErrorCode { get; set; }

    public IList<IList<IHeadInstallLogEntry>> HeadInstallLog { get; set; }

    public bool IsEqual(IHeadboardInfoResource hdbInfo)
    {
      // If hdbInfo is null, hdbInfo?.Programmed is null, so the comparison is unequal and the
      // method returns false before anything else dereferences hdbInfo.
      if (Programmed != hdbInfo?.Programmed
          || MainBoardSerialNumber != hdbInfo.MainBoardSerialNumber
          || OnTimeSeconds1 != hdbInfo.OnTimeSeconds1
          || OnTimeSeconds2 != hdbInfo.OnTimeSeconds2
          || SecondsPrinting != hdbInfo.SecondsPrinting
          || FatalErrorCode != hdbInfo.FatalErrorCode)
      {
        return false;
      }
      // Log shape is checked first, as the head count and then each head's entry count, so the
      // indexed comparisons below stay in range.
      if (HeadInstallLog.Count != hdbInfo.HeadInstallLog.Count)
        return false;
      for (int i = 0; i < HeadInstallLog.Count; i++)
      {
        if (HeadInstallLog[i].Count != hdbInfo.HeadInstallLog[i].Count)
          return false;
        for (int j = 0; j < HeadInstallLog[i].Count; j++)
        {
          // Entries match on serial number and raw timestamp only; the derived InstalledTime is
          // not compared.
          if (HeadInstallLog[i][j].SerialNumber != hdbInfo.HeadInstallLog[i][j].SerialNumber
            || HeadInstallLog[i][j].InstalledTimestamp != hdbInfo.HeadInstallLog[i][j].InstalledTimestamp)
            return false;
        }
      }
      return true;
    }
  }
}
