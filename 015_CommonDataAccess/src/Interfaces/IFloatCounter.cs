/*
 * A counter with float bounds, default and value.
 */
using Common.Services.Interfaces;
using Common.Services;
using System.Diagnostics.CodeAnalysis;

namespace Common.DataAccess.Interfaces
{
    [SuppressMessage("Design", "CA1040:Avoid empty interfaces", Justification = "<Pending>")]
    public interface IFloatCounter : ICounter, IFloatCoreValue
    {
        float MinValue { get; set; }
        float MaxValue { get; set; }
        float DefaultValue { get; set; }
        /// <summary>
        /// The new modifier hides the int ICounter.Value and IFloatCoreValue.Value, so
        /// IFloatCounter.Value is the float one.
        /// </summary>
        new float Value { get; set; }
    }
}
