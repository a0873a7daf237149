/*
 * Wraps a native hasp license library behind IMaterialsLicenseApiWrapper and turns its return
 * codes and text outputs into managed values. The constructor picks the Linux or Windows native
 * implementation, sets LastError to the hasp-invalid error and registers the instance in
 * InterfaceRepository. Initialize must then be called to load the data file and set LastError.
 * Most query methods log, call one native method, check its return code through CallSucceeded,
 * split comma-separated text with Split, and on failure or exception log and return a fallback
 * such as null, an empty array, 0 or false. Methods with an optional package name fall back to the
 * first name from GetLicensedPackageNameList, and the Hasp read/write methods address values on
 * the dongle by integer position.
 */
using System;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using Common.Business.Interfaces.Wrappers;
using Common.Services.Errors;
using Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using System.Runtime.InteropServices;
using SecurityApi;

namespace Common.Business.Wrappers;

/// <summary>
/// Dispose releases nothing, so native teardown happens only through an explicit DeInit call.
/// </summary>
public class MaterialsLicenseWrapper : IMaterialsLicenseApiWrapper, IDisposable
{
    /// <summary>
    /// Holds the hasp-invalid error from construction until Initialize runs; only Initialize
    /// changes it afterwards, so query failures never show up here.
    /// </summary>
    public Error LastError { get; private set; }
    private readonly string _dataFilePath;
    /// <summary>
    /// Assigned only in the constructor; every native call in the class goes through this one
    /// instance.
    /// </summary>
    private INativeLicenseMethods _licenseServer;


    /// <summary>
    /// Logged whenever no default package name can be found, either here or in the callers that
    /// fall back to the default package.
    /// </summary>
    private const string NO_HASP_MSG = $"The package name is null (probably the Hasp is disconnected or invalid).";

    #region Initialization
    
    public MaterialsLicenseWrapper(string dataFilePath)
    {
        // A null path throws before the native layer is chosen and before the instance is
        // registered, so no half-built wrapper is published.
        _dataFilePath = dataFilePath ?? throw new ArgumentNullException(nameof(dataFilePath));

        // Any platform that is not Linux, not just Windows, gets the Windows implementation.
        _licenseServer = RuntimeInformation.IsOSPlatform(OSPlatform.Linux) ? new LinuxNativeLicenseMethods() : new WinNativeLicenseMethods();

        /* would return hasp invalid error until the license is initialized */
        LastError = CycloneErrorsAlerts.HaspInvalidError;

        /* Interface Repository to be able to use MaterialsApiWrapper in other projects that would need Common project*/
        InterfaceRepository.Add(typeof(IMaterialsLicenseApiWrapper), this);
    }

    /// <summary>
    /// Loads the license from the data file given to the constructor and stores the mapped outcome
    /// in LastError as well as returning it.
    /// </summary>
    public Error Initialize()
    {
        try
        {
            Logger.Log(LogLevel.Info,
                "Calling InitSecurityLicense()");

            // The native call returns a LicenseManagerConnectionStatus, so the Error-returning
            // overload of CallSucceeded is chosen; for example lmErrorNoPackage becomes
            // LicenseNoPackage and an unlisted status becomes LicenseProblem.
            var returnCode = _licenseServer.InitSecurityLicense(_dataFilePath);

            // The assignment expression both updates LastError and yields the same Error to the
            // caller.
            return LastError = CallSucceeded(returnCode: returnCode);
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error, "Exception thrown calling InitSecurityLicense()");
            Logger.Log(e);
        }

