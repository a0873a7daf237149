/*
 * Loads a package file through the dongle helper and then reports through the same helper whether
 * the load worked. The path is chosen when the step runs. A non-empty InputPath is used as is.
 * Otherwise NewPackages.v2c is appended to either the USB drive path or the configured folder. The
 * step itself reports success either way, so the load outcome travels only through
 * UpdateV2CLoadStatus.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Helpers;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    public class LoadV2CFile : Primitive, ILoadV2CFile
    {
        readonly IHaspDonglePackageHelper m_haspDonglePackagerHelper;
        readonly IPeripheralsManager m_peripheralsManager;
        const string V2CFilename = "NewPackages.v2c";
        /// <summary>
        /// Starts as the configured folder and stays writable. DoWork also rewrites it, either with
        /// the USB drive path or by appending a separator.
        /// </summary>
        public string FolderPath { get; set; }
        public bool LoadFromUsb { get; set; }
        public string InputPath { get; set; }


        public LoadV2CFile(
            ILoadV2CFileConfiguration configuration,
            IPrinter printer,
            IErrorHandler errorHandler,
            IParameterManager parameterManager,
            IPrintManager printManager,
            IHaspDonglePackageHelper haspDonglePackagerHelper,
            IPeripheralsManager peripheralsManager)
            : base(OperationPrimitive.LoadV2CFile, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null)
                throw new ArgumentNullException(nameof(configuration));
            if (!configuration.IsValid)
                throw new ArgumentOutOfRangeException(nameof(configuration));
            if (printManager == null)
                throw new ArgumentNullException(nameof(printManager));
            if (haspDonglePackagerHelper == null)
                throw new ArgumentNullException(nameof(haspDonglePackagerHelper));
            if (peripheralsManager == null)
                throw new ArgumentNullException(nameof(peripheralsManager));
            m_peripheralsManager = peripheralsManager;
            m_haspDonglePackagerHelper = haspDonglePackagerHelper;
            FolderPath = configuration.FolderPath;
            LoadFromUsb = configuration.LoadFromUsb;
        }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Debug, "Running " + DisplayName + " ");
            // With an already cancelled token, Task.Delay returns a cancelled task, so this await
            // throws before any loading starts.
            await Task.Delay(0, cancellationToken);
            bool loadSucceeded = false;
            // A null InputPath is treated as empty. A non-empty InputPath wins over the
            // folder and USB settings and is used as a full file path.
            if (!string.IsNullOrEmpty(InputPath))
            {
                loadSucceeded = m_haspDonglePackagerHelper.LoadV2CFile(InputPath);
            }
            else
            {
                if (LoadFromUsb)
                {
                    // The USB drive value replaces FolderPath and is joined to the file name with
                    // no separator added here.
                    FolderPath = m_peripheralsManager.UsbDrive;
                }
                else if (FolderPath != null) FolderPath += @"\";
                // Example: FolderPath "D:\Pkg" becomes "D:\Pkg\", so the file loaded is
                // "D:\Pkg\NewPackages.v2c". With a null FolderPath the concatenation gives just
                // "NewPackages.v2c".
                loadSucceeded = m_haspDonglePackagerHelper.LoadV2CFile(FolderPath + V2CFilename);
            }

            // Runs after both a successful and a failed load, so the helper always learns the
            // outcome.
            m_haspDonglePackagerHelper.UpdateV2CLoadStatus(loadSucceeded);
            // True here only means the step ran, not that the file loaded.
            return true;
        }
    }
}
