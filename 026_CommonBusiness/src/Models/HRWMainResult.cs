/*
 * Holds one print head's replacement result: the head index, the index to replace and the last
 * replaced head. An instance can be built from values or from a JSON string.
 */
using Common.Business.Interfaces.Models;
using Newtonsoft.Json;

namespace Common.Business.Models
{
  public class HRWMainResult : MaintenanceDataBase, IHRWMainResult
  {
    public HRWMainResult()
    {
    }

    public HRWMainResult(int headIndex, int indexToReplace, string lastReplacedHead)
    {
      this.HeadIndex = headIndex;
      this.IndexToReplace = indexToReplace;
      this.LastReplacedHead = lastReplacedHead;
    }

    /// <summary>
    /// Deserializes into a temporary object through the parameterless constructor, then copies its
    /// three values onto this instance. DisplayData stays the base class's empty string.
    /// </summary>
    public HRWMainResult(string json)
    {
      var obj = JsonConvert.DeserializeObject<HRWMainResult>(json);
      this.IndexToReplace = obj.IndexToReplace;
      this.HeadIndex = obj.HeadIndex;
      this.LastReplacedHead = obj.LastReplacedHead;
    }

    public int IndexToReplace { get; set; }
    public int HeadIndex { get; set; }
    public string LastReplacedHead { get; set; }
  }
}
