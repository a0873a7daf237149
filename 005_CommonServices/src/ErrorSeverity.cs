using System;
namespace Common.Services
{
    /// <summary>
    /// Defines the severity of the error type
    /// 
    /// When adding a new error take a note of the corresponding Severity table in the system requirements document 
    /// </summary>
    [Flags]
    public enum ErrorSeverity : uint
    {
        // Class mask
        Fatal = 0x00000000,                     // Not recoverable, requires SVC and restart
        /// <summary>
        /// The class occupies the top nibble, so masking with 0xF0000000 gives the class.
        /// </summary>
        NotRestartableHigh = 0x10000000,        // Requires service action, per failure 
        NotRestartableMedium = 0x20000000,      // Requires service action, per state or per session
        NotRestartableLow = 0x30000000,         // Requires service action, per action or per operation
        RestartableHigh = 0x40000000,           // Restart per app run
        RestartableMedium = 0x50000000,         // Restart per user session or print job
        RestartableLow = 0x60000000,            // Restart per action or per operation
        Action = 0x70000000,                    // Required user action
        /// <summary>
        /// Warning and the values above it set bit 31, which is why the underlying type is uint.
        /// </summary>
        Warning = 0x80000000,                   // Warnin - during a print job
        Note = 0x90000000,                      // Post print job warnin
        Installation = 0xa0000000,              // thowing an exception durnig installation           
        /// <summary>
        /// SoftwareError is bit 27 and is meant to be ORed onto a class.
        /// </summary>
        SoftwareError = 0x08000000,             // A Software Error. A bit that can be added 

        // Details mask
        PrintJob = 0x1300000,                   // Errors that occurred while a print job was in progress. This should be added on top of error severity.

        // ID mask
        IdMask = 0xF0000,

        /// <summary>
        /// A class nibble that no error uses.
        /// </summary>
        NotSet = 0xF0000000,
        Critical0 = 0x1,
        ErrorM4Inch5 = 0x2,
        ErrorM9Inch5 = 0x3,
        ErrorM14Inch5 = 0x4,
        ErrorM24Inch5 = 0x5,
        ErrorP10 = 0x6,
        ErrorP20 = 0x7,
        ErrorP30 = 0x8,
        None = 0x9,
        Warning5 = 0xA,
        WarningM5 = 0xB,
        Severe = 0xC,
        Catastrophic = 0xD,
        Serious = 0xE,
        Error = 0xF,
        Minor = 0x10,
        TBD = 0x11,
        Info = 0x12,
        Blank = 0x13,
        Debug = 0x14,
        NONE = None,
        Undefined = NotSet
    }
}
