// Stands in for StudioApi (the slicer SDK that hands print jobs from the slicer to the printer): no slicer runs here, so no slice ever arrives.
namespace StudioApi
{
    /// <summary>
    /// Result codes of the slicer SDK.
    /// </summary>
    public enum ERROR_CODE
    {
        NO_ERROR = 0,
        NO_DATA = 1,
        NOT_REGISTERED = 2
    }

    public enum DoorStatus
    {
        DoorClosed,
        DoorOpen
    }

    public enum PrintDirection
    {
        InternalRadius
    }

    public enum UvStatus
    {
        Off,
        On
    }

    /// <summary>
    /// The printer side of the SDK, which the printer implements and registers with ExposedCalls.
    /// </summary>
    public abstract unsafe class PrinterInterface
    {
        public abstract void AddJobCommand(int totalNumberOfSlices, float totalHeightInMm, string printMode, bool shift600Dpi, bool isResumedJob, sbyte* jobName, int jobId, float boundingR, float takenDeadZoneAngle, float innermostR, string[] modelNames);
        public abstract void EndModelCommand();
        public abstract float Get2ndInterlaceNoOfPixels(byte requestedMode, string[] rModelNames, string[] rSupportNames);
        public abstract int GetActualNumberOfSwathsForCurrentLayer();
        public abstract void GetAdditionalHostParams(int maxBuffSize, sbyte* bufferPtr, int* buffSizeUsed);
        public abstract float GetAirBlastPurgeDuration(byte requestedMode, string[] rModelNames, string[] rSupportNames);
        public abstract float GetAirPressurePurgeDuration(byte requestedMode, string[] rModelNames, string[] rSupportNames);
        public abstract float GetAverageHQLayerHeightIn_um(byte requestedMode, string[] rModelNames, string[] rSupportNames);
        public abstract float GetAverageHSLayerHeightIn_um(byte requestedMode, string[] rModelNames, string[] rSupportNames);
        public abstract int GetConfigFile(void* fileBuffer, int bufferSize, uint* fileByteCounter);
        public abstract int GetConfigFileSize();
        public abstract int GetCurrentJobTotalSlicesNum();
        public abstract float GetCurrentModelHeight();
        public abstract int GetDoorStatus();
        public abstract float GetExpectedBmpXResolution(byte requestedMode, string[] rModelNames, string[] rSupportNames);
        public abstract uint GetExpectedBmpYResolution(byte requestedMode, string[] rModelNames, string[] rSupportNames);
        public abstract float GetFinalFireAllDuration(byte requestedMode, string[] rModelNames, string[] rSupportNames);
        public abstract float GetFireAllPurgeDuration(byte requestedMode, string[] rModelNames, string[] rSupportNames);
        public abstract int GetHaspExpirationDate();
        public abstract int GetHeatingTime(byte requestedMode);
        public abstract uint GetInterlaceNoOfPixels(byte requestedMode, string[] rModelNames, string[] rSupportNames);
        public abstract bool GetIsEmptyPassSkippingEnabled(byte requestedMode, string[] rModelNames, string[] rSupportNames);
        public abstract float GetJettingFrequency(byte requestedMode);
        public abstract int GetLastPrintedSliceNum();
        public abstract int GetLicensedDigitalMaterialCount();
        public abstract int GetLicensedDigitalMaterialName(int entryIndex, int buffSize, sbyte* nameBuff);
        public abstract int GetLicensedMaterialCount();
        public abstract int GetLicensedMaterialName(int entryIndex, int buffSize, sbyte* nameBuff);
        public abstract sbyte GetLicensedOperationModes();
        public abstract string PrintModeByteToName(sbyte modeByte);
        public abstract int GetLicensedPackageCount();
        public abstract uint GetLicensedPackageID(int entryIndex);
        public abstract int GetLicensedPackageName(int entryIndex, int buffSize, sbyte* nameBuff);
        public abstract int GetLicensedTrayProperties();
        public abstract uint GetMaxScatterFactor(byte requestedMode, string[] rModelNames, string[] rSupportNames);
        public abstract int GetMinInterLayerDelay(byte requestedMode, string[] rModelNames, string[] rSupportNames);
        public abstract uint GetMinScatterFactor(byte requestedMode, string[] rModelNAmes, string[] rSupportNames);
        public abstract uint GetModelCircResolution(byte requestedMode);
        public abstract int GetModelResinInformation(int resinIndex, bool* isResinValid, int* resinTotalWeight);
        public abstract int GetModelResinName(int resinIndex, sbyte* resinName, int maxNameLen);
        public abstract int GetModelResinsNum();
        public abstract uint GetModelRResolution(byte requestedMode);
        public abstract int GetPrintDirection(byte requestedMode, string[] rModelNames, string[] rSupportNames);
        public abstract void GetPrinterControllerVersion(sbyte* version, int maxVerLen);
        public abstract int GetPrinterState();
        public abstract int GetPrinterType();
        public abstract float GetRMotorAcceleration(byte requestedMode, string[] rModelNames, string[] rSupportNames);
        public abstract float GetRMotorVelocity(byte requestedMode, string[] rModelNames, string[] rSupportNames);
        public abstract float GetRNativeDPI(byte requestedMode);
        public abstract float GetRStepsPerPixel(byte requestedData, string[] rModelNames, string[] rSupportNames);
        public abstract int GetScanningCycles(byte requestedData, string[] rModelNames, string[] rSupportNames);
        public abstract int GetSupportResinInformation(int resinIndex, bool* isResinValid, int* resinTotalWeight);
        public abstract int GetSupportResinName(int resinIndex, sbyte* resinName, int maxNameLen);
        public abstract int GetSupportResinsNum();
        public abstract float GetComulativeSwathWidth(byte requestedMode, int swathCount);
        public abstract int GetMaxSwathCount(byte requestedMode);
        public abstract uint GetTimeBetweenFireAllInSec(byte requestedMode, string[] rModelNames, string[] rSupportNames);
        public abstract uint GetTimeBetweenPurgesInSec(byte requestedMode, string[] rModelNames, string[] rSupportNames);
        public abstract int GetTotalNumberOfSwathsForCurrentLayer();
        public abstract float GetTrayRpm(byte requestedData, string[] modelNames, string[] supportNames);
        public abstract int GetUVLampsStatus();
        public abstract void GetWasteInformation(bool* isWasteContainerInserted, int* wasteTotalWeight);
        public abstract float GetWipeDuration(byte requestedData, string[] rModelNames, string[] rSupportNames);
        public abstract bool IsTrayInserted();
        public abstract void PausePrintCommand(int errCode);
        public abstract void PutNewSliceCommand(void* sliceData, int dataSize, int sliceNum, float sliceZ, int rowOffset, int colOffset, int numRows, int numCols);
        public abstract void ResumePausedPrintCommand();
        public abstract void SetFlexibleParameter(short paramId, short paramType, int paramSize, sbyte* paramBuff);
        public abstract void SetFlexibleParametersCommand();
        public abstract void StopPrintCommand(int errCode);
        public abstract float GetPrintHeadAngle();
        public abstract float GetMaxZ();
        public abstract float GetPlatterMinR();
        public abstract float GetPlatterMaxR();
        public abstract void GetHaspSerialNum(sbyte* serialNum, int maxSnLen);
    }

    /// <summary>
    /// Calls from the printer into the SDK.
    /// </summary>
    public sealed class ExposedCalls
    {
        private PrinterInterface _printerInterface;

        public static ExposedCalls Instance { get; } = new ExposedCalls();

        public ERROR_CODE init() => _printerInterface == null ? ERROR_CODE.NOT_REGISTERED : ERROR_CODE.NO_ERROR;

        public ERROR_CODE setPrinterInterface(PrinterInterface printerInterface)
        {
            _printerInterface = printerInterface;
            return ERROR_CODE.NO_ERROR;
        }

        public ERROR_CODE Start() => ERROR_CODE.NO_ERROR;

        public ERROR_CODE GetNewSlice() => ERROR_CODE.NO_DATA;

        public ERROR_CODE ReportEndOfPrintJob() => ERROR_CODE.NO_ERROR;

        public ERROR_CODE ReportPrintStop(int errorCode, int lastPrintedSlice) => ERROR_CODE.NO_ERROR;
    }
}

namespace StudioApi.Model
{
    internal static class NamespaceDoc
    {
    }
}

namespace StudioApi.API
{
    internal static class NamespaceDoc
    {
    }
}
