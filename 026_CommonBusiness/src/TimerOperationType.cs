/*
 * Timer actions: set, reset, or check whether it has expired.
 */
namespace Common.Business
{
    public enum TimerOperationType
    {
        Set,
        Reset,
        CheckExpired
    }
}
