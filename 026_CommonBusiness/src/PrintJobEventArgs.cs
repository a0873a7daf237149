using System;

namespace Common.Business
{
    /// <summary>
    /// Contains information about a print job.
    /// </summary>
    public class PrintJobEventArgs : EventArgs
    {
        /// <summary>
        /// Gets print job metadata.
        /// </summary>
        public PrintJobMetadata PrintJobMetadata { get; private set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="printJobMetadata">Print job information.</param>
        public PrintJobEventArgs(PrintJobMetadata printJobMetadata)
        {
            // PrintJobMetadata is a struct, so this stores a copy of its fields; its array fields
            // still share their contents.
            PrintJobMetadata = printJobMetadata;
        }
    }
}
