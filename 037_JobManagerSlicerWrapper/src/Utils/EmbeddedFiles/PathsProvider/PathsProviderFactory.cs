/*
 * Maps the printer type id to a paths provider type. Ids not defined in PrinterType throw
 * NotSupportedException, and the rest are split by their hundreds.
 */
using System;

namespace JobManager.SlicerWrapper.Utils.EmbeddedFiles.PathsProvider
{
    /// <summary>
    /// J55 printers (machine types 26xx, 27xx and 2830) get J55PathsProvider, every other known type DefaultRegistryPathsProvider.
    /// </summary>
    public class PathsProviderFactory : IPathsProviderFactory
    {
        private readonly IPrinterDetailsProvider _printerDetailsProvider;

        public PathsProviderFactory(IPrinterDetailsProvider printerDetailsProvider)
        {
            _printerDetailsProvider = printerDetailsProvider ?? throw new ArgumentNullException(nameof(printerDetailsProvider));
        }

        public Type GetPathsProviderType()
        {
            var printerTypeId = _printerDetailsProvider.GetPrinterTypeId();
            if (!Enum.IsDefined(typeof(PrinterType), printerTypeId))
            {
                throw new NotSupportedException($"Printer type {printerTypeId} is not supported.");
            }

            // Integer division gives the hundreds: any defined id from 2600 to 2799 gives series
            // 26 or 27 and J55PathsProvider, while in series 28 only 2830 does.
            var series = printerTypeId / 100;
            return series == 26 || series == 27 || printerTypeId == 2830
                ? typeof(J55PathsProvider)
                : typeof(DefaultRegistryPathsProvider);
        }
    }
}
