using System;
using System.ComponentModel;
using System.Reflection;

namespace Jaldetia.Common.Utilities.Helpers
{
    /// <summary>Reads the text that an enum value carries in its <see cref="DescriptionAttribute"/>.</summary>
    public static class EnumExtensions
    {
        /// <summary>The value's Description text, or its name when it has none.</summary>
        public static string ToDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attribute = field?.GetCustomAttribute<DescriptionAttribute>();
            return attribute?.Description ?? value.ToString();
        }
    }
}
