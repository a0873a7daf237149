/*
 * Rejection causes as bit flags that can be combined, one bit per cause, so a cause is tested with
 * HasFlag or a bitwise AND; None is 0.
 */
using System;

namespace Common.Services
{
    [Flags]
    public enum RejectionCause
    {
        None = 0,
        InternalError = 1 << 0,
        MaterialHistory = 1 << 1,
        HeadClash = 1 << 2,
        MaterialDuplicated = 1 << 3,
        AllSkipped = 1 << 4,
        ModeNotSupported = 1 << 5,
        Insufficient = 1 << 6,
        IncompatibleWithMode = 1 << 7,
        NoCommonWorkingPoint = 1 << 8,
        /// <summary>
        /// The Lower and Upper causes use bits 22, 23, 26, 27, 30 and 31, above the bits of the
        /// general and Mrw causes.
        /// </summary>
        LowerDisabled = 1 << 22,
        UpperDisabled = 1 << 23,
        LowerUnexpected = 1 << 26,
        UpperUnexpected = 1 << 27,
        LowerInsufficient = 1 << 30,
        /// <summary>
        /// 1 &lt;&lt; 31 lands in the sign bit of int, so UpperInsufficient is -2147483648 and any
        /// value holding it is negative.
        /// </summary>
        UpperInsufficient = 1 << 31,
        MrwQualityProblemsForFirstBay = 1 << 9,
        MrwQualityProblemsForSecondBay = 1 << 10,
        MrwExpiredCurrentWasteFirstBay = 1 << 11,
        MrwExpiredCurrentWasteSecondBay = 1 << 12,
        MrwNotSupportedForHymeChannel = 1 << 13,
        MrwTooMuchTimeSinceLastInitializeTanks = 1 << 14,
        MrwSystemCleansersOnlyEmptyForBay1 = 1 << 15,
        MrwSystemCleansersOnlyEmptyForBay2 = 1 << 16,
        MrwBadMaterialState = 1 << 17,
        /// <summary>
        /// Each Mrw bay alias shares its bit with a Lower or Upper cause, so MrwEmptyForFirstBay
        /// and LowerDisabled test identically.
        /// </summary>
        MrwEmptyForFirstBay = LowerDisabled,
        MrwEmptyForSecondBay = UpperDisabled,
        MrwUnexpectedForFirstBay = LowerUnexpected,
        MrwUnexpectedForSecondBay = UpperUnexpected,
        MrwInSufficientForFirstBay = LowerInsufficient,
        MrwInSufficientForSecondBay = UpperInsufficient
    }
}
