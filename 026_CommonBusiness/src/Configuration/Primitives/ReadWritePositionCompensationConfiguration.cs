/*
 * Holds the settings for reading or writing position compensation on one axis, with flags for
 * sending the data to the printer and for backing it up at start-up, plus a timeout. The class is
 * not sealed, and IsValid accepts only the Theta and Tz axes on top of the base check.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Configuration.Primitives.Subsystems;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;
using Common.Services;

namespace Common.Business.Configuration.Primitives
{
    public class ReadWritePositionCompensationConfiguration : OperationConfiguration, IReadWritePositionCompensationConfiguration
    {
        private static readonly Version Version = new (1, 0);

        /// <summary>
        /// These defaults describe a read on the Theta axis that is sent to the printer, with a
        /// 60,000 ms (one minute) timeout and no start-up backup.
        /// </summary>
        public ReadWritePositionCompensationConfiguration() : base(Version, OperationPrimitive.ReadWritePositionCompensation.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.ReadWritePositionCompensation;
            Timeout = TimeSpan.FromMilliseconds(60_000);
            IsRead = true;
            SendToPrinter = true;
            Axis = Axis.Theta;
            BackupOnStartUp = false;
        }

        public ReadWritePositionCompensationConfiguration(string alias, int index, int nextOperationIndex, bool isRead, bool sendToPrinter, Axis axis, TimeSpan timeout, bool backupOnStartUp)
            : base(Version, alias, index, nextOperationIndex)
        {
            Primitive = OperationPrimitive.ReadWritePositionCompensation;
            Timeout = timeout;
            IsRead = isRead;
            SendToPrinter = sendToPrinter;
            Axis = axis;
            BackupOnStartUp = backupOnStartUp;
        }

        public TimeSpan Timeout { get; set; }

        public bool IsRead { get; set; }

        public bool SendToPrinter { get; set; }

        public Axis Axis { get; set; }

        public bool BackupOnStartUp { get; set; }

        /// <summary>
        /// Timeout and the three flags are not checked here, so a zero timeout still validates,
        /// while any axis other than Theta or Tz does not.
        /// </summary>
        public override bool IsValid => base.IsValid && (Axis == Axis.Theta || Axis == Axis.Tz);
    }
}
