using System.Collections.Generic;
using System.Text.RegularExpressions;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace Cyclone.UserInterface
{
    public partial class TranslationExcelFileReader
    {
        /// <summary>
        /// The first sheet's "Screen Name" column lists, for each string, its screens as
        /// "Wizard" -> "Screen" entries, one a line.
        /// </summary>
        private const int ScreenNameColumn = 4;

        private static readonly Regex ScreenNamePattern = new Regex("\"(?<wizard>[^\"]*)\"\\s*->\\s*\"(?<screen>[^\"]*)\"");

        /// <summary>
        /// Adds each (wizard, screen) pair of the file's first sheet that the list does not hold yet.
        /// </summary>
        private static void GetScreenNamesFromExcelFile(Application excelInstance, string path, ref List<(string, string)> screenNames)
        {
            var workbook = excelInstance.Workbooks.Open(path, ReadOnly: true);
            try
            {
                var sheet = workbook.Worksheets[1];
                var rows = sheet.UsedRange.Rows.Count;
                // Row 1 holds the column headers.
                for (var row = 2; row <= rows; row++)
                {
                    string cell = sheet.Cells[row, ScreenNameColumn].Value2 as string;
                    if (string.IsNullOrEmpty(cell)) continue;

                    foreach (Match match in ScreenNamePattern.Matches(cell))
                    {
                        var screen = (match.Groups["wizard"].Value, match.Groups["screen"].Value);
                        if (!screenNames.Contains(screen)) screenNames.Add(screen);
                    }
                }

                Marshal.ReleaseComObject(sheet);
            }
            finally
            {
                workbook.Close(false);
                Marshal.ReleaseComObject(workbook);
            }
        }
    }
}
