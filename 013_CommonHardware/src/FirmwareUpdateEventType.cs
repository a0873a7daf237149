/*
 * Firmware update events: progress, completed or cancelled, with several alias names mapping onto
 * these three values.
 */
using System;

namespace Common.Hardware
{
    public enum FirmwareUpdateEventType
    {
        Progress,
        Completed,
        Cancelled,
        UpdateProgress = Progress,
        UpdateSuccessful = Completed,
        Finished = Completed,
        UpdateCancelled = Cancelled,
        UserCancelled = Cancelled
    }
}
