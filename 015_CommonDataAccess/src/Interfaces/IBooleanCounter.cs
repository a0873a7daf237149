/*
 * Joins ICounter and IBooleanCoreValue.
 */
using Common.Services.Interfaces;
using Common.Services;

namespace Common.DataAccess.Interfaces;

#pragma warning disable CA1040 // Avoid empty interfaces
public interface IBooleanCounter : ICounter, IBooleanCoreValue
{
    bool DefaultValue { get; set; }
    /// <summary>
    /// The new modifier hides both inherited Value members, so IBooleanCounter.Value resolves to
    /// the bool one.
    /// </summary>
    new bool Value { get; set; }
}
#pragma warning restore CA1040 // Avoid empty interfaces
