/*
 * Formats the head-replacement wizard results for display: a title line built from Name, then one
 * line per head.
 */
using Common.Business.Interfaces.Models;
using System;
using System.Collections.Generic;
using System.Text;

namespace Common.Business.Models
{
  public class HRWMainMaintenanceData : SequenceMaintenanceData, IHRWMainMaintenanceData
  {
    public HRWMainMaintenanceData(string name, Guid guid, TimeSpan printTime, TimeSpan systemOnTime) : base(name, guid, printTime, systemOnTime)
    {
    }

    public IList<IHRWMainResult> HeadsReplacementData { get; set; }

    public override string DisplayData
    {
      get
      {
        var sb = new StringBuilder();
        sb.Append($"{Name} ReplacementData");
        // HeadsReplacementData is not set by the constructor, so it must be assigned before
        // DisplayData is read. An empty list yields only the title.
        foreach (var headData in HeadsReplacementData)
        {
          var data = new StringBuilder();
          data.AppendLine();
          data.Append($" HeadIndex :{headData.HeadIndex}, IndexToReplace: {headData.IndexToReplace}, LastReplacedHead {headData.LastReplacedHead} ");
          sb.Append(data);
        }
        return sb.ToString();
      }
    }
  }
}
