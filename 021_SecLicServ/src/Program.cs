/*
 * Hosts a WCF service on a named pipe that passes each request to a native library's C functions
 * and returns their codes and text to clients. Main opens the host and then blocks on a semaphore
 * until either the DeInit call or a 30-minute idle timer releases it. Every service method first
 * calls Program.Active to push that timer back. SecLicService turns .NET strings into
 * zero-terminated ASCII byte arrays for input, passes fixed 512-byte buffers for output and
 * decodes them up to the first zero byte. Return codes are cast to enums and wrapped, with the
 * text or number read, in the data contract classes at the end, which are what travels over the
 * pipe.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.ServiceModel;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace SecLicServ
{
    /// <summary>
    /// Implements the contract with one method per native call. String-returning calls share one
    /// shape: the status starts at RC_FAIL or RError and a zeroed 512-byte buffer goes to the
    /// native function. If the call throws, the reply carries the failure status and the exception
    /// text; otherwise it carries the native code and the buffer text.
    /// </summary>
    public class SecLicService : ISecLicService
    {
        /// <summary>
        /// Size of every output buffer passed to the native side. The native functions receive no
        /// length, so their writes must fit in these 512 bytes, terminator included, and leave a
        /// zero byte for NullTermByteArrToString to find.
        /// </summary>
        static readonly UInt32 SecLicMaxBuffSize = 512;

        /// <summary>
        /// Builds the C string for native input arguments. ASCII gives one byte per character, and
        /// characters outside ASCII become '?', so the bytes fill exactly the first Length slots.
        /// For "abc" the array is 61 62 63 00 in hex; for null or empty it is the single byte 00.
        /// </summary>
        private byte[] StringToNullTermByteArr(string origString)
        {
            // A null argument is sent as an empty C string instead of failing on Length below.
            if (origString == null)
            {
                origString = String.Empty;
            }
            byte[] packageBytes = new byte[origString.Length + 1];
            System.Text.Encoding.ASCII.GetBytes(origString).CopyTo(packageBytes, 0);
            packageBytes[origString.Length] = 0x00; // .NET strings are not opinionated, must ensure trailing NULL TERM expected by C
            return packageBytes;
        }

        /// <summary>
        /// Decodes an output buffer by cutting it at the first zero byte: for a buffer starting 41
        /// 42 00, FindIndex gives 2 and the text is "AB". The buffer must hold a zero byte, because
        /// FindIndex returns -1 otherwise and Array.Resize throws on a negative size. Resize
        /// replaces only the local reference, so the caller's array keeps its full length.
        /// </summary>
        private string NullTermByteArrToString(byte[] origBuff)
        {
            Array.Resize(ref origBuff, Array.FindIndex(origBuff, b => b == 0x00));
            return System.Text.Encoding.ASCII.GetString(origBuff);
        }

        /// <summary>
        /// Shuts the native library down and then releases the termination semaphore, so Main
        /// closes the host and the process ends after this call. If the native DeInit throws,
        /// Terminate is skipped and the service runs on until the idle timeout. A second release
        /// before Main wakes throws because the semaphore's maximum is one, and the catch below
        /// logs that without detail.
        /// </summary>
        public void DeInit()
        {
            Program.Active();
            try
            {
                DllWrapper.DeInit();
                Program.Terminate();
            }
            catch
            {
                Console.WriteLine("DeInit: exception");
            }
        }

        /// <summary>
        /// Passes the package file path as an ASCII C string and casts the native int to the
        /// connection status enum. The cast never fails, so a code with no named member arrives as
        /// its raw number. Any exception is logged with its full text and reported as lmErrorOther.
        /// </summary>
        public LicenseManagerConnectionStatus InitSecurityLicense(string licensePackageFile)
        {
            Program.Active();
            try
            {
                return (LicenseManagerConnectionStatus)DllWrapper.InitSecurityLicense(
                    StringToNullTermByteArr(licensePackageFile));
            }
            catch (Exception e)
            {
                Console.WriteLine("InitSecurityLicense: exception {0}",e.ToString());
                return LicenseManagerConnectionStatus.lmErrorOther;
            }
        }

        /// <summary>
        /// The text is decoded whatever rc is, so Reply holds whatever the native call left in the
        /// buffer. If the call wrote nothing, the buffer is still all zero and Reply is the empty
        /// string.
        /// </summary>
        public SecurityStringReply GetLicensedPackagesTypeList()
        {
            Program.Active();
            SECURITY_LICENSE_RC rc = SECURITY_LICENSE_RC.RC_FAIL;
            byte[] packagesList = new byte[SecLicMaxBuffSize];
            try
            {
                rc = (SECURITY_LICENSE_RC)DllWrapper.GetLicensedPackagesTypeList(packagesList);
            }
            catch (Exception e)
            {
                // The exception text goes back to the client as Reply, so callers must check
                // Status before treating Reply as a list.
                return new SecurityStringReply(SECURITY_LICENSE_RC.RC_FAIL,e.ToString());
            }
            return new SecurityStringReply(rc, NullTermByteArrToString(packagesList));
        }

        /// <summary>
        /// Same shape as GetLicensedPackagesTypeList, reading the feature list into its own zeroed
        /// buffer.
        /// </summary>
        public SecurityStringReply GetLicensedHaspFeatureList()
        {
            Program.Active();
            SECURITY_LICENSE_RC rc = SECURITY_LICENSE_RC.RC_FAIL;
            byte[] licList = new byte[SecLicMaxBuffSize];
            try
            {
                rc = (SECURITY_LICENSE_RC)DllWrapper.GetLicensedHaspFeatureList(licList);
            }
            catch (Exception e)
            {
                return new SecurityStringReply(SECURITY_LICENSE_RC.RC_FAIL, e.ToString());
            }
            return new SecurityStringReply(rc, NullTermByteArrToString(licList));
        }

        /// <summary>
        /// Same shape again; only the native function differs.
        /// </summary>
        public SecurityStringReply GetLicensedPackageNameList()
        {
            Program.Active();
            SECURITY_LICENSE_RC rc = SECURITY_LICENSE_RC.RC_FAIL;
            byte[] packages = new byte[SecLicMaxBuffSize];
            try
            {
                rc = (SECURITY_LICENSE_RC)DllWrapper.GetLicensedPackageNameList(packages);
            }
            catch (Exception e)
            {
                return new SecurityStringReply(SECURITY_LICENSE_RC.RC_FAIL, e.ToString());
            }
            return new SecurityStringReply(rc, NullTermByteArrToString(packages));
        }

        /// <summary>
        /// Sends the package name as an input C string and reads the material list for it into the
        /// second buffer. The argument order, input first and output second, matches the native
        /// signature. A null PackageName goes out as an empty string.
        /// </summary>
        public SecurityStringReply GetLicensedMaterialList(string PackageName)
        {
            Program.Active();
            SECURITY_LICENSE_RC rc = SECURITY_LICENSE_RC.RC_FAIL;
            byte[] materialList = new byte[SecLicMaxBuffSize];
            try
            {
                rc = (SECURITY_LICENSE_RC)DllWrapper.GetLicensedMaterialList(
                    StringToNullTermByteArr(PackageName),materialList);
            }
            catch (Exception e)
            {
                return new SecurityStringReply(SECURITY_LICENSE_RC.RC_FAIL, e.ToString());
            }
            return new SecurityStringReply(rc, NullTermByteArrToString(materialList));
        }

        /// <summary>
        /// Returns the native one-byte boolean as it is. Any exception is logged and read as false,
        /// so a caller gets the same answer for a failure and for an unlicensed material.
        /// </summary>
        public bool IsMaterialLicensed(string materialName)
        {
            Program.Active();
            try
            {
                return DllWrapper.IsMaterialLicensed(StringToNullTermByteArr(materialName));
            }
            catch
            {
                Console.WriteLine("IsMaterialLicensed: exception");
                return false;
            }
        }

        /// <summary>
        /// Same pattern as GetLicensedMaterialList, for the digital materials list of the given
        /// package.
        /// </summary>
        public SecurityStringReply GetLicensedDigitalMaterialsList(string PackageName)
        {
            Program.Active();
            SECURITY_LICENSE_RC rc = SECURITY_LICENSE_RC.RC_FAIL;
            byte[] digitalMaterialList = new byte[SecLicMaxBuffSize];
            try
            {
                rc = (SECURITY_LICENSE_RC)DllWrapper.GetLicensedDigitalMaterialsList(
                    StringToNullTermByteArr(PackageName),digitalMaterialList);
            }
            catch (Exception e)
            {
                return new SecurityStringReply(SECURITY_LICENSE_RC.RC_FAIL, e.ToString());
            }
            return new SecurityStringReply(rc, NullTermByteArrToString(digitalMaterialList));
        }

        /// <summary>
        /// Package name in, tray property names out, decoded like every other list.
        /// </summary>
        public SecurityStringReply GetLicensedTrayPropertiesName(string PackageName)
        {
            Program.Active();
            SECURITY_LICENSE_RC rc = SECURITY_LICENSE_RC.RC_FAIL;
            byte[] trayPropertiesNameList = new byte[SecLicMaxBuffSize];
            try
            {
                rc = (SECURITY_LICENSE_RC)DllWrapper.GetLicensedTrayPropertiesName(
                    StringToNullTermByteArr(PackageName), trayPropertiesNameList);
            }
            catch (Exception e)
            {
                return new SecurityStringReply(SECURITY_LICENSE_RC.RC_FAIL, e.ToString());
            }
            return new SecurityStringReply(rc, NullTermByteArrToString(trayPropertiesNameList));
        }

        /// <summary>
        /// The bit mask comes back as text decoded from the buffer, not as a number, and is cut at
        /// the first zero byte like every other reply.
        /// </summary>
        public SecurityStringReply GetLicensedTrayPropertiesBitMask(string PackageName)
        {
            Program.Active();
            SECURITY_LICENSE_RC rc = SECURITY_LICENSE_RC.RC_FAIL;
            byte[] trayPropertiesBitMask = new byte[SecLicMaxBuffSize];
            try
            {
                rc = (SECURITY_LICENSE_RC)DllWrapper.GetLicensedTrayPropertiesBitMask(
                    StringToNullTermByteArr(PackageName), trayPropertiesBitMask);
            }
            catch (Exception e)
            {
                return new SecurityStringReply(SECURITY_LICENSE_RC.RC_FAIL, e.ToString());
            }
            return new SecurityStringReply(rc, NullTermByteArrToString(trayPropertiesBitMask));
        }

        /// <summary>
        /// Same input and output shape as the tray calls, for the additional host parameters.
        /// </summary>
        public SecurityStringReply GetLicensedAdditionalHostParamsList(string PackageName)
        {
            Program.Active();
            SECURITY_LICENSE_RC rc = SECURITY_LICENSE_RC.RC_FAIL;
            byte[] additionalHostParamsList = new byte[SecLicMaxBuffSize];
            try
            {
                rc = (SECURITY_LICENSE_RC)DllWrapper.GetLicensedAdditionalHostParamsList(
                    StringToNullTermByteArr(PackageName), additionalHostParamsList);
            }
            catch (Exception e)
            {
                return new SecurityStringReply(SECURITY_LICENSE_RC.RC_FAIL, e.ToString());
            }
            return new SecurityStringReply(rc, NullTermByteArrToString(additionalHostParamsList));
        }

        /// <summary>
        /// The three mode-list calls from here differ only in the native function and buffer; each
        /// takes the package name and returns one list.
        /// </summary>
        public SecurityStringReply GetLicensedModesListShortName(string PackageName)
        {
            Program.Active();
            SECURITY_LICENSE_RC rc = SECURITY_LICENSE_RC.RC_FAIL;
            byte[] shortNamesList = new byte[SecLicMaxBuffSize];
            try
            {
                rc = (SECURITY_LICENSE_RC)DllWrapper.GetLicensedModesListShortName(
                    StringToNullTermByteArr(PackageName), shortNamesList);
            }
            catch (Exception e)
            {
                return new SecurityStringReply(SECURITY_LICENSE_RC.RC_FAIL, e.ToString());
            }
            return new SecurityStringReply(rc, NullTermByteArrToString(shortNamesList));
        }

        public SecurityStringReply GetLicensedModesListFullName(string PackageName)
        {
            Program.Active();
            SECURITY_LICENSE_RC rc = SECURITY_LICENSE_RC.RC_FAIL;
            byte[] fullNamesList = new byte[SecLicMaxBuffSize];
            try
            {
                rc = (SECURITY_LICENSE_RC)DllWrapper.GetLicensedModesListFullName(
                    StringToNullTermByteArr(PackageName), fullNamesList);
            }
            catch (Exception e)
            {
                return new SecurityStringReply(SECURITY_LICENSE_RC.RC_FAIL, e.ToString());
            }
            return new SecurityStringReply(rc, NullTermByteArrToString(fullNamesList));
        }

        public SecurityStringReply GetLicensedModesListTag(string PackageName)
        {
            Program.Active();
            SECURITY_LICENSE_RC rc = SECURITY_LICENSE_RC.RC_FAIL;
            byte[] tagsList = new byte[SecLicMaxBuffSize];
            try
            {
                rc = (SECURITY_LICENSE_RC)DllWrapper.GetLicensedModesListTag(
                    StringToNullTermByteArr(PackageName), tagsList);
            }
            catch (Exception e)
            {
                return new SecurityStringReply(SECURITY_LICENSE_RC.RC_FAIL, e.ToString());
            }
            return new SecurityStringReply(rc, NullTermByteArrToString(tagsList));
        }

        /// <summary>
        /// Casts the native result to the dongle status enum; an exception is logged and reported
        /// as hsInvalid.
        /// </summary>
        public TDongleConnectionStatus CheckPlugValidityDirectly()
        {
            Program.Active();
            try
            {
                return (TDongleConnectionStatus)DllWrapper.CheckPlugValidityDirectly();
            }
            catch
            {
                Console.WriteLine("CheckPlugValidityDirectly: exception");
                return TDongleConnectionStatus.hsInvalid;
            }
        }

        /// <summary>
        /// Host name, plug ID, plug model and license type take no input and use the same buffer
        /// pattern as the list calls.
        /// </summary>
        public SecurityStringReply GetHostName()
        {
            Program.Active();
            SECURITY_LICENSE_RC rc = SECURITY_LICENSE_RC.RC_FAIL;
            byte[] hostName = new byte[SecLicMaxBuffSize];
            try
            {
                rc = (SECURITY_LICENSE_RC)DllWrapper.GetHostName(hostName);
            }
            catch (Exception e)
            {
                return new SecurityStringReply(SECURITY_LICENSE_RC.RC_FAIL, e.ToString());
            }
            return new SecurityStringReply(rc, NullTermByteArrToString(hostName));
        }

        public SecurityStringReply GetPlugID()
        {
            Program.Active();
            SECURITY_LICENSE_RC rc = SECURITY_LICENSE_RC.RC_FAIL;
            byte[] plugID = new byte[SecLicMaxBuffSize];
            try
            {
                rc = (SECURITY_LICENSE_RC)DllWrapper.GetPlugID(plugID);
            }
            catch (Exception e)
            {
                return new SecurityStringReply(SECURITY_LICENSE_RC.RC_FAIL, e.ToString());
            }
            return new SecurityStringReply(rc, NullTermByteArrToString(plugID));
        }

        public SecurityStringReply GetPlugModel()
        {
            Program.Active();
            SECURITY_LICENSE_RC rc = SECURITY_LICENSE_RC.RC_FAIL;
            byte[] plugModel = new byte[SecLicMaxBuffSize];
            try
            {
                rc = (SECURITY_LICENSE_RC)DllWrapper.GetPlugModel(plugModel);
            }
            catch (Exception e)
            {
                return new SecurityStringReply(SECURITY_LICENSE_RC.RC_FAIL, e.ToString());
            }
            return new SecurityStringReply(rc, NullTermByteArrToString(plugModel));
        }

        public SecurityStringReply GetLicenseType()
        {
            Program.Active();
            SECURITY_LICENSE_RC rc = SECURITY_LICENSE_RC.RC_FAIL;
            byte[] licenseType = new byte[SecLicMaxBuffSize];
            try
            {
                rc = (SECURITY_LICENSE_RC)DllWrapper.GetLicenseType(licenseType);
            }
            catch (Exception e)
            {
                return new SecurityStringReply(SECURITY_LICENSE_RC.RC_FAIL, e.ToString());
            }
            return new SecurityStringReply(rc, NullTermByteArrToString(licenseType));
        }

        /// <summary>
        /// Casts the native init result to RACCOON_RC. An exception is logged and mapped to RError,
        /// as in every cartridge call that has a try block.
        /// </summary>
        public RACCOON_RC InitRaccoon()
        {
            Program.Active();
            try
            {
                return (RACCOON_RC)DllWrapper.InitRaccoon();
            }
            catch
            {
                Console.WriteLine("InitRaccoon: exception");
                return RACCOON_RC.RError;
            }
        }

        /// <summary>
        /// No try block here, so an exception from the native call leaves this method instead of
        /// becoming RError. The out value is whatever the native side stored, and it is paired with
        /// the return code whatever that code is.
        /// </summary>
        public InPlaceStatus GetInPlaceStatus()
        {
            Program.Active();
            int inPlaceStatus;
            RACCOON_RC res = (RACCOON_RC)DllWrapper.GetInPlaceStatus(out inPlaceStatus);
            return new InPlaceStatus(res, inPlaceStatus);
        }

        /// <summary>
        /// The cartridge number is passed through unchanged; its valid range is left to the native
        /// side.
        /// </summary>
        public RACCOON_RC RemoveCartridge(int CartridgeNum)
        {
            Program.Active();
            try
            {
                return (RACCOON_RC)DllWrapper.RemoveCartridge(CartridgeNum);
            }
            catch
            {
                Console.WriteLine("RemoveCartridge: exception");
                return RACCOON_RC.RError;
            }
        }

        public RACCOON_RC AuthenticateCartridge(int CartridgeNum)
        {
            Program.Active();
            try
            {
                return (RACCOON_RC)DllWrapper.AuthenticateCartridge(CartridgeNum);
            }
            catch
            {
                Console.WriteLine("AuthenticateCartridge: exception");
                return RACCOON_RC.RError;
            }
        }

        /// <summary>
        /// Consumption comes first and the cartridge number second, matching the native parameter
        /// order. Both are int, so swapping them would still compile. The log line prints both
        /// values, so a failing call can be traced.
        /// </summary>
        public RACCOON_RC UpdateConsumption(int Consumption_mGr, int CartridgeNum)
        {
            Program.Active();
            try
            {
                return (RACCOON_RC)DllWrapper.UpdateConsumption(Consumption_mGr,CartridgeNum);
            }
            catch
            {
                Console.WriteLine("UpdateConsumption({0}, {1}): exception",Consumption_mGr,CartridgeNum);
                return RACCOON_RC.RError;
            }
        }

        /// <summary>
        /// The 64-bit serial number read through the out parameter becomes RaccoonSN.Value. Like
        /// GetInPlaceStatus, this call has no try block.
        /// </summary>
        public RaccoonSN GetSerialNumber(int CartridgeNum)
        {
            Program.Active();
            Int64 sn;
            RACCOON_RC res = (RACCOON_RC)DllWrapper.GetSerialNumber(CartridgeNum,out sn);
            return new RaccoonSN(res, sn);
        }

        /// <summary>
        /// The local inPlaceStatus is filled through the native current_weight parameter and
        /// becomes RaccoonWeight.Value.
        /// </summary>
        public RaccoonWeight GetCurrentWeight(int CartridgeNum)
        {
            Program.Active();
            int inPlaceStatus;
            RACCOON_RC res = (RACCOON_RC)DllWrapper.GetCurrentWeight(CartridgeNum, out inPlaceStatus);
            return new RaccoonWeight(res, inPlaceStatus);
        }

        /// <summary>
        /// Same shape as GetCurrentWeight, reading through the native initial_weight parameter.
        /// </summary>
        public RaccoonWeight GetInitialWeight_mGr(int CartridgeNum)
        {
            Program.Active();
            int inPlaceStatus;
            RACCOON_RC res = (RACCOON_RC)DllWrapper.GetInitialWeight_mGr(CartridgeNum, out inPlaceStatus);
            return new RaccoonWeight(res, inPlaceStatus);
        }

        /// <summary>
        /// Same shape again, through the native extra_weight parameter.
        /// </summary>
        public RaccoonWeight GetExtraWeight_mGr(int CartridgeNum)
        {
            Program.Active();
            int inPlaceStatus;
            RACCOON_RC res = (RACCOON_RC)DllWrapper.GetExtraWeight_mGr(CartridgeNum, out inPlaceStatus);
            return new RaccoonWeight(res, inPlaceStatus);
        }

        /// <summary>
        /// The 64-bit value from the native expiration_date parameter goes to RaccoonTime
        /// unchanged; nothing here converts it to a .NET date.
        /// </summary>
        public RaccoonTime GetExpirationDate(int CartridgeNum)
        {
            Program.Active();
            Int64 sn;
            RACCOON_RC res = (RACCOON_RC)DllWrapper.GetExpirationDate(CartridgeNum, out sn);
            return new RaccoonTime(res, sn);
        }

        /// <summary>
        /// Cartridge string calls reuse the 512-byte buffer pattern with RACCOON_RC codes: RError
        /// and the exception text on exception, otherwise the native code and the decoded buffer.
        /// </summary>
        public RaccoonString GetBatchNo(int CartridgeNum)
        {
            Program.Active();
            RACCOON_RC rc = RACCOON_RC.RError;
            byte[] batchNo = new byte[SecLicMaxBuffSize];
            try
            {
                rc = (RACCOON_RC)DllWrapper.GetBatchNo(CartridgeNum,batchNo);
            }
            catch (Exception e)
            {
                return new RaccoonString(RACCOON_RC.RError, e.ToString());
            }
            return new RaccoonString(rc, NullTermByteArrToString(batchNo));
        }

        /// <summary>
        /// Same as GetBatchNo, for the material type text.
        /// </summary>
        public RaccoonString GetMaterialType(int CartridgeNum)
        {
            Program.Active();
            RACCOON_RC rc = RACCOON_RC.RError;
            byte[] materialType = new byte[SecLicMaxBuffSize];
            try
            {
                rc = (RACCOON_RC)DllWrapper.GetMaterialType(CartridgeNum, materialType);
            }
            catch (Exception e)
            {
                return new RaccoonString(RACCOON_RC.RError, e.ToString());
            }
            return new RaccoonString(rc, NullTermByteArrToString(materialType));
        }

        /// <summary>
        /// Forwards the three integers in the native order FCBNum, innerCartridgeNum, connect,
        /// without checking their values.
        /// </summary>
        public RACCOON_RC ResetChannel(int FCBNum, int innerCartridgeNum, int connect)
        {
            Program.Active();
            try
            {
                return (RACCOON_RC)DllWrapper.ResetChannel(FCBNum, innerCartridgeNum,connect);
            }
            catch
            {
                Console.WriteLine("ResetChannel({0}, {1}, {2}): exception", FCBNum, innerCartridgeNum, connect);
                return RACCOON_RC.RError;
            }
        }
    }

    /// <summary>
    /// Declares the native entry points with the C calling convention. Byte arrays are blittable,
    /// so each is passed as a pointer to the pinned managed array, and native writes land directly
    /// in the buffers SecLicService decodes. The library is loaded once per process, so any state
    /// it keeps is shared by all clients of the service.
    /// </summary>
    public class DllWrapper
    {
	    [DllImport("SecurityApi.dll",CallingConvention=CallingConvention.Cdecl)]
        public static extern void DeInit();
	    [DllImport("SecurityApi.dll",CallingConvention=CallingConvention.Cdecl)]
	    public static extern int InitSecurityLicense(byte[] license_package_file);
	    [DllImport("SecurityApi.dll",CallingConvention=CallingConvention.Cdecl)]
	    public static extern int GetLicensedPackagesTypeList(byte[] packagesList);
        [DllImport("SecurityApi.dll", CallingConvention = CallingConvention.Cdecl)]
	    public static extern int GetLicensedHaspFeatureList(byte[] haspFeatureList);
	    [DllImport("SecurityApi.dll",CallingConvention=CallingConvention.Cdecl)]
	    public static extern int GetLicensedPackageNameList(byte[] packageNameList);
	    [DllImport("SecurityApi.dll",CallingConvention=CallingConvention.Cdecl)]
	    public static extern int GetLicensedMaterialList(byte[] PackageName, byte[] licensedMaterialList);
	    /// <summary>
	    /// The native result is read as a single byte, where zero means false, instead of the
	    /// default four-byte Win32 BOOL.
	    /// </summary>
	    [DllImport("SecurityApi.dll",CallingConvention=CallingConvention.Cdecl)]
	    [return: MarshalAs(UnmanagedType.I1)]
	    public static extern bool IsMaterialLicensed(byte[] materialName);
	    [DllImport("SecurityApi.dll",CallingConvention=CallingConvention.Cdecl)]
	    public static extern int GetLicensedDigitalMaterialsList(byte[] PackageName, byte[] digitalMaterialList);
	    [DllImport("SecurityApi.dll",CallingConvention=CallingConvention.Cdecl)]
	    public static extern int GetLicensedTrayPropertiesName(byte[] packageName, byte[] trayPropertiesNameList);
	    [DllImport("SecurityApi.dll",CallingConvention=CallingConvention.Cdecl)]
	    public static extern int GetLicensedTrayPropertiesBitMask(byte[] packageName, byte[] trayPropertiesBitMask);
	    [DllImport("SecurityApi.dll",CallingConvention=CallingConvention.Cdecl)]
	    public static extern int GetLicensedAdditionalHostParamsList(byte[] packageName, byte[] additionalHostParamsList);
	    [DllImport("SecurityApi.dll",CallingConvention=CallingConvention.Cdecl)]
	    public static extern int GetLicensedModesListShortName(byte[] PackageName, byte[] shortNamesList);
	    [DllImport("SecurityApi.dll",CallingConvention=CallingConvention.Cdecl)]
	    public static extern int GetLicensedModesListFullName(byte[] PackageName, byte[] fullNamesList);
	    [DllImport("SecurityApi.dll",CallingConvention=CallingConvention.Cdecl)]
	    public static extern int GetLicensedModesListTag(byte[] PackageName, byte[] tagsList);
	    [DllImport("SecurityApi.dll",CallingConvention=CallingConvention.Cdecl)]
	    public static extern int CheckPlugValidityDirectly();
        [DllImport("SecurityApi.dll",CallingConvention=CallingConvention.Cdecl)]
	    public static extern int GetHostName(byte[] hostName);
	    [DllImport("SecurityApi.dll",CallingConvention=CallingConvention.Cdecl)]
	    public static extern int GetPlugID(byte[] plugID);
	    [DllImport("SecurityApi.dll",CallingConvention=CallingConvention.Cdecl)]
	    public static extern int GetPlugModel(byte[] plugModel);
	    [DllImport("SecurityApi.dll",CallingConvention=CallingConvention.Cdecl)]
	    public static extern int GetLicenseType(byte[] licenseType);
	    [DllImport("SecurityApi.dll",CallingConvention=CallingConvention.Cdecl)]
	    public static extern int InitRaccoon();
	    /// <summary>
	    /// Output-only integer parameters: out int passes a pointer to a 32-bit slot and out Int64
	    /// a pointer to a 64-bit slot. The native function writes through that pointer, and the int
	    /// return is the status code.
	    /// </summary>
	    [DllImport("SecurityApi.dll",CallingConvention=CallingConvention.Cdecl)]
	    public static extern int GetInPlaceStatus(out int inPlaceStatus);
	    [DllImport("SecurityApi.dll",CallingConvention=CallingConvention.Cdecl)]
	    public static extern int RemoveCartridge(int CartridgeNum);
	    [DllImport("SecurityApi.dll",CallingConvention=CallingConvention.Cdecl)]
	    public static extern int AuthenticateCartridge(int CartridgeNum);
	    [DllImport("SecurityApi.dll",CallingConvention=CallingConvention.Cdecl)]
	    public static extern int UpdateConsumption(int Consumption_mGr,int CartridgeNum);
	    [DllImport("SecurityApi.dll",CallingConvention=CallingConvention.Cdecl)]
	    public static extern int GetSerialNumber(int CartridgeNum,out Int64 serial_num);
	    [DllImport("SecurityApi.dll",CallingConvention=CallingConvention.Cdecl)]
	    public static extern int GetCurrentWeight(int CartridgeNum,out int current_weight);
	    [DllImport("SecurityApi.dll",CallingConvention=CallingConvention.Cdecl)]
	    public static extern int GetInitialWeight_mGr(int CartridgeNum,out int initial_weight);
	    [DllImport("SecurityApi.dll",CallingConvention=CallingConvention.Cdecl)]
	    public static extern int GetExtraWeight_mGr(int CartridgeNum,out int extra_weight);
	    [DllImport("SecurityApi.dll",CallingConvention=CallingConvention.Cdecl)]
	    public static extern int GetExpirationDate(int CartridgeNum,out Int64 expiration_date);
	    [DllImport("SecurityApi.dll",CallingConvention=CallingConvention.Cdecl)]
	    public static extern int GetBatchNo(int CartridgeNum, byte[] batchNo);
	    [DllImport("SecurityApi.dll",CallingConvention=CallingConvention.Cdecl)]
        public static extern int GetMaterialType(int CartridgeNum, byte[] materialType);
	    [DllImport("SecurityApi.dll",CallingConvention=CallingConvention.Cdecl)]
	    public static extern int ResetChannel(int FCBNum,int innerCartridgeNum,int connect);
    }

    /// <summary>
    /// Controls how long the process lives, through a one-shot idle timer and a semaphore that Main
    /// waits on. The static fields are shared by every service instance and by the timer thread.
    /// </summary>
    class Program
    {
        static readonly Int32 idleTimeout_msec = 1800000; //30 min
        /// <summary>
        /// Starts with count zero and maximum one, so Main blocks until the first Release from
        /// Terminate.
        /// </summary>
        static Semaphore termination = null;
        /// <summary>
        /// Created in Main before the host opens, so Active never finds it null while requests can
        /// arrive.
        /// </summary>
        static Timer idleTimer = null;

        /// <summary>
        /// Restarts the one-shot countdown from the full timeout; a period of -1 stops the timer
        /// from repeating. Every service method calls this first, so the idle shutdown fires only
        /// after 30 minutes with no calls at all.
        /// </summary>
        public static void Active()
        {
            idleTimer.Change(idleTimeout_msec, -1);
        }

        /// <summary>
        /// Timer callback. The state argument is unused, and the shutdown matches DeInit except
        /// that the native DeInit is not called.
        /// </summary>
        public static void IdleTerminate(Object state)
        {
            Program.Terminate();
        }

        /// <summary>
        /// Wakes Main by releasing the semaphore. A release past its maximum of one throws
        /// SemaphoreFullException.
        /// </summary>
        public static void Terminate()
        {
            termination.Release();
        }

        static void Main(string[] args)
        {
            termination = new Semaphore(0, 1);

            string serviceName = "SecLicServ";
            if (0 < args.Length)
            {
                serviceName += args[0];
            }

            // The using block disposes the host when Main leaves, after the explicit Close below.
            using (ServiceHost serviceHost =
                new ServiceHost(typeof(SecLicService),
                new Uri("net.pipe://localhost")))
            {
                // The idle countdown starts before Open, so a host that never receives a call
                // still exits after the timeout.
                idleTimer = new Timer(new TimerCallback(IdleTerminate), null,
                    idleTimeout_msec, -1);

                // The relative address serviceName is joined to the base address given to the host
                // above.
                serviceHost.AddServiceEndpoint(typeof(ISecLicService),
                    new NetNamedPipeBinding(),
                    serviceName);

                serviceHost.Open();
                // Printed only after Open returns, so it marks the point from which the pipe
                // accepts calls.
                Console.WriteLine("started");

                // The main thread waits here while WCF serves requests on its own threads.
                termination.WaitOne();

                // Reached only after Terminate has released the semaphore; Close stops the
                // endpoint before Main returns.
                serviceHost.Close();
            }
        }
    }

    /// <summary>
    /// Reply for license calls, carrying the native status and the decoded text, or the exception
    /// text when the call threw. DataContractSerializer can set the private setters and does not
    /// run constructors when deserializing, so the defaults below apply only to objects built in
    /// code.
    /// </summary>
    [DataContract]
    public class SecurityStringReply
    {
        [DataMember]
        public SECURITY_LICENSE_RC Status { get; private set; }

        [DataMember]
        public String Reply { get; private set; }

        public SecurityStringReply()
        {
            Status = SECURITY_LICENSE_RC.RC_FAIL;
            Reply = null;
        }

        public SecurityStringReply(SECURITY_LICENSE_RC aStatus, String aReply)
        {
            Status = aStatus;
            Reply = aReply;
        }
    }

    /// <summary>
    /// Pairs the cartridge return code with the integer status the native side stored through its
    /// out parameter.
    /// </summary>
    [DataContract]
    public class InPlaceStatus
    {
        [DataMember]
        public RACCOON_RC Rc { get; private set; }

        [DataMember]
        public int Status { get; private set; }

        public InPlaceStatus()
        {
            Rc = RACCOON_RC.RError;
            Status = 0;
        }

        public InPlaceStatus(RACCOON_RC aRc, int aStatus)
        {
            Rc = aRc;
            Status = aStatus;
        }
    }

    /// <summary>
    /// Holds the return code and the raw 64-bit serial number from GetSerialNumber.
    /// </summary>
    [DataContract]
    public class RaccoonSN
    {
        [DataMember]
        public RACCOON_RC Rc { get; private set; }

        [DataMember]
        public Int64 Value { get; private set; }

        public RaccoonSN()
        {
            Rc = RACCOON_RC.RError;
            Value = 0;
        }

        public RaccoonSN(RACCOON_RC aRc, Int64 aSerialNum)
        {
            Rc = aRc;
            Value = aSerialNum;
        }
    }

    /// <summary>
    /// Same layout as RaccoonSN; Value holds the raw 64-bit value from GetExpirationDate.
    /// </summary>
    [DataContract]
    public class RaccoonTime
    {
        [DataMember]
        public RACCOON_RC Rc { get; private set; }

        [DataMember]
        public Int64 Value { get; private set; }

        public RaccoonTime()
        {
            Rc = RACCOON_RC.RError;
            Value = 0;
        }

        public RaccoonTime(RACCOON_RC aRc, Int64 aTime)
        {
            Rc = aRc;
            Value = aTime;
        }
    }

    /// <summary>
    /// The default Value is -1, where the other numeric replies default to 0. Values built by
    /// SecLicService always carry what the native call stored.
    /// </summary>
    [DataContract]
    public class RaccoonWeight
    {
        [DataMember]
        public RACCOON_RC Rc { get; private set; }

        [DataMember]
        public int Value { get; private set; }

        public RaccoonWeight()
        {
            Rc = RACCOON_RC.RError;
            Value = -1;
        }

        public RaccoonWeight(RACCOON_RC aRc, int aValue)
        {
            Rc = aRc;
            Value = aValue;
        }
    }

    /// <summary>
    /// Cartridge counterpart of SecurityStringReply, with RACCOON_RC as the status type and null as
    /// the default Reply.
    /// </summary>
    [DataContract]
    public class RaccoonString
    {
        [DataMember]
        public RACCOON_RC Status { get; private set; }

        [DataMember]
        public String Reply { get; private set; }

        public RaccoonString()
        {
            Status = RACCOON_RC.RError;
            Reply = null;
        }

        public RaccoonString(RACCOON_RC aStatus, String aReply)
        {
            Status = aStatus;
            Reply = aReply;
        }
    }
}
