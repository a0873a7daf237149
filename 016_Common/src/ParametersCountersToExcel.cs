/*
 * Builds and maintains an Excel translation workbook on top of BasicExcelCreator, whose first
 * sheet lists name and description pairs read from a SQLite parameter database. CreateExcelFile
 * loads those rows into DataList, which WriteNewTranslationSources, UpdateExcel and
 * GetTotalProgress all read, and only then hands control to the base class. For a new workbook the
 * pairs are written under the header row of the first sheet. For an existing one, names that have
 * left the database are marked with "V" in column 3, and new names are appended to the first sheet
 * and to each later sheet. The remaining overrides match rows across workbooks by description,
 * then by name, to clear, merge or report short-name and description translations in columns 3 and
 * 4, and cap column widths.
 */
using Common.DataAccess;
using Common.Services.Errors;
using Microsoft.Office.Interop.Excel;

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using _Excel = Microsoft.Office.Interop.Excel;

namespace Common
{
    /// <summary>
    /// Column layout used throughout: column 1 holds the name, column 2 the description, column 3
    /// the short name and column 4 the description translation. In the first sheet, column 3 also
    /// carries the "V" marker for rows whose name is no longer in the database.
    /// </summary>
    public class ParametersCountersToExcel : BasicExcelCreator
    {
        /// <summary>
        /// Relative path, so File.Exists resolves it against the process's current directory. The
        /// field is static, so a path passed to one constructor stays in effect for instances
        /// created later without a path.
        /// </summary>
        private static string _dbFilePath = @"..\..\..\..\..\common\Common.DataAccess\Database\parameter.sqlite";

        /// <summary>
        /// Stays null until CreateExcelFile reads the database, so GetTotalProgress returns 1
        /// before that call.
        /// </summary>
        private IDictionary<string, string> _dataList;
        private readonly string _creatorName;

        // Abstract Methods
        protected override IDictionary<string, string> DataList => _dataList;
        /// <summary>
        /// Set only in the constructor, and always to null, for this creator.
        /// </summary>
        protected override IDictionary<uint, Error> AlertsList { get; }
        protected override IDictionary<string, string> GuiDictionaryStringsList { get; }

        /// <summary>
        /// Replaced with "Original" followed by the creator name when UpdateNames runs.
        /// </summary>
        protected override string FirstSheetName { get; set; } = "Original";
        /// <summary>
        /// Element 0 is overwritten in place by UpdateNames, and the log messages below use it as
        /// the row label.
        /// </summary>
        protected override string[] FirstSheetFieldsNames { get; set; } = new string[] { "Any name", "SW description", "Archive", "Version", "Date" };
        /// <summary>
        /// The first two columns are declared locked and linked to columns A and B of the first
        /// sheet; the short name and description columns carry neither setting.
        /// </summary>
        protected override ColumnDefinition[] FieldsTrDefinitions { get; set; } = new ColumnDefinition[]
        {
            new ColumnDefinition() { ColumnName = "Any name", IsLocked = true, LinkToCellInSheet0 = "A", },
            new ColumnDefinition() { ColumnName = "SW description",IsLocked = true, LinkToCellInSheet0 = "B", },
            new ColumnDefinition() { ColumnName = "Short name" },
            new ColumnDefinition() { ColumnName = "Description" },
        };

        /// <summary>
        /// Generates a new English FirstSheet from DB.
        /// </summary>
        public ParametersCountersToExcel(bool showMessages, string creatorName, string excelOutputDir, string parameterSqliteFilePath = null)
            : base(showMessages, creatorName, excelOutputDir)
        {
            // A null, empty or whitespace-only argument keeps the current static path; any other
            // value replaces it for this and later instances.
            _dbFilePath = !string.IsNullOrEmpty(parameterSqliteFilePath) && !string.IsNullOrWhiteSpace(parameterSqliteFilePath) ? parameterSqliteFilePath : _dbFilePath;
            _creatorName = creatorName;
            _dataList = null;
            AlertsList = null;
            GuiDictionaryStringsList = null;
        }

