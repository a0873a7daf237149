/*
 * Argument object holding a read-only string-to-object dictionary. The reference is stored as
 * given, so it is the caller's dictionary instance that is shared.
 */
using System.Collections.Generic;

namespace Common.Business.ManagersArgs
{
    internal class ManagerArgsParameterReceive : ManagerArgsBase
    {
        public ManagerArgsParameterReceive(IReadOnlyDictionary<string, object> value)
        {
            this.Value = value;
        }

        public IReadOnlyDictionary<string, object> Value { get; private set; }
    }
}
