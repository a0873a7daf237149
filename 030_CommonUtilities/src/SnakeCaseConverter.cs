using System.Globalization;

namespace Common.Utilities;

/// <summary>
/// A Helpers class that generalizes basic functions used throughout the software
/// </summary>
public static class SnakeCaseConverter
{
    public static string SnakeCaseToFullString(this string snakeCase)
    {
        // Title casing follows the current culture, so results can differ between cultures.
        TextInfo textInfo = new CultureInfo(CultureInfo.CurrentCulture.ToString(), false).TextInfo;
        return textInfo.ToTitleCase(snakeCase.Replace('_', ' ').Trim());
    }

    public static string StringToSnakeCase(string fullString)
    {
        TextInfo textInfo = new CultureInfo(CultureInfo.CurrentCulture.ToString(), false).TextInfo;
        // Title casing also upper-cases each word, e.g. "max speed" becomes "Max_Speed".
        return textInfo.ToTitleCase(fullString.Replace(' ', '_').Trim());
    }
}
