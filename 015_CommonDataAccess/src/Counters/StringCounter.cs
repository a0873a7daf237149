/*
 * A counter whose value and default are strings, built on CounterBase with ValueType.String. Units
 * is still passed through to the base.
 */
using System;
using Common.DataAccess.Values;
using Common.Services;
using Common.Services.Interfaces;
using Common.DataAccess.Interfaces;

namespace Common.DataAccess.Counters;

public class StringCounter : CounterBase, IStringCounter
{
    /// <summary>
    /// lastUpdatedTime is a non-nullable DateTime here and is widened to DateTime? for the base.
    /// Null strings are stored as given.
    /// </summary>
    public StringCounter(CounterIDs counterType, string description, CountersCategory category, CountersSubCategory subCategory, Units units, string fwName,
        string wizardName, AccessRights accessRights, bool factoryUpdate, string defaultValue, string value, bool doCopy, int threshold, int lastSystemOnTime, int lastPrintTime, DateTime lastUpdatedTime)
        : base(counterType, description, category, subCategory, Services.ValueType.String, units, fwName, wizardName, accessRights, factoryUpdate, doCopy, threshold, lastSystemOnTime, lastPrintTime, lastUpdatedTime)
    {
        this.DefaultValue = defaultValue;
        this.Value = value;
    }

    /// <summary>
    /// Copies the two string references after CounterBase copies the metadata.
    /// </summary>
    public StringCounter(StringCounter other)
        : base(other)
    {
        this.DefaultValue = other.DefaultValue;
        this.Value = other.Value;
    }

    public string DefaultValue { get; set; }

    public string Value { get; set; }
}
