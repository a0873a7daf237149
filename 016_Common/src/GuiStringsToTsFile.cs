/*
 * Turns rows of an Excel worksheet into translation entries for the shared TS writer. For each row
 * not marked archived, it reads a key, a description and a translated text, and optionally warns
 * when the translation is empty. It then passes the description and the text to TsFileWriter. The
 * sheet array, LastRowNumber and ArchivedEntries are inherited.
 */
namespace Common
{
    using System;
    using Microsoft.Office.Interop.Excel;

    internal class GuiStringsToTsFile : BasicTsCreator
    {
        protected override string[] TrFieldsPrefix { get; } = { "shortEnum", "description" };

        public GuiStringsToTsFile(
            bool showMessages,
            bool logMissingTranslations,
            bool createDoneFile,
            string tsCreatorName,
            string excelInputDir,
            string tsOutputDir) : base(
            showMessages,
            logMissingTranslations,
            createDoneFile,
            tsCreatorName,
            excelInputDir,
            tsOutputDir)
        {
        }

        protected override void WriteTsData(int sheet)
        {
            // Reads three columns starting at sheet row 2 in one call; Value2 yields a 1-based
            // array, so array row 1 is sheet row 2.
            dynamic dataFields = (object[,])XlWorkSheetArr[sheet].Cells[2, 1].Resize(LastRowNumber, 3).Value2;

            // Row runs from 1 to LastRowNumber - 1 and doubles as the index into ArchivedEntries.
            for (int row = 1; row < LastRowNumber; row++)
            {
                if (ArchivedEntries[row] == false)
                {
                    string last = dataFields[row, 1] != null ? dataFields[row, 1].ToString() : "";
                    string description = dataFields[row, 2] != null ? dataFields[row, 2].ToString() : "";
                    // Carriage returns are dropped and line feeds become the XML reference &#xA;,
                    // so a cell "a\r\nb" is written as "a&#xA;b".
                    string trValue = dataFields[row, 3] != null
                        ? dataFields[row, 3].ToString().Replace("\r", "").Replace("\n", "&#xA;")
                        : "";
                    // The flag only controls the warning; an empty translation is still written
                    // below.
                    if (string.IsNullOrEmpty(trValue) && LogMissingTranslations)
                    {
                        string warn = $"Warning: Missing translation for {TsCreatorName} String: '{last}', Description: '{description}'";

                        ReportMissingTranslation(warn);
                    }

                    // Only the description and the translation reach the writer; the first column
                    // appears only in the warning.
                    TsFileWriter.WriteLine(description, trValue);
                }
            }
        }
    }
}
