using Common.Services.Errors;
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities.Logging;
using Common.Hardware.Interfaces.Resources;
using System.Collections.Generic;

namespace Common.Hardware.Resources
{
  /// <summary>
  /// Maps firmware error codes to errors; only the first entry for a code is kept.
  /// </summary>
  public class FirmwareErrorsResource : Resource, IFirmwareErrorsResource
  {
    public FirmwareErrorsResource(JToken errorToken)
    {
      ErrorTable = new Dictionary<uint, Error>();
      foreach (var errorArray in errorToken.Children<JObject>())
      {
        var code = errorArray["code"].ToString();
        // A code that fails to parse becomes 0, so several bad codes collapse onto 0 as
        // duplicates.
        uint.TryParse(code, out var c);
        var desc = errorArray["desc"].ToString();

        if (ErrorTable.ContainsKey(c))
        {
          Logger.Log(LogLevel.Warn, $"Duplicate error resource received. {desc} code: {c}");
          continue;
        }
        ErrorTable.Add(c, new Error(c, desc, null));
      }
    }

    public IDictionary<uint, Error> ErrorTable { get; }
  }
}
