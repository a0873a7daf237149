/*
 * Internal result of a pump-order request: the raw JSON entries plus an error code.
 */
using System.Collections.Generic;
using Common.Hardware.Interfaces.Resources;
using Newtonsoft.Json.Linq;

namespace Common.Hardware.Resources
{
    internal class UtilsPumpOrderResource : Resource, IUtilsPumpOrderResource
    {
        public IList<JToken> PumpOrderList { get; }

        public bool IsSuccessful { get; }

        public UtilsPumpOrderResource(IList<JToken> pumpOrderList, uint error)
        {
            PumpOrderList = pumpOrderList;
            // Success is derived from the code: error 0 gives true and error 3 gives false. The
            // code itself is kept in the inherited Error.
            IsSuccessful = error == 0 ? true : false;
            Error = error;
        }
    }
}
