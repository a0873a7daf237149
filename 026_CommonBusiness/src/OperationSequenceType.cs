/*
 * Kinds of operation sequence, each with a display name in its Description attribute.
 */
using System.ComponentModel;

namespace Common.Business
{
    public enum OperationSequenceType
    {
        /// <summary>
        /// Values run 0 to 10 in declaration order, Maintenance first and Bit last, so inserting
        /// one renumbers the rest.
        /// </summary>
        [Description("Maintenance")] Maintenance,
        [Description("In-Job Maintenance")] InJobMaintenance,

        [Description("Error Recovery")] ErrorRecovery,

        [Description("Pre-Print")] PrePrint,

        [Description("Post-Print")] PostPrint,

        [Description("Shutdown")] Shutdown,

        [Description("Startup")] Startup, // belongs to IStartupSequence

        [Description("Ready To Print")] ReadyToPrint,

        [Description("Wizard")] Wizard,

        [Description("Service")] Service,

        [Description("Bit")] Bit
    }
}
