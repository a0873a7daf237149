using System;

namespace Jaldetia.Common.Utilities.Win32
{
    /// <summary>Windows API constants used with device handles and device notifications.</summary>
    public static class NativeEnums
    {
        /// <summary>The kind of device in a device notification (DBT_DEVTYP_*) or a device description.</summary>
        public enum DeviceType : uint
        {
            DBT_DEVTYP_DEVICEINTERFACE = 0x00000005,

            /// <summary>A HID device; not a DBT_DEVTYP value.</summary>
            HumanInterfaceDeviceValue = 0x00010000,
        }

        /// <summary>Access rights for CreateFile (GENERIC_*).</summary>
        [Flags]
        public enum EFileAccess : uint
        {
            GenericRead = 0x80000000,
            GenericWrite = 0x40000000,
        }

        /// <summary>The dwCreationDisposition values of CreateFile.</summary>
        public enum ECreationDisposition : uint
        {
            OpenExisting = 3,
        }
    }
}
