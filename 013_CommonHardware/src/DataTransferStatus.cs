/*
 * Result of a data transfer: complete, memory full, or error.
 */
namespace Common.Hardware
{
    public enum DataTransferStatus
    {
        Complete,
        MemoryFull,
        Error
    }
}
