/*
 * Converts alert rows from an Excel worksheet into translation entries. For each row not flagged
 * as archived, it reads an ID and four text columns, encodes their line breaks, and writes one
 * keyed entry per field through the base class's TsFileWriter. The worksheet array, row count and
 * archive flags all come from the base class.
 */
using System;
using Microsoft.Office.Interop.Excel;

namespace Common
{
    internal class AlertsToTsFile : BasicTsCreator
    {
        protected override string[] TrFieldsPrefix { get; } = { "shortName", "description", "resolution", "resolutionCSE" };

        public AlertsToTsFile(bool showMessages, bool logMissingTranslations, bool createDoneFile, string excelInputDir, string tsOutputDir)
            : base(showMessages, logMissingTranslations, createDoneFile, "Alerts", excelInputDir, tsOutputDir)
        { }

        protected override void WriteTsData(int sheet)
        {
            // Reads the six-column block starting at cell A2 in one call; Value2 returns a 1-based
            // array, so range[1, 1] is cell A2.
            object[,] range = ((Range)XlWorkSheetArr[sheet].Cells[2, 1]).Resize[LastRowNumber, 6].Value2;

            for (var r = 1; r < LastRowNumber; r++)
            {
                // Archived rows produce no entries and no warnings; ArchivedEntries is indexed by
                // the same row number as range.
                if (!ArchivedEntries[r])
                {
                    var alertsID = range[r, 1] != null ? range[r, 1].ToString() : "";
                    // Carriage returns are dropped so "a\r\nb" becomes "a&#xA;b", one encoded line
                    // break. A null cell becomes an empty string.
                    var shortName = range[r, 3] != null ? range[r, 3].ToString().Replace("\r", "").Replace("\n", "&#xA;") : "";
                    var description = range[r, 4] != null ? range[r, 4].ToString().Replace("\r", "").Replace("\n", "&#xA;") : "";
                    var resolution = range[r, 5] != null ? range[r, 5].ToString().Replace("\r", "").Replace("\n", "&#xA;") : "";
                    var resolutionCSE = range[r, 6] != null ? range[r, 6].ToString().Replace("\r", "").Replace("\n", "&#xA;") : "";

                    // An empty short name only adds a warning when logging is on; all four entries
                    // are still written, with empty text.
                    if (string.IsNullOrEmpty(shortName))
                        if (LogMissingTranslations)
                        {
                            const string format = "Warning: Missing translation for Alert Code: '{0}', SW Description: '{1}'";
                            // Column 2 is used only in this warning and is never written as an
                            // entry.
                            var missingTranslationMessage = string.Format(format, alertsID, range[r, 2]);

                            ReportMissingTranslation(missingTranslationMessage);
                        }

                    // Each key is the ID, an underscore and a field prefix, so ID A12 yields keys
                    // like A12_shortName and A12_description.
                    TsFileWriter.WriteLine(alertsID + "_" + TrFieldsPrefix[0], shortName);
                    TsFileWriter.WriteLine(alertsID + "_" + TrFieldsPrefix[1], description);
                    TsFileWriter.WriteLine(alertsID + "_" + TrFieldsPrefix[2], resolution);
                    TsFileWriter.WriteLine(alertsID + "_" + TrFieldsPrefix[3], resolutionCSE);
                }
            }
        }
    }
}
