/*
 * Builds a lookup from firmware error code to Error out of a JSON array of objects, each carrying
 * a "code" and a "desc".
 */
using Common.Services.Errors;
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities.Logging;
using Common.Hardware.Interfaces.Resources;
using System.Collections.Generic;

namespace Common.Hardware.Resources
{
  public class FirmwareErrorsResource : Resource, IFirmwareErrorsResource
  {
    public FirmwareErrorsResource(JToken errorToken)
    {
      ErrorTable = new Dictionary<uint, Error>();
      foreach (var errorEntry in errorToken.Children<JObject>())
      {
        var code = errorEntry["code"].ToString();
        // A code that does not parse as uint leaves errorCode at 0, so every unparseable entry is
        // filed under code 0.
        uint.TryParse(code, out var errorCode);
        var desc = errorEntry["desc"].ToString();

        // Only the first entry for a code is kept. Later ones, including a second unparseable
        // code, are logged as warnings and skipped.
        if (ErrorTable.ContainsKey(errorCode))
        {
          Logger.Log(LogLevel.Warn, $"Duplicate error resource received. {desc} code: {errorCode}");
          continue;
        }
        ErrorTable.Add(errorCode, new Error(errorCode, desc, null));
      }
    }

    public IDictionary<uint, Error> ErrorTable { get; }
  }
}
