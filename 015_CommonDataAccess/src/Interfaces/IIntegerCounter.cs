using Common.Services.Interfaces;

namespace Common.DataAccess.Interfaces
{
    /// <summary>
    /// Declares the integer counter's range and default alongside the current value.
    /// </summary>
    public interface IIntegerCounter : ICounter, IIntegerCoreValue
    {
        int MinValue { get; set; }
        int MaxValue { get; set; }
        int DefaultValue { get; set; }
        new int Value { get; set; }
    }
}
