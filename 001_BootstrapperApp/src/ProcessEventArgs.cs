/*
 * Event data carrying the exit code of a finished process.
 */
using System;

namespace BootstrapperApp
{
    class ProcessEventArgs : EventArgs
    {
        public ProcessEventArgs(Int32 exitCode)
        {
            ExitCode = exitCode;
        }

        public Int32 ExitCode { get; set; }
    }
}
