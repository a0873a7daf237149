/*
 * Bit flags for a Hasp file check, combined with bitwise OR; NotValid (0) means no flag is set.
 */
using System;

namespace Common.Business
{
    [Flags]
    public enum HaspFileStatus
    {
        NotValid = 0,
        PrinterSerialNumberIsValid = 1 << 0,
        CycloneVersionIsValid = 1 << 1,
        CalibrationsAreValid = 1 << 2,
        ParametersAreValid = 1 << 3,
        CountersAreValid = 1 << 4,
        CycloneVersionIsReadable = 1 << 5,
        CalibrationsAreReadable = 1 << 6,
        ParametersAreReadable = 1 << 7,
        CountersAreReadable = 1 << 8,
        /// <summary>
        /// Error bits can combine with validity bits, e.g. PrinterSerialNumberIsValid | FileError
        /// is 1025.
        /// </summary>
        VersionError = 1 << 9,
        FileError = 1 << 10,
        SerialNotFoundError = 1 << 11,
        SerialMismatchError = 1 << 12,
        RestartNeeded = 1 << 13
    }
}
