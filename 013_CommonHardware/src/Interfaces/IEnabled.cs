/*
 * Minimal on/off contract: a setter method paired with a read-only flag.
 */
namespace Common.Hardware.Interfaces
{
    public interface IEnabled
    {
        void SetEnabled(bool enabled);
        bool IsEnabled { get; }
    }
}
