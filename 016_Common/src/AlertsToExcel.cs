/*
 * Builds and maintains an Excel workbook of alert codes and their texts for translation, taking
 * its alert table from the printer error table. The first sheet holds each code, its software
 * description and a "V" mark for codes that have left the table; every further sheet is a language
 * sheet with six columns: code, software description and four translatable texts.
 * WriteNewTranslationSources fills the first sheet of a new workbook, while UpdateExcel brings an
 * existing one in line by marking retired codes, appending new ones, refreshing changed
 * descriptions and reviving marked rows. The remove, merge and missing-translation overrides match
 * rows by software description and then clear, copy or report translations column by column,
 * setting SaveChangedExcelFile whenever a cell changes. GetTotalProgress reads the row count that
 * UpdateExcel stores, so its estimate for an existing file depends on UpdateExcel having run
 * first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;

using Common.Services;
using Common.Services.DataAccess;
using Common.Services.Errors;
using Common.Hardware.Printer;
using Common.Utilities;

namespace Common
{
    /// <summary>
    /// Works on one-based object[,] arrays read through Range.Value2, where row 1 is the header row
    /// and data starts at row 2. Every row and column index in this class follows that layout.
    /// </summary>
    public class AlertsToExcel : BasicExcelCreator
    {
        #region Private Variables/Fields

        /// <summary>
        /// Row count of the first sheet's used range, header included, as read by UpdateExcel. It
        /// stays 0 until UpdateExcel runs, and GetTotalProgress uses that 0 to tell that no file
        /// has been read yet.
        /// </summary>
        private int _lastAlertsExcelRowNumber;
        /// <summary>
        /// Drives the names set in UpdateNames: "Alerts" gives the sheet name "OriginalAlerts" and
        /// the code header "Alert code".
        /// </summary>
        private readonly string _creatorName = "Alerts";
        #endregion


        #region Constructor/Destructor
        
        /// <summary>
        /// Passes "Alerts" as the base name and points AlertsList at the printer error table;
        /// CreateErrorTable runs before _errorTable is read. DataList and GuiDictionaryStringsList
        /// stay null, since this creator works only from the alert table.
        /// </summary>
        public AlertsToExcel(bool showMessages, string excelOutputDir) : base(showMessages, "Alerts", excelOutputDir)
        {
            DataList = null;
            GuiDictionaryStringsList = null;
            Printer.CreateErrorTable();
            AlertsList = Printer._errorTable;
        }

        #endregion // Constructor/Destructor


        #region Public Properties/Events

        #region BasicExcelCreator overriden Properties
        
        /// <summary>
        /// Initial value only; UpdateNames overwrites it with "Original" followed by _creatorName.
        /// </summary>
        protected override string FirstSheetName { get; set; } = "Original";

        /// <summary>
        /// Header row of the first sheet. This class writes only the first three columns: the code,
        /// the software description and, under "Archive", the "V" mark for codes that left the
        /// alert table. UpdateNames renames the first header.
        /// </summary>
        protected override string[] FirstSheetFieldsNames { get; set; } = new string[] { "Any code", "SW description", "Archive", "Version", "Date" };

        /// <summary>
        /// The six columns of each language sheet, in the order the row arrays use. Columns 1 and 2
        /// are locked and linked to columns A and B of the first sheet. Columns 3 to 6 are the
        /// editable texts, and the remove, merge and missing-translation methods read and write
        /// them by these positions.
        /// </summary>
        protected override BasicExcelCreator.ColumnDefinition[] FieldsTrDefinitions { get; set; } = new BasicExcelCreator.ColumnDefinition[]
        {
            new BasicExcelCreator.ColumnDefinition { ColumnName = "Any code", IsLocked = true, LinkToCellInSheet0 = "A" },
            new BasicExcelCreator.ColumnDefinition { ColumnName = "SW description", IsLocked = true, LinkToCellInSheet0 = "B" },
            new BasicExcelCreator.ColumnDefinition { ColumnName = "Short name", IsLocked = false, LinkToCellInSheet0 = null },
            new BasicExcelCreator.ColumnDefinition { ColumnName = "Description", IsLocked = false, LinkToCellInSheet0 = null },
            new BasicExcelCreator.ColumnDefinition { ColumnName = "Resolution", IsLocked = false, LinkToCellInSheet0 = null },
            new BasicExcelCreator.ColumnDefinition { ColumnName = "ResolutionCSE", IsLocked = false, LinkToCellInSheet0 = null }
        };

        /// <summary>
        /// Get-only overrides, assigned once in the constructor. AlertsList maps each numeric alert
        /// code to its Error, whose Description is the software text written to column 2.
        /// </summary>
        protected override IDictionary<string, string> DataList { get; }
        protected override IDictionary<uint, Error> AlertsList { get; }
        protected override IDictionary<string, string> GuiDictionaryStringsList { get; }
      
        #endregion // BasicExcelCreator overriden Properties
        
      
        #endregion // Public Properties/Events


        #region BasicExcelCreator overriden virtual methods

        /// <summary>
        /// Derives the names from _creatorName: "Alerts" becomes the sheet name "OriginalAlerts",
        /// and with the trailing 's' dropped it becomes the header "Alert code" in both the
        /// first-sheet header list and the first language column. Auto-property initializers create
        /// these arrays per instance, so changing an element here affects only this creator.
        /// </summary>
        protected override void UpdateNames()
        {
            FirstSheetName = "Original" + _creatorName;
            string name = _creatorName;
            // Only one trailing 's' is removed, and a name without one is used unchanged; for
            // example, "Data" would give "Data code".
            if (_creatorName.Last() == 's')
            {
                name = name.Remove(name.Length - 1);
            }
            FirstSheetFieldsNames[0] = name + " code";
            FieldsTrDefinitions[0].ColumnName = name + " code";
        }
        /// <summary>
        /// Fills the first sheet of a new workbook in one bulk write. Row 1 is left as it was read,
        /// and each alert goes to the next row from row 2 with its code, its description and an
        /// empty mark.
        /// </summary>
        protected override void WriteNewTranslationSources(Excel.Application xlApp)
        {
            // Reports, before any row is written, the 1040 units that GetTotalProgress counts for
            // the save step of a new file.
            UpdateProgressEvent(1040);
            int errorsCounter = 1;
            int alertsCount = AlertsList.Count;

            // Resizing to alertsCount + 1 rows covers the header plus one row per alert; for
            // example, 50 alerts give rows 1 to 51. With 3 columns, Value2 is always a
            // two-dimensional array, even when the table is empty and only the header row is read.
            dynamic excelRange_Full = (Excel.Range)XlWorkSheetArr[0].Cells[1, 1];
            dynamic excelRange_alertsData = excelRange_Full.Resize(alertsCount + 1, 3);
            dynamic excelArray_alertsData = excelRange_alertsData.Value2;           //object[,] 
            // errorsCounter starts at 1 and is raised before each write, so the first alert lands
            // in row 2 and the last in row alertsCount + 1, the last row of the resized range.
            // Rows follow the dictionary's enumeration order.
            foreach (var alert in AlertsList)
            {
                errorsCounter++;

                // The code is stored as a number; UpdateExcel later reads it back through ToString
                // and uint.Parse. An empty mark means the code is present in the table.
                excelArray_alertsData[errorsCounter, 1] = alert.Key;
                excelArray_alertsData[errorsCounter, 2] = alert.Value.Description;
                excelArray_alertsData[errorsCounter, 3] = "";

                UpdateProgressEvent(1);
            }
            // The sheet is unprotected with ExcelPassword before the bulk write, because Excel
            // rejects writes to locked cells of a protected sheet.
            XlWorkSheetArr[0].Unprotect(ExcelPassword); 
            // Assigning the whole array writes every cell of the range in one call, with the
            // header row written back as it was read.
            excelRange_alertsData.Value = excelArray_alertsData;
        }

        /// <summary>
        /// Brings an existing workbook in line with the current alert table, in this order: read
        /// every code from the first sheet, mark codes no longer in the table with "V", then walk
        /// the table to append new alerts, refresh changed descriptions and revive marked rows.
        /// Each change is written at once by re-reading the range, editing the array and assigning
        /// it back.
        /// </summary>
        protected override void UpdateExcel(Excel.Application xlApp)
        {
            bool rowNeedsToBeAdded_CurrentFile = false;
            bool sizeChanged_CurrentFile = false;

            int totalSheets_CurrentFile = XlWorkBook.Worksheets.Count;
            // The UsedRange row count is taken as the last data row, header included, and every
            // range below is sized from it; for example, a header plus 100 alerts gives 101.
            _lastAlertsExcelRowNumber = XlWorkSheetArr[0].UsedRange.Rows.Count;

            // Only the first three columns of the first sheet are read here: code, description and
            // mark.
            dynamic excelRange_FistSheet_alertsData = (Excel.Range)XlWorkSheetArr[0].Cells[1, 1].Resize(_lastAlertsExcelRowNumber, 3);
            dynamic excelArray_FistSheet_alertsData = excelRange_FistSheet_alertsData.Value2;           //object[,] 

            // Both arrays are indexed by sheet number. Slot 0 stays empty because sheet 0 is the
            // first sheet, which is handled separately; each language sheet is read with all six
            // columns.
            Excel.Range[] languagesExcelRangeArr_CurrentFile = new Excel.Range[totalSheets_CurrentFile];
            object[] languagesExcelData_CurrentFile = new object[totalSheets_CurrentFile];
            for (int sheetCounter = 1; sheetCounter < totalSheets_CurrentFile; sheetCounter++)
            {
                languagesExcelRangeArr_CurrentFile[sheetCounter] = (Excel.Range)XlWorkSheetArr[sheetCounter].Cells[1, 1].Resize(_lastAlertsExcelRowNumber, 6);
                languagesExcelData_CurrentFile[sheetCounter] = new object[_lastAlertsExcelRowNumber][];
                languagesExcelData_CurrentFile[sheetCounter] = languagesExcelRangeArr_CurrentFile[sheetCounter].Value2;
            }

            // Sized one past the row count so that row numbers index it directly. Slots 0 and 1
            // keep their default 0, and the header row is never parsed.
            uint[] fistSheet_alertsCodes_All = new uint[_lastAlertsExcelRowNumber + 1];

            //------------------------------------------------------
            //Going over all errors in current file errors
            for (int rowConter = 2; rowConter <= _lastAlertsExcelRowNumber; rowConter++)
            {
                // uint.Parse throws on an empty or non-numeric cell, so each row from 2 to the
                // last used row must hold a numeric code. One progress unit is reported per data
                // row.
                fistSheet_alertsCodes_All[rowConter] = uint.Parse(excelArray_FistSheet_alertsData[rowConter, 1].ToString());
                UpdateProgressEvent(1);
            }

            //------------------------------------------------------
            //Lets find out which errors needs to get "Not exist in source code Mark"
            for (int rowConter = 2; rowConter <= _lastAlertsExcelRowNumber; rowConter++)
            {
                // A code that is no longer a key in AlertsList gets "V" in column 3. A row that
                // already carries "V" is left alone and does not trigger a write.
                if (!AlertsList.ContainsKey(fistSheet_alertsCodes_All[rowConter]))
                {
                    //This error is not exist in source code, so we need to add "NotExistInSourceCode mark (V)"
                    string mark = excelArray_FistSheet_alertsData[rowConter, 3]?.ToString();
                    if (string.IsNullOrEmpty(mark) || mark != "V")
                    {
                        rowNeedsToBeAdded_CurrentFile = true;
                        excelArray_FistSheet_alertsData[rowConter, 3] = "V";
                    }
                }
            }

            // The whole marking pass is reported as one lump of AlertsList.Count units.
            UpdateProgressEvent(AlertsList.Count);

            //Update first sheet
            if (rowNeedsToBeAdded_CurrentFile)
            {
                // The first sheet is written back only when the marking pass actually set a new
                // mark.
                XlWorkSheetArr[0]?.Unprotect(ExcelPassword); 
                excelRange_FistSheet_alertsData.Value = excelArray_FistSheet_alertsData;
            }

            //------------------------------------------------------
            //Lets check all existing alerts and update their descriptions
            int lastRowIndex_FirstSheet = _lastAlertsExcelRowNumber;
            // lastRowIndex_FirstSheet grows by one for each appended alert. Appended codes are not
            // added to fistSheet_alertsCodes_All, but dictionary keys are unique, so an appended
            // code is never searched for again in this loop.
            foreach (var alert in AlertsList)
            {
                // The search starts at index 2, so the unused slots 0 and 1, which hold 0, never
                // match; an alert with code 0 is found only in a real row. Each alert reports
                // _lastAlertsExcelRowNumber units, the size of the scanned array.
                int rowIndex_currentFile = Array.IndexOf(fistSheet_alertsCodes_All, alert.Key, 2);
                UpdateProgressEvent(_lastAlertsExcelRowNumber);

                // A missing code is appended one row past the current end. With 101 used rows, the
                // first new alert goes to row 102 and the next one to row 103.
                if (rowIndex_currentFile == -1)
                {
                    //This alert doesn't exist in old excel file, so we need to add its data
                    lastRowIndex_FirstSheet = lastRowIndex_FirstSheet + 1;

                    rowNeedsToBeAdded_CurrentFile = true; 
                    sizeChanged_CurrentFile = true;

                    // The range is re-read one row larger so that the returned array has a slot
                    // for the new row. Earlier writes are already in the sheet, so re-reading
                    // keeps them.
                    excelRange_FistSheet_alertsData = (Excel.Range)XlWorkSheetArr[0].Cells[1, 1].Resize(lastRowIndex_FirstSheet, 3);
                    excelArray_FistSheet_alertsData = excelRange_FistSheet_alertsData.Value2;

                    excelArray_FistSheet_alertsData[lastRowIndex_FirstSheet, 1] = alert.Key;
                    excelArray_FistSheet_alertsData[lastRowIndex_FirstSheet, 2] = alert.Value.Description;
                    excelArray_FistSheet_alertsData[lastRowIndex_FirstSheet, 3] = "";
                    XlWorkSheetArr[0]?.Unprotect(ExcelPassword);
                    excelRange_FistSheet_alertsData.Value = excelArray_FistSheet_alertsData;

                    for (int i = 1; i < totalSheets_CurrentFile; i++)
                    {
                        // Each language sheet is re-read at the new size with six columns, and
                        // that array is passed to CreateNewRowLinks with the new row number before
                        // it is written back.
                        languagesExcelRangeArr_CurrentFile[i] = (Excel.Range)XlWorkSheetArr[i].Cells[1, 1].Resize(lastRowIndex_FirstSheet, 6);
                        languagesExcelData_CurrentFile[i] = languagesExcelRangeArr_CurrentFile[i].Value2;

                        CreateNewRowLinks(XlWorkSheetArr[i], (object[,])languagesExcelData_CurrentFile[i], lastRowIndex_FirstSheet);
                        
                        XlWorkSheetArr[i]?.Unprotect(ExcelPassword);
                        languagesExcelRangeArr_CurrentFile[i].Value = (object[,])languagesExcelData_CurrentFile[i];
                    }
                }
                else
                {
                    //This alert already exist in old excel file, so we need to check if its description is identical to previous one
                    string alarmDescription = excelArray_FistSheet_alertsData[rowIndex_currentFile, 2]?.ToString() ?? "";
                    // Descriptions are compared with ordinal, case-sensitive equality, so a change
                    // only in letter case is also written to column 2. An empty cell reads as an
                    // empty string.
                    if (alarmDescription != alert.Value.Description)
                    {
                        rowNeedsToBeAdded_CurrentFile = true;
                        sizeChanged_CurrentFile = true;

                        // Re-reading the first sheet before the edit picks up rows appended
                        // earlier in this loop, so writing the array back does not drop them.
                        dynamic excelRange_FistSheet_AlertsData_AlarmsDetected = (Excel.Range)XlWorkSheetArr[0].Cells[1, 1].Resize(lastRowIndex_FirstSheet, 3);
                        excelArray_FistSheet_alertsData = excelRange_FistSheet_AlertsData_AlarmsDetected.Value2;

                        excelArray_FistSheet_alertsData[rowIndex_currentFile, 2] = alert.Value.Description;
                        XlWorkSheetArr[0]?.Unprotect(ExcelPassword);
                        excelRange_FistSheet_AlertsData_AlarmsDetected.Value = excelArray_FistSheet_alertsData;
                    }

                    // A non-empty mark on a code that is back in AlertsList means the row was
                    // retired earlier. The mark is cleared, the code and description are
                    // rewritten, and columns 3 to 6 of that row are blanked on each language
                    // sheet, so the row starts again with no translations. Any non-empty value
                    // counts, not only "V", and only rowNeedsToBeAdded is set because the row
                    // count stays the same.
                    string mark = (excelArray_FistSheet_alertsData[rowIndex_currentFile, 3] != null) ? excelArray_FistSheet_alertsData[rowIndex_currentFile, 3].ToString() : "";
                    if (!string.IsNullOrEmpty(mark))
                    {
                        rowNeedsToBeAdded_CurrentFile = true;

                        dynamic excelRange_FistSheet_AlertsData_AlarmsDetected = (Excel.Range)XlWorkSheetArr[0].Cells[1, 1].Resize(lastRowIndex_FirstSheet, 3);
                        excelArray_FistSheet_alertsData = excelRange_FistSheet_AlertsData_AlarmsDetected.Value2;

                       excelArray_FistSheet_alertsData[rowIndex_currentFile, 1] = alert.Key;
                        excelArray_FistSheet_alertsData[rowIndex_currentFile, 2] = alert.Value.Description;
                        excelArray_FistSheet_alertsData[rowIndex_currentFile, 3] = "";

                        XlWorkSheetArr[0]?.Unprotect(ExcelPassword);
                        excelRange_FistSheet_AlertsData_AlarmsDetected.Value = excelArray_FistSheet_alertsData;

                        for (int i = 1; i < totalSheets_CurrentFile; i++)
                        {
                            languagesExcelRangeArr_CurrentFile[i] = (Excel.Range)XlWorkSheetArr[i].Cells[1, 1].Resize(lastRowIndex_FirstSheet, 6);
                            languagesExcelData_CurrentFile[i] = languagesExcelRangeArr_CurrentFile[i].Value2;
                            object[,] excelArray_LanguageSheet_CurrentFile_alertsData = (object[,])languagesExcelData_CurrentFile[i];
                            // The chained assignment sets the four translation columns to empty
                            // strings: short name, description, resolution and CSE resolution.
                            // Columns 1 and 2 are kept.
                            excelArray_LanguageSheet_CurrentFile_alertsData[rowIndex_currentFile, 3] = excelArray_LanguageSheet_CurrentFile_alertsData[rowIndex_currentFile, 4] = excelArray_LanguageSheet_CurrentFile_alertsData[rowIndex_currentFile, 5] = excelArray_LanguageSheet_CurrentFile_alertsData[rowIndex_currentFile, 6] = "";

                            XlWorkSheetArr[i]?.Unprotect(ExcelPassword);
                            languagesExcelRangeArr_CurrentFile[i].Value = (object[,])languagesExcelData_CurrentFile[i];
                        }
                    }
                }
            }

            // Both flags only feed SaveChangedExcelFile. A run that finds no difference leaves it
            // as it was.
            if (rowNeedsToBeAdded_CurrentFile || sizeChanged_CurrentFile)
            {
                SaveChangedExcelFile = true;
            }
        }
        
        /// <summary>
        /// Estimates the progress units of the coming run. For an existing file the estimate is
        /// rows + rows * alerts * 2; with 101 rows and 100 alerts that is 101 + 20200 = 20301. The
        /// result is 1 when AlertsList is null, or when the file exists but UpdateExcel has not yet
        /// stored a row count.
        /// </summary>
        public override int GetTotalProgress()
        {
            if (AlertsList != null)
            {
                if (!IsExcelFileExists) //means that we are going to create new Excel
                {
                    // Covers the headers on every sheet, the data on sheet 0, its copies on the
                    // other sheets, and the same 1040 units that WriteNewTranslationSources
                    // reports for saving. With 6 columns, 3 sheet names and 100 alerts: 6 + 2*6 +
                    // 100 + 2*100 + 1040 = 1358.
                    return
                        (FieldsTrDefinitions.Length) +                                   //Create header on sheet 0
                        (SheetNames.Length - 1) * (FieldsTrDefinitions.Length) +         //Create headers on other
                        AlertsList.Count +                                               //Create data on sheet 0.
                        (SheetNames.Length - 1) * (AlertsList.Count) +                   //Copy data to and arrange all other sheets
                        1040;                                                            //Save to excel file
                }
                else if (_lastAlertsExcelRowNumber == 0)   //Can happen only when GetTotalProgress() is called before UpdateExcel()
                {
                    return 1;
                }
                else
                {
                    //File already exist so we are going to go over all rows, and if needed add new rows. 
                    //2*_lastAlertsExcelRowNumber. one for read from any alert from current file, the second for alert comparison we made foreach extern alert of _lastAlertsExcelRowNumber (File alert count)
                    return _lastAlertsExcelRowNumber + (_lastAlertsExcelRowNumber * AlertsList.Count * 2);
                }
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Compares one row of the current English sheet with the matching row of the previous
        /// file's English sheet. For each of the four text columns whose English text changed, it
        /// blanks that row's non-empty translations on the other language sheets. Returns false
        /// when no usable match exists and true otherwise, whether or not a cell was cleared.
        /// </summary>
        protected override bool RemoveTranslationsInNeededColumns(int rowNumber_CurrentFile, object[,] englishSheet_CurrentFile_Data, object[,] englishSheet_PreviousFile_Data, int englishSheetIndex_CurrentFile, Dictionary<int, object[,]> languageSheets_CurrentFile_ToData_Map)
        {
            //--------------------------------------------------------
            //Reading Current Row from English excel file - only to get Alarm Code
            string alertCode_English_CurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 1]?.ToString();
            // Current-file values are read by one-based column, while matched previous-file rows
            // are zero-based arrays, so column 3 here pairs with index 2 there.
            string alertSWDescripstion_English_CurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 2]?.ToString();
            string alertShortName_English_CurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 3]?.ToString();
            string alertDescription_English_CurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 4]?.ToString();
            string alertResolution_English_CurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 5]?.ToString();
            string alertCSEResolution_English_CurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 6]?.ToString();

            //--------------------------------------------------------
            // To avoid strange situation where from Translation sources two error codes are connnected to the same SW description 
            object[][] englishSheet_PreviousFile_MatchingRows = FindRowsInFileWithTheSameValueInSpecificColumn(englishSheet_PreviousFile_Data, 2, alertSWDescripstion_English_CurrentFile, StringComparison.OrdinalIgnoreCase);
            // No row in the previous file has this description, so there is nothing to compare and
            // no translation is cleared.
            if (englishSheet_PreviousFile_MatchingRows.Count() == 0)
            {
                // No match found
                return false;
            }

            //--------------------------------------------------------
            object[] englishSheet_PreviousFile_MatchingRow = null;
            if (englishSheet_PreviousFile_MatchingRows.Count() > 1)
            {
                // More than one match found
                englishSheet_PreviousFile_MatchingRow =
                    englishSheet_PreviousFile_MatchingRows.FirstOrDefault(row => string.Equals(row[0]?.ToString(), alertCode_English_CurrentFile, StringComparison.OrdinalIgnoreCase));

                // FirstOrDefault yields null when no candidate has the current code; the row is
                // then logged as an error and skipped.
                if (englishSheet_PreviousFile_MatchingRow == null || englishSheet_PreviousFile_MatchingRow.Count() == 0)
                {
                    // More than one match found, but not one with the searched alarm code
                    LogUtils.Log(LogUtils.LogOptions.LogFile, $"Error: {FirstSheetFieldsNames[0]} {alertCode_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => Found SEVERAL rows in previous file with current SW Description \"{alertSWDescripstion_English_CurrentFile}\" (English Sheet), but no one has the needed {FirstSheetFieldsNames[0]} {alertCode_English_CurrentFile}.");
                    return false;
                }
            }
            else
            {
                //Only one match found - it it ok. We can continue...
                englishSheet_PreviousFile_MatchingRow = englishSheet_PreviousFile_MatchingRows[0];
            }

            //--------------------------------------------------------
            //Reading related values from English excel file
            string alertShortName_English_PreviousFile = englishSheet_PreviousFile_MatchingRow[2]?.ToString();
            string alertDescription_English_PreviousFile = englishSheet_PreviousFile_MatchingRow[3]?.ToString();
            string alertResolution_English_PreviousFile = englishSheet_PreviousFile_MatchingRow[4]?.ToString();
            string alertCSEResolution_English_PreviousFile = englishSheet_PreviousFile_MatchingRow[5]?.ToString();

            //--------------------------------------------------------
            if (!string.Equals(alertShortName_English_CurrentFile, alertShortName_English_PreviousFile, StringComparison.OrdinalIgnoreCase))
            {
                //English translation of Short Name changed. We need to delete it from all languages, since they are not relevant anymore... 
                for (int sheetIndex = 1; sheetIndex < XlWorkSheetArr.Count(); sheetIndex++)
                {
                    // The loop starts at 1, so the first sheet is never visited, and the English
                    // sheet is skipped so that its new text stays.
                    if (sheetIndex == englishSheetIndex_CurrentFile)
                    {
                        continue; //This is work sheet of English language, so we don't want treat it.
                    }

                    // The map must hold a key for each sheet index from 1 up, because the
                    // Dictionary indexer throws on a missing key. A null value means that sheet
                    // has no data for this file, and it is skipped.
                    if (languageSheets_CurrentFile_ToData_Map[sheetIndex] == null)
                    {
                        //No language sheet on current file (the row doesn't exists on current file)... 
                        continue;
                    }

                    string alertShortName_CurrentFile_CurrentSheet = languageSheets_CurrentFile_ToData_Map[sheetIndex][rowNumber_CurrentFile, 3]?.ToString();
                    // Only a non-empty translation is cleared and logged, so a row with no
                    // translation does not set SaveChangedExcelFile. The English comparison
                    // ignores case: changing "Paper jam" to "paper jam" keeps every translation.
                    if (!string.IsNullOrEmpty(alertShortName_CurrentFile_CurrentSheet))
                    {
                        LogUtils.Log(LogUtils.LogOptions.LogFile, $"{FirstSheetFieldsNames[0]} {alertCode_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => English translation of Short Name \"{alertShortName_English_CurrentFile}\" (from current file) is not equal to English translation of Short Name \"{alertShortName_English_PreviousFile}\" (from previous file). Delete translation of Short Name in {XlWorkSheetArr[sheetIndex].Name} Sheet.");
                        // Only the array in the map is changed; this method writes nothing to the
                        // sheet itself.
                        languageSheets_CurrentFile_ToData_Map[sheetIndex][rowNumber_CurrentFile, 3] = "";   //Remove Previous Translation

                        SaveChangedExcelFile = true;
                    }
                }
            }


            // The same pass for Description: column 4 in the current arrays, index 3 in the
            // matched row.
            if (!string.Equals(alertDescription_English_CurrentFile, alertDescription_English_PreviousFile, StringComparison.OrdinalIgnoreCase))
            {
                //English translation of Description changed. We need to delete it from all languages, since they are not relevant anymore... 
                for (int sheetIndex = 1; sheetIndex < XlWorkSheetArr.Count(); sheetIndex++)
                {
                    if (sheetIndex == englishSheetIndex_CurrentFile)
                    {
                        continue; //This is work sheet of English language, so we don't want treat it.
                    }

                    if (languageSheets_CurrentFile_ToData_Map[sheetIndex] == null)
                    {
                        //No language sheet on current file (the row doesn't exists on current file)... 
                        continue;
                    }

                    string alertDescription_CurrentFile_CurrentSheet = languageSheets_CurrentFile_ToData_Map[sheetIndex][rowNumber_CurrentFile, 4]?.ToString();
                    if (!string.IsNullOrEmpty(alertDescription_CurrentFile_CurrentSheet))
                    {
                        LogUtils.Log(LogUtils.LogOptions.LogFile, $"{FirstSheetFieldsNames[0]} {alertCode_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => English translation of Description \"{alertDescription_English_CurrentFile}\" (from current file) is not equal to English translation of Description \"{alertDescription_English_PreviousFile}\" (from previous file). Delete translation of Description in {XlWorkSheetArr[sheetIndex].Name} Sheet.");
                        languageSheets_CurrentFile_ToData_Map[sheetIndex][rowNumber_CurrentFile, 4] = ""; //Remove Previous Translation
                        SaveChangedExcelFile = true;
                    }
                }
            }

            // The same pass for Resolution: column 5, index 4.
            if (!string.Equals(alertResolution_English_CurrentFile, alertResolution_English_PreviousFile, StringComparison.OrdinalIgnoreCase))
            {
                //English translation of Resolution changed. We need to delete it from all languages, since they are not relevant anymore... 
                for (int sheetIndex = 1; sheetIndex < XlWorkSheetArr.Count(); sheetIndex++)
                {
                    if (sheetIndex == englishSheetIndex_CurrentFile)
                    {
                        continue; //This is work sheet of English language, so we don't want treat it.
                    }

                    if (languageSheets_CurrentFile_ToData_Map[sheetIndex] == null)
                    {
                        //No language sheet on current file (the row doesn't exists on current file)... 
                        continue;
                    }

                    string alertResolution_CurrentFile_CurrentSheet = languageSheets_CurrentFile_ToData_Map[sheetIndex][rowNumber_CurrentFile, 5]?.ToString();
                    if (!string.IsNullOrEmpty(alertResolution_CurrentFile_CurrentSheet))
                    {
                        LogUtils.Log(LogUtils.LogOptions.LogFile, $"{FirstSheetFieldsNames[0]} {alertCode_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => English translation of Resolution \"{alertResolution_English_CurrentFile}\" (from current file) is not equal to English translation of Resolution \"{alertResolution_English_PreviousFile}\" (from previous file). Delete translation of Resolution in {XlWorkSheetArr[sheetIndex].Name} Sheet.");
                        languageSheets_CurrentFile_ToData_Map[sheetIndex][rowNumber_CurrentFile, 5] = ""; //Remove Previous Translation
                        SaveChangedExcelFile = true;
                    }
                }
            }

            // The same pass for the CSE resolution: column 6, index 5.
            if (!string.Equals(alertCSEResolution_English_CurrentFile, alertCSEResolution_English_PreviousFile, StringComparison.OrdinalIgnoreCase))
            {
                //English translation of Resolution CSE changed. We need to delete it from all languages, since they are not relevant anymore... 
                for (int sheetIndex = 1; sheetIndex < XlWorkSheetArr.Count(); sheetIndex++)
                {
                    if (sheetIndex == englishSheetIndex_CurrentFile)
                    {
                        continue; //This is work sheet of English language, so we don't want treat it.
                    }

                    if (languageSheets_CurrentFile_ToData_Map[sheetIndex] == null)
                    {
                        //No language sheet on current file (the row doesn't exists on current file)... 
                        continue;
                    }

                    string alertResolutionCSF_CurrentFile_CurrentSheet = languageSheets_CurrentFile_ToData_Map[sheetIndex][rowNumber_CurrentFile, 6]?.ToString();
                    if (!string.IsNullOrEmpty(alertResolutionCSF_CurrentFile_CurrentSheet))
                    {
                        LogUtils.Log(LogUtils.LogOptions.LogFile, $"{FirstSheetFieldsNames[0]} {alertCode_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => English translation of Resolution CSE \"{alertCSEResolution_English_CurrentFile}\" (from current file) is not equal to English translation of Resolution CSE \"{alertCSEResolution_English_PreviousFile}\" (from previous file). Delete translation of Resolution CSE in {XlWorkSheetArr[sheetIndex].Name} Sheet.");
                        languageSheets_CurrentFile_ToData_Map[sheetIndex][rowNumber_CurrentFile, 6] = ""; //Remove Previous Translation
                        SaveChangedExcelFile = true;
                    }
                }
            }

            // Reached whenever a matching previous row was found, whether or not any translation
            // was cleared.
            return true;
        }
        
        /// <summary>
        /// Copies one row's translations from a translated file into the current language sheet.
        /// Both the English row and the language row of the translated file are found by the
        /// current row's software description. A column is copied only when its English text is
        /// equal in both files (ignoring case) and not empty, and the translated cell is non-empty.
        /// Returns false when either lookup fails.
        /// </summary>
        protected override bool MergeTranslationsInNeededColumns(int rowNumber_CurrentFile, object[,] englishSheet_CurrentFile_Data, object[,] englishSheet_TranslatedFile_Data, object[,] languageSheet_TranslatedFile_Data, object[,] languageSheet_CurrentFile_Data, string neededLanguage)
        {
            //--------------------------------------------------------
            //Reading Current Row from English excel file - only to get Alarm Code
            string alertCode_English_CurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 1]?.ToString();
            // Same layout as in the remove method: one-based columns 1 to 6 here, zero-based
            // indices 0 to 5 in matched rows.
            string alertSWDescripstion_English_CurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 2]?.ToString();
            string alertShortName_English_CurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 3]?.ToString();
            string alertDescription_English_CurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 4]?.ToString();
            string alertResolution_English_CurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 5]?.ToString();
            string alertCSEResolution_English_CurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 6]?.ToString();

            //--------------------------------------------------------
            // To avoid strange situation where from Translation sources two error codes are connnected to the same SW description 
            object[][] englishSheet_TranslatedFile_MatchingRows = FindRowsInFileWithTheSameValueInSpecificColumn(englishSheet_TranslatedFile_Data, 2, alertSWDescripstion_English_CurrentFile, StringComparison.OrdinalIgnoreCase);
            if (englishSheet_TranslatedFile_MatchingRows.Count() == 0) return false;

            //--------------------------------------------------------
            object[] englishSheet_TranslatedFile_MatchingRow = null;
            // When several rows share the description, the code picks the row; a single match is
            // used even if its code differs.
            if (englishSheet_TranslatedFile_MatchingRows.Count() > 1)
            {
                // More than one match found
                englishSheet_TranslatedFile_MatchingRow =
                    englishSheet_TranslatedFile_MatchingRows.FirstOrDefault(row => string.Equals(row[0]?.ToString(), alertCode_English_CurrentFile, StringComparison.OrdinalIgnoreCase));
                // A null result means no candidate has the current code, so the row is logged and
                // no translation is taken.
                if (englishSheet_TranslatedFile_MatchingRow == null || englishSheet_TranslatedFile_MatchingRow.Count() == 0)
                {
                    // More than one match found, but not one with the searched alarm code
                    LogUtils.Log(LogUtils.LogOptions.LogFile, $"Error: {FirstSheetFieldsNames[0]} {alertCode_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => Found SEVERAL rows in translated file with current SW Description \"{alertSWDescripstion_English_CurrentFile}\" (English Sheet), but no one has the needed {FirstSheetFieldsNames[0]} {alertCode_English_CurrentFile}. No translation is taken.");
                    return false;
                }
            }
            else
            {
                //Only one match found - it it ok. We can continue...
                englishSheet_TranslatedFile_MatchingRow = englishSheet_TranslatedFile_MatchingRows[0];
            }

            //--------------------------------------------------------
            //Reading related values from English excel file
            string alertShortName_English_TranslatedFile = englishSheet_TranslatedFile_MatchingRow[2]?.ToString();
            string alertDescription_English_TranslatedFile = englishSheet_TranslatedFile_MatchingRow[3]?.ToString();
            string alertResolution_English_TranslatedFile = englishSheet_TranslatedFile_MatchingRow[4]?.ToString();
            string alertCSEResolution_English_TranslatedFile = englishSheet_TranslatedFile_MatchingRow[5]?.ToString();

            //--------------------------------------------------------
            // To avoid strange situation where from Translation sources (TRANSLATED FILE) two error codes are connnected to the same SW description 
            object[][] languageSheet_CurrentFile_MatchingRows = FindRowsInFileWithTheSameValueInSpecificColumn(languageSheet_TranslatedFile_Data, 2, alertSWDescripstion_English_CurrentFile, StringComparison.OrdinalIgnoreCase);
            if (languageSheet_CurrentFile_MatchingRows.Count() == 0)
            {
                // No match found
                LogUtils.Log(LogUtils.LogOptions.LogFile, $"Warning: {FirstSheetFieldsNames[0]} {alertCode_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => No row found in translated file with current SW Description \"{alertSWDescripstion_English_CurrentFile}\" ({neededLanguage} Sheet). No translation is taken.");
                return false;
            }

            //--------------------------------------------------------
            //Match found in translated file
            object[] languageSheet_CurrentFile_MatchingRow = null;
            // The same duplicate rule as for the English sheet: several matches are narrowed by
            // code, and a single match is taken as it is.
            if (languageSheet_CurrentFile_MatchingRows.Count() > 1)
            {
                // More than one match found
                languageSheet_CurrentFile_MatchingRow =
                    languageSheet_CurrentFile_MatchingRows.FirstOrDefault(row => string.Equals(row[0]?.ToString(), alertCode_English_CurrentFile, StringComparison.OrdinalIgnoreCase));
                if (languageSheet_CurrentFile_MatchingRow == null || languageSheet_CurrentFile_MatchingRow.Count() == 0)
                {
                    // More than one match found, but not one with the searched alarm code
                    LogUtils.Log(LogUtils.LogOptions.LogFile, $"Error: {FirstSheetFieldsNames[0]} {alertCode_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => Found SEVERAL rows in translated file with current SW Description \"{alertSWDescripstion_English_CurrentFile}\" ({neededLanguage} Sheet), but no one has the needed {FirstSheetFieldsNames[0]} {alertCode_English_CurrentFile}. No translation is taken.");
                    return false;
                }
            }
            else
            {
                //Only one match found - it it ok. We can continue...
                languageSheet_CurrentFile_MatchingRow = languageSheet_CurrentFile_MatchingRows[0];
            }
            //--------------------------------------------------------
            //Reading related values from language excel file (TRANSLATED)
            string languageSheet_TranslatedFile_AlertShortName = languageSheet_CurrentFile_MatchingRow[2]?.ToString();
            string languageSheet_TranslatedFile_AlertDescription = languageSheet_CurrentFile_MatchingRow[3]?.ToString();
            string languageSheet_TranslatedFile_AlertResolution = languageSheet_CurrentFile_MatchingRow[4]?.ToString();
            string languageSheet_TranslatedFile_AlertCSEResolution = languageSheet_CurrentFile_MatchingRow[5]?.ToString();

            //--------------------------------------------------------
            //Reading related values from language excel file
            if (!string.Equals(alertShortName_English_CurrentFile, alertShortName_English_TranslatedFile, StringComparison.OrdinalIgnoreCase))
            {
                // The English wording differs between the files, so this translation belongs to
                // other wording and is not copied; the other columns of the row are still checked.
                LogUtils.Log(LogUtils.LogOptions.LogFile, $"Warning: {FirstSheetFieldsNames[0]} {alertCode_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => English translation of Short Name \"{alertShortName_English_CurrentFile}\" (from current file) is not equal to English translation of Short Name \"{alertShortName_English_TranslatedFile}\" (from translated file). No translation is taken for Short Name.");
            }
            else if (string.IsNullOrEmpty(alertShortName_English_TranslatedFile))
            {
                //No translation in both files. good_ test passed
                LogUtils.Log(LogUtils.LogOptions.LogFile, $"Warning: {FirstSheetFieldsNames[0]} {alertCode_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => Both files have Empty English translation of Short Name. No translation is taken for Short Name.");
            }
            else if (!string.IsNullOrEmpty(languageSheet_TranslatedFile_AlertShortName) && !string.Equals(languageSheet_CurrentFile_Data[rowNumber_CurrentFile, 3]?.ToString(), languageSheet_TranslatedFile_AlertShortName))
            {
                // A matching, non-empty translation replaces whatever is in the cell, including a
                // translation that was already there.
                languageSheet_CurrentFile_Data[rowNumber_CurrentFile, 3] = languageSheet_TranslatedFile_AlertShortName;
                // The cell comparison is ordinal and case-sensitive, so a translation that differs
                // only in letter case is replaced. An identical value sets no flag, and an empty
                // translated cell never overwrites anything.
                SaveChangedExcelFile = true;
            }

            //--------------------------------------------------------
            //Reading related values from language excel file
            if (!string.Equals(alertDescription_English_CurrentFile, alertDescription_English_TranslatedFile, StringComparison.OrdinalIgnoreCase))
            {
                // Description gets the same three-way check as Short Name, using column 4 and
                // index 3.
                LogUtils.Log(LogUtils.LogOptions.LogFile, $"Warning: {FirstSheetFieldsNames[0]} {alertCode_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => English translation of Description \"{alertDescription_English_CurrentFile}\" (from current file) is not equal to English translation of Description \"{alertDescription_English_TranslatedFile}\" (from translated file). No translation is taken for Description.");
            }
            else if (string.IsNullOrEmpty(alertDescription_English_TranslatedFile))
            {
                //No translation in both files. good_ test passed
                LogUtils.Log(LogUtils.LogOptions.LogFile, $"Warning: {FirstSheetFieldsNames[0]} {alertCode_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => Both files have Empty English translation of Description. No translation is taken for Description.");
            }
            else if (!string.IsNullOrEmpty(languageSheet_TranslatedFile_AlertDescription) && !string.Equals(languageSheet_CurrentFile_Data[rowNumber_CurrentFile, 4]?.ToString(), languageSheet_TranslatedFile_AlertDescription))
            {
                languageSheet_CurrentFile_Data[rowNumber_CurrentFile, 4] = languageSheet_TranslatedFile_AlertDescription;
                SaveChangedExcelFile = true;
            }

            //--------------------------------------------------------
            //Reading related values from language excel file
            if (!string.Equals(alertResolution_English_CurrentFile, alertResolution_English_TranslatedFile, StringComparison.OrdinalIgnoreCase))
            {
                // Resolution check, using column 5 and index 4.
                LogUtils.Log(LogUtils.LogOptions.LogFile, $"Warning: {FirstSheetFieldsNames[0]} {alertCode_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => English translation of Resolution \"{alertResolution_English_CurrentFile}\" (from current file) is not equal to English translation of Resolution \"{alertResolution_English_TranslatedFile}\" (from translated file). No translation is taken for Resolution.");
            }
            else if (string.IsNullOrEmpty(alertResolution_English_TranslatedFile))
            {
                //No translation in both files. good_ test passed
                LogUtils.Log(LogUtils.LogOptions.LogFile, $"Warning: {FirstSheetFieldsNames[0]} {alertCode_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => Both files have Empty English translation of Resolution. No translation is taken for Resolution.");
            }
            else if (!string.IsNullOrEmpty(languageSheet_TranslatedFile_AlertResolution) && !string.Equals(languageSheet_CurrentFile_Data[rowNumber_CurrentFile, 5]?.ToString(), languageSheet_TranslatedFile_AlertResolution))
            {
                languageSheet_CurrentFile_Data[rowNumber_CurrentFile, 5] = languageSheet_TranslatedFile_AlertResolution;
                SaveChangedExcelFile = true;
            }

            //--------------------------------------------------------
            //Reading related values from language excel file
            if (!string.Equals(alertCSEResolution_English_CurrentFile, alertCSEResolution_English_TranslatedFile, StringComparison.OrdinalIgnoreCase))
            {
                // CSE resolution check, using column 6 and index 5.
                LogUtils.Log(LogUtils.LogOptions.LogFile, $"Warning: {FirstSheetFieldsNames[0]} {alertCode_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => English translation of Resolution CSE \"{alertCSEResolution_English_CurrentFile}\" (from current file) is not equal to English translation of Resolution CSE \"{alertCSEResolution_English_TranslatedFile}\" (from translated file). No translation is taken for Resolution CSE.");
            }
            else if (string.IsNullOrEmpty(alertCSEResolution_English_TranslatedFile))
            {
                //No translation in both files. good_ test passed
                LogUtils.Log(LogUtils.LogOptions.LogFile, $"Warning: {FirstSheetFieldsNames[0]} {alertCode_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => Both files have Empty English translation of Resolution CSE. No translation is taken for Resolution CSE.");
            }
            else if (!string.IsNullOrEmpty(languageSheet_TranslatedFile_AlertCSEResolution) && !string.Equals(languageSheet_CurrentFile_Data[rowNumber_CurrentFile, 6]?.ToString(), languageSheet_TranslatedFile_AlertCSEResolution))
            {
                languageSheet_CurrentFile_Data[rowNumber_CurrentFile, 6] = languageSheet_TranslatedFile_AlertCSEResolution;
                SaveChangedExcelFile = true;
            }

            // True once both matching rows were found, even if every column was skipped.
            return true;
        }
        /// <summary>
        /// Reports whether the row lacks any translation. Returns false when all four English texts
        /// are empty; otherwise returns true if at least one non-empty English text has an empty
        /// cell in the same column of the language sheet. Nothing is written, and each gap is
        /// logged only when ShowMessages is set, prefixed by lastRowInResultFile.
        /// </summary>
        protected override bool AddRowWithMissingTranslationIfNeeded(int rowNumber_CurrentFile, object[,] englishSheet_CurrentFile_Data, object[,] languageSheet_CurrentFile_Data, int lastRowInResultFile)
        {
            //--------------------------------------------------------
            //Reading Current Row from English excel file - only to get Alarm Code
            string alertCode_English_CurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 1]?.ToString();
            // Columns 3 to 6 hold the short name, description, resolution and CSE resolution; the
            // code and software description serve only the log text.
            string alertSWDescripstion_English_CurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 2]?.ToString();
            string alertShortName_English_CurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 3]?.ToString();
            string alertDescription_English_CurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 4]?.ToString();
            string alertResolution_English_CurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 5]?.ToString();
            string alertCSEResolution_English_CurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 6]?.ToString();

            // A row with no English text at all has nothing to translate.
            if (string.IsNullOrEmpty(alertShortName_English_CurrentFile) &&
                string.IsNullOrEmpty(alertDescription_English_CurrentFile) &&
                string.IsNullOrEmpty(alertResolution_English_CurrentFile) && 
                string.IsNullOrEmpty(alertCSEResolution_English_CurrentFile))
            {
                return false;
            }

            //--------------------------------------------------------
            bool announceProgress = false;
            // The four checks are independent, so one row can log up to four gaps. For example, if
            // the English short name and description are set but only the short name is
            // translated, one line is logged and the result is true.
            if (!string.IsNullOrEmpty(alertShortName_English_CurrentFile) && string.IsNullOrEmpty(languageSheet_CurrentFile_Data[rowNumber_CurrentFile, 3]?.ToString()))
            {
                //missing translation
                if (ShowMessages) LogUtils.Log(LogUtils.LogOptions.LogFile, $"{lastRowInResultFile}. {FirstSheetFieldsNames[0]} {alertCode_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => Missing translation of Short Name \"{alertShortName_English_CurrentFile}\".");
                announceProgress = true;
            }
            if (!string.IsNullOrEmpty(alertDescription_English_CurrentFile) && string.IsNullOrEmpty(languageSheet_CurrentFile_Data[rowNumber_CurrentFile, 4]?.ToString()))
            {
                //missing translation
                if (ShowMessages) LogUtils.Log(LogUtils.LogOptions.LogFile, $"{lastRowInResultFile}. {FirstSheetFieldsNames[0]} {alertCode_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => Missing translation of Description \"{alertDescription_English_CurrentFile}\".");
                announceProgress = true;
            }
            if (!string.IsNullOrEmpty(alertResolution_English_CurrentFile) && string.IsNullOrEmpty(languageSheet_CurrentFile_Data[rowNumber_CurrentFile, 5]?.ToString()))
            {
                //missing translation
                if (ShowMessages) LogUtils.Log(LogUtils.LogOptions.LogFile, $"{lastRowInResultFile}. {FirstSheetFieldsNames[0]} {alertCode_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => Missing translation of Resolution \"{alertResolution_English_CurrentFile}\".");
                announceProgress = true;
            }
            if (!string.IsNullOrEmpty(alertCSEResolution_English_CurrentFile) && string.IsNullOrEmpty(languageSheet_CurrentFile_Data[rowNumber_CurrentFile, 6]?.ToString()))
            {
                //missing translation
                if (ShowMessages) LogUtils.Log(LogUtils.LogOptions.LogFile, $"{lastRowInResultFile}. {FirstSheetFieldsNames[0]} {alertCode_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => Missing translation of Resolution CSE \"{alertCSEResolution_English_CurrentFile}\".");
                announceProgress = true;
            }

            return announceProgress;
        }
        
        /// <summary>
        /// Caps column A at 40 and column B at 50. Narrower columns keep their width, so this only
        /// ever shrinks them.
        /// </summary>
        protected override void ArrangeColumnsInFirstSheet(Excel.Worksheet xlWorkSheet_FirstSheet_MissingTranslationsFile)
        {
            if (xlWorkSheet_FirstSheet_MissingTranslationsFile.Cells[1, 1].EntireColumn.ColumnWidth > 40)
            {
                xlWorkSheet_FirstSheet_MissingTranslationsFile.Cells[1, 1].EntireColumn.ColumnWidth = 40;
            }

            if (xlWorkSheet_FirstSheet_MissingTranslationsFile.Cells[1, 2].EntireColumn.ColumnWidth > 50)
            {
                xlWorkSheet_FirstSheet_MissingTranslationsFile.Cells[1, 2].EntireColumn.ColumnWidth = 50;
            }
        }
        /// <summary>
        /// Applies the same caps to columns A and B, plus a cap of 80 for the four translation
        /// columns C to F. A column already narrower than its cap is left as it is.
        /// </summary>
        protected override void ArrangeColumnsInLanguageSheet(Excel.Worksheet xlWorkSheet_LanguageSheet_MissingTranslationsFile)
        {
            //Arrange: "Code", "SW description", "Short name", "Description", "Resolution", "ResolutionCSE"
            if (xlWorkSheet_LanguageSheet_MissingTranslationsFile.Cells[1, 1].EntireColumn.ColumnWidth > 40)
            {
                xlWorkSheet_LanguageSheet_MissingTranslationsFile.Cells[1, 1].EntireColumn.ColumnWidth = 40;
            }

            if (xlWorkSheet_LanguageSheet_MissingTranslationsFile.Cells[1, 2].EntireColumn.ColumnWidth > 50)
            {
                xlWorkSheet_LanguageSheet_MissingTranslationsFile.Cells[1, 2].EntireColumn.ColumnWidth = 50;
            }

            if (xlWorkSheet_LanguageSheet_MissingTranslationsFile.Cells[1, 3].EntireColumn.ColumnWidth > 80)
            {
                xlWorkSheet_LanguageSheet_MissingTranslationsFile.Cells[1, 3].EntireColumn.ColumnWidth = 80;
            }

            if (xlWorkSheet_LanguageSheet_MissingTranslationsFile.Cells[1, 4].EntireColumn.ColumnWidth > 80)
            {
                xlWorkSheet_LanguageSheet_MissingTranslationsFile.Cells[1, 4].EntireColumn.ColumnWidth = 80;
            }

            if (xlWorkSheet_LanguageSheet_MissingTranslationsFile.Cells[1, 5].EntireColumn.ColumnWidth > 80)
            {
                xlWorkSheet_LanguageSheet_MissingTranslationsFile.Cells[1, 5].EntireColumn.ColumnWidth = 80;
            }

            if (xlWorkSheet_LanguageSheet_MissingTranslationsFile.Cells[1, 6].EntireColumn.ColumnWidth > 80)
            {
                xlWorkSheet_LanguageSheet_MissingTranslationsFile.Cells[1, 6].EntireColumn.ColumnWidth = 80;
            }
        }

        #endregion // BasicExcelCreator overriden virtual methods
    }
}
