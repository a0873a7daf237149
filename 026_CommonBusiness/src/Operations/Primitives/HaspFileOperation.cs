/*
 * Lists the seven HASP data-file steps that HaspFile's DoWork switches on.
 */
namespace Common.Business.Operations.Primitives
{
    public enum HaspFileOperation
    {
        Initialize,
        CopyDataFromDbToHasp,
        CopyDataFromHaspToDb,
        ResetFile,
        ResetFileWithoutPrinterSerialNumber,
        SetVersion,
        SetSerial
    }
}
