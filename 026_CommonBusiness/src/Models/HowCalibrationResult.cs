/*
 * Holds one channel's HOW calibration outcome: head index, calibrated voltage, target weight,
 * gain, channel status and the iteration it came from. An instance can be built from values or
 * from a JSON string. As a MaintenanceDataBase subclass, its DisplayData is empty.
 */
using Common.Business.Interfaces.Models;
using Common.Services;
using Newtonsoft.Json;

namespace Common.Business.Models
{
  public class HowCalibrationResult : MaintenanceDataBase, IHowCalibrationResult
  {
    public HowCalibrationResult()
    {
    }

    public HowCalibrationResult(int headIndex, float calibratedVoltage, float targetWeight, float gain, HOWChannelStatus status, int iterationIndex)
    {
      this.HeadIndex = headIndex;
      this.CalibratedVoltage = calibratedVoltage;
      this.TargetWeight = targetWeight;
      this.Gain = gain;
      this.Status = status;
      this.IterationIndex = iterationIndex;
    }

    /// <summary>
    /// Newtonsoft fills a temporary object through the parameterless constructor, then each of the
    /// six values is copied across. A property added to this class must also be copied here.
    /// </summary>
    public HowCalibrationResult(string json)
    {
      var obj = JsonConvert.DeserializeObject<HowCalibrationResult>(json);
      this.HeadIndex = obj.HeadIndex;
      this.CalibratedVoltage = obj.CalibratedVoltage;
      this.TargetWeight = obj.TargetWeight;
      this.Gain = obj.Gain;
      this.Status = obj.Status;
      this.IterationIndex = obj.IterationIndex;
    }

    public int HeadIndex { get; set; }
    public float CalibratedVoltage { get; set; }
    public float TargetWeight { get; set; }
    public float Gain { get; set; }
    public HOWChannelStatus Status { get; set; }
    public int IterationIndex { get; set; }
  }
}