        /// <summary>
        /// Loads the name and description rows first, because the base creation flow reaches the
        /// overrides below, which read DataList.
        /// </summary>
        public override void CreateExcelFile(_Excel.Application xlApp, bool setProtectionOnly)
        {
            // The message is written to the console and then thrown, so nothing is created when
            // the database file is missing.
            if (!File.Exists(_dbFilePath))
            {
                string errMessage = "Error: Database file " + _dbFilePath + " not found for " + _creatorName + " Excel creation";
                Console.WriteLine(errMessage);
                throw new Exception(errMessage);
            }

            // Each row becomes a key (Name) and value (Description). ToDictionary throws if two
            // rows share the same Name, so names must be unique in the table.
            _dataList = ParameterReadHelper.ReadAllRowsFromDb(_dbFilePath, _creatorName, new string[] { "Name", "Description" }, 1)
                                            .ToDictionary(key => key[0].ToString(), value => value[1].ToString());
            base.CreateExcelFile(xlApp, setProtectionOnly);
        }

        /// <summary>
        /// Builds the singular label from the creator name. For example, "States" becomes "State",
        /// giving the header "State name". The check compares against the exact char 's', and an
        /// empty creator name makes Last throw.
        /// </summary>
        protected override void UpdateNames()
        {
            FirstSheetName = "Original" + _creatorName;

            var sing = _creatorName;
            if (_creatorName.Last() == 's') // Try to remove the last char (MESSAGES, MODES, TRANSITIONS, NODES, HOSTS...)
            {
                sing = sing.Remove(sing.Length - 1);
            }

            FirstSheetFieldsNames[0] = sing + " name"; // e.g.: State name
            // Keeps the first translation column header equal to the first sheet header, so both
            // sheets label the name column the same way.
            FieldsTrDefinitions[0].ColumnName = sing + " name"; // e.g.: State name
        }

        protected override void WriteNewTranslationSources(Microsoft.Office.Interop.Excel.Application xlApp)
        {
            // Incremented before each write, so the first pair lands in row 2 and the header in
            // row 1 is left as it was read.
            int index = 1; // Index is for Row. Initial value: 2 (also InsertRowsAfter header, so 1). This also avoids writing in Cells Header
            var listCount = DataList.Count;
            // Covers the header plus one row per entry, three columns wide. For example, 3 entries
            // give A1:C4. Value2 returns a 1-based 2-D array only for a multi-cell range, so this
            // relies on DataList holding at least one entry.
            Microsoft.Office.Interop.Excel.Range range = XlWorkSheetArr[0].Cells[1, 1].Resize(listCount + 1, 3); // Rows, Columns => +1 -> + Headers
            object[,] dataFromSheet1 = range.Value2;

            foreach (KeyValuePair<string, string> pair in DataList)
            {
                index++; // Index = 2 final for the first Row (here it is inside the loop). +1 -> + Headers
                dataFromSheet1[index, 1] = pair.Key; // e.g.: Any name
                dataFromSheet1[index, 2] = pair.Value; // e.g.: SW description
                // Clears column 3, the column UpdateExcel later uses for the "V" marker of removed
                // names.
                dataFromSheet1[index, 3] = "";
                UpdateProgressEvent(1);
            }

            // The sheet must be unprotected before the array is written back in one assignment.
            XlWorkSheetArr[0].Unprotect(ExcelPassword);
            range.Value = dataFromSheet1;
        }

