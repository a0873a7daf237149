/*
 * Formats HOW calibration results for display: a title built from Name, then one line per channel.
 */
using Common.Business.Interfaces.Models;
using System;
using System.Collections.Generic;
using System.Text;

namespace Common.Business.Models
{
  public class HowMainMaintenanceData : SequenceMaintenanceData, IHowMainMaintenanceData
  {
    public HowMainMaintenanceData(string name, Guid guid, TimeSpan printTime, TimeSpan systemOnTime) : base(name, guid, printTime, systemOnTime)
    {
    }

    public IList<IHowCalibrationResult> HowCalibrationResults { get; set; }

    public override string DisplayData
    {
      get
      {
        var sb = new StringBuilder();
        sb.Append($"{Name} Results");
        // HowCalibrationResults is not set by the constructor and must be assigned before
        // DisplayData is read. An empty list yields only the title.
        foreach (var result in HowCalibrationResults)
        {  
          var cal = new StringBuilder();
          cal.AppendLine();
          cal.Append($"Ch {result.HeadIndex}: Status: {result.Status}  Voltage: {result.CalibratedVoltage}  ");
          cal.Append($"Target Weight: {result.TargetWeight}  Gain: {result.Gain} IterationIndex: {result.IterationIndex}");
          sb.Append(cal);
        }
        return sb.ToString(); 
      }
    }
  }
}
