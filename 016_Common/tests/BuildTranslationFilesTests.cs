/*
 * Builds a small parameter.sqlite with a two-row Parameters table in a fresh temporary folder,
 * runs BuildTranslationFiles over it and inspects the results: the workbooks through ClosedXML and
 * the .ts files as XML. The tests cover a first build, a rebuild after the database changes, a
 * restored description, a missing database, a merge of a translated workbook, and the .ts output.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ClosedXML.Excel;
using FluentAssertions;
using Microsoft.Data.Sqlite;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Common.Tests
{
    [TestClass]
    public class BuildTranslationFilesTests
    {
        private string _root;
        private string _db;
        private string _excelDir;
        private string _excelFile;

        [TestInitialize]
        public void CreateDatabase()
        {
            _root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(_root);
            // This file name is expected in the error message when the database is missing.
            _db = Path.Combine(_root, "parameter.sqlite");
            _excelDir = Path.Combine(_root, "excel");
            _excelFile = Path.Combine(_excelDir, "SolvatoEmbeddedParameters.xlsx");
            // Rows go in as PlatterPosition then NumHeads, yet the workbook is expected to list
            // NumHeads in row 2 and PlatterPosition in row 3.
            Sql("CREATE TABLE Parameters (Name TEXT, Description TEXT);" +
                "INSERT INTO Parameters VALUES ('PlatterPosition', 'Platter position'), ('NumHeads', 'Number of heads');");
        }

        [TestCleanup]
        public void DeleteFolder() => Directory.Delete(_root, true);

        /// <summary>
        /// Opens and disposes its own connection on each call.
        /// </summary>
        private void Sql(string commandText)
        {
            using var connection = new SqliteConnection("Data Source=" + _db);
            connection.Open();
            using var command = connection.CreateCommand();
            command.CommandText = commandText;
            command.ExecuteNonQuery();
        }

        private void CreateExcelFiles() => new BuildTranslationFiles(false).CreateExcelFiles("parameters", false, false, _excelDir, _db, null, null);

        [TestMethod]
        public void CreateExcelFiles_WritesTheDatabaseRowsAndOneLinkedSheetPerLanguage()
        {
            CreateExcelFiles();

            using var book = new XLWorkbook(_excelFile);
            // Expected order is the source sheet, then one sheet per SupportedLanguages name in
            // enum order; the source sheet is protected and has five header columns.
            book.Worksheets.Select(s => s.Name).Should().Equal(new[] { "OriginalParameters" }.Concat(Enum.GetNames(typeof(Services.SupportedLanguages))));
            var original = book.Worksheet(1);
            original.Row(1).Cells(1, 5).Select(c => c.GetText()).Should().Equal("Parameter name", "SW description", "Archive", "Version", "Date");
            original.Cell(2, 1).GetText().Should().Be("NumHeads");
            original.Cell(3, 2).GetText().Should().Be("Platter position");
            original.IsProtected.Should().BeTrue();
            var japanese = book.Worksheet("Japanese");
            // Language sheets link back by formula, so row 3 column A holds OriginalParameters!A3
            // and shows PlatterPosition; column C is headed Short name.
            japanese.Cell(3, 1).FormulaA1.Should().Be("OriginalParameters!A3");
            japanese.Cell(3, 1).Value.GetText().Should().Be("PlatterPosition");
            japanese.Cell(1, 3).GetText().Should().Be("Short name");
        }

        [TestMethod]
        public void CreateExcelFiles_OnAnExistingFile_ArchivesRowsGoneFromTheDatabaseAndAppendsNewOnes()
        {
            // After NumHeads is deleted and Added inserted, the rebuild marks NumHeads's row 2
            // with V under Archive, leaves PlatterPosition unmarked, appends Added as row 4, and
            // the English sheet's linked row 4 shows its description.
            CreateExcelFiles();
            Sql("DELETE FROM Parameters WHERE Name = 'NumHeads'; INSERT INTO Parameters VALUES ('Added', 'Added one');");

            CreateExcelFiles();

            using var book = new XLWorkbook(_excelFile);
            var original = book.Worksheet(1);
            original.Cell(2, 3).GetText().Should().Be("V");
            original.Cell(3, 3).IsEmpty().Should().BeTrue();
            original.Cell(4, 1).GetText().Should().Be("Added");
            book.Worksheet("English").Cell(4, 2).Value.GetText().Should().Be("Added one");
        }

        [TestMethod]
        public void CreateExcelFiles_OnAnAlertsFileWithAnEmptyDescription_WritesTheDescriptionAgain()
        {
            // The alerts build runs, row 3 column B is cleared and saved, and the next build is
            // expected to write the same text back.
            new BuildTranslationFiles(false).CreateExcelFiles("alerts", false, false, _excelDir, _db, null, null);
            var alertsFile = Path.Combine(_excelDir, "SolvatoEmbeddedAlerts.xlsx");
            string description;
            using (var book = new XLWorkbook(alertsFile))
            {
                description = book.Worksheet(1).Cell(3, 2).GetText();
                book.Worksheet(1).Cell(3, 2).Clear();
                book.Save();
            }

            new BuildTranslationFiles(false).CreateExcelFiles("alerts", false, false, _excelDir, _db, null, null);

            using (var book = new XLWorkbook(alertsFile))
                book.Worksheet(1).Cell(3, 2).GetString().Should().Be(description);
        }

        [TestMethod]
        public void CreateExcelFiles_WithoutTheDatabase_ThrowsAndWritesNothing()
        {
            // Without the database the build must throw with a message naming parameter.sqlite and
            // create no workbook.
            File.Delete(_db);

            ((Action)CreateExcelFiles).Should().Throw<Exception>().WithMessage("*parameter.sqlite not found*");
            File.Exists(_excelFile).Should().BeFalse();
        }

        [TestMethod]
        public void MergeExcelFiles_WhenTheTranslatedFileLeavesARowEmpty_KeepsTheExistingTranslation()
        {
            new BuildTranslationFiles(false).CreateExcelFiles("monitors", false, false, _excelDir, _db, null, null);
            var current = Path.Combine(_excelDir, "SolvatoEmbeddedMonitors.xlsx");
            var translated = Path.Combine(_root, "translated.xlsx");
            // The translated copy is taken before the current file gets a Japanese entry in row 2
            // column C, so that cell is empty in the copy; the merge returns true and the current
            // entry must remain.
            File.Copy(current, translated);
            using (var book = new XLWorkbook(current))
            {
                book.Worksheet("Japanese").Cell(2, 3).Value = "既存";
                book.Save();
            }

            new BuildTranslationFiles(false).MergeExcelFiles("monitors", "Japanese", current, translated).Should().BeTrue();

            using (var book = new XLWorkbook(current))
                book.Worksheet("Japanese").Cell(2, 3).GetText().Should().Be("既存");
        }

        [TestMethod]
        public void CreateTsFiles_WritesEachLanguagesTranslationsAndSkipsArchivedRows()
        {
            CreateExcelFiles();
            using (var book = new XLWorkbook(_excelFile))
            {
                // Row 2 (NumHeads) gets a Japanese short name and row 3 (PlatterPosition) is
                // archived with V.
                book.Worksheet("Japanese").Cell(2, 3).Value = "ヘッド数";
                book.Worksheet(1).Cell(3, 3).Value = "V";
                book.Save();
            }
            var tsDir = Path.Combine(_root, "ts");

            new BuildTranslationFiles(false).CreateTsFiles("parameters", _excelDir, tsDir, false, false);

            // Each message is flattened to source=translation:type; only NumHeads appears, its
            // filled short name finished and its empty description unfinished, and an English file
            // is written too.
            var messages = XDocument.Parse(File.ReadAllText(Path.Combine(tsDir, "Japanese", "SolvatoEmbeddedParameters_Japanese.ts"))).Descendants("message")
                .Select(m => (string)m.Element("source") + "=" + (string)m.Element("translation") + ":" + (string)m.Element("translation").Attribute("type"));
            messages.Should().Equal("NumHeads_shortName=ヘッド数:finished", "NumHeads_description=:unfinished");
            File.Exists(Path.Combine(tsDir, "English", "SolvatoEmbeddedParameters_English.ts")).Should().BeTrue();
        }

        [TestMethod]
        public void CreateTsFiles_WritesAmpersandsAnglesAndLineBreaksAsText()
        {
            CreateExcelFiles();
            using (var book = new XLWorkbook(_excelFile))
            {
                // An ampersand, angle brackets and a line break must come back unchanged after XML
                // parsing, so they are written as escaped text.
                book.Worksheet("Japanese").Cell(2, 3).Value = "R&D <1>\nB";
                book.Save();
            }
            var tsDir = Path.Combine(_root, "ts");

            new BuildTranslationFiles(false).CreateTsFiles("parameters", _excelDir, tsDir, false, false);

            var ts = XDocument.Parse(File.ReadAllText(Path.Combine(tsDir, "Japanese", "SolvatoEmbeddedParameters_Japanese.ts")));
            ((string)ts.Descendants("translation").First()).Should().Be("R&D <1>\nB");
        }
    }
}