        /// <summary>
        /// Reconciles an existing workbook with the current database contents. Names present in the
        /// sheet but absent from DataList are marked, and DataList names absent from the sheet are
        /// appended. SaveChangedExcelFile is set only when one of these two cases occurs.
        /// </summary>
        protected override void UpdateExcel(_Excel.Application xlApp)
        {
            var sheetsCount = XlWorkBook.Worksheets.Count;
            // Used as the last data row, which assumes the used range starts at row 1.
            var usedRangeRows = XlWorkSheetArr[0].UsedRange.Rows.Count;

            // 1. Get Data for First Sheet
            _Excel.Range rangeSheetCurrent = XlWorkSheetArr[0].Cells[1, 1].Resize(usedRangeRows, 3); // Discard Header of Date from Sheet1, so 3 columns (0,1,2) are enough
            object[,] dataFromSheet1 = rangeSheetCurrent.Value2;

            // 2. Get Data for Language Sheets
            _Excel.Range[] rangeSheetsLanguages = new _Excel.Range[sheetsCount];
            object[][,] dataLanguageSheets = new object[sheetsCount][,];
            for (int sheetIndex = 1; sheetIndex < sheetsCount; sheetIndex++) // Start with index 1, to avoid first sheet, with original names/descritpions
            {
                // Reads the same number of rows as the first sheet, plus a fourth column, from
                // every sheet after the first.
                rangeSheetsLanguages[sheetIndex] = XlWorkSheetArr[sheetIndex].Cells[1, 1].Resize(usedRangeRows, 4); // Columns of Sheet1 (0,1,2) + Column for Info of Changes
                dataLanguageSheets[sheetIndex] = (object[,])rangeSheetsLanguages[sheetIndex].Value2;
            }

            // Starts as every database name. Each name found in the sheet is removed, so what
            // remains are names new to the database.
            var itemsToRemove = DataList.Keys.ToList();
            var rows = new List<int>();
            // Start with i = 2 avoids the headers (Top and Left headers, thus i = 2)
            for (int rowNum = 2; rowNum <= usedRangeRows; rowNum++)
            {
                // 3. Detect rows deleted => leave in a different color the discarded Cells in Sheet1, so the user can search them and decide if delete or not that rows in all Language Sheets
                string cellData_1 = ((dynamic)dataFromSheet1[rowNum, 1])?.ToString();
                if (!string.IsNullOrEmpty(cellData_1)) // Discard Null or Empty values in first column (e.g.: Name)
                {
                    var itemExists = false;
                    // Only the first occurrence of a name consumes its entry. A second row with
                    // the same name is then treated as absent from the database and gets marked.
                    if (itemsToRemove.Contains(cellData_1))
                    {
                        itemExists = true;
                        itemsToRemove.Remove(cellData_1);
                    }

                    if (!itemExists)
                    {
                        var deletedRow = ((dynamic)dataFromSheet1[rowNum, 3])?.ToString();
                        // A row already marked "V" is not collected again, so rerunning with no
                        // database change leaves SaveChangedExcelFile untouched.
                        if (string.IsNullOrEmpty(deletedRow) || deletedRow != "V")
                        {
                            rows.Add(rowNum);
                        }
                    }
                    else
                    {
                        // One progress step per matched row. Together with the step per appended
                        // row, the total equals DataList.Count, the figure GetTotalProgress
                        // returns for an existing file.
                        UpdateProgressEvent(1);
                    }
                }
            }

            if (rows.Any())
            {
                SaveChangedExcelFile = true;
                foreach (int r in rows)
                {
                    dataFromSheet1[r, 3] = "V"; // Update original excel sheet for Parameters,Messages, modes, not translations
                }
                // All marks are set in the array first and then written back with a single
                // assignment after unprotecting.
                XlWorkSheetArr[0].Unprotect(ExcelPassword);
                rangeSheetCurrent.Value = dataFromSheet1;
            }

            // 5. Add new rows info
            if (itemsToRemove.Count > 0)
            {
                SaveChangedExcelFile = true;
                // New names are appended below the last used row. For example, with 10 used rows
                // and two new names, they go to rows 11 and 12.
                int currentRow = usedRangeRows; // When a row is added to the sheet, the FirstSheet is increased with those new rows... and the next value in FirstSheet consults the real value saved in FirstSheet!!
                foreach (var item in itemsToRemove)
                {
                    currentRow = currentRow + 1; // New rows are added after the previous ones, so next row is always the previous one + 1
                    // The range is re-read each time because it grows by one row per new name, and
                    // the array from the previous pass is one row too short.
                    rangeSheetCurrent = XlWorkSheetArr[0].Cells[1, 1].Resize(currentRow, 3); // Rows, Columns
                    dataFromSheet1 = rangeSheetCurrent.Value2;
                    // Add First row values
                    dataFromSheet1[currentRow, 1] = item; // Name
                    dataFromSheet1[currentRow, 2] = DataList[item]; // Description
                    dataFromSheet1[currentRow, 3] = "";

                    XlWorkSheetArr[0].Unprotect(ExcelPassword);
                    rangeSheetCurrent.Value = dataFromSheet1;

                    // Add language Sheets values
                    for (int sheetIndex = 1; sheetIndex < sheetsCount; sheetIndex++) // Start with index 1, to avoid first sheet, with original names/descritpions
                    {
                        rangeSheetsLanguages[sheetIndex] = XlWorkSheetArr[sheetIndex].Cells[1, 1].Resize(currentRow, 4); // Columns of Sheet1 (0,1,2) + Column for Info of Changes
                        dataLanguageSheets[sheetIndex] = (object[,])rangeSheetsLanguages[sheetIndex].Value2;
                        // Each later sheet is resized and read to the new row count before the new
                        // row is prepared, then unprotected and written back.
                        CreateNewRowLinks(XlWorkSheetArr[sheetIndex], dataLanguageSheets[sheetIndex], currentRow);

                        XlWorkSheetArr[sheetIndex].Unprotect(ExcelPassword);
                        rangeSheetsLanguages[sheetIndex].Value = dataLanguageSheets[sheetIndex];
                    }
                    UpdateProgressEvent(1); // New row added
                }
            }
        }

