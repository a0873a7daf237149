/*
 * Writes a C2V file named CurrentPackages.c2v through the dongle package helper and returns the
 * helper's success flag as the run result. The file goes either into a configured folder or onto
 * the USB drive reported by the peripherals manager. FolderPath and ExportToUsb are public
 * settable properties, seeded from the configuration in the constructor and read again on every
 * run.
 */
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Helpers;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Business.Operations.Primitives
{
  public class ExportC2VFile : Primitive, IExportC2VFile
  {
    private readonly IHaspDonglePackageHelper m_haspDonglePackagerHelper;
    private readonly IPeripheralsManager m_peripheralsManager;
    private const string C2VFilename = "CurrentPackages.c2v";


    public string FolderPath { get; set; }
    public bool ExportToUsb { get; set; }


    public ExportC2VFile(IExportC2VFileConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager, IPrintManager printManager, IHaspDonglePackageHelper haspDonglePackagerHelper, IPeripheralsManager peripheralsManager) : base(OperationPrimitive.ExportC2VFile, configuration, printer, errorHandler, parameterManager)
    {
      if (configuration == null) throw new ArgumentNullException(nameof(configuration));
      if (!configuration.IsValid) { throw new ArgumentOutOfRangeException(nameof(configuration)); }
      if (printManager == null) throw new ArgumentNullException(nameof(printManager));
      if (haspDonglePackagerHelper == null) throw new ArgumentNullException(nameof(haspDonglePackagerHelper));
      if (peripheralsManager == null) throw new ArgumentNullException(nameof(peripheralsManager));

      m_haspDonglePackagerHelper = haspDonglePackagerHelper;
      m_peripheralsManager = peripheralsManager;
      FolderPath = configuration.FolderPath;
      ExportToUsb = configuration.ExportToUsb;
    }

    protected override async Task<bool> DoWork(CancellationToken cancellationToken)
    {
      Logger.Log(LogLevel.Debug, $"Running {DisplayName} ");
      // A zero delay completes at once, but a cancellation already requested on the token still
      // surfaces here as an exception.
      await Task.Delay(0, cancellationToken);

      if (ExportToUsb)
      {
        // The USB drive path is used as returned, with no separator appended.
        FolderPath = m_peripheralsManager.UsbDrive;
      }
      else if (FolderPath != null) FolderPath += System.IO.Path.DirectorySeparatorChar;

      // With FolderPath Exports and ExportToUsb false, the first run passes Exports plus a
      // separator plus CurrentPackages.c2v. A null FolderPath leaves only the bare file name.
      return m_haspDonglePackagerHelper.ExportC2VFile(FolderPath + C2VFilename);
    }
  }
}
