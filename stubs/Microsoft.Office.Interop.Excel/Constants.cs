// Stands in for the Excel interop enumerations that the callers use, with Excel's values.
namespace Microsoft.Office.Interop.Excel
{
    public enum Constants
    {
        xlLTR = -5003
    }

    public enum XlFileFormat
    {
        xlOpenXMLWorkbook = 51
    }

    public enum XlSaveAsAccessMode
    {
        xlExclusive = 3
    }

    public enum XlPlatform
    {
        xlWindows = 2
    }

    public enum XlDeleteShiftDirection
    {
        xlShiftUp = -4162
    }
}
