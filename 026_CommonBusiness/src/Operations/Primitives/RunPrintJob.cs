/*
 * Works out which print-job file a configured string parameter points to, then announces that file
 * through the StatusChanged event instead of printing it here. DoWork reads the parameter named by
 * PrintJob and builds a path under the installation folder. It then picks the file in one of three
 * ways: from inside a directory, through the machine configuration when the parameter name
 * contains the GeoCalib suffix, or the path as given. On success it disables stopping on the print
 * manager and raises StatusChanged. Any failure is logged and reported as false.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.DataAccess;
using Common.DataAccess.Interfaces;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    public class RunPrintJob : Primitive, IRunPrintJob
    {
        public event EventHandler<OperationStatusChangedEventArgs> StatusChanged;
        public ParameterIDs PrintJob { get; }
        protected readonly IPrintManager _printManager;
        protected readonly IParameterManager _parameterManager;
        /// <summary>
        /// Allowed job-file extensions. They are compared against the lower-cased extension, so
        /// ".JSON" or ".SDI" also qualify.
        /// </summary>
        private string[] extensions = new string[] { ".json", ".sdi" };
        private string geoCalibSuffix = "GeoCalib";

        public RunPrintJob(IRunPrintJobConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager, IPrintManager printManager)
            : base(OperationPrimitive.RunPrintJob, configuration, printer, errorHandler, parameterManager)
        {
            if (!configuration.IsValid)
            {
                throw new ArgumentOutOfRangeException(nameof(configuration));
            }

            if (parameterManager == null)
            {
                throw new ArgumentNullException(nameof(parameterManager));
            }

            _parameterManager = parameterManager;
            // PrintJob is fixed at construction, but DoWork looks up its value on every run, so a
            // changed parameter value is picked up without rebuilding the primitive.
            PrintJob = configuration.PrintJob;
            _printManager = printManager;
        }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Info, $"Running operation {nameof(RunPrintJob)}");

                string fileToRun = string.Empty;

                // A missing parameter leaves fileToRun empty, which ends the run with false
                // further down.
                IParameter? stringParameter = ParameterManager.GetParameter(PrintJob);
                Logger.Log(LogLevel.Debug, $"RunPrintJob - {stringParameter}");
                if (stringParameter != null)
                {
                    // Plain concatenation with no separator added, so the parameter value must
                    // carry its own leading separator relative to InstallationFolder. The cast
                    // throws if the parameter is not a string parameter, and the catch turns that
                    // into false.
                    string filePath = PlatformSettings.InstallationFolder + ((IStringParameter)stringParameter).Value;
                    // GetAttributes throws when the path does not exist, so a missing file or
                    // folder also ends in the catch and returns false.
                    FileAttributes attr = File.GetAttributes(filePath);
                    if (attr.HasFlag(FileAttributes.Directory))
                    {
                        var dInfo = new DirectoryInfo(filePath + _parameterManager.MachineConfiguration.GetRunPrintJobFilePath());
                        // Only files directly in the folder are listed. The first .json or .sdi
                        // file in the order the listing returns is used. No match leaves fileToRun
                        // empty.
                        var files = dInfo.GetFiles().Where(f => extensions.Contains(f.Extension.ToLower())).ToArray();
                        if (files.Length != 0)
                        {
                            fileToRun = files[0].FullName;
                        }
                    }
                    else if (stringParameter.Name.Contains(geoCalibSuffix))
                    {
                        fileToRun = _parameterManager.MachineConfiguration.GetGeoCalibrationRunPrintJobFile(filePath);
                    }
                    else
                    {
                        fileToRun = filePath;
                    }
                    Logger.Log(LogLevel.Debug, "RunPrintJob - " + fileToRun);
                }

                if (string.IsNullOrEmpty(fileToRun))
                {
                    Logger.Log(LogLevel.Error, "No printJob file specified in RunPrintJob");
                    return false;
                }

                // Stopping is disabled before listeners are told about the job. The job is started
                // by whoever handles StatusChanged, and this method returns true as soon as the
                // event has been raised.
                _printManager.EnableStop(false);
                await Task.Run(() =>
                {
                    StatusChanged.RaiseEvent(this, new OperationStatusChangedEventArgs(OperationStatus.PrintJob, fileToRun));
                }, cancellationToken);
            }
            catch (Exception exception)
            {
                Logger.Log(LogLevel.Error, "Exception thrown during RunPrintJob");
                Logger.Log(exception);
                return false;
            }
            return true;
        }
    }
}
