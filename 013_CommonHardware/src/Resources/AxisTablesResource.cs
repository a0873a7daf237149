/*
 * Keeps the axis tables reply as its JSON text; a null response leaves JsonTableData null.
 */
using Newtonsoft.Json.Linq;

namespace Common.Hardware.Resources
{
  public class AxisTablesResource : Resource, Common.Hardware.Interfaces.Resources.IAxisTablesResource
  {
    public AxisTablesResource(JObject? response) => JsonTableData = response?.ToString();

    public string JsonTableData { get; set; }
  }
}
