/*
 * Immutable event data for a firmware image update: the image concerned, the kind of event and a
 * completion percentage, all set once in the constructor.
 */
using System;

namespace Common.Hardware.Messages
{
    /// <summary>
    /// Progress, completion or cancellation of a firmware image update.
    /// </summary>
    public class FirmwareUpdateEventArgs : EventArgs
    {
        /// <summary>
        /// PercentCompleted defaults to 0 when a caller passes only the image and event type.
        /// </summary>
        public FirmwareUpdateEventArgs(FirmwareImageType imageType, FirmwareUpdateEventType eventType, uint percentCompleted = 0)
        {
            ImageType = imageType;
            EventType = eventType;
            PercentCompleted = percentCompleted;
        }

        public FirmwareImageType ImageType { get; private set; }

        public FirmwareUpdateEventType EventType { get; private set; }

        public uint PercentCompleted { get; private set; }
    }
}
