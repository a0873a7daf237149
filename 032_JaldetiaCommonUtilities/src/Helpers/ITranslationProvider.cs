using System.Collections.Generic;
using System.Globalization;

namespace Jaldetia.Common.Utilities.Helpers
{
    /// <summary>A source of translated texts, looked up by key and section for the current UI culture.</summary>
    public interface ITranslationProvider
    {
        IEnumerable<CultureInfo> Languages { get; }

        object Translate(string key, string section);
    }
}
