/*
 * Combinable bit flags for what a state allows, e.g. CanPrint | CanHandleError is 5.
 */
using System;

namespace Common.Business
{
    [Flags]
    public enum TelnedexSolvatoStateProperty
    {
        None = 0,
        CanPrint = 1 << 0,
        CanRunMaintenance = 1 << 1,
        CanHandleError = 1 << 2,
        PlatterIsSpinning = 1 << 3,
        PreprintBeforeSeq = 1 << 4
    }
}
