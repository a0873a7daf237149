/*
 * An internal pump order reply: a list of raw JSON tokens plus a success flag.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Common.Hardware.Interfaces.Resources
{
    internal interface IUtilsPumpOrderResource : IResource
    {
        IList<JToken> PumpOrderList { get; }

        bool IsSuccessful { get; }
    }
}
