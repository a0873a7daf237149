/*
 * Splits a camelCase or PascalCase string into space-separated words, e.g. "HighSpeedMode" becomes
 * "High Speed Mode".
 */
using System.Text.RegularExpressions;

namespace Common.Utilities
{
    public static class CamelCaseConverter
    {
        public static string CamelCaseToFullString(this string camelCase)
        {
            return Regex.Replace(camelCase, "((?<=[a-z])[A-Z]|[A-Z](?=[a-z]))", " $1").Trim();
        }
    }
}
