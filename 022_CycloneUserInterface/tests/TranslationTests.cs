/*
 * Tests for the translation classes. TranslationManager returns the key itself until a provider is
 * set; assigning a provider then raises LanguageChanged once, and translations come from it.
 * XmlTranslationProvider reads an index file that maps a culture and a section to a file beside
 * it, and it accepts section files that start with a comment. TranslationExcelFileReader collects
 * quoted screen-name pairs from column D of the "Strings" sheet across several workbooks.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using ClosedXML.Excel;
using Cyclone.UserInterface.Translation;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Cyclone.UserInterface.Tests
{
    [TestClass]
    public class TranslationTests
    {
        [TestMethod]
        public void ManagerReturnsTheKeyUntilAProviderIsSet()
        {
            var manager = new TranslationManager();
            var changed = 0;
            manager.LanguageChanged += (s, e) => changed++;
            manager.Translate("AppName", "titles").Should().Be("AppName");

            // The provider picks entries by the thread's UI culture, so the test pins it to match
            // the en-US entries.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            manager.TranslationProvider = new XmlTranslationProvider(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Translations", "Translations.xml"));
            // Setting the provider raises LanguageChanged exactly once.
            changed.Should().Be(1);
            manager.Translate("AppName", "titles").Should().Be("Cyclone User Interface");
        }

        [TestMethod]
        public void ProviderReadsFilesThatStartWithADeclarationOrAComment()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            // The index starts with an XML declaration and maps culture en-US with section titles
            // to titles.xml in the same folder.
            File.WriteAllText(Path.Combine(folder, "Translations.xml"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Translations>\n  <Language culture=\"en-US\" section=\"titles\" file=\"titles.xml\" />\n</Translations>");
            // The section file opens with a comment instead of a declaration.
            File.WriteAllText(Path.Combine(folder, "titles.xml"),
                "<!-- Titles -->\n<Translation>\n  <Entry key=\"AppName\" value=\"Cyclone\" />\n</Translation>");

            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            new XmlTranslationProvider(Path.Combine(folder, "Translations.xml")).Translate("AppName", "titles").Should().Be("Cyclone");
            Directory.Delete(folder, true);
        }

        [TestMethod]
        public void ScreenNamesAreReadOnceEachFromAllWorkbooks()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            // Writes a "Strings" sheet with "Screen Name" in D1, then one row per screen cell from
            // row 2, with a key in column A and the cell text in column D.
            string Workbook(string name, params string[] screenCells)
            {
                var path = Path.Combine(folder, name);
                using (var book = new XLWorkbook())
                {
                    var sheet = book.AddWorksheet("Strings");
                    sheet.Cell(1, 4).Value = "Screen Name";
                    for (var i = 0; i < screenCells.Length; i++)
                        sheet.Cell(i + 2, 1).Value = "Key" + i;
                    for (var i = 0; i < screenCells.Length; i++)
                        sheet.Cell(i + 2, 4).Value = screenCells[i];
                    book.SaveAs(path);
                }
                return path;
            }

            // The first cell holds two pairs separated by a comma and CRLF, the second is blank,
            // and the third repeats the first pair.
            var wizards = Workbook("wizards.xlsx", "\"Clean\" -> \"Open\",\r\n\"Clean\" -> \"Done\"", "", "\"Clean\" -> \"Open\"");
            var general = Workbook("general.xlsx", "\"Main\" -> \"Status\"");

            // The result keeps each pair once, in order of first appearance across the workbooks
            // in the order given, and skips the blank cell: the repeated ("Clean","Open") is
            // dropped.
            new TranslationExcelFileReader(new[] { wizards, general }).GetAllScreenNames()
                .Should().Equal(("Clean", "Open"), ("Clean", "Done"), ("Main", "Status"));
            Directory.Delete(folder, true);
        }
    }
}
