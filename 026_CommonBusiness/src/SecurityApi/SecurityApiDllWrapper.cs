/*
 * Declares P/Invoke entry points into the native licence library for several groups of calls:
 * licence start and teardown, lookups of licensed packages, materials, modes and tray properties,
 * plug checks, typed reads and writes by position, and the GenerateC2VFile and LoadV2CFile file
 * calls. Each method is a bare native call with no managed logic. Results come back as the return
 * code enum, as text written into StringBuilder buffers, or through out parameters. The runtime
 * loads the library on the first call, so a missing DLL or export shows up as DllNotFoundException
 * or EntryPointNotFoundException at that call, not at startup.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace SecurityApi
{
    /// <summary>
    /// Calls into the native licence library (SecurityApi.dll) on Windows.
    /// </summary>
    public static class SecurityApiDllWrapper
    {
        /// <summary>
        /// The bare file name is resolved by the loader's normal DLL search, which starts with the
        /// application directory.
        /// </summary>
        private const string DllName = "SecurityApi.dll";

        /// <summary>
        /// Cdecl must match how the native exports were built. On x86 a mismatch leaves the stack
        /// unbalanced; on x64 the setting has no effect. With no CharSet given, string arguments
        /// are passed as null-terminated ANSI text.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern LicenseManagerConnectionStatus InitSecurityLicense(string licensePackageFile);
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern void DeInit();
        /// <summary>
        /// A StringBuilder argument is passed as a writable ANSI buffer sized by the builder's
        /// Capacity, and the text is copied back into the builder on return. Callers must therefore
        /// set enough capacity before the call.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern SECURITY_LICENSE_RC GetLicensedPackagesTypeList(StringBuilder packagesList);
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern SECURITY_LICENSE_RC GetLicensedHaspFeatureList(StringBuilder haspFeatureList);
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern SECURITY_LICENSE_RC GetLicensedPackageNameList(StringBuilder packageNameList);
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern SECURITY_LICENSE_RC GetLicensedMaterialList(string packageName, StringBuilder licensedMaterialList);
        /// <summary>
        /// I1 reads the native result as one byte, as for a C++ bool. Without it, the marshaller
        /// would expect a four-byte Win32 BOOL.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool IsMaterialLicensed(string materialName);
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern SECURITY_LICENSE_RC GetLicensedDigitalMaterialsList(string packageName, StringBuilder digitalMaterialList);
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern SECURITY_LICENSE_RC GetLicensedTrayPropertiesName(string packageName, StringBuilder trayPropertiesNameList);
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern SECURITY_LICENSE_RC GetLicensedTrayPropertiesBitMask(string packageName, StringBuilder trayPropertiesBitMask);
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern SECURITY_LICENSE_RC GetLicensedAdditionalHostParamsList(string packageName, StringBuilder additionalHostParamsList);
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern SECURITY_LICENSE_RC GetLicensedModesListShortName(string packageName, StringBuilder shortNamesList);
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern SECURITY_LICENSE_RC GetLicensedModesListFullName(string packageName, StringBuilder fullNamesList);
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern SECURITY_LICENSE_RC GetLicensedModesListTag(string packageName, StringBuilder tagsList);
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern TDongleConnectionStatus CheckPlugValidityDirectly();
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern SECURITY_LICENSE_RC GetHostName(StringBuilder hostName);
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern SECURITY_LICENSE_RC GetPlugID(StringBuilder plugId);
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern SECURITY_LICENSE_RC GetPlugModel(StringBuilder plugModel);
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern SECURITY_LICENSE_RC GetLicenseType(StringBuilder licenseType);
        /// <summary>
        /// An out parameter is passed as a pointer to a managed local, and the local receives
        /// whatever the native side stores there.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern SECURITY_LICENSE_RC HaspReadRWFileSize(out uint output);
        /// <summary>
        /// The position is a 32-bit int in every typed call. Values cross at their managed widths:
        /// 4 bytes for int and float, 8 bytes for long and double.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern SECURITY_LICENSE_RC HaspWriteFileInt(int position, int input);
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern SECURITY_LICENSE_RC HaspReadFileInt(int position, out int output);
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern SECURITY_LICENSE_RC HaspWriteFileFloat(int position, float input);
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern SECURITY_LICENSE_RC HaspReadFileFloat(int position, out float output);
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern SECURITY_LICENSE_RC HaspWriteFileLong(int position, long input);
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern SECURITY_LICENSE_RC HaspReadFileLong(int position, out long output);
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern SECURITY_LICENSE_RC HaspWriteFileDouble(int position, double input);
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern SECURITY_LICENSE_RC HaspReadFileDouble(int position, out double output);
        /// <summary>
        /// Both calls take a file path as ANSI text, and the return code is their only result.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern SECURITY_LICENSE_RC GenerateC2VFile(string filePath);
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern SECURITY_LICENSE_RC LoadV2CFile(string filePath);
    }
}
