/*
 * Records a material log entry as an id and a Unix timestamp, with a DateTime derived from that
 * timestamp.
 */
using Common.Utilities;
using Common.Hardware.Interfaces.Resources;
using System;

namespace Common.Hardware.Resources
{
  public class MaterialLogEntry : Resource, IMaterialLogEntry
  {
    public MaterialLogEntry()
    {
    }

    public MaterialLogEntry(int id, uint timestamp)
    {
      Id = id;
      Timestamp = timestamp;
      Time = UnixTimeConverter.GetTimeFromUnixTimestamp(timestamp);
    }
    public int Id { get; set; }
    public uint Timestamp { get; set; }
    public DateTime Time { get; set; }

    /// <summary>
    /// Null is never equal. Equality uses Id and the raw Timestamp, not the derived Time, which is
    /// not recalculated when Timestamp is set later.
    /// </summary>
    public bool IsEqual(IMaterialLogEntry? headInfo)
    {
      if (headInfo == null)
        return false;
      return Id == headInfo.Id && Timestamp == headInfo.Timestamp;
    }
  }
}
