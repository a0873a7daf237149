/*
 * Wraps an Error together with the set of sources allowed to clear it. Code, description and
 * timestamp are forwarded to the wrapped Error, so both views stay in step. The constructor picks
 * the clear sources from the code's priority bits via ErrorEvaluator. An implicit conversion hands
 * back the wrapped Error instance, and equality accepts an Alert, an Error or a bare uint code.
 */
using System;
using Common.Services.Interfaces;

namespace Common.Services.Errors
{
    public class Alert : IAlert
    {
        [Flags]
        public enum ClearSource
        {
            Timeout = (1 << 0), // 1 
            User = (1 << 1), // 2
            Recovery = (1 << 2), // 4
            Detector = (1 << 3), // 8
            StartActivityEvent = (1 << 4), // 16
            /// <summary>
            /// The flag bits are 1, 2, 4, 8 and 16, so All is 31; every other member is an alias
            /// sharing one of those bits.
            /// </summary>
            All = Timeout | User | Recovery | Detector | StartActivityEvent,
            Alerts = Detector,
            AlertsClear = Detector,
            Warning = Recovery,
            Button = User,
            Popup = User,
            UiUserBtn = Recovery,
            EmbeddedUi = User,
            AllAlertsClear = User,
            EventClear = Recovery,
            PrinterIdle = Recovery,
            RecoverySequenceError = Recovery,
            Maintenance = Recovery,
            BeginPrint = StartActivityEvent,
            AllClear = All
        }

        public ClearSource ClearableBy { get; set; }

        private readonly Error _error;
        public Error Err => _error;
        public uint Code => _error.Code;
        public string Description => _error.Description;
        public DateTime DateAndTime { get => _error.DateAndTime; set => _error.DateAndTime = value;}
        public bool ErrorPopupable { get; set; }

        public Alert(Error err)
        {
            _error = err ?? throw new ArgumentNullException(nameof(err));
            ErrorPopupable = _error.ErrorPopupable;
            // Warning (top nibble 0x8) and installation (0xA) codes are clearable by Detector,
            // Recovery, User or Timeout, value 15; every other code only by Recovery, value 4.
            ClearableBy = (ErrorEvaluator.IsWarning(err.Code) || ErrorEvaluator.IsInstallation(err.Code)) ? (ClearSource.Detector | ClearSource.Recovery | ClearSource.User | ClearSource.Timeout) : ClearSource.Recovery;
        }

        public static implicit operator Error(Alert srcAlert)
        {
            return srcAlert._error;
        }

        public override bool Equals(object obj)
        {
            if (obj is Alert alert)
            {
                // Error's == compares codes only, so two alerts match when their codes and clear
                // sources agree even if their texts differ.
                return _error == alert.Err && ClearableBy == alert.ClearableBy;
            }

            if (obj is Error error)
            {
                return _error == error;
            }

            if (obj is uint candidate)
            {
                return _error.Code == candidate;
            }

            return false;
        }
    }
}
