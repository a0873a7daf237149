/*
 * Turns enum values into display data: the Description attribute text or else the member name, and
 * an optional ScreenNames array. The two Get methods walk every value of an enum type and wrap
 * each in a value/description object, returning materialized lists. ToString returns the
 * description, so those objects show it when bound as plain items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Common.Utilities;

public class ValueDescription
{
    public string Description { get; set; }

    public object Value { get; set; }

    public override string ToString()
    {
        return Description;
    }
}
public class ValueDescriptionScreenNames
{
    public string Description { get; set; }
    public object Value { get; set; }
    public string[] ScreenNames { get; set; }

    public override string ToString()
    {
        return Description;
    }
}

public static class EnumHelper
{
    public static string Description(this Enum enumValue)
    {
        // GetField looks the field up by the value's name, so only values equal to a declared
        // member resolve.
        var custom = enumValue.GetType().GetField(enumValue.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
        if (!custom.Any())
        {
            return enumValue.ToString();
        }
        // Return the first if there was a match.
        return (custom.First() as DescriptionAttribute)?.Description ?? enumValue.ToString();
    }

    public static string[] ScreenNames(this Enum enumValue)
    {
        var custom = enumValue.GetType().GetField(enumValue.ToString()).GetCustomAttributes(typeof(ScreenNamesAttribute), false);
        // Returns null, not an empty array, when the member has no ScreenNames attribute.
        if (!custom.Any()) return null;
        // Return the first if there was a match.
        return (custom.First() as ScreenNamesAttribute)?.Values;
    }
    public static IEnumerable<ValueDescription> GetEnumBinding<TEnum>() where TEnum : struct, IConvertible, IComparable, IFormattable
    {
        // The generic constraints also admit types such as int, so the enum requirement is checked
        // at run time.
        if (!typeof(TEnum).IsEnum) throw new ArgumentException("TEnum must be an Enumeration type");

        // ToList evaluates the projection once, so consumers iterating repeatedly don't repeat the
        // reflection lookups.
        return Enum.GetValues(typeof(TEnum)).Cast<Enum>().Select(e => new ValueDescription { Value = e, Description = e.Description() }).ToList();
    }
    public static IEnumerable<ValueDescriptionScreenNames> GetEnumValueDescriptionScreenNames<TEnum>() where TEnum : struct, IConvertible, IComparable, IFormattable
    {
        if (!typeof(TEnum).IsEnum) throw new ArgumentException("TEnum must be an Enumeration type");

        return Enum.GetValues(typeof(TEnum)).Cast<Enum>().Select(e => new ValueDescriptionScreenNames { Value = e, Description = e.Description(), ScreenNames = e.ScreenNames() }).ToList();
    }

}
