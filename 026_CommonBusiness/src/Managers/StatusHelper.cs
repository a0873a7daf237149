/*
 * Translates a cartridge error status into the channel error status of the same name, as an
 * extension method on CartridgeErrorStatus. Each of the sixteen listed cartridge values maps one
 * to one, and any other value falls through to ChannelErrorStatus.None.
 */
using Common.Services;

namespace Common.Business.Managers;

/// <summary>
/// Extension methods for status helper
/// </summary>
public static class StatusHelper
{
    /// <summary>
    ///     Converting of CartridgeErrorStatus to ChannelErrorStatus
    /// </summary>
    /// <param name="val">CartridgeErrorStatus</param>
    /// <returns>ChannelErrorStatus</returns>
    public static ChannelErrorStatus GetChannelErrorStatus(this CartridgeErrorStatus val)
    {
        // Default for any value with no case below, such as a number cast to the enum that names
        // no member.
        var result = ChannelErrorStatus.None;
        // Matching goes by member name, not by numeric value, so the two enums may number their
        // members differently; for example, HeadNotDetected returns
        // ChannelErrorStatus.HeadNotDetected whatever number each enum gives it.
        switch (val)
        {
            case CartridgeErrorStatus.Overcurrent:
                result = ChannelErrorStatus.Overcurrent;
                break;
            case CartridgeErrorStatus.JhTempNotInRange:
                result = ChannelErrorStatus.JhTempNotInRange;
                break;
            case CartridgeErrorStatus.HeadEepromError:
                result = ChannelErrorStatus.HeadEepromError;
                break;
            case CartridgeErrorStatus.LowVoltage:
                result = ChannelErrorStatus.LowVoltage;
                break;
            case CartridgeErrorStatus.HighVoltage:
                result = ChannelErrorStatus.HighVoltage;
                break;
            case CartridgeErrorStatus.FwUpgradeInterrupted:
                result = ChannelErrorStatus.FwUpgradeInterrupted;
                break;
            case CartridgeErrorStatus.HeadResistorInvalid:
                result = ChannelErrorStatus.HeadResistorInvalid;
                break;
            case CartridgeErrorStatus.HeadNotDetected:
                result = ChannelErrorStatus.HeadNotDetected;
                break;
            case CartridgeErrorStatus.HeadBrokenDown:
                result = ChannelErrorStatus.HeadBrokenDown;
                break;
            case CartridgeErrorStatus.FireTimeout:
                result = ChannelErrorStatus.FireTimeout;
                break;
            case CartridgeErrorStatus.DriverFpgaCrc:
                result = ChannelErrorStatus.DriverFpgaCrc;
                break;
            case CartridgeErrorStatus.JetDisabled:
                result = ChannelErrorStatus.JetDisabled;
                break;
            case CartridgeErrorStatus.PulseFlowFault:
                result = ChannelErrorStatus.PulseFlowFault;
                break;
            case CartridgeErrorStatus.JhCompensationInvalid:
                result = ChannelErrorStatus.JhCompensationInvalid;
                break;
            case CartridgeErrorStatus.JhWakeupFailed:
                result = ChannelErrorStatus.JhWakeupFailed;
                break;
            // UnknownError is carried over as its own channel value rather than collapsing into
            // None.
            case CartridgeErrorStatus.UnknownError:
                result = ChannelErrorStatus.UnknownError;
                break;
        }

        // A member added to CartridgeErrorStatus returns None here until it gets its own case.
        return result;
    }
}
