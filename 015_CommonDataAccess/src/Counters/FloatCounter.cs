/*
 * A counter holding a float value with min, max and default, built on CounterBase with
 * ValueType.Float. Read through ICounter.Value, it is cast to int by CounterBase, so 7.8 reads as
 * 7.
 */
using System;
using Common.DataAccess.Values;
using Common.DataAccess.Interfaces;
using Common.Services;
using Common.Services.Interfaces;

namespace Common.DataAccess.Counters;

public class FloatCounter : CounterBase, IFloatCounter
{
    /// <summary>
    /// Min, max, default and value are stored as given, and neither this constructor nor the base
    /// compares value against the bounds. lastUpdatedTime may be null.
    /// </summary>
    public FloatCounter(
                        CounterIDs counterType,
                        string description,
                        CountersCategory category,
                        CountersSubCategory subCategory,
                        Units units,
                        string fwName,
                        string wizardName,
                        AccessRights accessRights,
                        bool factoryUpdate,
                        float minValue,
                        float maxValue,
                        float defaultValue,
                        float value,
                        bool doCopy,
                        int threshold,
                        int lastSystemOnTime,
                        int lastPrintTime,
                        DateTime? lastUpdatedTime)
        : base(counterType, description, category, subCategory, Services.ValueType.Float, units, fwName, wizardName,
            accessRights, factoryUpdate, doCopy, threshold, lastSystemOnTime, lastPrintTime, lastUpdatedTime)
    {
        this.MinValue = minValue;
        this.MaxValue = maxValue;
        this.DefaultValue = defaultValue;
        this.Value = value;
    }

    /// <summary>
    /// CounterBase's copy constructor copies the metadata, and this body copies the four float
    /// fields.
    /// </summary>
    public FloatCounter(FloatCounter other) : base(other)
    {
        this.MinValue = other.MinValue;
        this.MaxValue = other.MaxValue;
        this.DefaultValue = other.DefaultValue;
        this.Value = other.Value;
    }

    /// <summary>
    /// MinValue and MaxValue are plain settable properties, and setting Value does not check them.
    /// </summary>
    public float MinValue { get; set; }

    public float MaxValue { get; set; }

    public float DefaultValue { get; set; }

    public float Value { get; set; }
}
