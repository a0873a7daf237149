/*
 * Settable lock flags and a getter-only list of per-door Boolean states.
 */
using System;
using System.Collections.Generic;

namespace Common.Services.Interfaces
{
    public interface IDoorData
    {
        Boolean LockPowered { get; set; }
        Boolean LockActive { get; set; }
        IList<Boolean> Doors { get; }
    }
}
