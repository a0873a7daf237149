/*
 * Headboard records: head serial-number reads, install log entries, and the headboard info block
 * with its counters, fatal error code and install history. Records are compared with IsEqual.
 */
using System;
using System.Collections.Generic;

namespace Common.Hardware.Interfaces.Resources
{
    public interface IHeadInstallLogEntry
    {
        string SerialNumber { get; set; }

        uint InstalledTimestamp { get; set; }

        DateTime InstalledTime { get; set; }
    }

    public interface IHeadSerialNumberResource : IResource
    {
        string SerialNumbers { get; set; }

        int HeadIndex { get; set; }
    }

    public interface IHeadboardInfoResource : IResource
    {
        uint Programmed { get; set; }

        string MainBoardSerialNumber { get; set; }

        uint OnTimeSeconds1 { get; set; }

        uint OnTimeSeconds2 { get; set; }

        uint SecondsPrinting { get; set; }

        uint FatalErrorCode { get; set; }

        /// <summary>
        /// A nested list: HeadInstallLog[i] is one inner list of IHeadInstallLogEntry items, and
        /// HeadInstallLog[i][j] is one entry.
        /// </summary>
        IList<IList<IHeadInstallLogEntry>> HeadInstallLog { get; set; }

        bool IsEqual(IHeadboardInfoResource hdbInfo);
    }
}
