/*
 * Records how long the fans have been on and shows that time as a day-and-time string. An instance
 * can be built from a TimeSpan or from a JSON string.
 */
using Common.Business.Interfaces.Models;
using Newtonsoft.Json;
using System;

namespace Common.Business.Models
{
  public class FansOnTimeMaintenanceData : MaintenanceDataBase, IFansOnTimeMaintenanceData
  {
    public FansOnTimeMaintenanceData()
    {
    }

    public FansOnTimeMaintenanceData(TimeSpan fansOnTime)
    {
      this.FansOnTime = fansOnTime;
    }

    /// <summary>
    /// Newtonsoft builds a temporary object through the public parameterless constructor, and only
    /// FansOnTime is copied from it. A JSON null gives a null obj, and the copy then throws.
    /// </summary>
    public FansOnTimeMaintenanceData(string json)
    {
      var obj = JsonConvert.DeserializeObject<FansOnTimeMaintenanceData>(json);
      this.FansOnTime = obj.FansOnTime;
    }
    public TimeSpan FansOnTime { get; set; }


    public override string DisplayData
    {
      // The ddd specifier pads days to three digits, so 1 day 2 h 3 min 4 s shows as 001 02:03:04.
      get => FansOnTime.ToString(@"ddd\ hh\:mm\:ss");
    }
  }
}
