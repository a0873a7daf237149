/*
 * Builds and maintains a translation workbook through Excel COM interop. The workbook has a first
 * sheet, whose name and header come from the derived class, followed by one sheet per
 * SupportedLanguages value in enum order. Each public operation follows the same sequence: it
 * calls UpdateNames, fills SheetNames[0], and opens or creates workbooks into the shared
 * XlWorkBook and XlWorkSheetArr fields. It then reads sheet blocks into 1-based object[,] arrays
 * through Value2, hands each non-archived row to an abstract hook, and writes changed arrays back.
 * Protection is reapplied before saving, and every COM reference is released in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Common.Services;
using Common.Services.Errors;
using Excel = Microsoft.Office.Interop.Excel;

namespace Common
{
    /// <summary>
    /// Derived classes supply the column layout, the sheet names and the per-row decisions. This
    /// base class does the workbook lifecycle: opening, sheet discovery, reading and writing
    /// ranges, protection, saving and COM release. The workbook state lives in instance fields, so
    /// one instance must run only one operation at a time.
    /// </summary>
    public abstract class BasicExcelCreator : IExcelCreator
    {
        #region Virtual and Abstract Methods and Properties

        protected abstract IDictionary<string, string> DataList { get; }
        protected abstract IDictionary<uint, Error> AlertsList { get; }
        protected abstract IDictionary<string, string> GuiDictionaryStringsList { get; }
        /// <summary>
        /// Written into SheetNames[0] at the start of every operation. It is also inserted unquoted
        /// into the link formulas built by CreateNewRowLinks, so it has to be a name that a formula
        /// can reference without quotes.
        /// </summary>
        protected abstract string FirstSheetName { get; set; }
        /// <summary>
        /// Header row of the first sheet. A name's position gives its 1-based column (index + 1).
        /// The archive-based operations require an "Archive" entry here, and SetVersion requires
        /// both "Version" and "Date".
        /// </summary>
        protected abstract string[] FirstSheetFieldsNames { get; set; }
        /// <summary>
        /// One entry per column of every language sheet, in column order. It drives the header
        /// text, the per-column locking and the formulas that link back to the first sheet.
        /// </summary>
        protected abstract ColumnDefinition[] FieldsTrDefinitions { get; set; }
        public abstract int GetTotalProgress();
        /// <summary>
        /// Called first in every public operation, before FirstSheetName, FirstSheetFieldsNames or
        /// FieldsTrDefinitions are read. Values that depend on the current run have to be set here.
        /// </summary>
        protected abstract void UpdateNames();
        /// <summary>
        /// Called only when a new file is created, after the first sheet's header row is written
        /// and before any language sheet exists. The number of link rows in each language sheet
        /// comes from the first sheet's UsedRange, so the rows written here decide how many rows
        /// get links.
        /// </summary>
        protected abstract void WriteNewTranslationSources(Excel.Application xlApp);
        /// <summary>
        /// Called on an existing file after the header check and before missing language sheets are
        /// appended. Changes made here reach disk only if SaveChangedExcelFile is true when the
        /// method returns.
        /// </summary>
        protected abstract void UpdateExcel(Excel.Application xlApp);
        /// <summary>
        /// Called once per non-archived row, with 1-based arrays. Any edits go into the arrays in
        /// languageSheets_CurrentFile_ToData_Map, which are written back only if
        /// SaveChangedExcelFile ends up true. The caller ignores the return value.
        /// </summary>
        protected abstract bool RemoveTranslationsInNeededColumns(int rowNumber_CurrentFile, object[,] englishSheet_CurrentFile_Data, object[,] englishSheet_PreviousFile_Data,
                                                         int englishSheetIndex_CurrentFile, Dictionary<int, object[,]> languageSheets_CurrentFile_ToData_Map);
        /// <summary>
        /// Called per non-archived row of the current file. Results must be written into
        /// languageSheet_CurrentFile_Data, the only array written back. The translated-file arrays
        /// have their own row count, so a row index into them must be range-checked. The caller
        /// ignores the return value.
        /// </summary>
        protected abstract bool MergeTranslationsInNeededColumns(int rowNumber_CurrentFile, object[,] englishSheet_CurrentFile_Data, object[,] englishSheet_TranslatedFile_Data,
                                                                                    object[,] languageSheet_TranslatedFile_Data, object[,] languageSheet_CurrentFile_Data, string neededLanguage);
        /// <summary>
        /// Return true to copy this source row into the missing-translations workbook.
        /// lastRowInResultFile is the last filled row before the copy: 1 (the header) on the first
        /// call, then it grows by one per accepted row.
        /// </summary>
        protected abstract bool AddRowWithMissingTranslationIfNeeded(int rowNumber_CurrentFile, 
            object[,] englishSheet_CurrentFile_Data, object[,] languageSheet_CurrentFile_Data, int lastRowInResultFile);
        /// <summary>
        /// Called on the missing-translations first sheet after the column AutoFit and before text
        /// wrapping, row AutoFit and protection. Width changes made here therefore survive.
        /// </summary>
        protected abstract void ArrangeColumnsInFirstSheet(Excel.Worksheet xlWorkSheet_FirstSheet_MissingTranslationsFile);
        /// <summary>
        /// Called for both the English sheet and the language sheet of the missing-translations
        /// workbook, at the same point in the formatting sequence as ArrangeColumnsInFirstSheet.
        /// </summary>
        protected abstract void ArrangeColumnsInLanguageSheet(Excel.Worksheet xlWorkSheet_LanguageSheet_MissingTranslationsFile);

        #endregion

        #region Variables

        /// <summary>
        /// Combined in the constructor as prefix + ExcelCreatorName + extension, with no separator.
        /// The missing-translations file name also uses the prefix and extension.
        /// </summary>
        protected string ExcelFilePrefixName = "SolvatoEmbedded";
        protected string ExcelFileExtension = ".xlsx";
        protected readonly bool ShowMessages;
        /// <summary>
        /// Passed for COM parameters that should take Excel's default, since interop calls need
        /// every positional argument.
        /// </summary>
        protected readonly object MisValue = Missing.Value;
        /// <summary>
        /// Used to open workbooks and to protect and unprotect every sheet. Each Unprotect must use
        /// the same value that Protect used, otherwise the COM call throws.
        /// </summary>
        protected readonly string ExcelPassword = "excelcreator";

        /// <summary>
        /// Slot 0 is the first sheet and is refilled from FirstSheetName in each operation. Slots
        /// 1..n hold the SupportedLanguages names, and workbook sheet positions are expected to
        /// follow this order.
        /// </summary>
        protected readonly string[] SheetNames;
        protected readonly string FolderName;
        protected readonly string ExcelCreatorName;
        protected readonly string FullPath;

        /// <summary>
        /// Set by CreateExcelFile and SetVersion. In CreateExcelFile it chooses between the create
        /// path and the update path, and it selects the final console message.
        /// </summary>
        protected bool IsExcelFileExists;
        /// <summary>
        /// Change flag shared with the derived hooks. Most operations reset it to false at the
        /// start. It is set by header fixes, by link writing and by the hooks, and it gates
        /// write-back and saving.
        /// </summary>
        protected bool SaveChangedExcelFile;

        /// <summary>
        /// Live only during one public operation. Released and set to null in each finally block.
        /// </summary>
        protected Excel.Workbook XlWorkBook;
        /// <summary>
        /// Indexed by workbook position minus one, parallel to SheetNames. Every slot is released
        /// and cleared in each finally block.
        /// </summary>
        protected Excel.Worksheet[] XlWorkSheetArr;

        #endregion

        #region Events

        /// <summary>
        /// Raised once per created sheet and once per column of each row that receives links.
        /// </summary>
        public event Action<int> UpdateProgress;

        /// <summary>
        /// The event is invoked without a null check, so a handler has to be attached before any
        /// path that creates sheets or links runs.
        /// </summary>
        protected void UpdateProgressEvent(int progress = 1)
        {
            UpdateProgress(progress);
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Fixes the output path and the language sheet names for the lifetime of the instance. For
        /// example, an enum with three values gives SheetNames of length 4 as [null, A, B, C] and
        /// an XlWorkSheetArr of four slots.
        /// </summary>
        protected BasicExcelCreator(bool showMessages, string excelCreatorName, string excelOutputDir)
        {
            ShowMessages = showMessages;
            ExcelCreatorName = excelCreatorName;
            FolderName = excelOutputDir;
            var excelFileName = ExcelFilePrefixName + ExcelCreatorName + ExcelFileExtension;
            // FullPath is the file that CreateExcelFile and SetVersion work on. The merge, remove
            // and missing-translation operations receive their file paths as arguments instead.
            FullPath = Path.Combine(FolderName, excelFileName);

            var languageNames = Enum.GetNames(typeof (SupportedLanguages));
            SheetNames = new string[languageNames.Length + 1];

            // Shifted by one so that slot 0 stays free for the first sheet, whose name is known
            // only after UpdateNames runs.
            for (var i = 0; i < languageNames.Length; i++)
            {
                SheetNames[i + 1] = languageNames[i];
            }

            XlWorkSheetArr = new Excel.Worksheet[SheetNames.Length];
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates the file with headers, sources, language sheets and protection if it is absent.
        /// If it exists, the file is updated: the header is repaired, UpdateExcel runs, missing
        /// sheets are appended, and the result is saved if changed. With setProtectionOnly set, an
        /// existing file only gets its protection reapplied and is saved, while an absent file is
        /// left untouched.
        /// </summary>
        public virtual void CreateExcelFile(Excel.Application xlApp, bool setProtectionOnly)
        {
            if (xlApp == null)
            {
                Console.WriteLine("Excel.Application is null!");
                return;
            }

            UpdateNames();

            var strLog = "working on file " + FullPath;
            Console.WriteLine(strLog);

            IsExcelFileExists = File.Exists(FullPath);

            SheetNames[0] = FirstSheetName;

            // Only the case "protection only, but no file" skips all workbook work. That case
            // still reaches the message at the end.
            if (!setProtectionOnly || IsExcelFileExists)
            {
                try
                {
                    if (!IsExcelFileExists)
                    {
                        #region Create New Excel File
                        // Workbooks.Add with a missing template creates a default workbook. Its
                        // sheet 1 (COM collections are 1-based) is reused as the first sheet.
                        XlWorkBook = xlApp.Workbooks.Add(MisValue);
                        XlWorkSheetArr[0] = XlWorkBook.Worksheets.get_Item(1);

                        XlWorkSheetArr[0].Name = SheetNames[0];

                        // Header cells go in row 1. Column col + 1 converts from the 0-based array
                        // to Excel's 1-based columns.
                        for (var col = 0; col < FirstSheetFieldsNames.Length; col++)
                        {
                            XlWorkSheetArr[0].Cells[1, col + 1] = FirstSheetFieldsNames[col];
                        }

                        // Must come before the language sheets are created, because
                        // CreateNewSheetLinks sizes its link block from the first sheet's used
                        // rows.
                        WriteNewTranslationSources(xlApp);

                        // Each sheet is inserted after the previous slot, so slot i must be filled
                        // before slot i + 1 is created.
                        for (var i = 1; i < SheetNames.Length; i++)
                        {
                            CreateNewSheet(i);
                        }

                        // Applied before the first save so that the new file is already protected
                        // on disk.
                        SetExcelProtectionAndFormatting();

                        if (!Directory.Exists(FolderName))
                        {
                            Directory.CreateDirectory(FolderName);
                        }

                        try
                        {
                            // Saves in the .xlsx Open XML format. A failure is only printed; the
                            // workbook is still closed below.
                            XlWorkBook.SaveAs(FullPath, Excel.XlFileFormat.xlOpenXMLWorkbook, MisValue, MisValue,
                                MisValue, MisValue, Excel.XlSaveAsAccessMode.xlExclusive,
                                MisValue, MisValue, MisValue, MisValue, MisValue);
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e.Message);
                        }
                        #endregion
                    }
                    // Set Header names in the first sheet
                    else
                    {
                        #region Update Values of Excel File

                        // Cleared so that only changes made during this run trigger the save
                        // further down.
                        SaveChangedExcelFile = false;

                        // The third argument (ReadOnly) is false, so Save writes back to FullPath.
                        // ExcelPassword is passed as the open password.
                        XlWorkBook = xlApp.Workbooks.Open(FullPath, 0, false, 6, ExcelPassword, "",
                            true, Excel.XlPlatform.xlWindows, "\t", true, false, 0, false, 1, 0);
                        // Sheets are mapped by position. The workbook may hold at most
                        // SheetNames.Length sheets for this indexing to stay in range.
                        var sheetsCount = XlWorkBook.Worksheets.Count;
                        for (var i = 0; i < sheetsCount; i++)
                        {
                            XlWorkSheetArr[i] = (Excel.Worksheet)XlWorkBook.Worksheets.get_Item(i + 1);
                        }

                        if (!setProtectionOnly)
                        {
                            // Reads the whole header row as one block. Value2 returns a 1-based
                            // [1, n] array only for a multi-cell range; a single field name would
                            // give a scalar and the cast would fail.
                            var headerRange = ((Excel.Range)XlWorkSheetArr[0].Cells[1, 1]).Resize[1, FirstSheetFieldsNames.Length];
                            var array = (object[,])headerRange.Value2;

                            for (var col = 0; col < FirstSheetFieldsNames.Length; col++)
                            {
                                // A null cell becomes null and never equals a name. Any mismatch
                                // rewrites the full row, unprotecting first because the saved file
                                // is protected.
                                if (array[1, col + 1]?.ToString() != FirstSheetFieldsNames[col])
                                {
                                    array[1, col + 1] = FirstSheetFieldsNames[col];
                                    XlWorkSheetArr[0].Unprotect(ExcelPassword);
                                    headerRange.set_Value(MisValue, array);
                                    SaveChangedExcelFile = true;
                                }
                            }

                            UpdateExcel(xlApp);

                            // check for new sheets
                            var existedSheets = new string[sheetsCount];
                            for (var i = 0; i < sheetsCount; i++)
                            {
                                existedSheets[i] = XlWorkBook.Worksheets.get_Item(i + 1).Name;
                            }

                            // Any expected name absent from the file triggers creation. Creation
                            // then goes by position, filling slots sheetsCount..end. This matches
                            // languages appended at the end of SupportedLanguages: a file with 3
                            // sheets and 4 expected names gets CreateNewSheet(3).
                            var newSheets = SheetNames.Except(existedSheets).ToList();
                            if (newSheets.Count != 0)
                            {
                                for (var i = sheetsCount; i < SheetNames.Length; i++)
                                {
                                    CreateNewSheet(i);
                                }
                            }
                        }

                        // Protection is reapplied before saving because header fixes, UpdateExcel
                        // or new sheets may have unprotected sheets.
                        if (SaveChangedExcelFile || setProtectionOnly)
                        {
                            SetExcelProtectionAndFormatting();

                            XlWorkBook.Save();
                        }
                        #endregion
                    }

                    // SaveChanges is true. After the explicit saves above this matters only for
                    // the new-file path if SaveAs failed.
                    XlWorkBook.Close(true, MisValue, MisValue);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                finally
                {
                    // Runs after any exception, releasing every filled slot and clearing it so the
                    // next operation starts with an empty array.
                    for (var i = 0; i < XlWorkSheetArr.Length; i++)
                    {
                        if (XlWorkSheetArr[i] != null)
                        {
                            Marshal.ReleaseComObject(XlWorkSheetArr[i]);
                            XlWorkSheetArr[i] = null;
                        }
                    }
                    if (XlWorkBook != null)
                    {
                        Marshal.ReleaseComObject(XlWorkBook);
                        XlWorkBook = null;
                    }
                }
            }

            string excelMessage;
            // The message reflects which path ran. "Updated" versus "No changes" depends on
            // SaveChangedExcelFile after the update path.
            if (setProtectionOnly && !IsExcelFileExists)
            {
                excelMessage = ExcelCreatorName + " excel file: " + FullPath + " - Cannot set protection only";
            }
            else if (!IsExcelFileExists)
            {
                excelMessage = "Created " + ExcelCreatorName + " excel file: " + FullPath;
            }
            else
            {
                excelMessage = (SaveChangedExcelFile ? "Updated " : "No changes for ") + ExcelCreatorName + " excel file: " + FullPath;
            }

            Console.WriteLine(excelMessage);
        }

        /// <summary>
        /// Inserts a sheet after slot sheet - 1 and reads it back by 1-based position sheet + 1.
        /// For example, sheet = 2 is added after slot 1 and becomes COM item 3.
        /// </summary>
        private void CreateNewSheet(int sheet)
        {
            XlWorkBook.Worksheets.Add(MisValue, XlWorkSheetArr[sheet - 1], 1, MisValue);
            XlWorkSheetArr[sheet] = (Excel.Worksheet)XlWorkBook.Worksheets.get_Item(sheet + 1);

            XlWorkSheetArr[sheet].Name = SheetNames[sheet];

            for (var col = 0; col < FieldsTrDefinitions.Length; col++)
            {
                // Header text for each language column comes from FieldsTrDefinitions, in order.
                XlWorkSheetArr[sheet].Cells[1, col + 1] = FieldsTrDefinitions[col].ColumnName;
            }

            CreateNewSheetLinks(XlWorkSheetArr[sheet]);

            UpdateProgressEvent(1); // finish sheet updating
        }

        /// <summary>
        /// The row count comes from the first sheet's UsedRange, so each language row r links to
        /// first-sheet row r. The block is six columns wide, so FieldsTrDefinitions must not exceed
        /// six entries, or CreateNewRowLinks writes outside the array.
        /// </summary>
        private void CreateNewSheetLinks(Excel.Worksheet sheet)
        {
            var rangeCount = XlWorkSheetArr[0].UsedRange.Rows.Count;
            var range = ((Excel.Range)sheet.Cells[1, 1]).Resize[rangeCount, 6];
            var array = (object[,])range.Value2;

            // Row 1 is the header and is left as written by CreateNewSheet.
            for (var row = 2; row <= rangeCount; row++)
            {
                CreateNewRowLinks(sheet, array, row);
            }

            // Unprotect comes before set_Value so the write succeeds whether or not the sheet is
            // already protected.
            sheet.Unprotect(ExcelPassword);

            range.set_Value(MisValue, array);
            // Marks the workbook as changed, which on the update path leads to protection and
            // save.
            SaveChangedExcelFile = true;
        }

        /// <summary>
        /// Writes a link formula into each column that has LinkToCellInSheet0. For example,
        /// FirstSheetName "Main", link "C" and row 5 give "=Main!C5". Columns without a link keep
        /// their value. Progress is raised for every column, linked or not.
        /// </summary>
        protected void CreateNewRowLinks(Excel.Worksheet sheet, object[,] languageSheetData, int row)
        {
            for (var col = 0; col < FieldsTrDefinitions.Length; col++)
            {
                if (!string.IsNullOrEmpty(FieldsTrDefinitions[col].LinkToCellInSheet0))
                {
                    languageSheetData[row, col + 1] = string.Format("={0}!{1}{2}", FirstSheetName,
                        FieldsTrDefinitions[col].LinkToCellInSheet0, row);
                }
                UpdateProgressEvent(1);
            }
        }

        /// <summary>
        /// Every slot in XlWorkSheetArr must be filled before this runs, since each slot is
        /// dereferenced. The first sheet is fully locked. Language sheets lock, and hide formulas
        /// in, the columns whose IsLocked is true, and their header row is always locked.
        /// </summary>
        protected void SetExcelProtectionAndFormatting()
        {
            // apply settings for first sheet
            XlWorkSheetArr[0].Unprotect(ExcelPassword);

            XlWorkSheetArr[0].DisplayRightToLeft = false;

            XlWorkSheetArr[0].Columns.Locked = true;
            XlWorkSheetArr[0].Columns.AutoFit();

            // WrapText is set before Rows.AutoFit so that row heights grow to fit the wrapped
            // text.
            XlWorkSheetArr[0].Rows.WrapText = true;
            XlWorkSheetArr[0].Rows.AutoFit();

            // apply settings for other language sheets
            for (var sheet = 1; sheet < XlWorkSheetArr.Length; sheet++)
            {
                XlWorkSheetArr[sheet].Unprotect(ExcelPassword);

                XlWorkSheetArr[sheet].DisplayRightToLeft = false;

                for (var col = 0; col < FieldsTrDefinitions.Length; col++)
                {
                    // Locked and FormulaHidden take the same value. In locked columns the link
                    // formulas are hidden and read-only, while unlocked columns stay editable.
                    XlWorkSheetArr[sheet].Columns[col + 1].Locked = XlWorkSheetArr[sheet].Columns[col + 1].FormulaHidden = FieldsTrDefinitions[col].IsLocked;
                    XlWorkSheetArr[sheet].Cells[1, col + 1].Locked = true;
                }

                XlWorkSheetArr[sheet].Columns.AutoFit();
                XlWorkSheetArr[sheet].Rows.WrapText = true;
                XlWorkSheetArr[sheet].Rows.AutoFit();

                // Positional Protect arguments: password, four defaults, then true for formatting
                // cells, columns and rows, defaults for insert, delete and sort, and a final true
                // that allows filtering.
                XlWorkSheetArr[sheet].Protect(ExcelPassword, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    true, true, true, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, true);
            }
            
            // Activated so the workbook opens on the first sheet. Its Protect sets drawing-object
            // protection and allows formatting but not filtering.
            XlWorkSheetArr[0].Activate();
            XlWorkSheetArr[0].Protect(ExcelPassword, true, Type.Missing, Type.Missing, Type.Missing,
                true, true, true, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
        }

        /// <summary>
        /// Deletes every row touched by an A1 address such as "5:7" and shifts later rows up. The
        /// sheet is reprotected with only drawing objects and column formatting allowed, which
        /// differs from SetExcelProtectionAndFormatting.
        /// </summary>
        protected void DeleteEntireRows(Excel.Worksheet worksheet, string rangeFormatStr)
        {
            worksheet.Unprotect(ExcelPassword);

            var range = worksheet.Range[rangeFormatStr];
            range.EntireRow.Delete(Excel.XlDeleteShiftDirection.xlShiftUp);
            // Releases the Range COM reference right away, since the worksheet stays alive.
            Marshal.ReleaseComObject(range);

            worksheet.Protect(ExcelPassword, true, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, true);
        }

        /// <summary>
        /// Opens the current file for writing and the previous file read-only, and finds the
        /// English sheet in each by case-insensitive name. Each non-archived row then goes to
        /// RemoveTranslationsInNeededColumns. If the hooks flagged a change, all non-English
        /// language arrays are written back, protection is reapplied and the file is saved in
        /// place. Returns false on validation failure or any exception.
        /// </summary>
        public virtual bool RemoveTranslationsForChangedEnglishInExcelFile(Excel.Application xlApp, string currentExcelFile, string prevExcelFile)
        {
            if (xlApp == null)
            {
                LogUtils.Log(LogUtils.LogOptions.Console, "Excel.Application is null!");
                return false;
            }

            Excel.Workbook xlPrevWorkBook = null;
            Excel.Worksheet xlWorkSheetPrevFile_EnglishSheet = null;

            UpdateNames();

            LogUtils.Log(LogUtils.LogOptions.LogFile, "Remove translations for changed English texts...");
            LogUtils.Log(LogUtils.LogOptions.LogFile, "Current file with new English texts: " + currentExcelFile);
            LogUtils.Log(LogUtils.LogOptions.LogFile, "Previous file: " + prevExcelFile);
            LogUtils.Log(LogUtils.LogOptions.LogFile, "Result file is preparing: " + currentExcelFile + "...");
            LogUtils.Log(LogUtils.LogOptions.LogFile, "-----------------------------------");

            SheetNames[0] = FirstSheetName;
            SaveChangedExcelFile = false;

            // "Archive" column MUST exist
            var archiveIndex = Array.IndexOf(FirstSheetFieldsNames, "Archive");
            if (archiveIndex == -1)
            {
                LogUtils.Log(LogUtils.LogOptions.Console, "Error: No \"Archive\" column is found in Original sheet.");
                return false;
            }

            var wasSuccessful = true;
            
            try
            {
                XlWorkBook = xlApp.Workbooks.Open(currentExcelFile, 0, false, 6, ExcelPassword, "",
                        true, Excel.XlPlatform.xlWindows, "\t", true, false, 0, false, 1, 0);
                // The third argument (ReadOnly) is true, and the file is closed later without
                // saving, so the previous file is never changed.
                xlPrevWorkBook = xlApp.Workbooks.Open(prevExcelFile, 0, true, 6, ExcelPassword, "",
                        true, Excel.XlPlatform.xlWindows, "\t", false, false, 0, false, 1, 0);
                
                #region Fill XlWorkSheetArr and XlWorkSheetPrevFile_EnglishSheet 

                var sheetsCount = XlWorkBook.Worksheets.Count;
                var sheetsOfPrevFileCount = xlPrevWorkBook.Worksheets.Count;

                var englishSheetIndex_CurrentFile = -1;

                // Fills every slot from the current workbook and notes the English sheet's index.
                // Early returns below still pass through finally.
                for (var i = 0; i < sheetsCount; i++)
                {
                    XlWorkSheetArr[i] = (Excel.Worksheet)XlWorkBook.Worksheets.get_Item(i + 1);

                    if (string.Equals(XlWorkSheetArr[i].Name, "english", StringComparison.OrdinalIgnoreCase))
                    {
                        englishSheetIndex_CurrentFile = i;
                    }
                }

                if (englishSheetIndex_CurrentFile == -1)
                {
                    LogUtils.Log(LogUtils.LogOptions.Console, "Error: cannot find Sheet with name \"English\" in the current file.");
                    return false;
                }

                // find the English sheet in the previous file
                for (var i = 0; i < sheetsOfPrevFileCount; i++)
                {
                    if (!string.Equals(((Excel.Worksheet)xlPrevWorkBook.Worksheets.get_Item(i + 1)).Name, "english", StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    xlWorkSheetPrevFile_EnglishSheet = (Excel.Worksheet)xlPrevWorkBook.Worksheets.get_Item(i + 1);
                }

                if (xlWorkSheetPrevFile_EnglishSheet == null)
                {
                    LogUtils.Log(LogUtils.LogOptions.Console, "Error: English sheet not found in previous excel file.");
                    return false;
                }

                #endregion


                #region Get ranges and values matrix for data from Sheets

                // All current-file arrays share this row count, so row r means the same entry
                // across sheets. The previous file's array uses its own count, and rows in it can
                // differ.
                var rowsCount_CurrentFile = XlWorkSheetArr[englishSheetIndex_CurrentFile].UsedRange.Rows.Count;
                var rowsCount_PreviousFile = xlWorkSheetPrevFile_EnglishSheet.UsedRange.Rows.Count;
                
                // get values of first sheet from Current Excel File
                var firstSheet_CurrentFile_Range = ((Excel.Range)XlWorkSheetArr[0].Cells[1, 1]).Resize[rowsCount_CurrentFile, 3];
                var firstSheet_CurrentFile_Data = (object[,])firstSheet_CurrentFile_Range.Value2;

                // get values of English Sheet from Current Excel File
                var englishSheet_CurrentFile_Range = ((Excel.Range)XlWorkSheetArr[englishSheetIndex_CurrentFile].Cells[1, 1]).Resize[rowsCount_CurrentFile, FieldsTrDefinitions.Length];
                var englishSheet_CurrentFile_Data = (object[,])englishSheet_CurrentFile_Range.Value2;

                // get values of English Sheet from Previous Excel File
                var englishSheet_PreviousFile_Range = xlWorkSheetPrevFile_EnglishSheet.Cells[1, 1].Resize[rowsCount_PreviousFile, FieldsTrDefinitions.Length];
                var englishSheet_PreviousFile_Data = (object[,])englishSheet_PreviousFile_Range.Value2;

                // get values of the other language sheets from Current Excel File
                var languageSheets_CurrentFile_ToRange_Map = new Dictionary<int, Excel.Range>();
                var languageSheets_CurrentFile_ToData_Map = new Dictionary<int, object[,]>();

                // Every slot after 0 except English has to be a real sheet, so the current file
                // must contain all sheets in SheetNames.
                for (var sheet = 1; sheet < XlWorkSheetArr.Count(); sheet++)
                {
                    if (sheet == englishSheetIndex_CurrentFile)
                    {
                        continue;
                    }

                    languageSheets_CurrentFile_ToRange_Map[sheet] = ((Excel.Range)XlWorkSheetArr[sheet].Cells[1, 1]).Resize[rowsCount_CurrentFile, FieldsTrDefinitions.Length];
                    languageSheets_CurrentFile_ToData_Map[sheet] = (object[,])languageSheets_CurrentFile_ToRange_Map[sheet].Value2;
                }

                #endregion


                #region Transform Data Based on English Data

                // transform data to clean up translations for changed English texts
                for (var row = 2; row <= rowsCount_CurrentFile; row++)
                {
                    var tempStr = firstSheet_CurrentFile_Data[row, archiveIndex + 1]?.ToString();
                    if (string.Equals("V", tempStr))
                    {
                        continue;
                    }

                    RemoveTranslationsInNeededColumns(row, englishSheet_CurrentFile_Data, englishSheet_PreviousFile_Data, englishSheetIndex_CurrentFile, languageSheets_CurrentFile_ToData_Map);
                }

                // update result file only if we made changes
                if (SaveChangedExcelFile)
                {
                    // in available languages
                    for (var sheet = 1; sheet < XlWorkSheetArr.Count(); sheet++)
                    {
                        if (sheet == englishSheetIndex_CurrentFile)
                        {
                            continue;
                        }

                        // Each sheet is unprotected before its block is written back. Protection
                        // for all sheets is restored afterwards by
                        // SetExcelProtectionAndFormatting.
                        XlWorkSheetArr[sheet].Unprotect(ExcelPassword);
                        languageSheets_CurrentFile_ToRange_Map[sheet].set_Value(MisValue, languageSheets_CurrentFile_ToData_Map[sheet]);
                    }

                    SetExcelProtectionAndFormatting();

                    try
                    {
                        // A save failure is logged and reported through the return value, but the
                        // workbooks are still closed below.
                        XlWorkBook.Save();
                    }
                    catch (Exception ex)
                    {
                        LogUtils.Log(LogUtils.LogOptions.Console, ex.Message + "\n" + ex.StackTrace);
                        wasSuccessful = false;
                    }
                }
                #endregion
                
                XlWorkBook.Close(true, MisValue, MisValue);
                // Closed without saving so the read-only previous file stays as it was.
                xlPrevWorkBook.Close(false, MisValue, MisValue);
            }
            catch (Exception ex)
            {
                LogUtils.Log(LogUtils.LogOptions.Console, ex.Message + "\n" + ex.StackTrace);
                wasSuccessful = false;
            }
            finally
            {
                // Releases every slot and both workbooks, including the early-return paths inside
                // try.
                for (var sheet = 0; sheet < XlWorkSheetArr.Count(); sheet++)
                {
                    if (XlWorkSheetArr[sheet] != null)
                    {
                        Marshal.ReleaseComObject(XlWorkSheetArr[sheet]);
                        XlWorkSheetArr[sheet] = null;
                    }
                }

                if (xlWorkSheetPrevFile_EnglishSheet != null)
                {
                    Marshal.ReleaseComObject(xlWorkSheetPrevFile_EnglishSheet);
                    xlWorkSheetPrevFile_EnglishSheet = null;
                }

                if (XlWorkBook != null)
                {
                    Marshal.ReleaseComObject(XlWorkBook);
                    XlWorkBook = null;
                }

                if (xlPrevWorkBook != null)
                {
                    Marshal.ReleaseComObject(xlPrevWorkBook);
                    xlPrevWorkBook = null;
                }
            }

            LogUtils.Log(LogUtils.LogOptions.LogFile, "-----------------------------------");

            if (wasSuccessful)
                LogUtils.Log(LogUtils.LogOptions.LogFile, "Removed translations for changed English texts: " + currentExcelFile);

            return wasSuccessful;

        }


        /// <summary>
        /// Takes neededLanguage from translatedExcelFile into currentExcelFile. Both files must
        /// contain the English sheet and the neededLanguage sheet, matched case-insensitively. Each
        /// non-archived row goes to MergeTranslationsInNeededColumns. If a change is flagged, only
        /// the neededLanguage sheet is written back, then protection is reapplied and the file is
        /// saved in place.
        /// </summary>
        public virtual bool MergeTranslationsToExcelFile(Excel.Application xlApp, string neededLanguage, string currentExcelFile, string translatedExcelFile)
        {
            if (xlApp == null)
            {
                LogUtils.Log(LogUtils.LogOptions.Console, "Excel.Application is null!");
                return false;
            }

            Excel.Workbook xlWorkBook_TranslatedFile = null;
            Excel.Worksheet xlWorkSheet_LanguageSheet_TranslatedFile = null;
            Excel.Worksheet xlWorkSheet_EnglishSheet_TranslatedFile = null;

            UpdateNames();

            // Rejected because the English sheet is the comparison key for the merge.
            if (string.Equals(neededLanguage, "english", StringComparison.OrdinalIgnoreCase))
            {
                LogUtils.Log(LogUtils.LogOptions.Console, "Error: Merge of two English Sheets is not supported");
                return false;
            }

            LogUtils.Log(LogUtils.LogOptions.LogFile, "Working on merge...");
            LogUtils.Log(LogUtils.LogOptions.LogFile, "Needed language: " + neededLanguage);
            LogUtils.Log(LogUtils.LogOptions.LogFile, "Current file: " + currentExcelFile);
            LogUtils.Log(LogUtils.LogOptions.LogFile, "New translated file: " + translatedExcelFile);
            LogUtils.Log(LogUtils.LogOptions.LogFile, "Result file is preparing: " + currentExcelFile + "...");
            LogUtils.Log(LogUtils.LogOptions.LogFile, "-----------------------------------");

            SheetNames[0] = FirstSheetName;
            SaveChangedExcelFile = false;


            // "Archive" column MUST exist
            var archiveIndex = Array.IndexOf(FirstSheetFieldsNames, "Archive");
            if (archiveIndex == -1)
            {
                LogUtils.Log(LogUtils.LogOptions.Console, "Error: No \"Archive\" column is found in Original sheet.");
                return false;
            }

            var wasSuccessful = true;
            try
            {
                XlWorkBook = xlApp.Workbooks.Open(currentExcelFile, 0, false, 6, ExcelPassword, "",
                        true, Excel.XlPlatform.xlWindows, "\t", true, false, 0, false, 1, 0);
                xlWorkBook_TranslatedFile = xlApp.Workbooks.Open(translatedExcelFile, 0, true, 6, ExcelPassword, "",
                        true, Excel.XlPlatform.xlWindows, "\t", false, false, 0, false, 1, 0);

                #region Fill XlWorkSheetArr and xlWorkSheet_LanguageSheet_TranslatedFile

                var sheetsCount = XlWorkBook.Worksheets.Count;
                var sheetsOfTranslatedFileCount = xlWorkBook_TranslatedFile.Worksheets.Count;

                var languageSheetIndex_CurrentFile = -1;
                var englishSheetIndex_CurrentFile = -1;

                // The else-if means a sheet matching neededLanguage is never also taken as
                // English.
                for (var i = 0; i < sheetsCount; i++)
                {
                    XlWorkSheetArr[i] = (Excel.Worksheet)XlWorkBook.Worksheets.get_Item(i + 1);

                    if (string.Equals(XlWorkSheetArr[i].Name, neededLanguage, StringComparison.OrdinalIgnoreCase))
                    {
                        languageSheetIndex_CurrentFile = i;
                    }
                    else
                        if (string.Equals(XlWorkSheetArr[i].Name, "english", StringComparison.OrdinalIgnoreCase))
                    {
                        englishSheetIndex_CurrentFile = i;
                    }
                }

                if (languageSheetIndex_CurrentFile == -1)
                {
                    LogUtils.Log(LogUtils.LogOptions.Console, "Error: cannot find Sheet with name \"" + neededLanguage + "\" in the current file.");
                    return false;
                }

                if (englishSheetIndex_CurrentFile == -1)
                {
                    LogUtils.Log(LogUtils.LogOptions.Console, "Error: cannot find Sheet with name \"English\" in the current file.");
                    return false;
                }

                // find the sheets for neededLanguage and English in the translated file
                for (var i = 0; i < sheetsOfTranslatedFileCount; i++)
                {
                    if (string.Equals(((Excel.Worksheet)xlWorkBook_TranslatedFile.Worksheets.get_Item(i + 1)).Name, neededLanguage, StringComparison.OrdinalIgnoreCase))
                    {
                        xlWorkSheet_LanguageSheet_TranslatedFile = (Excel.Worksheet)xlWorkBook_TranslatedFile.Worksheets.get_Item(i + 1);
                    }
                    else
                        if (string.Equals(((Excel.Worksheet)xlWorkBook_TranslatedFile.Worksheets.get_Item(i + 1)).Name, "english", StringComparison.OrdinalIgnoreCase))
                    {
                        xlWorkSheet_EnglishSheet_TranslatedFile = (Excel.Worksheet)xlWorkBook_TranslatedFile.Worksheets.get_Item(i + 1);
                    }
                }

                if (xlWorkSheet_EnglishSheet_TranslatedFile == null)
                {
                    LogUtils.Log(LogUtils.LogOptions.Console, "Error: English sheet not found in translated excel file.");
                    return false;
                }

                if (xlWorkSheet_LanguageSheet_TranslatedFile == null)
                {
                    LogUtils.Log(LogUtils.LogOptions.Console,
                                                    $"Error: {neededLanguage} sheet not found in translated excel file.");
                    return false;
                }

                #endregion


                #region Get ranges and values matrix for data from Sheets

                // Current-file arrays share this row count. The translated-file arrays use their
                // own count, so their row indexes are independent.
                var rowsCount_CurrentFile = XlWorkSheetArr[englishSheetIndex_CurrentFile].UsedRange.Rows.Count;
                var rowsCount_TranslatedFile = xlWorkSheet_EnglishSheet_TranslatedFile.UsedRange.Rows.Count;

                // get values of first sheet from Current Excel File
                var firstSheet_CurrentFile_Range = XlWorkSheetArr[0].Cells[1, 1].Resize[rowsCount_CurrentFile, FirstSheetFieldsNames.Length];
                var firstSheet_CurrentFile_Data = (object[,])firstSheet_CurrentFile_Range.Value2;

                // get values of English Sheet from Current Excel File
                var englishSheet_CurrentFile_Range = XlWorkSheetArr[englishSheetIndex_CurrentFile].Cells[1, 1].Resize[rowsCount_CurrentFile, FieldsTrDefinitions.Length];
                var englishSheet_CurrentFile_Data = (object[,])englishSheet_CurrentFile_Range.Value2;

                // get values of Needed Language Sheet from Current Excel File
                var languageSheet_CurrentFile_Range = ((Excel.Range)XlWorkSheetArr[languageSheetIndex_CurrentFile].Cells[1, 1]).Resize[rowsCount_CurrentFile, FieldsTrDefinitions.Length];
                var languageSheet_CurrentFile_Data = (object[,])languageSheet_CurrentFile_Range.Value2;

                // get values of English Sheet from Translated Excel File
                var englishSheet_TranslatedFile_Range = xlWorkSheet_EnglishSheet_TranslatedFile.Cells[1, 1].Resize[rowsCount_TranslatedFile, FieldsTrDefinitions.Length];
                var englishSheet_TranslatedFile_Data = (object[,])englishSheet_TranslatedFile_Range.Value2;

                // get values of Needed Language Sheet from Translated Excel File
                var languageSheet_TranslatedFile_Range = xlWorkSheet_LanguageSheet_TranslatedFile.Cells[1, 1].Resize[rowsCount_TranslatedFile, FieldsTrDefinitions.Length];
                var languageSheet_TranslatedFile_Data = (object[,])languageSheet_TranslatedFile_Range.Value2;

                #endregion


                #region Transform Data Based on English Data

                // transform data to merge new txt
                for (var row = 2; row <= rowsCount_CurrentFile; row++)
                {
                    var tempStr = firstSheet_CurrentFile_Data[row, archiveIndex + 1]?.ToString();
                    if (string.Equals("V", tempStr))
                    {
                        continue;
                    }

                    MergeTranslationsInNeededColumns(row, englishSheet_CurrentFile_Data, englishSheet_TranslatedFile_Data,
                                                        languageSheet_TranslatedFile_Data, languageSheet_CurrentFile_Data, neededLanguage);
                }

                // update result file only if we made changes
                if (SaveChangedExcelFile)
                {
                    XlWorkSheetArr[languageSheetIndex_CurrentFile].Unprotect(ExcelPassword);
                    languageSheet_CurrentFile_Range.set_Value(MisValue, languageSheet_CurrentFile_Data);

                    SetExcelProtectionAndFormatting();

                    try
                    {
                        XlWorkBook.Save();
                    }
                    catch (Exception ex)
                    {
                        LogUtils.Log(LogUtils.LogOptions.Console, ex.Message + "\n" + ex.StackTrace);
                        wasSuccessful = false;
                    }
                }
                #endregion

                XlWorkBook.Close(true, MisValue, MisValue);
                // Closed without saving, so the translated file is only read.
                xlWorkBook_TranslatedFile.Close(false, MisValue, MisValue);
            }
            catch (Exception ex)
            {
                LogUtils.Log(LogUtils.LogOptions.Console, ex.Message + "\n" + ex.StackTrace);
                wasSuccessful = false;
            }
            finally
            {
                for (var sheet = 0; sheet < XlWorkSheetArr.Count(); sheet++)
                {
                    if (XlWorkSheetArr[sheet] != null)
                    {
                        Marshal.ReleaseComObject(XlWorkSheetArr[sheet]);
                        XlWorkSheetArr[sheet] = null;
                    }
                }

                if (xlWorkSheet_LanguageSheet_TranslatedFile != null)
                {
                    Marshal.ReleaseComObject(xlWorkSheet_LanguageSheet_TranslatedFile);
                    xlWorkSheet_LanguageSheet_TranslatedFile = null;
                }

                if (xlWorkSheet_EnglishSheet_TranslatedFile != null)
                {
                    Marshal.ReleaseComObject(xlWorkSheet_EnglishSheet_TranslatedFile);
                    xlWorkSheet_EnglishSheet_TranslatedFile = null;
                }

                if (XlWorkBook != null)
                {
                    Marshal.ReleaseComObject(XlWorkBook);
                    XlWorkBook = null;
                }

                if (xlWorkBook_TranslatedFile != null)
                {
                    Marshal.ReleaseComObject(xlWorkBook_TranslatedFile);
                    xlWorkBook_TranslatedFile = null;
                }
            }

            LogUtils.Log(LogUtils.LogOptions.LogFile, "-----------------------------------");

            if (wasSuccessful)
                LogUtils.Log(LogUtils.LogOptions.LogFile, $"{ExcelCreatorName} file updated with {neededLanguage} translations: {currentExcelFile}");

            return wasSuccessful;
        }


        /// <summary>
        /// Opens the current file read-only and builds a new three-sheet workbook: the first sheet,
        /// English and neededLanguage. Every non-archived row accepted by
        /// AddRowWithMissingTranslationIfNeeded is copied into the next free row of all three
        /// sheets. The new workbook is saved to FolderName only if at least one row was copied.
        /// Returns true only when that save succeeds.
        /// </summary>
        public bool GenerateExcelFileWithMissingTranslations(Excel.Application xlApp, string neededLanguage, string currentExcelFile)
        {
            if (xlApp == null)
            {
                LogUtils.Log(LogUtils.LogOptions.Console, "Excel.Application is null!");
                return false;
            }

            Excel.Workbook xlWorkBook_MissingFile = null;
            
            Excel.Worksheet xlWorkSheet_FirstSheet_MissingTranslationsFile = null;
            Excel.Worksheet xlWorkSheet_EnglishSheet_MissingTranslationsFile = null;
            Excel.Worksheet xlWorkSheet_LanguageSheet_MissingTranslationsFile = null;

            UpdateNames();

            if (string.Equals(neededLanguage, "english", StringComparison.OrdinalIgnoreCase))
            {
                LogUtils.Log(LogUtils.LogOptions.Console, "Error: Generation of excel file of missing translations for \"English\" is not supported");
                return false;
            }

            LogUtils.Log(LogUtils.LogOptions.LogFile, $"Working on Generation of {ExcelCreatorName} excel file with missing {neededLanguage} translations...");
            LogUtils.Log(LogUtils.LogOptions.LogFile, "Needed language: " + neededLanguage);
            LogUtils.Log(LogUtils.LogOptions.LogFile, "Current file: " + currentExcelFile);

            // For example, neededLanguage "German" gives prefix + ExcelCreatorName +
            // "_German_MissingTranslations" + extension.
            var excelFileName = $"{ExcelFilePrefixName}{ExcelCreatorName}_{neededLanguage}_MissingTranslations{ExcelFileExtension}";
         
            var fullPath = Path.Combine(FolderName, excelFileName);

            LogUtils.Log(LogUtils.LogOptions.LogFile, "Result file is preparing: " + fullPath + "...");
            LogUtils.Log(LogUtils.LogOptions.LogFile, "-----------------------------------");

            SheetNames[0] = FirstSheetName;

            // "Archive" column MUST exist
            var archiveIndex = Array.IndexOf(FirstSheetFieldsNames, "Archive");
            if (archiveIndex == -1)
            {
                LogUtils.Log(LogUtils.LogOptions.Console, "Error: No \"Archive\" column is found in Original sheet.");
                return false;
            }
            
            var excelFileIsCreated = false;

            var isNeededData = false;
            try
            {
                #region Find sheets with needed language, English and a new sheet with complete list of needed language

                // Opened read-only (third argument true) and closed without saving at the end, so
                // the source file is not modified.
                XlWorkBook = xlApp.Workbooks.Open(currentExcelFile, 0, true, 6, ExcelPassword, "",
                    true, Excel.XlPlatform.xlWindows, "\t", false, false, 0, false, 1, 0);
                    
                var sheetsCount = XlWorkBook.Worksheets.Count;

                var languageSheetIndex_CurrentFile = -1;
                var englishSheetIndex_CurrentFile = -1;

                for (var i = 0; i < sheetsCount; i++)
                {
                    XlWorkSheetArr[i] = (Excel.Worksheet)XlWorkBook.Worksheets.get_Item(i + 1);

                    if (string.Equals(XlWorkSheetArr[i].Name, neededLanguage, StringComparison.OrdinalIgnoreCase))
                    {
                        languageSheetIndex_CurrentFile = i;
                    }
                    else if (string.Equals(XlWorkSheetArr[i].Name, "english", StringComparison.OrdinalIgnoreCase))
                    {
                        englishSheetIndex_CurrentFile = i;
                    }
                }

                if (languageSheetIndex_CurrentFile == -1)
                {
                    LogUtils.Log(LogUtils.LogOptions.Console, "Error: cannot find Sheet with name \"" + neededLanguage + "\" in the current file.");
                    return false;
                }

                if (englishSheetIndex_CurrentFile == -1)
                {
                    LogUtils.Log(LogUtils.LogOptions.Console, "Error: cannot find Sheet with name \"English\" in the current file.");
                    return false;
                }


                // The first sheet of the new default workbook is reused. The English and language
                // sheets are added after it as items 2 and 3, named after the source sheets.
                xlWorkBook_MissingFile = xlApp.Workbooks.Add(MisValue);

                xlWorkSheet_FirstSheet_MissingTranslationsFile = (Excel.Worksheet)xlWorkBook_MissingFile.Worksheets.get_Item(1);
                xlWorkSheet_FirstSheet_MissingTranslationsFile.Name = XlWorkSheetArr[0].Name;
                
                xlWorkBook_MissingFile.Worksheets.Add(MisValue, xlWorkSheet_FirstSheet_MissingTranslationsFile, 1, MisValue);
                xlWorkSheet_EnglishSheet_MissingTranslationsFile = (Excel.Worksheet)xlWorkBook_MissingFile.Worksheets.get_Item(2);
                xlWorkSheet_EnglishSheet_MissingTranslationsFile.Name = XlWorkSheetArr[englishSheetIndex_CurrentFile].Name;

                // new sheet for needed language data
                xlWorkBook_MissingFile.Worksheets.Add(MisValue, xlWorkSheet_EnglishSheet_MissingTranslationsFile, 1, MisValue);
                xlWorkSheet_LanguageSheet_MissingTranslationsFile = (Excel.Worksheet)xlWorkBook_MissingFile.Worksheets.get_Item(3);
                xlWorkSheet_LanguageSheet_MissingTranslationsFile.Name = XlWorkSheetArr[languageSheetIndex_CurrentFile].Name;
                #endregion

                #region Fill Names in the first line of each sheet
                
                    
                for (var col = 0; col < FirstSheetFieldsNames.Length; col++)
                {
                    xlWorkSheet_FirstSheet_MissingTranslationsFile.Cells[1, col + 1] = FirstSheetFieldsNames[col];
                }

                // Copies the header cells of the source English and language sheets, so the result
                // keeps their column titles.
                for (var col = 0; col < FieldsTrDefinitions.Length; col++)
                {
                    xlWorkSheet_EnglishSheet_MissingTranslationsFile.Cells[1, col + 1] = XlWorkSheetArr[englishSheetIndex_CurrentFile].Cells[1, col + 1];
                    xlWorkSheet_LanguageSheet_MissingTranslationsFile.Cells[1, col + 1] = XlWorkSheetArr[languageSheetIndex_CurrentFile].Cells[1, col + 1];
                }
                #endregion

                #region Add Missing Translations
                
                const int firstFileRow = 1;
                
                // The row count comes from the English sheet, and all three source arrays use it,
                // so source row r lines up across them.
                var rowsCount_CurrentFile = XlWorkSheetArr[englishSheetIndex_CurrentFile].UsedRange.Rows.Count;

                var firstFileSheet_UsedRange = XlWorkSheetArr[0].Cells[1, 1].Resize[rowsCount_CurrentFile, FirstSheetFieldsNames.Length];
                var firstFileSheet_Data = (object[,])firstFileSheet_UsedRange.Value2;

                var engSheet_UsedRange = XlWorkSheetArr[englishSheetIndex_CurrentFile].Cells[1, 1].Resize[rowsCount_CurrentFile, FieldsTrDefinitions.Length];
                var engSheet_Data = (object[,])engSheet_UsedRange.Value2;

                var languageSheet_UsedRange = XlWorkSheetArr[languageSheetIndex_CurrentFile].Cells[1, 1].Resize[rowsCount_CurrentFile, FieldsTrDefinitions.Length];
                var languageSheet_Data = (object[,])languageSheet_UsedRange.Value2;


                // Starts at the header row and is incremented before each copy. For example,
                // accepted source rows 5 and 9 land in rows 2 and 3.
                var neededDataRow = firstFileRow;
                for (var row = 2; row <= rowsCount_CurrentFile; row++)
                {
                    var tempStr = firstFileSheet_Data[row, archiveIndex + 1]?.ToString();
                    if (string.Equals("V", tempStr))
                    {
                        continue;
                    }

                    if (!AddRowWithMissingTranslationIfNeeded(row, engSheet_Data, languageSheet_Data, neededDataRow))
                        continue;
                    
                    // add row
                    neededDataRow++;

                    // Copies cell by cell through COM, one call per cell, rather than through an
                    // array block.
                    for (var col = 0; col < FirstSheetFieldsNames.Length; col++)
                    {
                        xlWorkSheet_FirstSheet_MissingTranslationsFile.Cells[neededDataRow, col + 1] = XlWorkSheetArr[0].Cells[row, col + 1];
                    }

                    //set texts
                    for (var col = 0; col < FieldsTrDefinitions.Length; col++)
                    {
                        xlWorkSheet_EnglishSheet_MissingTranslationsFile.Cells[neededDataRow, col + 1] = XlWorkSheetArr[englishSheetIndex_CurrentFile].Cells[row, col + 1];
                        xlWorkSheet_LanguageSheet_MissingTranslationsFile.Cells[neededDataRow, col + 1] = XlWorkSheetArr[languageSheetIndex_CurrentFile].Cells[row, col + 1];
                    }

                    isNeededData = true;
                }

                if (isNeededData)
                {
                    if (neededDataRow > 1)
                    {
                        // Both columns are optional here, so a missing one is only logged.
                        var versionIndex_FirstSheet = Array.IndexOf(FirstSheetFieldsNames, "Version");
                        var dateIndex_FirstSheet = Array.IndexOf(FirstSheetFieldsNames, "Date");

                        if (versionIndex_FirstSheet == -1)
                        {
                            LogUtils.Log(LogUtils.LogOptions.Console, "Error: No \"Version\" column is found in Original sheet. \"Version\" will not be copied to the file with missing translations.");
                            // this is not an error that we cannot proceed
                        }

                        if (dateIndex_FirstSheet == -1)
                        {
                            LogUtils.Log(LogUtils.LogOptions.Console, "Error: No \"Date\" column is found in Original sheet. \"Date\" will not be copied to the file with missing translations.");
                            // this is not an error that we cannot proceed
                        }

                        // copy "Version" (and "Date"), if present in Original and should be written to the sheet with missing translations
                        if (versionIndex_FirstSheet != -1)
                        {
                            // Text format ("@") stops Excel from turning a version like "1.10"
                            // into the number 1.1, or a date string into a serial. Row 2 always
                            // takes the Version and Date values of source row 2, whichever row was
                            // copied there.
                            xlWorkSheet_FirstSheet_MissingTranslationsFile.Cells[2, versionIndex_FirstSheet + 1].NumberFormat = "@";
                            xlWorkSheet_FirstSheet_MissingTranslationsFile.Cells[2, versionIndex_FirstSheet + 1] = firstFileSheet_Data[2, versionIndex_FirstSheet + 1]?.ToString();
                        }

                        if (dateIndex_FirstSheet != -1)
                        {
                            xlWorkSheet_FirstSheet_MissingTranslationsFile.Cells[2, dateIndex_FirstSheet + 1].NumberFormat = "@";
                            xlWorkSheet_FirstSheet_MissingTranslationsFile.Cells[2, dateIndex_FirstSheet + 1] = firstFileSheet_Data[2, dateIndex_FirstSheet + 1]?.ToString();
                        }
                    }

                    xlWorkSheet_FirstSheet_MissingTranslationsFile.DisplayRightToLeft = false;

                    // The whole first sheet is locked. Its protection below still allows
                    // formatting and filtering.
                    xlWorkSheet_FirstSheet_MissingTranslationsFile.Columns.Locked = true;

                    xlWorkSheet_FirstSheet_MissingTranslationsFile.Rows[1].EntireRow.Font.Bold = true;

                    xlWorkSheet_FirstSheet_MissingTranslationsFile.Columns.AutoFit();

                    ArrangeColumnsInFirstSheet(xlWorkSheet_FirstSheet_MissingTranslationsFile);

                    xlWorkSheet_FirstSheet_MissingTranslationsFile.Rows.WrapText = true;
                    xlWorkSheet_FirstSheet_MissingTranslationsFile.Rows.AutoFit();

                    xlWorkSheet_FirstSheet_MissingTranslationsFile.Protect(ExcelPassword, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        true, true, true, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, true);


                    // English and language sheets get the same locking and protection as the
                    // language sheets of the main file.
                    var sheets = new List<Excel.Worksheet>()
                                     {
                                         xlWorkSheet_EnglishSheet_MissingTranslationsFile,
                                         xlWorkSheet_LanguageSheet_MissingTranslationsFile
                                     };

                    var sheetsCountForMissingTranslationFile = sheets.Count();

                    for (var sheet = 0; sheet < sheetsCountForMissingTranslationFile; sheet++)
                    {
                        sheets[sheet].DisplayRightToLeft = false;

                        for (var col = 0; col < FieldsTrDefinitions.Length; col++)
                        {
                            sheets[sheet].Columns[col + 1].Locked = sheets[sheet].Columns[col + 1].FormulaHidden = FieldsTrDefinitions[col].IsLocked;
                            // The header row stays locked even in columns that are editable.
                            sheets[sheet].Cells[1, col + 1].Locked = true;
                        }

                        sheets[sheet].Rows[1].EntireRow.Font.Bold = true;
                        sheets[sheet].Columns.AutoFit();
                        ArrangeColumnsInLanguageSheet(sheets[sheet]);
                        sheets[sheet].Rows.WrapText = true;
                        sheets[sheet].Rows.AutoFit();

                        sheets[sheet].Protect(ExcelPassword, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                            true, true, true, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, true);
                    }

                    // Activated so the saved file opens on the sheet that needs translating.
                    xlWorkSheet_LanguageSheet_MissingTranslationsFile.Activate();

                    // create directory if not exist
                    if (!Directory.Exists(FolderName))
                    {
                        Directory.CreateDirectory(FolderName);
                    }

                    try
                    {
                        // Saved as .xlsx. excelFileIsCreated becomes true only if SaveAs returns
                        // normally.
                        xlWorkBook_MissingFile.SaveAs(fullPath, Excel.XlFileFormat.xlOpenXMLWorkbook, MisValue, MisValue,
                            MisValue, MisValue, Excel.XlSaveAsAccessMode.xlExclusive,
                            MisValue, MisValue, MisValue, MisValue, MisValue);
                        excelFileIsCreated = true;
                    }
                    catch (Exception ex)
                    {
                        LogUtils.Log(LogUtils.LogOptions.Console, ex.Message + "\n" + ex.StackTrace);
                    }

                    xlWorkBook_MissingFile.Close(true, MisValue, MisValue);
                }
                else
                {
                    // Nothing to report, so the new workbook is discarded without saving.
                    xlWorkBook_MissingFile.Close(false, MisValue, MisValue);
                }
                #endregion
                
                // The source file is closed without saving, since it was opened read-only.
                XlWorkBook.Close(false, MisValue, MisValue);
            }
            catch (Exception ex)
            {
                // An exception here is only logged. The return value comes from
                // excelFileIsCreated.
                LogUtils.Log(LogUtils.LogOptions.Console, ex.Message + "\n" + ex.StackTrace);
            }
            finally
            {
                for (var sheet = 0; sheet < XlWorkSheetArr.Count(); sheet++)
                {
                    if (XlWorkSheetArr[sheet] != null)
                    {
                        Marshal.ReleaseComObject(XlWorkSheetArr[sheet]);
                        XlWorkSheetArr[sheet] = null;
                    }
                }

                if (xlWorkSheet_LanguageSheet_MissingTranslationsFile != null)
                {
                    Marshal.ReleaseComObject(xlWorkSheet_LanguageSheet_MissingTranslationsFile);
                    xlWorkSheet_LanguageSheet_MissingTranslationsFile = null;
                }

                if (xlWorkSheet_EnglishSheet_MissingTranslationsFile != null)
                {
                    Marshal.ReleaseComObject(xlWorkSheet_EnglishSheet_MissingTranslationsFile);
                    xlWorkSheet_EnglishSheet_MissingTranslationsFile = null;
                }

                if (xlWorkSheet_FirstSheet_MissingTranslationsFile != null)
                {
                    Marshal.ReleaseComObject(xlWorkSheet_FirstSheet_MissingTranslationsFile);
                    xlWorkSheet_FirstSheet_MissingTranslationsFile = null;
                }

                if (XlWorkBook != null)
                {
                    Marshal.ReleaseComObject(XlWorkBook);
                    XlWorkBook = null;
                }

                if (xlWorkBook_MissingFile != null)
                {
                    Marshal.ReleaseComObject(xlWorkBook_MissingFile);
                    xlWorkBook_MissingFile = null;
                }
            }
            
            LogUtils.Log(LogUtils.LogOptions.LogFile, "-----------------------------------");

            // "No missing translations" is logged whenever no file was saved, including after a
            // failed save or an exception.
            if (excelFileIsCreated)
                LogUtils.Log(LogUtils.LogOptions.LogFile, $"Generated {ExcelCreatorName} excel file with missing {neededLanguage} translations: {fullPath}");
            else LogUtils.Log(LogUtils.LogOptions.LogFile, $"No missing {neededLanguage} translations for {ExcelCreatorName} found");

            return excelFileIsCreated;
        }

        /// <summary>
        /// Writes versionStr and dateStr into row 2 of the first sheet of FullPath, in the
        /// "Version" and "Date" columns. Values are compared as strings, and the file is saved only
        /// if at least one differs. For example, stored "1.2" and versionStr "1.3" logs the change
        /// and writes "1.3". Returns false for null or empty inputs, missing columns, a missing
        /// file or an exception.
        /// </summary>
        public virtual bool SetVersion(Excel.Application xlApp, string versionStr, string dateStr)
        {
            if (xlApp == null)
            {
                LogUtils.Log(LogUtils.LogOptions.Console, "Excel.Application is null!");
                return false;
            }

            if (string.IsNullOrEmpty(versionStr))
            {
                LogUtils.Log(LogUtils.LogOptions.Console, "Error: Version is 'null' or empty.");
                return false;
            }

            if (string.IsNullOrEmpty(dateStr))
            {
                LogUtils.Log(LogUtils.LogOptions.Console, "Error: Date is 'null' or empty.");
                return false;
            }
            
            UpdateNames();

            SheetNames[0] = FirstSheetName;

            SaveChangedExcelFile = false;

            // "Version" column MUST exist
            var versionIndex = Array.IndexOf(FirstSheetFieldsNames, "Version");
            // "Date" column MUST exist
            var dateIndex = Array.IndexOf(FirstSheetFieldsNames, "Date");

            if (versionIndex == -1)
            {
                LogUtils.Log(LogUtils.LogOptions.Console, "Error: No \"Version\" column is found in Original sheet.");
                return false;
            }

            if (dateIndex == -1)
            {
                LogUtils.Log(LogUtils.LogOptions.Console, "Error: No \"Date\" column is found in Original sheet.");
                return false;
            }
            
            var wasSuccessful = true;
            try
            {
                // Checks FullPath, the instance's own file, not a path passed in.
                IsExcelFileExists = File.Exists(FullPath);
                if (!IsExcelFileExists)
                {
                    LogUtils.Log(LogUtils.LogOptions.Console, "Warning: File " + FullPath + " doesn't exist.");
                    return false;
                }

                XlWorkBook = xlApp.Workbooks.Open(FullPath, 0, false, 6, ExcelPassword, "",
                        true, Excel.XlPlatform.xlWindows, "\t", true, false, 0, false, 1, 0);

                var sheetsCount = XlWorkBook.Worksheets.Count;
                for (var i = 0; i < sheetsCount; i++)
                {
                    XlWorkSheetArr[i] = (Excel.Worksheet)XlWorkBook.Worksheets.get_Item(i + 1);
                }

                // Reads only the header and row 2, where the version and date live.
                var firstFileSheet_UsedRange = ((Excel.Range)XlWorkSheetArr[0].Cells[1, 1]).Resize[2, FirstSheetFieldsNames.Length];
                var firstFileSheet_Data = (object[,])firstFileSheet_UsedRange.Value2;

                // Set date / version
                var sb = new StringBuilder();

                // Reading the cell as a string lets a stored value such as "1.3" match versionStr
                // exactly.
                if (!string.Equals(firstFileSheet_Data[2, versionIndex + 1]?.ToString(), versionStr))
                {
                    sb.Append($"\n  Change version from {firstFileSheet_Data[2, versionIndex + 1]?.ToString()} to {versionStr}");

                    // The first sheet's protection allows cell formatting, so NumberFormat can be
                    // set before Unprotect. Text format keeps the string from being converted.
                    XlWorkSheetArr[0].Cells[2, versionIndex + 1].NumberFormat = "@";
                    firstFileSheet_Data[2, versionIndex + 1] = versionStr;

                    SaveChangedExcelFile = true;
                }

                if (!string.Equals(firstFileSheet_Data[2, dateIndex + 1]?.ToString(), dateStr))
                {
                    sb.Append($"\n  Change date from [{firstFileSheet_Data[2, dateIndex + 1]?.ToString()}] to [{dateStr}]");

                    XlWorkSheetArr[0].Cells[2, dateIndex + 1].NumberFormat = "@";
                    firstFileSheet_Data[2, dateIndex + 1] = dateStr;

                    SaveChangedExcelFile = true;
                }

                if (sb.Length > 0)
                {
                    LogUtils.Log(LogUtils.LogOptions.Console, "Update " + Path.GetFileName(FullPath) + ":" + sb);
                }

                if (SaveChangedExcelFile)
                {
                    // The row-2 block is written back in one call after unprotecting.
                    // SetExcelProtectionAndFormatting then restores protection on every sheet.
                    XlWorkSheetArr[0].Unprotect(ExcelPassword);
                    firstFileSheet_UsedRange.set_Value(MisValue, firstFileSheet_Data);

                    SetExcelProtectionAndFormatting();
                }

                if (SaveChangedExcelFile)
                {
                    try
                    {
                        XlWorkBook.Save();
                    }
                    catch (Exception ex)
                    {
                        LogUtils.Log(LogUtils.LogOptions.Console, ex.Message + "\n" + ex.StackTrace);
                        wasSuccessful = false;
                    }
                }
                
                // Save has already run if something changed. Close with SaveChanges true writes
                // nothing new otherwise.
                XlWorkBook.Close(true, MisValue, MisValue);
            }
            catch (Exception ex)
            {
                LogUtils.Log(LogUtils.LogOptions.Console, ex.Message + "\n" + ex.StackTrace);
                wasSuccessful = false;
            }
            finally
            {
                for (var sheet = 0; sheet < XlWorkSheetArr.Count(); sheet++)
                {
                    if (XlWorkSheetArr[sheet] != null)
                    {
                        Marshal.ReleaseComObject(XlWorkSheetArr[sheet]);
                        XlWorkSheetArr[sheet] = null;
                    }
                }

                if (XlWorkBook != null)
                {
                    Marshal.ReleaseComObject(XlWorkBook);
                    XlWorkBook = null;
                }
            }
            
            return wasSuccessful;
        }
        #endregion

        #region Protected Methods

        #region Find and Change Methods

        /// <summary>
        /// Scans rows 2..last of a 1-based Value2 array, skipping the header. Each row whose cell
        /// in the 1-based column equals value, compared as strings, is returned as a 0-based array
        /// of all its cells. For example, a 4x3 array with a match in row 3 gives one array {r3c1,
        /// r3c2, r3c3}. Null cells match only a null value.
        /// </summary>
        protected object[][] FindRowsInFileWithTheSameValueInSpecificColumn(object[,] fileData, int column, string value, StringComparison comparisonType)
        {
            var resultRows =
               (Enumerable.Range(2, fileData.GetLength(0) - 1).Where(row => String.Equals(fileData[row, column]?.ToString(), value, comparisonType))
                    .Select(row => Enumerable.Range(1, fileData.GetLength(1)).Select(col => fileData[row, col]).ToArray())
                    .ToArray());

            return resultRows;
        }
        

        #region ColumnDefinition

        /// <summary>
        /// Describes one language-sheet column. IsLocked drives both Locked and FormulaHidden.
        /// LinkToCellInSheet0 is the first-sheet column reference used in link formulas, and an
        /// empty value means no link.
        /// </summary>
        protected struct ColumnDefinition
        {
            public string ColumnName;
            public bool IsLocked;
            public string LinkToCellInSheet0;
        }
        #endregion

        #endregion
        #endregion
    }
}
