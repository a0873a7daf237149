/*
 * Chooses which data sets go into the zip file. Separate flags save it to USB, locally, or both.
 */
namespace Common.Business.Interfaces.Operations;

public interface ISaveDataToZipFile
{
    public bool CollectPrinterSoftwareData { get; }

    public bool CollectJobManagerData { get; }

    public bool CollectPrintJobHistoryData { get; }

    public bool IsSaveToUsbDrive { get; }

    public bool IsSaveLocally { get; }
}
