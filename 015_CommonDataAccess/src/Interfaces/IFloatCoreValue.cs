/*
 * A core value with a float Value, which CounterBase casts to int by truncation.
 */
using Common.Services.Interfaces;

namespace Common.DataAccess.Interfaces;

public interface IFloatCoreValue : ICoreValue
{
    float Value { get; set; }
}
