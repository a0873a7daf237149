using System;
using System.Diagnostics;
using Common.LoggerWrapper;

namespace Common.Shared
{
    /// <summary>
    /// Keeps the job manager's processes off the core that the printer's embedded software uses.
    /// </summary>
    public static class ProcessExtensions
    {
        /// <summary>
        /// Excludes the 13th core from the process affinity; a portable installation has no
        /// embedded software beside it and keeps every core.
        /// </summary>
        public static void SetAffinityWithEmbedded(this Process process, ICommonLoggerWrapper logger, bool isPortable = false)
        {
            logger.Info("Setting affinity with embedded (portable: {0}).", isPortable);
            if (isPortable || Environment.ProcessorCount <= 1)
            {
                return;
            }

            var mask = (ulong)process.ProcessorAffinity;
            process.ProcessorAffinity = (IntPtr)(long)(mask & ~((ulong)1 << 12));
        }
    }
}
