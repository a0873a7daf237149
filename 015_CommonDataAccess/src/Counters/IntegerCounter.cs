/*
 * A counter holding an int value with min, max and default, built on CounterBase with
 * ValueType.Integer. Otherwise it mirrors FloatCounter field for field.
 */
using System;
using Common.DataAccess.Interfaces;
using Common.DataAccess.Values;
using Common.Services;
using Common.Services.Interfaces;

namespace Common.DataAccess.Counters;

public class IntegerCounter : CounterBase, IIntegerCounter
{
    /// <summary>
    /// Bounds, default and value are stored as passed, and no step here or in CounterBase checks
    /// that minValue &lt;= value &lt;= maxValue, so a row with value 12 and max 10 loads unchanged.
    /// </summary>
    public IntegerCounter(
                            CounterIDs counterType,
                            string description,
                            CountersCategory category,
                            CountersSubCategory subCategory,
                            Units units,
                            string fwName,
                            string wizardName,
                            AccessRights accessRights,
                            bool factoryUpdate,
                            int minValue,
                            int maxValue,
                            int defaultValue,
                            int value,
                            bool doCopy,
                            int threshold,
                            int lastSystemOnTime,
                            int lastPrintTime,
                            DateTime? lastUpdatedTime)
        : base(counterType, description, category, subCategory, Services.ValueType.Integer, units, fwName, wizardName,
            accessRights, factoryUpdate, doCopy, threshold, lastSystemOnTime, lastPrintTime, lastUpdatedTime)
    {
        this.MinValue = minValue;
        this.MaxValue = maxValue;
        this.DefaultValue = defaultValue;
        this.Value = value;
    }

    /// <summary>
    /// Takes an IntegerCounter rather than any ICounter, so the four int fields can be read
    /// directly after CounterBase copies the metadata.
    /// </summary>
    public IntegerCounter(IntegerCounter other) : base(other)
    {
        this.MinValue = other.MinValue;
        this.MaxValue = other.MaxValue;
        this.DefaultValue = other.DefaultValue;
        this.Value = other.Value;
    }

    public int MinValue { get; set; }

    public int MaxValue { get; set; }

    public int DefaultValue { get; set; }

    /// <summary>
    /// Setting Value never clamps it to MinValue or MaxValue.
    /// </summary>
    public int Value { get; set; }
}
