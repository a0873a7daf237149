/*
 * Defines attributes that tag members with units and screen names, plus reflection helpers that
 * read units and descriptions back. When no attribute is found they fall back to Units.Unknown or
 * the member name split into words.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Common.Services;

namespace Common.Utilities;

public class UnitsAttribute : Attribute
{
    public Units Units { get; }

    public UnitsAttribute(Units units)
    {
        Units = units;
    }
}

public static class UnitsHelper
{
    public static Units GetUnits(this PropertyInfo operation)
    {
        // Matches the exact attribute type, so subclasses are not picked up; a null property also
        // yields Units.Unknown.
        var attribute = operation?.GetCustomAttributes().FirstOrDefault(a => a.GetType() == typeof(UnitsAttribute));
        return (attribute as UnitsAttribute)?.Units ?? Units.Unknown;
    }
}

public class ScreenNamesAttribute : Attribute
{
    public string[] Values { get; set; }

    public ScreenNamesAttribute(params string[] values)
    {
        Values = values;
    }
}

public static class DescriptionHelper
{
    public static string GetDescription(this object element)
    {
        var type = element.GetType();
        // For an enum value ToString gives the member name, so GetMember finds its field; a value
        // with no matching member skips to the fallback.
        var memberInfo = type.GetMember(element.ToString());
        if (memberInfo.Length > 0)
        {
            object[] attributes = memberInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attributes.Length > 0)
            {
                // we're only getting the first description we find
                // others will be ignored
                return ((DescriptionAttribute)attributes[0]).Description;
            }
        }

        // No Description attribute: e.g. "MaxSpeed" becomes "Max Speed".
        return CamelCaseConverter.CamelCaseToFullString(element.ToString());
    }

    public static string GetDescription(this PropertyInfo operation)
    {
        var attribute = operation?.GetCustomAttributes().FirstOrDefault(a => a.GetType() == typeof(DescriptionAttribute));
        return (attribute as DescriptionAttribute)?.Description ??
               CamelCaseConverter.CamelCaseToFullString(operation?.Name);
    }
}
