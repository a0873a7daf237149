/*
 * Operations on the Hasp file and its database copy; the last two names alias SetSerial and
 * SetVersion.
 */
namespace Common.Business
{
    public enum HaspFileOperation
    {
        // Generic operations
        Initialize,
        CopyDataFromHaspToDb,
        CopyDataFromDbToHasp,
        ResetFile,
        SetSerial,
        SetVersion,
        ResetFileWithoutPrinterSerialNumber,
        SetSerialNumber = SetSerial,
        SetVersionNumber = SetVersion
    }
}
