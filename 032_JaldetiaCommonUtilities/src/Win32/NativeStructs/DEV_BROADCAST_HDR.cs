using System.Runtime.InteropServices;

namespace Jaldetia.Common.Utilities.Win32.NativeStructs
{
    /// <summary>The header that every WM_DEVICECHANGE broadcast structure starts with.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DEV_BROADCAST_HDR
    {
        public uint dbch_size;
        public NativeEnums.DeviceType dbch_devicetype;
        public uint dbch_reserved;
    }
}
