/*
 * Row shape shared by Parameter, ParameterCache and the configuration tables, with values kept as
 * strings and enums as ints. ConvertToIParameter parses a row into one of four typed parameters,
 * chosen by Type. For any other Type it logs an error and returns null.
 */
using Common.Services;
using Common.Services.Interfaces;
using Jaldetia.Common.Utilities.Logging;

namespace Common.DataAccess.Entities;

/// <summary>
/// Base class for <see cref="Parameter"/> and <see cref="ParameterCache"/> 
/// </summary>
public class ParameterBase : Entity
{
    public string Name { get; set; }

    public string Description { get; set; }

    public int Category { get; set; }

    public int SubCategory { get; set; }

    /// <summary>
    /// Type holds a Services.ValueType number and selects the branch in ConvertToIParameter.
    /// </summary>
    public int Type { get; set; }

    public int Units { get; set; }

    public string FwName { get; set; }

    public string StatusPath { get; set; }

    public int AccessRights { get; set; }

    public bool FactoryUpdate { get; set; }

    public string Value { get; set; }

    public string DefaultValue { get; set; }

    public string MaxValue { get; set; }

    public string MinValue { get; set; }

    public bool DoCopy { get; set; }

    public bool BackupToHasp { get; set; }

    /// <summary>
    /// Name is not read: the ID comes from Id, cast to int and then to ParameterIDs. Each call
    /// passes the current local time from DateTime.Now into the new parameter.
    /// </summary>
    public IParameter ConvertToIParameter()
    {
        switch (this.Type)
        {
            case (int)Services.ValueType.Integer:
                // int.Parse and float.Parse throw on null or non-numeric text, so a bad Integer or
                // Float row raises instead of returning null.
                return new Parameters.IntegerParameter((ParameterIDs)(int)Id, Description, (Category)Category, (SubCategory)SubCategory,
                    (Units)Units, FwName, StatusPath, (AccessRights)AccessRights, FactoryUpdate, DateTime.Now, int.Parse(MinValue), int.Parse(MaxValue),
                    int.Parse(DefaultValue), int.Parse(Value), DoCopy, BackupToHasp);
            case (int)Services.ValueType.Float:
                return new Parameters.FloatParameter((ParameterIDs)(int)Id, Description, (Category)Category, (SubCategory)SubCategory,
                    (Units)Units, FwName, StatusPath, (AccessRights)AccessRights, FactoryUpdate, DateTime.Now, float.Parse(MinValue), float.Parse(MaxValue),
                    float.Parse(DefaultValue), float.Parse(Value), DoCopy, BackupToHasp);
            case (int)Services.ValueType.Boolean:
                // Only the exact strings "1", "True" and "true" become true, so "TRUE", "yes", "0"
                // or null all give false.
                return new Parameters.BooleanParameter((ParameterIDs)(int)Id, Description, (Category)Category, (SubCategory)SubCategory,
                    (Units)Units, FwName, StatusPath, (AccessRights)AccessRights, FactoryUpdate, DateTime.Now, DefaultValue == "1" || DefaultValue == "True" || DefaultValue == "true", Value == "1" || Value == "True" || Value == "true",
                    DoCopy, BackupToHasp);
            case (int)Services.ValueType.String:
                // String values and defaults are passed through unparsed, null included.
                return new Parameters.StringParameter((ParameterIDs)(int)Id, Description, (Category)Category, (SubCategory)SubCategory,
                    (Units)Units, FwName, StatusPath, (AccessRights)AccessRights, FactoryUpdate, DateTime.Now, DefaultValue, Value,
                    DoCopy, BackupToHasp);
            default:
                Logger.Log(LogLevel.Error, "Wrong Parameter type");
                return null;
        }
    }
}
