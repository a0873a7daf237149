/*
 * XAML markup extension that turns a key and a section into a binding on the Value of a new
 * TranslationData, so the bound text is read again whenever that object reports a language change.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;

// ReSharper disable once CheckNamespace
namespace Cyclone.UserInterface.Translation
{
    public class TranslateExtension : MarkupExtension
    {
        public TranslateExtension(string key, string section)
        {
            Key = key;
            Section = section;
        }

        [ConstructorArgument("key")]
        public string Key { get; set; }

        [ConstructorArgument("section")]
        public string Section { get; set; }
        
        public override object? ProvideValue(IServiceProvider serviceProvider)
        {
            // Each use creates its own TranslationData, which registers itself as a language
            // listener in its constructor.
            Binding binding = new Binding("Value"){Source = new TranslationData(Key, Section)};

            return binding.ProvideValue(serviceProvider);
        }
    }
}
