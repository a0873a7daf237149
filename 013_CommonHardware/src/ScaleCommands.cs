/*
 * Two scale enums, communication states and command kinds; Tare is an alias of Tarring.
 */
namespace Common.Hardware
{
    public enum ScaleCommunicationType
    {
        Connected,
        Measuring,
        SerialPort
    }

    public enum ScaleCommandType
    {
        Connect,
        Read,
        Reset,
        Tarring,
        ReadImmediately,
        unidentified,
        Tare = Tarring
    }
}
