// ReSharper disable once CheckNamespace
namespace Cyclone.UserInterface.Translation
{
    public static class TranslationHelper
    {
        public static string? Translate(string key, string section)
        {
            // The TranslationData is used only for this read, so Dispose removes its listener
            // registration at once.
            using (TranslationData translationData = new TranslationData(key, section))
            {
                // Formatting with {0} turns a null Value into an empty string.
                return string.Format("{0}", translationData.Value);
            }
        }
    }
}