        // Reached only after an exception, so a throwing native layer leaves LastError as
        // LicenseProblem rather than the earlier hasp-invalid value.
        return LastError = CycloneErrorsAlerts.LicenseProblem;
    }

    public void Dispose()
    {
    }

    #endregion

    #region Exports Implementation
    
    
    /// <summary>
    /// Exceptions are logged and swallowed and nothing is returned, so a caller cannot tell whether
    /// the native teardown succeeded.
    /// </summary>
    public void DeInit()
    {
        try
        {
            Logger.Log(LogLevel.Info,
                "Calling DeInit()");

            _licenseServer.DeInit();
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error,
                "Exception thrown calling DeInit()");
            Logger.Log(e);
        }
    }
    
    /// <summary>
    /// For each hasp plug, DLL return one line with the package type.
    /// </summary>
    /// <returns>the name of the package for each hasp plug connected</returns>
    public string[] GetLicensedPackagesTypeList()
    {
        try
        {
            Logger.Log(LogLevel.Debug,
                "Calling GetLicensedPackagesTypeList()");

            // The native method fills packageTypeList, and its text is split on commas with blank
            // entries dropped, so "A,,B" gives two entries.
            if (CallSucceeded(returnCode: _licenseServer.GetLicensedPackagesTypeList(out var packageTypeList)))
            {
                return Split(packageTypeList.ToString());
            }
            else
            {
                Logger.Log(LogLevel.Error, "Failed to get packages type list");
            }
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error,
                "Exception thrown calling GetLicensedPackagesTypeList()");
            Logger.Log(e);
        }

        // Null means the return code was not SAPI_OK or an exception was thrown; a successful call
        // with empty text gives an empty array instead.
        return null;
    }

    /// <summary>
    /// the DLL returns one line with one or more features id (comma separation).
    /// </summary>
    public uint[] GetLicensedHaspFeatureList()
    {
        try
        {
            Logger.Log(LogLevel.Debug,
                "Calling GetLicensedHaspFeatureList()");

            var returnCode = _licenseServer.GetLicensedHaspFeatureList(out var haspFeatureList);

            if (CallSucceeded(returnCode))
            {
                // Blank entries are removed but the rest are not trimmed, so "12, 7," gives "12"
                // and " 7".
                var haspFeatureStringArray = haspFeatureList.ToString().Split(',').Where(s => !String.IsNullOrWhiteSpace(s)).ToArray();

                // uint.Parse accepts leading and trailing white space, so " 7" becomes 7; a
                // non-numeric or negative entry throws, the catch below logs it, and the whole
                // result becomes null rather than a partial list.
                var haspFeatureArray = haspFeatureStringArray.Select(uint.Parse).ToArray();

                return haspFeatureArray;
            }
            else
            {
                Logger.Log(LogLevel.Error, "Failed to get hasp feature list");
            }
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error, "Exception thrown calling GetLicensedHaspFeatureList()");
            Logger.Log(e);
        }

        return null;
    }


    /// <summary>
    /// For each package (hasp connected), DLL returns 1 line
    /// </summary>
    /// <returns>the names of all the packages</returns>
    public string[] GetLicensedPackageNameList()
    {
        try
        {
            Logger.Log(LogLevel.Debug,
                "Calling GetLicensedPackageNameList()");

            // The order of this list decides the default package, because GetDefaultPackageName
            // takes its first entry.
            if (CallSucceeded(returnCode: _licenseServer.GetLicensedPackageNameList(out var licensedPackages)))
            {
                return Split(licensedPackages.ToString());
            }
            else
            {
                Logger.Log(LogLevel.Error, "Failed to get package name list");
            }
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error,
                "Exception thrown calling GetLicensedPackageNameList()");
            Logger.Log(e);
        }

        return null;
    }

    /// <summary>
    /// Via a hardware key (dongle), returns all the materials available on the given package.
    /// </summary>
    /// <param name="packageName"> a package name inside the materials-package pairs of the dongle (null for the first one) </param>
    public string[] GetLicensedMaterialList(string packageName = null)
    {
        try
        {
            Logger.Log(LogLevel.Debug,
                "Calling GetLicensedMaterialList()");

            // The fallback applies only to null; an empty string from the caller is passed to the
            // native layer unchanged.
            packageName ??= GetDefaultPackageName();

            // Null here means the package list could not be read or was empty.
            if (packageName == null)
            {
                Logger.Log(LogLevel.Error, NO_HASP_MSG);
                // A missing package gives an empty array, while a failed native call or an
                // exception gives null, so the two cases stay distinguishable.
                return Array.Empty<string>();
            }

            // Only SAPI_OK counts as success, and CallSucceeded logs any other code under this
            // method's name.
            if (CallSucceeded(returnCode: _licenseServer.GetLicensedMaterialList(
                    packageName: packageName, out var materialList)))
                return Split(materialList.ToString());
            
            Logger.Log(LogLevel.Error, "Failed to get material list");
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error, "Exception thrown calling GetLicensedMaterialList()");
            Logger.Log(e);
        }

        return null;
    }

    /// <summary>
    /// Gets returned true if the given material is present in the list of licensed materials.
    /// </summary>
    public bool IsMaterialLicensed(string material)
    {
        try
        {
            Logger.Log(LogLevel.Debug,
                "Calling IsMaterialLicensed()");

            // The native layer answers with a bool directly and no return code is checked; an
            // exception yields false, which callers cannot tell apart from an unlicensed material.
            return _licenseServer.IsMaterialLicensed(material);
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error, "Exception thrown calling IsMaterialLicensed()");
            Logger.Log(e);
        }

        return false;
    }

    /// <summary>
    /// Gets list of digital materials names.
    /// Function that allows getting a list of digital materials names, in this first version 
    /// it has not been added to the CVM but serves as trial of material.Json comparison
    /// with backend material list, to detect non consistent materials.Json files.
    /// </summary>
    public string[] GetLicensedDigitalMaterialsList(string packageName = null)
    {
        try
        {
            Logger.Log(LogLevel.Debug,
                "Calling GetLicensedDigitalMaterialsList()");

            // A null package name costs one extra native call, the package name query, before the
            // digital material query.
            packageName ??= GetDefaultPackageName();

            if (packageName == null)
            {
                Logger.Log(LogLevel.Error, NO_HASP_MSG);
                // Unlike GetLicensedMaterialList, a missing package gives null here, the same
                // value as a failed call.
                return null;
            }

            if (CallSucceeded(returnCode: _licenseServer.GetLicensedDigitalMaterialsList(
                    packageName: packageName, out var materialList)))
                return Split(materialList.ToString());
            
            Logger.Log(LogLevel.Error, "Failed to get digital material list");
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error, "Exception thrown calling GetLicensedDigitalMaterialsList()");
            Logger.Log(e);
        }

        return null;
    }

    /// <summary>
    /// Returns the tray property names for the package, or the first package when none is given: an
    /// empty array if no package exists, null if the native call fails or throws.
    /// </summary>
    public string[] GetLicensedTrayPropertiesName(string packageName = null)
    {
        try
        {
            Logger.Log(LogLevel.Debug,
                "Calling GetLicensedTrayPropertiesName()");

            packageName ??= GetDefaultPackageName();

            if (packageName == null)
            {
                Logger.Log(LogLevel.Error, NO_HASP_MSG);
                // An empty array keeps "no package" apart from the null returned on native
                // failure.
                return Array.Empty<string>();
            }

            if (CallSucceeded(returnCode: _licenseServer.GetLicensedTrayPropertiesName(
                    packageName: packageName, out var trayPropertiesName)))
                return Split(trayPropertiesName.ToString());
            
            Logger.Log(LogLevel.Error, "Failed to get tray properties name list");
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error, "Exception thrown calling GetLicensedTrayPropertiesName()");
            Logger.Log(e);
        }

        return null;
    }

    /// <summary>
    /// Combines the comma-separated numeric entries reported for the package into one bitmask; 0 is
    /// returned for no package, a failed call or an exception, so those cases look the same as a
    /// package with no properties.
    /// </summary>
    public uint GetLicensedTrayPropertiesBitMask(string packageName = null)
    {
        try
        {
            Logger.Log(LogLevel.Debug,
                "Calling GetLicensedTrayPropertiesBitMask()");

            packageName ??= GetDefaultPackageName();

            if (packageName == null)
            {
                Logger.Log(LogLevel.Error, NO_HASP_MSG);
                return 0;
            }
            
            if (CallSucceeded(returnCode: _licenseServer.GetLicensedTrayPropertiesBitMask(
                    packageName: packageName, out var trayPropertiesBitMask)))
            {
                // Starts from 0 so that an empty list, or one with no parseable entry, yields an
                // empty mask.
                uint trayPropertiesBitMaskUInt = 0;
                var trayPropertiesBitMaskList = Split(trayPropertiesBitMask.ToString());
                foreach (var trayProperty in trayPropertiesBitMaskList)
                {
                    // Entries that do not parse as uint, such as "x" or "-2", are skipped without
                    // failing the whole mask.
                    if (uint.TryParse(trayProperty, out var trayPropertyUInt))
                    {
                        // Bitwise OR lets entries overlap, e.g. "1,4,16" gives 21, and "3,1" gives
                        // 3.
                        trayPropertiesBitMaskUInt |= trayPropertyUInt;
                    }
                }
                return trayPropertiesBitMaskUInt;
            }
            
            Logger.Log(LogLevel.Error, "Failed to get tray properties bitmask");
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error, "Exception thrown calling GetLicensedTrayPropertiesBitMask()");
            Logger.Log(e);
        }

        return 0;
    }
    
    /// <summary>
    /// Via a hardware key (dongle), returns the additional host params available on the given package.
    /// </summary>
    /// <param name="packageName"> a package name inside the materials-package pairs of the dongle (null for the first one) </param>
    public string GetLicensedAdditionalHostParamsList(string packageName = null)
    {
        try
        {
            Logger.Log(LogLevel.Debug,
                "Calling GetLicensedAdditionalHostParamsList()");

            packageName ??= GetDefaultPackageName();

            if (packageName == null)
            {
                Logger.Log(LogLevel.Error, NO_HASP_MSG);
                // No package and native failure both give null here, so the caller cannot tell
                // them apart.
                return null;
            }

            if (CallSucceeded(returnCode: _licenseServer.GetLicensedAdditionalHostParamsList(
                    packageName: packageName, out var alhpl)))
                return alhpl.ToString();
            
            Logger.Log(LogLevel.Error, "Failed to get additional host params list");
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error, "Exception thrown calling GetLicensedAdditionalHostParamsList()");
            Logger.Log(e);
        }

        return null;
    }

    /// <summary>
    /// Via a hardware key (dongle), returns all the Short Names available on the given package.
    /// </summary>
    /// <param name="packageName"> a package name inside the materials-package pairs of the dongle (null for the first one) </param>
    public string[] GetLicensedModesListShortName(string packageName = null)
    {
        try
        {
            Logger.Log(LogLevel.Debug,
                "Calling GetLicensedModesListShortName()");

            // When no name is given, the first licensed package is used, as in the other
            // package-scoped queries.
            packageName ??= GetDefaultPackageName();

            if (packageName == null)
            {
                Logger.Log(LogLevel.Error, NO_HASP_MSG);
                // This method returns null for a missing package, while the full-name and tag
                // variants return an empty array.
                return null;
            }

            if (CallSucceeded(returnCode: _licenseServer.GetLicensedModesListShortName(
                    packageName: packageName, out var modeList)))
                return Split(modeList.ToString());
            
            Logger.Log(LogLevel.Error, "Failed to get modes list short name");
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error, "Exception thrown calling GetLicensedModesListShortName()");
            Logger.Log(e);
        }

        return null;
    }

    /// <summary>
    /// Via a hardware key (dongle), returns all the Full Names available on the given package.
    /// </summary>
    /// <param name="packageName"> a package name inside the materials-package pairs of the dongle (null for the first one) </param>
    public string[] GetLicensedModesListFullName(string packageName = null)
    {
        try
        {
            // The package is resolved before the debug log, so the "Calling" line appears only
            // when a package name exists.
            packageName ??= GetDefaultPackageName();

            if (packageName == null)
            {
                Logger.Log(LogLevel.Error,
                    $"{NO_HASP_MSG} calling GetLicensedModesListFullName() returns null");
                // An empty array rather than null marks the missing-package case, while null still
                // marks a failed or throwing native call.
                return Array.Empty<string>();
            }

            Logger.Log(LogLevel.Debug,
                "Calling GetLicensedModesListFullName()");

            // The split keeps the native order, which the tag list below also keeps, so entries at
            // the same index can be paired.
            if (CallSucceeded(returnCode: _licenseServer.GetLicensedModesListFullName(
                    packageName: packageName, out var modeList)))
                return Split(modeList.ToString());
            
            Logger.Log(LogLevel.Error, "Failed to get modes list full name");
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error, "Exception thrown calling GetLicensedModesListFullName()");
            Logger.Log(e);
        }

        return null;
    }

    /// <summary>
    /// Via a hardware key (dongle), returns all the Tags available on the given package.
    /// </summary>
    /// <param name="packageName"> a package name inside the materials-package pairs of the dongle (null for the first one) </param>
    public string[] GetLicensedModesListTag(string packageName = null)
    {
        try
        {
            // Resolves the default package the same way as the full-name method, so both lists
            // come from the same package when called without a name.
            packageName ??= GetDefaultPackageName();

            if (packageName == null)
            {
                Logger.Log(LogLevel.Error,
                    $"{NO_HASP_MSG} calling GetLicensedModesListTag() returns null");
                // As GetLicensedModesListFullName: no package has no mode tags, so both lists stay
                // of the same length for the callers that pair them.
                return Array.Empty<string>();
            }

            Logger.Log(LogLevel.Debug,
                "Calling GetLicensedModesListTag()");

            // Tags are split with the same rule as names, so blank entries are dropped from both
            // lists in the same way.
            if (CallSucceeded(returnCode: _licenseServer.GetLicensedModesListTag(
                    packageName: packageName, out var modeList)))
                return Split(modeList.ToString());
            
            Logger.Log(LogLevel.Error, "Failed to get modes tag list");
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error, "Exception thrown calling GetLicensedModesListTag()");
            Logger.Log(e);
        }

        return null;
    }

    /// <summary>
    /// Returns the native plug status as it is, without mapping it through CallSucceeded; only an
    /// exception is turned into HsInvalid.
    /// </summary>
    public TDongleConnectionStatus CheckPlugValidityDirectly()
    {
        try
        {
            Logger.Log(LogLevel.Debug,
                "Calling CheckPlugValidityDirectly()");

            return _licenseServer.CheckPlugValidityDirectly();
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error, "Exception thrown calling CheckPlugValidityDirectly()");
            Logger.Log(e);
        }

        return TDongleConnectionStatus.HsInvalid;
    }

    /// <summary>
    /// Reads the machine name from the .NET DNS API rather than the dongle, and returns null if
    /// that call throws.
    /// </summary>
    public string GetHostName()
    {
        try
        {
            Logger.Log(LogLevel.Debug,
                "Calling Dns.GetHostName()");

            return Dns.GetHostName();
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error, "Exception thrown calling GetHostName()");
            Logger.Log(e);
        }

        return null;
    }

    /// <summary>
    /// Returns the plug identifier text whole, or null when the return code is not SAPI_OK or the
    /// call throws.
    /// </summary>
    public string GetPlugId()
    {
        try
        {
            Logger.Log(LogLevel.Debug,
                "Calling GetPlugID()");

            if (CallSucceeded(returnCode: _licenseServer.GetPlugID(out var plugId)))
                return plugId.ToString();
            
            Logger.Log(LogLevel.Error, "Failed to get plug ID");
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error, "Exception thrown calling GetPlugID()");
            Logger.Log(e);
        }

        return null;
    }

    /// <summary>
    /// Returns the plug model text whole, with the same null handling as GetPlugId.
    /// </summary>
    public string GetPlugModel()
    {
        try
        {
            Logger.Log(LogLevel.Debug,
                "Calling GetPlugModel()");

            if (CallSucceeded(returnCode: _licenseServer.GetPlugModel(out var plugModel)))
                return plugModel.ToString();
            
            Logger.Log(LogLevel.Error, "Failed to get plug model");
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error, "Exception thrown calling GetPlugModel()");
            Logger.Log(e);
        }

        return null;
    }

    /// <summary>
    /// Returns the license type text whole, or null on a failed code or an exception.
    /// </summary>
    public string GetLicenseType()
    {
        try
        {
            Logger.Log(LogLevel.Debug,
                "Calling GetLicenseType()");

            if (CallSucceeded(returnCode: _licenseServer.GetLicenseType(out var licenseType)))
                return licenseType.ToString();
            
            Logger.Log(LogLevel.Error, "Failed to get license type");
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error, "Exception thrown calling GetLicenseType()");
            Logger.Log(e);
        }

        return null;
    }

    #endregion

    #region Helpers

    /// <summary>
    /// Split the string that contains values separated by comma, removes empty ones.
    /// </summary>
    private static string[] Split(string str)
    {
        // A string with no commas yields one entry, and an all-blank string yields an empty array.
        var output = str.Split(',').Where(s => !String.IsNullOrWhiteSpace(s));

        return output.ToArray();
    }
    
    /// <summary>
    /// Gets the default package name (first package of the list, of null if hasp is not connected, or invalid).
    /// </summary>
    private string GetDefaultPackageName()
    {
        // The null-conditional stops a failed list call from throwing, and FirstOrDefault turns an
        // empty list into null.
        var packageName = GetLicensedPackageNameList()?.FirstOrDefault();

        if (packageName == null)
            Logger.Log(LogLevel.Error, NO_HASP_MSG);

        return packageName;
    }

    /// <summary>
    /// Checks whether DLL call is successful, if not writes to the log file.
    /// </summary>
    /// <param name="returnCode"> The DLL returned SECURITY_LICENSE_RC value </param>
    /// <param name="memberName"> Caller method name </param>
    private static bool CallSucceeded(SECURITY_LICENSE_RC returnCode, [CallerMemberName] string memberName = "")
    {
        // SAPI_OK is the only code treated as success; every other value falls through to the log
        // and false.
        switch (returnCode)
        {
            case SECURITY_LICENSE_RC.SAPI_OK:
                return true;
        }

        Logger.Log(LogLevel.Error,
            $"SecurityApi DLL call {memberName} failed. Return code: {returnCode}");

        return false;
    }

    /// <summary>
    /// Maps the connection status from license initialization to an Error. Only lmConnected gives
    /// None, four known failures get their own errors without a log line, and anything else is
    /// logged and becomes LicenseProblem.
    /// </summary>
    private static Error CallSucceeded(LicenseManagerConnectionStatus returnCode,
        [CallerMemberName] string memberName = "")
    {
        switch (returnCode)
        {
            case LicenseManagerConnectionStatus.lmConnected:
                // None is the value Initialize stores in LastError on success.
                return CycloneErrorsAlerts.None;

            case LicenseManagerConnectionStatus.lmErrorOpenFile:
                return CycloneErrorsAlerts.LicensePackagesFileOpenProblem;

            case LicenseManagerConnectionStatus.lmErrorLogin:
                return CycloneErrorsAlerts.LicenseErrorLogin;

            case LicenseManagerConnectionStatus.lmErrorLogInit:
                return CycloneErrorsAlerts.LicenseErrorLogInit;

            case LicenseManagerConnectionStatus.lmErrorNoPackage:
                return CycloneErrorsAlerts.LicenseNoPackage;
        }

        Logger.Log(LogLevel.Error,
            $"SecurityApi DLL call {memberName} failed. Return code: {returnCode}");

        /* would return license problem whenever hasp is missing */
        return CycloneErrorsAlerts.LicenseProblem;
    }
    #endregion


    #region Solvato Exports

    /// <summary>
    /// Returns a fixed model name without any native call, so it works even before Initialize or
    /// with no dongle connected.
    /// </summary>
    public string GetPrinterModel()
    {
        return "Solvato";
    }

    /// <summary>
    /// Reads the size of the dongle's read/write file; 0 is returned on failure, which cannot be
    /// told apart from an empty file.
    /// </summary>
    public uint HaspReadRWFileSize()
    {
        try
        {
            Logger.Log(LogLevel.Debug,
                "Calling HaspReadRWFileSize()");

            if (CallSucceeded(returnCode: _licenseServer.HaspReadRWFileSize(out var theValue)))
            {
                Logger.Log(LogLevel.Trace,
                    $"Successful read data from hasp: HaspReadRWFileSize(), output = {theValue}");
                return theValue;
            }
            else
            {
                Logger.Log(LogLevel.Error, $"Failed to read data from hasp: HaspReadRWFileSize()");
            }
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error,
                "Exception thrown calling HaspReadRWFileSize()");
            Logger.Log(e);
        }

        return 0;
    }

    /// <summary>
    /// Writes an int at the given position on the dongle; position and value go to the native layer
    /// unchecked, and true is returned only for SAPI_OK.
    /// </summary>
    public bool HaspWriteFileInt(int position, int input)
    {
        try
        {
            Logger.Log(LogLevel.Debug,
                "Calling HaspWriteFileInt()");

            if (CallSucceeded(returnCode: _licenseServer.HaspWriteFileInt(position: position, input: input)))
            {
                Logger.Log(LogLevel.Trace,
                    $"Successful write data to hasp: HaspWriteFileInt({position},{input})");
                return true;
            }
            else
            {
                Logger.Log(LogLevel.Error, $"Failed to write data to hasp: HaspWriteFileInt({position},{input})");
            }
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error,
                $"Exception thrown calling HaspWriteFileInt({position},{input})");
            Logger.Log(e);
        }

        return false;
    }

    /// <summary>
    /// The nullable result keeps a failed read (null) apart from a stored value of 0.
    /// </summary>
    public int? HaspReadFileInt(int position)
    {
        try
        {
            Logger.Log(LogLevel.Debug,
                "Calling HaspReadFileInt()");

            if (CallSucceeded(returnCode: _licenseServer.HaspReadFileInt(position: position, output: out var output)))
            {
                Logger.Log(LogLevel.Trace,
                    $"Successful read data from hasp: HaspReadFileInt({position}), output = {output}");
                return output;
            }
            else
            {
                Logger.Log(LogLevel.Error, $"Failed to read data from hasp: HaspReadFileInt({position})");
            }
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error,
                $"Exception thrown calling HaspReadFileInt({position})");
            Logger.Log(e);
        }

        return null;
    }

    /// <summary>
    /// Float counterpart of HaspWriteFileInt: true only when the native write returns SAPI_OK,
    /// false on failure or exception.
    /// </summary>
    public bool HaspWriteFileFloat(int position, float input)
    {
        try
        {
            Logger.Log(LogLevel.Debug,
                "Calling HaspWriteFileFloat()");

            if (CallSucceeded(returnCode: _licenseServer.HaspWriteFileFloat(position: position, input: input)))
            {
                Logger.Log(LogLevel.Trace,
                    $"Successful write data to hasp: HaspWriteFileFloat({position},{input})");
                return true;
            }
            else
            {
                Logger.Log(LogLevel.Error, $"Failed to write data to hasp: HaspWriteFileFloat({position},{input})");
            }
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error,
                $"Exception thrown calling HaspWriteFileFloat({position},{input})");
            Logger.Log(e);
        }

        return false;
    }

    /// <summary>
    /// Reads a float at the given position; null marks a failed code or an exception, never a
    /// stored value.
    /// </summary>
    public float? HaspReadFileFloat(int position)
    {
        try
        {
            Logger.Log(LogLevel.Debug,
                "Calling HaspReadFileFloat()");

            if (CallSucceeded(returnCode: _licenseServer.HaspReadFileFloat(position: position, output: out var output)))
            {
                Logger.Log(LogLevel.Trace,
                    $"Successful read data from hasp: HaspReadFileFloat({position}), output = {output}");
                return output;
            }
            else
            {
                Logger.Log(LogLevel.Error, $"Failed to read data from hasp: HaspReadFileFloat({position})");
            }
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error,
                $"Exception thrown calling HaspReadFileFloat({position})");
            Logger.Log(e);
        }

        return null;
    }

    /// <summary>
    /// Writes a long at the given position, using the same success rule and logging pattern as the
    /// other write methods.
    /// </summary>
    public bool HaspWriteFileLong(int position, long input)
    {
        try
        {
            Logger.Log(LogLevel.Debug,
                "Calling HaspWriteFileLong()");

            if (CallSucceeded(returnCode: _licenseServer.HaspWriteFileLong(position: position, input: input)))
            {
                Logger.Log(LogLevel.Trace,
                    $"Successful write data to hasp: HaspWriteFileLong({position},{input})");
                return true;
            }
            else
            {
                Logger.Log(LogLevel.Error, $"Failed to write data to hasp: HaspWriteFileLong({position},{input})");
            }
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error,
                $"Exception thrown calling HaspWriteFileLong({position},{input})");
            Logger.Log(e);
        }

        return false;
    }

    /// <summary>
    /// Reads a long at the given position; success logs the value at Trace level before returning
    /// it.
    /// </summary>
    public long? HaspReadFileLong(int position)
    {
        try
        {
            Logger.Log(LogLevel.Debug,
                "Calling HaspReadFileLong()");

            if (CallSucceeded(returnCode: _licenseServer.HaspReadFileLong(position: position, output: out var output)))
            {
                Logger.Log(LogLevel.Trace,
                    $"Successful read data from hasp: HaspReadFileLong({position}), output = {output}");
                return output;
            }
            else
            {
                Logger.Log(LogLevel.Error, $"Failed to read data from hasp: HaspReadFileLong({position})");
            }
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error,
                $"Exception thrown calling HaspReadFileLong({position})");
            Logger.Log(e);
        }

        return null;
    }

    /// <summary>
    /// Writes a double at the given position; exceptions are logged with the position and value and
    /// reported as false.
    /// </summary>
    public bool HaspWriteFileDouble(int position, double input)
    {
        try
        {
            Logger.Log(LogLevel.Debug,
                "Calling HaspWriteFileDouble()");

            if (CallSucceeded(returnCode: _licenseServer.HaspWriteFileDouble(position: position, input: input)))
            {
                Logger.Log(LogLevel.Trace,
                    $"Successful write data to hasp: HaspWriteFileDouble({position},{input})");
                return true;
            }
            else
            {
                Logger.Log(LogLevel.Error, $"Failed to write data to hasp: HaspWriteFileDouble({position},{input})");
            }
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error,
                $"Exception thrown calling HaspWriteFileDouble({position},{input})");
            Logger.Log(e);
        }

        return false;
    }

    /// <summary>
    /// Reads a double at the given position; null is returned after a non-OK code or an exception.
    /// </summary>
    public double? HaspReadFileDouble(int position)
    {
        try
        {
            Logger.Log(LogLevel.Debug,
                "Calling HaspReadFileDouble()");

            if (CallSucceeded(returnCode: _licenseServer.HaspReadFileDouble(position: position, output: out var output)))
            {
                Logger.Log(LogLevel.Trace,
                    $"Successful read data from hasp: HaspReadFileDouble({position}), output = {output}");
                return output;
            }
            else
            {
                Logger.Log(LogLevel.Error, $"Failed to read data from hasp: HaspReadFileDouble({position})");
            }
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error,
                $"Exception thrown calling HaspReadFileDouble({position})");
            Logger.Log(e);
        }

        return null;
    }

    /// <summary>
    /// Asks the native layer to write a C2V file at the given path; the path is passed and logged
    /// as given, and true is returned only for SAPI_OK.
    /// </summary>
    public bool GenerateC2VFile(string filePath)
    {
        try
        {
            Logger.Log(LogLevel.Debug,
                "Calling GenerateC2VFile(" + filePath + ")");

            if (CallSucceeded(returnCode: _licenseServer.GenerateC2VFile(filePath: filePath)))
            {
                Logger.Log(LogLevel.Trace,
                    $"Successful export c2v data from hasp: GenerateC2VFile(" + filePath + ")");
                return true;
            }
            else
            {
                Logger.Log(LogLevel.Error,
                    $"Failed to generate c2v data from hasp: GenerateC2VFile(" + filePath + "))");
            }
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error,
                $"Exception thrown calling GenerateC2VFile(" + filePath + ")");
            Logger.Log(e);
        }

        return false;
    }
    
    /// <summary>
    /// Asks the native layer to load a V2C file from the given path; a failed code or an exception
    /// gives false, and only the log says which one occurred.
    /// </summary>
    public bool LoadV2CFile(string filePath)
    {
        try
        {
            Logger.Log(LogLevel.Debug,
                "Calling LoadV2CFile(" + filePath + ")");

            if (CallSucceeded(returnCode: _licenseServer.LoadV2CFile(filePath: filePath)))
            {
                Logger.Log(LogLevel.Trace,
                    $"Successfuly loaded c2v v2c from hasp: LoadV2CFile(" + filePath + ")");
                return true;
            }
            else
            {
                Logger.Log(LogLevel.Error,
                    $"Failed to load v2c data to hasp: LoadV2CFile(" + filePath + "))");
            }
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error,
                $"Exception thrown calling LoadV2CFile(" + filePath + ")");
            Logger.Log(e);
        }

        return false;
    }


    #endregion
}
