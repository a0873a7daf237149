/*
 * Carries usage data for one logical printhead: seconds printing, microliters printed, and three
 * ordered logs of material and Vpp calibration entries. IsEqual compares two such records field by
 * field and log by log, position by position. PrintheadInfoResource relies on it when comparing
 * whole heads.
 */
using System.Collections.Generic;
using Common.Hardware.Interfaces.Resources;

namespace Common.Hardware.Resources
{
    public class LogicalPrintheadInfoResource : Resource, ILogicalPrintheadInfoResource
    {
        #region Constructors

        /// <summary>
        /// Leaves the three logs null. IsEqual reads their Count, so an instance built this way
        /// must have them assigned before it is compared.
        /// </summary>
        public LogicalPrintheadInfoResource()
        {
            
        }

        public LogicalPrintheadInfoResource(uint secondsPrinting, uint microlitersPrinted, IList<IMaterialLogEntry> materialLog,
            IList<IVppCalibrationLogEntry> singlePulseVppCalibrationLog,
            IList<IVppCalibrationLogEntry> doublePulseVppCalibrationLog)
        {
            SecondsPrinting = secondsPrinting;
            MicrolitersPrinted = microlitersPrinted;
            // The lists are stored as given, not copied, so later changes to the caller's lists
            // show up here.
            MaterialLog = materialLog;
            SinglePulseVppCalibrationLog = singlePulseVppCalibrationLog;
            DoublePulseVppCalibrationLog = doublePulseVppCalibrationLog;
        }

        #endregion

        #region Methods

        #region Properties

        public uint SecondsPrinting { get; set; }

        public uint MicrolitersPrinted { get; set; }

        public IList<IMaterialLogEntry> MaterialLog { get; set; }

        public IList<IVppCalibrationLogEntry> SinglePulseVppCalibrationLog { get; set; }

        public IList<IVppCalibrationLogEntry> DoublePulseVppCalibrationLog { get; set; }

        #endregion Properties

        #endregion Methods

        public bool IsEqual(ILogicalPrintheadInfoResource headInfo)
        {
            // A null headInfo makes the lifted comparison false, so the method returns false
            // before any member of headInfo is dereferenced.
            if (!(SecondsPrinting == headInfo?.SecondsPrinting &&
                  MicrolitersPrinted == headInfo.MicrolitersPrinted)) return false;

            // The count check comes first so the index loop cannot run past the other list.
            // Entries are matched by position, so the same entries in a different order compare
            // unequal: [A,B] against [B,A] fails at index 0.
            if (MaterialLog.Count != headInfo.MaterialLog.Count) return false;
            for (var i = 0; i < MaterialLog.Count; i++)
            {
                if (!MaterialLog[i].IsEqual(headInfo.MaterialLog[i])) return false;
            }

            if (SinglePulseVppCalibrationLog.Count != headInfo.SinglePulseVppCalibrationLog.Count) return false;
            for (var i = 0; i < SinglePulseVppCalibrationLog.Count; i++)
            {
                if (!SinglePulseVppCalibrationLog[i].IsEqual(headInfo.SinglePulseVppCalibrationLog[i])) return false;
            }

            if (DoublePulseVppCalibrationLog.Count != headInfo.DoublePulseVppCalibrationLog.Count) return false;
            for (var i = 0; i < DoublePulseVppCalibrationLog.Count; i++)
            {
                if (!DoublePulseVppCalibrationLog[i].IsEqual(headInfo.DoublePulseVppCalibrationLog[i])) return false;
            }
            return true;
        }
    }
}
