/*
 * Reports the root name of the first ready removable drive, or null when no such drive is present.
 */
using Common.Business.Interfaces.Managers;
using System.IO;
using System.Linq;

namespace Common.Business.Managers
{
    public class PeripheralsManager : IPeripheralsManager
    {
        public string UsbDrive
        {
            get
            {
                string usbDrive = null;

                // Drives that are not ready are skipped, and when several qualify the first in
                // GetDrives order wins.
                var removables = DriveInfo.GetDrives().Where(drive => drive.IsReady && drive.DriveType == DriveType.Removable).ToArray();

                if (removables.Any())
                    usbDrive = removables[0].Name;

                return usbDrive;
            }
        }

        public PeripheralsManager()
        {
        }
    }
}
