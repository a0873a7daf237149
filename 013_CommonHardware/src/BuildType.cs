/*
 * Debug or Release build kind, stored in a single byte.
 */
namespace Common.Hardware
{
    public enum BuildType : byte
    {
        Debug,
        Release
    }
}
