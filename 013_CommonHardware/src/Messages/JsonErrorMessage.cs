/*
 * Turns the errors array of a JSON response into a list of ErrorData, skipping entries flagged as
 * cleared and filling absent optional fields with defaults.
 */
using System.Collections.Generic;
using Common.Services.Errors;
using Newtonsoft.Json.Linq;

namespace Common.Hardware.Messages
{
    /// <summary>
    /// The errors of an error_handler response: one ErrorData per entry of "errors" not cleared.
    /// </summary>
    public class JsonErrorMessage
    {
        public JsonErrorMessage(JObject response)
        {
            Errors = new List<ErrorData>();
            // A null response, or a missing or non-array errors member, leaves Errors empty
            // instead of throwing.
            if (!(response?[Json.Errors] is JArray errors)) return;

            foreach (var error in errors)
            {
                if ((bool?)error[Json.Cleared] == true) continue;

                // A missing timestamp is stored as 0, and its presence is passed on as a separate
                // flag; absent times thrown counts as 1 and absent line as 0.
                var timeStamp = (uint?)error[Json.ErrorTimeStamp];
                Errors.Add(new ErrorData((uint)error[Json.Code], (int?)error[Json.TimesThrown] ?? 1, timeStamp.HasValue,
                    (string)error[Json.File], (string)error[Json.Function], (uint?)error[Json.Line] ?? 0,
                    (string)error[Json.ExtraInfo], timeStamp ?? 0));
            }
        }

        public IList<ErrorData> Errors { get; }
    }
}
