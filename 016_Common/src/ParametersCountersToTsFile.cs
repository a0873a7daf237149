/*
 * Turns one Excel worksheet of parameter or counter texts into TS entries. Each row that is not
 * archived becomes two messages: a short name and a description. Rows with no translation can be
 * reported through the base class.
 */
using Microsoft.Office.Interop.Excel;

namespace Common
{
    internal class ParametersCountersToTsFile : BasicTsCreator
    {
        protected override string[] TrFieldsPrefix { get; } = { "shortName", "description" };

        public ParametersCountersToTsFile(bool showMessages, bool logMissingTranslations, bool createDoneFile, string tsCreatorName,
            string excelInputDir, string tsOutputDir)
            : base(showMessages, logMissingTranslations, createDoneFile, tsCreatorName, excelInputDir, tsOutputDir)
        {
        }

        protected override void WriteTsData(int sheet)
        {
            // Value2 of a multi-cell range is a 1-based object array. Starting at row 2, column 1
            // maps column 1 to the alias, column 2 to the SW description, column 3 to the
            // translation and column 4 to the description.
            object[,] strArr = (object[,]) XlWorkSheetArr[sheet].Cells[2, 1].Resize[LastRowNumber, 4].Value2;
            // The use '<' intentionally to bypass the header row
            for (int i = 1; i < LastRowNumber; i++)
            {
                if (ArchivedEntries[i])
                {
                    // Skip deleted entry
                    continue;
                }

                string alias = strArr[i, 1]?.ToString() ?? "";
                string translation = strArr[i, 3]?.ToString().Replace("\r", "").Replace("\n", "&#xA;") ?? "";
                string description = strArr[i, 4]?.ToString().Replace("\r", "").Replace("\n", "&#xA;") ?? "";
                if (string.IsNullOrEmpty(translation) && LogMissingTranslations)
                {
                    string message = $"Warning: Missing translation for {TsCreatorName}: '{alias}', SW Description: '{strArr[i, 2]}'";
                    ReportMissingTranslation(message);
                }

                // For alias "P1" this writes "P1_shortName" with the translation and
                // "P1_description" with the description. An empty text becomes an unfinished TS
                // message.
                TsFileWriter.WriteLine(alias + "_" + TrFieldsPrefix[0], translation);
                TsFileWriter.WriteLine(alias + "_" + TrFieldsPrefix[1], description);
            }
        }
    }
}
