/*
 * Argument object that pairs an async message id with a JSON response object; both are assigned
 * only in the constructor.
 */
using Common.Hardware;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Common.Business.ManagersArgs
{
    class ManagerArgsAsyncMessageComplete : ManagerArgsBase
    {
        public ManagerArgsAsyncMessageComplete(int asyncId, JObject response)
        {
            this.AsyncId = asyncId;
            this.Response = response;
        }

        public int AsyncId { get; private set; }

        public JObject Response { get; private set; }
    }
}
