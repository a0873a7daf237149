using System;
using Common.Hardware;

namespace Common.Business
{
    public class FirmwareUpdateManagerEventArgs : EventArgs
    {
        public FirmwareUpdateManagerStatus Status { get; private set; }
        /// <summary>
        /// Unlike the other properties this one has a public setter, so handlers can change the
        /// state after construction.
        /// </summary>
        public FirmwarePackageState PackageState { get; set; }
        public uint Progress { get; private set; }
        /// <summary>
        /// Image type resides here because event handler in taskManager needs it 
        /// in order to know what action to perform
        /// </summary>
        public FirmwareImageType ImageType { get; private set; }

        /// <summary>
        /// Progress defaults to 0 for status events that report no progress; PackageState keeps its
        /// default here.
        /// </summary>
        public FirmwareUpdateManagerEventArgs(FirmwareUpdateManagerStatus firmwareUpdateManagerStatus, FirmwareImageType imageType, uint progress = 0)
        {
            Status = firmwareUpdateManagerStatus;
            Progress = progress;
            ImageType = imageType;
        }

        /// <summary>
        /// Package-state events always carry Status FirmwarePackageState; Progress stays 0 and
        /// ImageType keeps its default value.
        /// </summary>
        public FirmwareUpdateManagerEventArgs(FirmwarePackageState packageState)
        {
            Status = FirmwareUpdateManagerStatus.FirmwarePackageState;
            PackageState = packageState;
        }
    }
}
