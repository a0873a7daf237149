/*
 * A core value with a bool Value, which CounterBase reads as 1 or 0.
 */
using Common.Services.Interfaces;

namespace Common.DataAccess.Interfaces;

public interface IBooleanCoreValue : ICoreValue
{
    bool Value { get; set; }
}
