using System;

namespace Common.Shared.Exceptions
{
    /// <summary>
    /// Thrown when saved data does not match the checksum it came with.
    /// </summary>
    public class ChecksumMismatchException : Exception
    {
        public ChecksumMismatchException(string message)
            : base(message)
        {
        }
    }
}
