/*
 * The sequential layout matches the native structure, so HidP_GetCaps can fill it by reference.
 * Field order and the 17-entry reserved block must stay as they are, or every later count is read
 * from the wrong offset.
 */
using System.Runtime.InteropServices;

namespace Jaldetia.Common.Utilities.Win32.NativeStructs
{
    /// <summary>The capabilities of a HID collection, as filled in by HidP_GetCaps.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct HIDP_CAPS
    {
        public ushort Usage;
        public ushort UsagePage;
        /// <summary>
        /// Report lengths include the leading report ID byte.
        /// </summary>
        public ushort InputReportByteLength;
        public ushort OutputReportByteLength;
        public ushort FeatureReportByteLength;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 17)]
        public ushort[] Reserved;

        public ushort NumberLinkCollectionNodes;
        public ushort NumberInputButtonCaps;
        public ushort NumberInputValueCaps;
        public ushort NumberInputDataIndices;
        public ushort NumberOutputButtonCaps;
        public ushort NumberOutputValueCaps;
        public ushort NumberOutputDataIndices;
        public ushort NumberFeatureButtonCaps;
        public ushort NumberFeatureValueCaps;
        public ushort NumberFeatureDataIndices;
    }
}
