/*
 * Usage and calibration history for one logical head, held twice in IPrintheadInfoResource as
 * OddHeadInfo and EvenHeadInfo.
 */
using System.Collections.Generic;

namespace Common.Hardware.Interfaces.Resources
{
    public interface ILogicalPrintheadInfoResource : IResource
    {
        uint SecondsPrinting { get; set; }

        uint MicrolitersPrinted { get; set; }

        IList<IMaterialLogEntry> MaterialLog { get; set; }

        IList<IVppCalibrationLogEntry> SinglePulseVppCalibrationLog { get; set; }

        IList<IVppCalibrationLogEntry> DoublePulseVppCalibrationLog { get; set; }

        bool IsEqual(ILogicalPrintheadInfoResource headInfo);
    }
}
