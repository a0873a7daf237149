/*
 * Holds the shared state for the typed counters: an enum ID plus category, access and timing
 * metadata, with name, description, value type and units handed to CoreValue. Each subclass passes
 * its own ValueType and adds a typed Value. ICounter.Value turns that value into an int: floats
 * are truncated toward zero (2.9f gives 2, -2.9f gives -2), bools give 1 or 0, and any other
 * instance that reaches it gives 0.
 */
using System;
using Common.Services;
using Common.Services.Interfaces;
using Common.DataAccess.Values;
using Common.DataAccess.Interfaces;

namespace Common.DataAccess.Counters;

/// <summary>
/// Holds all the information of a given Counter 
/// </summary>
public class CounterBase : CoreValue, ICounter 
{
    /// <summary>
    /// The CoreValue name is the enum member name, and Enum.GetName returns null when counterType
    /// is not a defined CounterIDs value.
    /// </summary>
    public CounterBase(CounterIDs counterType, string description, CountersCategory category, CountersSubCategory subCategory, Services.ValueType type, Units units, string fwName, string wizardName, AccessRights accessRights,
                                                bool factoryUpdate, bool doCopy, int threshold, int lastSystemOnTime, int lastPrintTime, DateTime? lastUpdatedTime) : base(Enum.GetName(typeof(CounterIDs), counterType), description, type, units)
    {
        this.CounterIDs = counterType;
        this.Category = category;
        this.SubCategory = subCategory;
        this.LastUpdatedTime = lastUpdatedTime;
        this.FwName = fwName;
        this.WizardName = wizardName;
        this.AccessRights = accessRights;
        this.FactoryUpdate = factoryUpdate;
        // The *Val properties are int copies of the enums, taken once here. They are separate
        // auto-properties, so setting Category later does not change CategoryVal, and the same
        // holds for the others.
        this.CounterTypeVal = (int)counterType;
        this.CategoryVal = (int)category;
        this.SubCategoryVal = (int)this.SubCategory;
        this.AccessRightsVal = (int)this.AccessRights;
        this.DoCopy = doCopy;
        this.Threshold = threshold;
        this.LastSystemOnTime = lastSystemOnTime;
        this.LastPrintTime = lastPrintTime;
        // IsResetable is false exactly when the ID appears in CountersData.NoResetCounters, and
        // true otherwise.
        this.IsResetable = !CountersData.NoResetCounters.Contains(counterType);
    }

    /// <summary>
    /// Copy constructor. Copies the values of the other counter.
    /// </summary>
    /// <param name="other"></param>
    protected CounterBase(ICounter other) :
                                    base(
                                        other.CounterIDs.ToString(),
                                        other.Description,
                                        other.ValueType,
                                        other.Units
                                        )
    {
        // The base call above names the value with CounterIDs.ToString(), which matches
        // Enum.GetName for defined IDs and yields the number as text for an undefined one.
        this.CounterIDs = other.CounterIDs;
        this.Category = other.Category;
        this.SubCategory = other.SubCategory;
        this.LastUpdatedTime = other.LastUpdatedTime;
        this.FwName = other.FwName;
        this.WizardName = other.WizardName;
        this.AccessRights = other.AccessRights;
        this.CounterTypeVal = other.CounterTypeVal;
        this.CategoryVal = other.CategoryVal;
        this.SubCategoryVal = other.SubCategoryVal;
        this.AccessRightsVal = other.AccessRightsVal;
        this.FactoryUpdate = other.FactoryUpdate;
        this.Threshold = other.Threshold;
        this.LastSystemOnTime = other.LastSystemOnTime;
        this.LastPrintTime = other.LastPrintTime;
        // IsResetable is recomputed from the ID rather than read from other, so a value changed on
        // the source after its construction is not carried over.
        this.IsResetable = !CountersData.NoResetCounters.Contains(other.CounterIDs);
    }

    public CounterIDs CounterIDs { get; set; }

    public CountersCategory Category { get; set; }

    public CountersSubCategory SubCategory { get; set; }

    public string FwName { get; set; }

    public string WizardName { get; set; }

    public AccessRights AccessRights { get; set; }

    public bool FactoryUpdate { get; set; }

    public int CounterTypeVal { get; set; }

    public int CategoryVal { get; set; }

    public int SubCategoryVal { get; set; }

    public int AccessRightsVal { get; set; }

    public bool DoCopy { get; set; }

    public int Threshold { get; set; }

    public int LastSystemOnTime { get; set; }

    public int LastPrintTime { get; set; }

    public DateTime? LastUpdatedTime { get; set; }

    public bool IsResetable { get; set; }

    /// <summary>
    /// Integer counters give their own Value; float and boolean counters give theirs as an int.
    /// </summary>
    int ICounter.Value => this switch
    {
        IFloatCoreValue single => (int)single.Value,
        IBooleanCoreValue boolean => boolean.Value ? 1 : 0,
        _ => 0
    };
}
