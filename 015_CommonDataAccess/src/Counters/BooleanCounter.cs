/*
 * A counter whose value is a bool, built on CounterBase with ValueType.Boolean. Read through
 * ICounter.Value, it gives 1 for true and 0 for false, because CounterBase pattern-matches on
 * IBooleanCoreValue.
 */
using System;
using Common.DataAccess.Values;
using Common.Services;
using Common.Services.Interfaces;
using Common.DataAccess.Interfaces;

namespace Common.DataAccess.Counters;

public class BooleanCounter : CounterBase, ICounter, IBooleanCounter, ICounterValue, ICoreValue, IValueType
{
    /// <summary>
    /// lastUpdatedTime is a plain DateTime here and becomes a non-null DateTime? in the base.
    /// </summary>
    public BooleanCounter(CounterIDs counterType, string description, CountersCategory category, CountersSubCategory subCategory, Units units, string fwName, string wizardName,
        AccessRights accessRights, bool factoryUpdate, bool defaultValue, bool value, bool doCopy, int threshold, int lastSystemOnTime, int lastPrintTime, DateTime lastUpdatedTime)
        : base(counterType, description, category, subCategory, Services.ValueType.Boolean, units, fwName, wizardName, accessRights, factoryUpdate, doCopy, threshold, lastSystemOnTime, lastPrintTime, lastUpdatedTime)
    {
        this.DefaultValue = defaultValue;
        this.Value = value;
    }

    /// <summary>
    /// CounterBase's copy constructor copies the counter metadata, and this body copies only the
    /// two bool values.
    /// </summary>
    public BooleanCounter(BooleanCounter other)
        : base(other)
    {
        this.DefaultValue = other.DefaultValue;
        this.Value = other.Value;
    }

    public bool DefaultValue { get; set; }

    public bool Value { get; set; }
}
