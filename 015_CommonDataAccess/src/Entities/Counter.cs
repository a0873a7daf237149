/*
 * Database row for a counter, with every value column stored as a string and enums stored as ints.
 * ConvertToICounter parses those strings into an IntegerCounter or a FloatCounter, and for rows of
 * any other Type it logs an error and returns null.
 */
using Common.Services;
using Common.Services.Interfaces;
using Jaldetia.Common.Utilities.Logging;

namespace Common.DataAccess.Entities;

/// <summary>
/// Represents a Counter 
/// </summary>
public class Counter : Entity
{
    public string Name { get; set; }

    public string Description { get; set; }

    public int Category { get; set; }

    public int SubCategory { get; set; }

    /// <summary>
    /// Type holds a Services.ValueType number and picks the branch in ConvertToICounter.
    /// </summary>
    public int Type { get; set; }

    public int Units { get; set; }

    public string FwName { get; set; }

    public string WizardName { get; set; }

    public int AccessRights { get; set; }

    public bool FactoryUpdate { get; set; }

    public string Value { get; set; }

    public string DefaultValue { get; set; }

    public string MaxValue { get; set; }

    public string MinValue { get; set; }

    public bool DoCopy { get; set; }

    public int Threshold { get; set; }

    public int LastSystemOnTime { get; set; }

    public int LastPrintTime { get; set; }
    
    public DateTime? LastUpdatedTime { get; set; }

    /// <summary>
    /// Name is not read: the counter's ID and name come from Id, cast to int and then to
    /// CounterIDs. The string columns go through int.Parse or float.Parse, which throw on null or
    /// non-numeric text, so a row with Value "abc" raises instead of returning null.
    /// </summary>
    public ICounter ConvertToICounter()
    {
        switch (this.Type)
        {
            case (int)Services.ValueType.Integer:
                    return new Counters.IntegerCounter((CounterIDs)(int)Id,
                        Description, (CountersCategory)Category, (CountersSubCategory)SubCategory, (Units)Units, FwName,
                        WizardName, (AccessRights)AccessRights, FactoryUpdate,
                        int.Parse(MinValue), int.Parse(MaxValue), int.Parse(DefaultValue), int.Parse(Value),
                        DoCopy, Threshold, LastSystemOnTime, LastPrintTime, LastUpdatedTime);
            case (int)Services.ValueType.Float:
                    return new Counters.FloatCounter((CounterIDs)(int)Id,
                        Description, (CountersCategory)Category, (CountersSubCategory)SubCategory, (Units)Units, FwName,
                        WizardName, (AccessRights)AccessRights, FactoryUpdate,
                        float.Parse(MinValue), float.Parse(MaxValue), float.Parse(DefaultValue), float.Parse(Value),
                        DoCopy, Threshold, LastSystemOnTime, LastPrintTime, LastUpdatedTime);
        }

        // Reached for Boolean, String or unknown Type values, so callers receive null and must
        // check for it.
        Logger.Log(LogLevel.Error, "Wrong counter type");
        return null;
    }
}
