/*
 * Print file kinds, with Unknown as the zero default.
 */
namespace Common.Business
{
    public enum PrintFileType
    {
        Unknown,
        TravelFile,
        SliceFile
    }
}
