/*
 * Captured heater temperature differences plus settable abort, accumulated-failure and end-retries
 * flags.
 */
using System;
using System.Collections.Generic;

namespace Common.Services.Interfaces
{
    public interface IBitStatuses
    {
        List<Single> CapturedHeatersTemperatureDifferences { get; }
        Boolean AbortBitNeeded { get; set; }
        Boolean IsAccumulatedFailure { get; set; }
        Boolean EndRetries { get; set; }
    }
}
