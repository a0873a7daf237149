/*
 * The sequential Unicode layout mirrors the native broadcast, so a WM_DEVICECHANGE lParam can be
 * marshaled into it once the header shows a device interface.
 */
using System.Runtime.InteropServices;

namespace Jaldetia.Common.Utilities.Win32.NativeStructs
{
    /// <summary>A device-interface arrival or removal broadcast (DEV_BROADCAST_DEVICEINTERFACE_W).</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct DEV_BROADCAST_DEVICEINTERFACE
    {
        public uint dbcc_size;
        public NativeEnums.DeviceType dbcc_devicetype;
        public uint dbcc_reserved;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] dbcc_classguid;

        /// <summary>
        /// Fixed at 255 characters; the device path inside is null-terminated.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
        public char[] dbcc_name;
    }
}
