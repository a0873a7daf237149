/*
 * Runs one HASP data-file maintenance step, chosen by the HaspFileOperation taken from
 * configuration, as a printer operation primitive. The constructor captures the operation, the
 * serial from configuration and a version string built from InstallerMethods.CycloneFullVersion.
 * DoWork then drives the storage helper through a fixed call sequence for that operation, such as
 * write, then validate, then mark initialization complete. A FileError result sets the FileError
 * status flag and raises the HaspDataFileError alert, and every handled operation ends with
 * UpdateHaspStatus. Outcomes reach callers only through logs, status flags, parameters and the
 * error handler, since DoWork returns true whenever it doesn't throw.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Jaldetia.Common.Utilities.Logging;

using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Common.Utilities;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Helpers;

namespace Common.Business.Operations.Primitives
{
    public class HaspFile : Primitive, IHaspFile
    {
        private readonly IParameterManager _parameterManager;
        private readonly IHaspDataStorageHelper _haspDataStorageApi;
        private readonly HaspFileOperation _haspFileOperation;
        /// <summary>
        /// Built once in the constructor, so SetVersion writes the version known when this
        /// primitive was created, not one read when DoWork runs.
        /// </summary>
        private readonly string _enteredVersion;
        /// <summary>
        /// Taken as is from configuration; its length is checked only when SetSerial runs.
        /// </summary>
        private readonly string _enteredSerial;

        public HaspFile(IHaspFileConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager, IPrintManager printManager, IHaspDataStorageHelper haspDataStorageApi)
            : base(OperationPrimitive.HaspFile, configuration, printer, errorHandler, parameterManager)
        {
            // Configuration is checked after it has already been passed to the base constructor;
            // an invalid one stops construction with ArgumentOutOfRangeException.
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            if (!configuration.IsValid) throw new ArgumentOutOfRangeException(nameof(configuration));

            if (printManager == null) throw new ArgumentNullException(nameof(printManager));

            _parameterManager = parameterManager;
            _haspDataStorageApi = haspDataStorageApi;
            _haspFileOperation = configuration.HaspFileOperation;
            _enteredVersion = RetriveEnteredVersion();
            _enteredSerial = configuration.EnteredSerial;
        }

        private string RetriveEnteredVersion()
        {
            return $"{InstallerMethods.CycloneFullVersion.Major}.{InstallerMethods.CycloneFullVersion.Minor}." + $"{InstallerMethods.CycloneFullVersion.Build}.{InstallerMethods.CycloneFullVersion.Revision}";
        }

        /// <summary>
        /// Dispatches on _haspFileOperation; only an unknown operation throws, and every other path
        /// returns true even when the HASP step failed, so failure shows up only in logs,
        /// HaspFileStatus flags or the error handler.
        /// </summary>
        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Info, $"Running {DisplayName}; HaspFileOperation = {_haspFileOperation}");
            // Awaiting a zero delay with the token makes an already cancelled token throw
            // OperationCanceledException here, before any HASP call; the remaining steps run
            // synchronously.
            await Task.Delay(0, cancellationToken);

            // Every case assigns it before it is read, so each result log below reports that
            // operation's last step.
            ResponseCode response;
            switch (_haspFileOperation)
            {
                case HaspFileOperation.Initialize:
                    Logger.Log(LogLevel.Info, $"HaspFileInit; {nameof(HaspFileOperation.Initialize)} - Start");
                    // Initialize is a single call: no validation, no FileError flag and no alert,
                    // only a log of the result.
                    response = _haspDataStorageApi.Initialize();
                    Logger.Log(LogLevel.Info, response == ResponseCode.Success ?
                        $"HaspFileInit; Successful {nameof(HaspFileOperation.Initialize)};" :
                        $"HaspFileInit; Failed {nameof(HaspFileOperation.Initialize)};"
                    );
                    break;
                case HaspFileOperation.CopyDataFromDbToHasp:
                    Logger.Log(LogLevel.Info, $"HaspFileInit; {nameof(HaspFileOperation.CopyDataFromDbToHasp)} - Start");

                    // Writes everything from the database to the HASP; validation runs only if the
                    // write succeeded, so response carries the first failing step, e.g. a
                    // FileError from the write skips ValidateAllData and falls into the FileError
                    // branch.
                    response = _haspDataStorageApi.WriteToHaspAllData(true);
                    Logger.Log(LogLevel.Info, $"HaspFileInit; BLOCK #12; {nameof(_haspDataStorageApi.WriteToHaspAllData)}; result = {response}");

                    if (response == ResponseCode.Success)
                        response = _haspDataStorageApi.ValidateAllData();
                    Logger.Log(LogLevel.Info, $"HaspFileInit; BLOCK #14; {nameof(_haspDataStorageApi.ValidateAllData)}; result = {response}");

                    if (response == ResponseCode.Success)
                    {
                        Logger.Log(LogLevel.Info, $"HaspFileInit; BLOCK #17; Continue Startup;");
                        // Reached only when both the write and the validation returned Success.
                        _haspDataStorageApi.InitCompleted();
                    }

                    // Only FileError flags the file and raises HaspDataFileError; any other
                    // failure code is just logged as Failed.
                    if (response == ResponseCode.FileError)
                    {
                        Logger.Log(LogLevel.Info, $"HaspFileInit; BLOCK #16; File Error;");
                        // OR-ing keeps any flags already set in HaspFileStatus.
                        _haspDataStorageApi.HaspFileStatus |= HaspFileStatus.FileError;
                        ErrorHandler.OnError(this, new ErrorEventArgs(CycloneErrorsAlerts.HaspDataFileError.Code));
                    }

                    Logger.Log(LogLevel.Info, response == ResponseCode.Success ?
                        $"HaspFileInit; Successful {nameof(HaspFileOperation.CopyDataFromDbToHasp)};" :
                        $"HaspFileInit; Failed {nameof(HaspFileOperation.CopyDataFromDbToHasp)};"
                    );
                    break;
                case HaspFileOperation.CopyDataFromHaspToDb:
                    Logger.Log(LogLevel.Info, $"HaspFileInit; {nameof(HaspFileOperation.CopyDataFromHaspToDb)} - Start");

                    // Same sequence as the database-to-HASP copy in the opposite direction: write,
                    // validate on success, complete on success, flag and alert on FileError.
                    response = _haspDataStorageApi.WriteToDbAllData();
                    Logger.Log(LogLevel.Info, $"HaspFileInit; BLOCK #13; {nameof(_haspDataStorageApi.WriteToDbAllData)}; result = {response}");

                    if (response == ResponseCode.Success)
                        response = _haspDataStorageApi.ValidateAllData();
                    Logger.Log(LogLevel.Info, $"HaspFileInit; BLOCK #14; {nameof(_haspDataStorageApi.ValidateAllData)}; result = {response}");

                    if (response == ResponseCode.Success)
                    {
                        Logger.Log(LogLevel.Info, $"HaspFileInit; BLOCK #17; Continue Startup;");
                        _haspDataStorageApi.InitCompleted();
                    }

                    if (response == ResponseCode.FileError)
                    {
                        Logger.Log(LogLevel.Info, $"HaspFileInit; BLOCK #16; File Error;");
                        _haspDataStorageApi.HaspFileStatus |= HaspFileStatus.FileError;
                        ErrorHandler.OnError(this, new ErrorEventArgs(CycloneErrorsAlerts.HaspDataFileError.Code));
                    }

                    Logger.Log(LogLevel.Info, response == ResponseCode.Success ?
                        $"HaspFileInit; Successful {nameof(HaspFileOperation.CopyDataFromHaspToDb)};" :
                        $"HaspFileInit; Failed {nameof(HaspFileOperation.CopyDataFromHaspToDb)};"
                    );
                    break;
                case HaspFileOperation.ResetFile:
                    Logger.Log(LogLevel.Info, $"HaspFileInit; {nameof(HaspFileOperation.ResetFile)} - Start");

                    // Memory addresses are initialized first; the reset runs only if that
                    // succeeded, and StartAddress is read only after it.
                    response = _haspDataStorageApi.InitMemoryAddresses();
                    if (response == ResponseCode.Success)
                        response = _haspDataStorageApi.ResetFile(_haspDataStorageApi.StartAddress);

                    if (response == ResponseCode.FileError)
                    {
                        Logger.Log(LogLevel.Info, $"HaspFileInit; File Error;");
                        _haspDataStorageApi.HaspFileStatus |= HaspFileStatus.FileError;
                        ErrorHandler.OnError(this, new ErrorEventArgs(CycloneErrorsAlerts.HaspDataFileError.Code));
                    }

                    Logger.Log(LogLevel.Info, response == ResponseCode.Success ?
                        $"HaspFileInit; Successful {nameof(HaspFileOperation.ResetFile)};" :
                        $"HaspFileInit; Failed {nameof(HaspFileOperation.ResetFile)};"
                    );
                    break;
                case HaspFileOperation.ResetFileWithoutPrinterSerialNumber:
                    Logger.Log(LogLevel.Info, $"HaspFileInit; {nameof(HaspFileOperation.ResetFileWithoutPrinterSerialNumber)} - Start");

                    // Same guard as ResetFile; this variant calls the helper's reset that takes no
                    // start address.
                    response = _haspDataStorageApi.InitMemoryAddresses();
                    if (response == ResponseCode.Success)
                        response = _haspDataStorageApi.ResetFileWithoutPrinterSerialNumber();

                    if (response == ResponseCode.FileError)
                    {
                        Logger.Log(LogLevel.Info, $"HaspFileInit; File Error;");
                        _haspDataStorageApi.HaspFileStatus |= HaspFileStatus.FileError;
                        ErrorHandler.OnError(this, new ErrorEventArgs(CycloneErrorsAlerts.HaspDataFileError.Code));
                    }

                    Logger.Log(LogLevel.Info, response == ResponseCode.Success ?
                        $"HaspFileInit; Successful {nameof(HaspFileOperation.ResetFileWithoutPrinterSerialNumber)};" :
                        $"HaspFileInit; Failed {nameof(HaspFileOperation.ResetFileWithoutPrinterSerialNumber)};"
                    );
                    break;
                case HaspFileOperation.SetVersion:
                    Logger.Log(LogLevel.Info, $"HaspFileInit; {nameof(HaspFileOperation.SetVersion)} - Start");
                    // Preset failure code, kept if the version string can't be parsed and the try
                    // block throws before any assignment.
                    response = ResponseCode.ParameterValueIncorrect;

                    Logger.Log(LogLevel.Info, "HaspFileInit; enteredVersion = " + _enteredVersion);

                    try
                    {
                        // The Version constructor throws on a string it can't parse; the catch
                        // then logs the message, the write and the parameter update are skipped,
                        // and response stays ParameterValueIncorrect.
                        var versionToWrite = new Version(_enteredVersion);

                        response = _haspDataStorageApi.InitMemoryAddresses();
                        if (response == ResponseCode.Success)
                        {
                            response = _haspDataStorageApi.WriteToHaspCycloneVersion(versionToWrite);
                        }

                        if(response == ResponseCode.Success)
                        {
                            // Its return value isn't stored, so response still reflects the write;
                            // the parameter below is read from HaspCycloneVersionIsValid, not from
                            // this call's result.
                            _haspDataStorageApi.ValidateEqualCycloneVersion();
                        }

                        // Runs whenever no exception was thrown, including after a failed address
                        // init or write, publishing the helper's current validity flag.
                        _parameterManager.SetValue(ParameterIDs.IsHaspCycloneVersionValid, _haspDataStorageApi.HaspCycloneVersionIsValid, true, false);
                    }
                    catch (Exception ex)
                    {
                        // Only the message is logged; the exception doesn't leave DoWork, so the
                        // method still returns true.
                        Logger.Log(LogLevel.Error, ex.Message ?? "");
                    }

                    Logger.Log(LogLevel.Info, response == ResponseCode.Success ?
                        $"HaspFileInit; Successful {nameof(HaspFileOperation.SetVersion)};" :
                        $"HaspFileInit; Failed {nameof(HaspFileOperation.SetVersion)};"
                    );

                    Logger.Log(LogLevel.Info, $"HaspFileInit; HaspCycloneVersionIsValid = {_haspDataStorageApi.HaspCycloneVersionIsValid}");

                    break;
                case HaspFileOperation.SetSerial:
                    Logger.Log(LogLevel.Info, $"HaspFileInit; {nameof(HaspFileOperation.SetSerial)} - Start");
                    // Failure until a write is attempted; a serial of the wrong length never
                    // reaches the HASP.
                    response = ResponseCode.ParameterValueIncorrect;

                    Logger.Log(LogLevel.Info, "HaspFileInit; enteredSerial = " + _enteredSerial);

                    // Exactly eight characters are required, e.g. "1234567" (7 chars) gets only an
                    // error log, while an eight-character value is written and then validated.
                    if (_enteredSerial.Length != 8)
                    {
                        Logger.Log(LogLevel.Error, "input serial contains wrong number of chars (expected 8)");
                    }
                    else
                    {
                        // Unlike the other HASP-writing cases, this path calls no
                        // InitMemoryAddresses first and has no FileError branch.
                        response = _haspDataStorageApi.WriteToHaspPrinterSerialNumber(_enteredSerial);
                        if(response == ResponseCode.Success)
                        {
                            response = _haspDataStorageApi.ValidatePrinterSerialNumber();
                        }
                    }

                    Logger.Log(LogLevel.Info, response == ResponseCode.Success ?
                        $"HaspFileInit; Successful {nameof(HaspFileOperation.SetSerial)};" :
                        $"HaspFileInit; Failed {nameof(HaspFileOperation.SetSerial)};"
                    );

                    break;
                default:
                    // Raised for a value outside the seven defined operations, e.g. an int cast to
                    // the enum; UpdateHaspStatus is not reached then.
                    throw new ArgumentOutOfRangeException();
            }
            
            // Called after each handled operation regardless of the value left in response.
            _haspDataStorageApi.UpdateHaspStatus();

            return true;
        }
    }
}