        /// <summary>
        /// For a workbook not yet on disk, the total is one step per sheet plus one per sheet and
        /// entry. For example, 3 sheets and 50 entries give 3 + 150 = 153. Otherwise it is one step
        /// per entry.
        /// </summary>
        public override int GetTotalProgress()
        {
            if (DataList != null)
            {
                return !IsExcelFileExists
                    ? SheetNames.Length + SheetNames.Length * DataList.Count // + SheetNames.Length for Register if file not created
                    : DataList.Count;
            }
            return 1;
        }


        //#############################
        //  Abstract methods for Update existing Excel Translation Files (take old translations and merge with new ones)
        //#############################

        protected override bool RemoveTranslationsInNeededColumns(int rowNumber_CurrentFile, object[,] englishSheet_CurrentFile_Data, object[,] englishSheet_PreviousFile_Data,
                                                                    int englishSheetIndex_CurrentFile, Dictionary<int, Object[,]> languageSheets_CurrentFile_ToData_Map)
        {
            // Columns 1 to 4 of the 1-based sheet array hold name, description, short name and
            // description translation.
            var name_English_CurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 1]?.ToString();
            var descriptionEnglishCurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 2]?.ToString();

            var shortNameEnglishCurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 3]?.ToString();
            var descriptionTranslationEnglishCurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 4]?.ToString();

            // Matches on column 2 ignoring case. In the returned rows, elements 0, 2 and 3 are
            // read as the counterparts of columns 1, 3 and 4.
            object[][] englishRowsWithTheSameDescriptionInPreviousFile = FindRowsInFileWithTheSameValueInSpecificColumn(englishSheet_PreviousFile_Data, 2, descriptionEnglishCurrentFile, StringComparison.OrdinalIgnoreCase);
            if (englishRowsWithTheSameDescriptionInPreviousFile.Count() == 0)
            {
                return false;
            }

            object[] correctRow = null;
            if (englishRowsWithTheSameDescriptionInPreviousFile.Count() > 1) // Several rows with the needed value in the specific column found => Specify more the rows' filter
            {
                // When several rows share the description, the name decides, also ignoring case.
                // The first such row wins.
                correctRow = englishRowsWithTheSameDescriptionInPreviousFile.FirstOrDefault(row => string.Equals(row[0]?.ToString(), name_English_CurrentFile, StringComparison.OrdinalIgnoreCase)); // filter by name value
                if (correctRow == null || correctRow.Count() == 0)
                {
                    LogUtils.Log(LogUtils.LogOptions.LogFile, $"Error: {FirstSheetFieldsNames[0]} {name_English_CurrentFile}, Current Line #{rowNumber_CurrentFile}" +
                                                                $" => Found SEVERAL rows in previous file with current SW Description \"{descriptionEnglishCurrentFile}\" (English Sheet), but no one has the needed {FirstSheetFieldsNames[0]} {name_English_CurrentFile}.");
                    return false;
                }
            }
            else
            {
                correctRow = englishRowsWithTheSameDescriptionInPreviousFile[0];
            }

            var shortNameEnglishPreviousFile = correctRow[2]?.ToString();
            var descriptionTranslationEnglishPreviousFile = correctRow[3]?.ToString();

            // A changed English short name makes existing translations of it stale. For example,
            // "Speed" becoming "Velocity" clears column 3 in the language sheets, while a
            // case-only change such as "speed" keeps them.
            if (!string.Equals(shortNameEnglishCurrentFile, shortNameEnglishPreviousFile, StringComparison.OrdinalIgnoreCase))
            {
                // Starts at 1 and skips the English sheet, so only language sheets are touched.
                // Sheets whose data is null in the map are passed over.
                for (int i = 1; i < XlWorkSheetArr.Count(); i++)
                {
                    if (i == englishSheetIndex_CurrentFile) continue;

                    if (languageSheets_CurrentFile_ToData_Map[i] != null)
                    {
                        // If shortName_Current[2] != shortName_Previous[2] +++ Delete shortName translation +++ But keep all other translations
                        if (!string.IsNullOrEmpty(languageSheets_CurrentFile_ToData_Map[i][rowNumber_CurrentFile, 3]?.ToString()))
                        {
                            LogUtils.Log(LogUtils.LogOptions.LogFile, $"{FirstSheetFieldsNames[0]} {name_English_CurrentFile}, Current Line #{rowNumber_CurrentFile}" +
                                                                        $" => English translation of Short Name \"{shortNameEnglishCurrentFile}\" (from current file) is not equal to English translation of Short Name \"{shortNameEnglishPreviousFile}\" (from previous file)." +
                                                                        $" Delete translation of Short Name in {XlWorkSheetArr[i].Name} Sheet.");
                            languageSheets_CurrentFile_ToData_Map[i][rowNumber_CurrentFile, 3] = "";
                            // Only set when a non-empty cell was actually cleared.
                            SaveChangedExcelFile = true;
                        }
                    }
                }
            }

            // Same rule for the description translation in column 4, evaluated independently, so
            // one column can be cleared while the other is kept.
            if (!string.Equals(descriptionTranslationEnglishCurrentFile, descriptionTranslationEnglishPreviousFile, StringComparison.OrdinalIgnoreCase))
            {
                for (int i = 1; i < XlWorkSheetArr.Count(); i++)
                {
                    if (i == englishSheetIndex_CurrentFile) continue;

                    if (languageSheets_CurrentFile_ToData_Map[i] != null)
                    {
                        // If description_Current[4] != description_Previous[4] +++ Delete description translation +++ But keep all other translations
                        if (!string.IsNullOrEmpty(languageSheets_CurrentFile_ToData_Map[i][rowNumber_CurrentFile, 4]?.ToString()))
                        {
                            LogUtils.Log(LogUtils.LogOptions.LogFile, $"{FirstSheetFieldsNames[0]} {name_English_CurrentFile}, Current Line #{rowNumber_CurrentFile}" +
                                                                        $" => English translation of Description \"{descriptionTranslationEnglishCurrentFile}\" (from current file) is not equal to English translation of Description \"{descriptionTranslationEnglishPreviousFile}\" (from previous file)." +
                                                                        $" Delete translation of Description in {XlWorkSheetArr[i].Name} Sheet.");
                            languageSheets_CurrentFile_ToData_Map[i][rowNumber_CurrentFile, 4] = "";
                            SaveChangedExcelFile = true;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Copies translations for one row from a translated workbook's language sheet into the
        /// current one. It first locates the English row by description (and by name when the
        /// description repeats), then the language row the same way. It returns false if either
        /// lookup fails and true once both succeed, whether or not anything was copied.
        /// </summary>
        protected override bool MergeTranslationsInNeededColumns(int rowNumber_CurrentFile,
                                                                    object[,] englishSheet_CurrentFile_Data,
                                                                    object[,] englishSheet_TranslatedFile_Data,
                                                                    object[,] languageSheet_TranslatedFile_Data,
                                                                    object[,] languageSheet_CurrentFile_Data,
                                                                    string neededLanguage)
        {
            var name_English_CurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 1]?.ToString();
            var descriptionEnglishCurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 2]?.ToString();

            var shortNameEnglishCurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 3]?.ToString();
            var descriptionTranslationEnglishCurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 4]?.ToString();

            // The English row from the translated file gives the English source texts that its
            // translations were made from.
            object[][] englishRowsWithTheSameDescriptionInTranslatedFile = FindRowsInFileWithTheSameValueInSpecificColumn(englishSheet_TranslatedFile_Data, 2, descriptionEnglishCurrentFile, StringComparison.OrdinalIgnoreCase);
            if (englishRowsWithTheSameDescriptionInTranslatedFile.Count() == 0) return false;

            object[] correctRow = null;
            if (englishRowsWithTheSameDescriptionInTranslatedFile.Count() > 1) // Several rows with the needed value in the specific column found => Specify more the rows' filter
            {
                correctRow = englishRowsWithTheSameDescriptionInTranslatedFile.FirstOrDefault(row => string.Equals(row[0]?.ToString(), name_English_CurrentFile, StringComparison.OrdinalIgnoreCase)); // filter by name value
                if (correctRow == null || correctRow.Count() == 0)
                {
                    LogUtils.Log(LogUtils.LogOptions.LogFile, $"Error: {FirstSheetFieldsNames[0]} {name_English_CurrentFile}, Current Line #{rowNumber_CurrentFile}" +
                                                                $" => Found SEVERAL rows in translated file with current SW Description \"{descriptionEnglishCurrentFile}\" (English Sheet), but no one has the needed {FirstSheetFieldsNames[0]} {name_English_CurrentFile}." +
                                                                $" No translation is taken.");
                    return false;
                }
            }
            else
            {
                correctRow = englishRowsWithTheSameDescriptionInTranslatedFile[0];
            }

            var shortNameEnglishTranslatedFile = correctRow[2]?.ToString();
            var descriptionTranslationEnglishTranslatedFile = correctRow[3]?.ToString();

            // The language sheet is searched by the English description in column 2, as the
            // English sheet is.
            object[][] rowsWithTheSameDescriptionInTranslatedFile = FindRowsInFileWithTheSameValueInSpecificColumn(languageSheet_TranslatedFile_Data, 2, descriptionEnglishCurrentFile, StringComparison.OrdinalIgnoreCase);
            if (rowsWithTheSameDescriptionInTranslatedFile.Count() == 0)
            {
                LogUtils.Log(LogUtils.LogOptions.LogFile, $"Warning: {FirstSheetFieldsNames[0]} {name_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => No row found in translated file with current SW Description \"{descriptionEnglishCurrentFile}\" ({neededLanguage} Sheet). No translation is taken.");
                return false;
            }

            correctRow = null;
            if (rowsWithTheSameDescriptionInTranslatedFile.Count() > 1) // Several rows with the needed value in the specific column found => Specify more the rows' filter
            {
                correctRow = rowsWithTheSameDescriptionInTranslatedFile.FirstOrDefault(row => string.Equals(row[0]?.ToString(), name_English_CurrentFile, StringComparison.OrdinalIgnoreCase)); // filter by name value					
                if (correctRow == null || correctRow.Count() == 0)
                {
                    LogUtils.Log(LogUtils.LogOptions.LogFile, $"Error: {FirstSheetFieldsNames[0]} {name_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => Found SEVERAL rows in translated file with current SW Description \"{descriptionEnglishCurrentFile}\" ({neededLanguage} Sheet), but no one has the needed {FirstSheetFieldsNames[0]} {name_English_CurrentFile}." +
                                                                $" No translation is taken.");
                    return false;
                }
            }
            else
            {
                correctRow = rowsWithTheSameDescriptionInTranslatedFile[0];
            }

            var shortName_TranslatedFile = correctRow[2]?.ToString();

            // A translation is copied only if its English source is unchanged, ignoring case,
            // between the two files.
            if (!string.Equals(shortNameEnglishCurrentFile, shortNameEnglishTranslatedFile, StringComparison.OrdinalIgnoreCase))
            {
                LogUtils.Log(LogUtils.LogOptions.LogFile, $"Warning: {FirstSheetFieldsNames[0]} {name_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => English translation of Short Name \"{shortNameEnglishCurrentFile}\" (from current file) is not equal to English translation of Short Name \"{shortNameEnglishTranslatedFile}\" (from translated file)." +
                                                            $" No translation is taken for Short Name.");
            }
            else if (string.IsNullOrEmpty(shortNameEnglishTranslatedFile))
            {
                LogUtils.Log(LogUtils.LogOptions.LogFile, $"Warning: {FirstSheetFieldsNames[0]} {name_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => Both files have Empty English translation of Short Name. No translation is taken for Short Name.");
            }
            else if (!string.IsNullOrEmpty(shortName_TranslatedFile) && !string.Equals(languageSheet_CurrentFile_Data[rowNumber_CurrentFile, 3]?.ToString(), shortName_TranslatedFile))
            {
                languageSheet_CurrentFile_Data[rowNumber_CurrentFile, 3] = shortName_TranslatedFile;
                SaveChangedExcelFile = true;
            }

            var descriptionTranslation_TranslatedFile = correctRow[3]?.ToString();

            // Same three-way rule for the description translation in column 4, decided separately
            // from the short name.
            if (!string.Equals(descriptionTranslationEnglishCurrentFile, descriptionTranslationEnglishTranslatedFile, StringComparison.OrdinalIgnoreCase))
            {
                LogUtils.Log(LogUtils.LogOptions.LogFile, $"Warning: {FirstSheetFieldsNames[0]} {name_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => English translation of Description \"{descriptionTranslationEnglishCurrentFile}\" (from current file) is not equal to English translation of Description \"{descriptionTranslationEnglishTranslatedFile}\" (from translated file)." +
                                                            $" No translation is taken for Description.");
            }
            else if (string.IsNullOrEmpty(descriptionTranslationEnglishTranslatedFile))
            {
                LogUtils.Log(LogUtils.LogOptions.LogFile, $"Warning: {FirstSheetFieldsNames[0]} {name_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => Both files have Empty English translation of Description. No translation is taken for Description.");
            }
            else if (!string.IsNullOrEmpty(descriptionTranslation_TranslatedFile) && !string.Equals(languageSheet_CurrentFile_Data[rowNumber_CurrentFile, 4]?.ToString(), descriptionTranslation_TranslatedFile))
            {
                languageSheet_CurrentFile_Data[rowNumber_CurrentFile, 4] = descriptionTranslation_TranslatedFile;
                SaveChangedExcelFile = true;
            }

            return true;
        }


        //#############################
        //  Abstract methods for Create new Excel Missing Translations File
        //#############################

        protected override bool AddRowWithMissingTranslationIfNeeded(int rowNumber_CurrentFile, object[,] englishSheet_CurrentFile_Data, object[,] languageSheet_CurrentFile_Data,
                                                                                int lastRowInResultFile)
        {
            var name_English_CurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 1]?.ToString();
            var descriptionEnglishCurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 2]?.ToString();

            var shortNameEnglishCurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 3]?.ToString();
            var descriptionTranslationEnglishCurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 4]?.ToString();

            // Rows with nothing to translate are never reported.
            if (string.IsNullOrEmpty(shortNameEnglishCurrentFile) && string.IsNullOrEmpty(descriptionTranslationEnglishCurrentFile)) return false;

            var hasRowMissingTranslation = false;

            if (!string.IsNullOrEmpty(shortNameEnglishCurrentFile) && string.IsNullOrEmpty(languageSheet_CurrentFile_Data[rowNumber_CurrentFile, 3]?.ToString()))
            {
                // Logging depends on ShowMessages, but the result does not.
                if (ShowMessages) LogUtils.Log(LogUtils.LogOptions.LogFile, $"{lastRowInResultFile}. {FirstSheetFieldsNames[0]} {name_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => Missing translation of Short Name \"{shortNameEnglishCurrentFile}\".");
                hasRowMissingTranslation = true;
            }
            if (!string.IsNullOrEmpty(descriptionTranslationEnglishCurrentFile) && string.IsNullOrEmpty(languageSheet_CurrentFile_Data[rowNumber_CurrentFile, 4]?.ToString()))
            {
                if (ShowMessages) LogUtils.Log(LogUtils.LogOptions.LogFile, $"{lastRowInResultFile}. {FirstSheetFieldsNames[0]} {name_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => Missing translation of Description \"{descriptionTranslationEnglishCurrentFile}\".");
                hasRowMissingTranslation = true;
            }

            return hasRowMissingTranslation;
        }

        /// <summary>
        /// Only shrinks columns wider than the caps (40 for names, 80 for descriptions) and never
        /// widens narrower ones.
        /// </summary>
        protected override void ArrangeColumnsInFirstSheet(Worksheet xlWorkSheet_FirstSheet_MissingTranslationsFile)
        {
            if (xlWorkSheet_FirstSheet_MissingTranslationsFile.Cells[1, 1].EntireColumn.ColumnWidth > 40) xlWorkSheet_FirstSheet_MissingTranslationsFile.Cells[1, 1].EntireColumn.ColumnWidth = 40;
            if (xlWorkSheet_FirstSheet_MissingTranslationsFile.Cells[1, 2].EntireColumn.ColumnWidth > 80) xlWorkSheet_FirstSheet_MissingTranslationsFile.Cells[1, 2].EntireColumn.ColumnWidth = 80;
        }

        /// <summary>
        /// Same capping as the first sheet, plus 70 for the short name column and 80 for the
        /// description translation column.
        /// </summary>
        protected override void ArrangeColumnsInLanguageSheet(Worksheet xlWorkSheet_LanguageSheet_MissingTranslationsFile)
        {
            if (xlWorkSheet_LanguageSheet_MissingTranslationsFile.Cells[1, 1].EntireColumn.ColumnWidth > 40) xlWorkSheet_LanguageSheet_MissingTranslationsFile.Cells[1, 1].EntireColumn.ColumnWidth = 40;
            if (xlWorkSheet_LanguageSheet_MissingTranslationsFile.Cells[1, 2].EntireColumn.ColumnWidth > 80) xlWorkSheet_LanguageSheet_MissingTranslationsFile.Cells[1, 2].EntireColumn.ColumnWidth = 80;
            if (xlWorkSheet_LanguageSheet_MissingTranslationsFile.Cells[1, 3].EntireColumn.ColumnWidth > 70) xlWorkSheet_LanguageSheet_MissingTranslationsFile.Cells[1, 3].EntireColumn.ColumnWidth = 70;
            if (xlWorkSheet_LanguageSheet_MissingTranslationsFile.Cells[1, 4].EntireColumn.ColumnWidth > 80) xlWorkSheet_LanguageSheet_MissingTranslationsFile.Cells[1, 4].EntireColumn.ColumnWidth = 80;
        }
    }
}
