/*
 * Direction of a message: Transmit is 0, Received 1, and Sent aliases Transmit.
 */
namespace Common.Hardware
{
    public enum MessageDirection
    {
        Transmit = 0,
        Received = 1,
        Sent = Transmit
    }
}
