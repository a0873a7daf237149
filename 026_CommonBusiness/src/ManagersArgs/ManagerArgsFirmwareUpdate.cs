/*
 * Wraps a FirmwareUpdateEventArgs as a manager argument object; the property is assigned once, in
 * the constructor.
 */
using Common.Hardware.Messages;
using Jaldetia.Common.Utilities.Events;

namespace Common.Business.ManagersArgs
{
    class ManagerArgsFirmwareUpdate : ManagerArgsBase
    {
        public ManagerArgsFirmwareUpdate(FirmwareUpdateEventArgs firmwateUpdareEvent)
        {
            this.FirmwateUpdareEvent = firmwateUpdareEvent;
        }

        public FirmwareUpdateEventArgs FirmwateUpdareEvent { get; private set; }
    }

}
