/*
 * Converts Excel workbooks into tab-separated text files, one file per worksheet, by driving Excel
 * through COM interop. ExportFiles picks which of six fixed workbooks to process from the creator
 * name. For each one it sets the shared file name and path fields, then calls ExportToTxt, which
 * reads those fields. So the fields must be set before each call. Every ExportToTxt call starts,
 * uses and quits its own Excel instance.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

using Microsoft.Office.Interop.Excel;

namespace Common
{
    internal class ExportExcelFiles
    {
        #region Constants

        /// <summary>
        /// Joined with a category and the extension to form names such as
        /// SolvatoEmbeddedAlerts.xlsx.
        /// </summary>
        private const string FilePrefixName = "SolvatoEmbedded";
        private const string ExcelFileExt = ".xlsx";
        private const string TxtFileExt = ".txt";



        #endregion






        #region Members

        private readonly bool _showMessages;
        /// <summary>
        /// Compared case-sensitively with lowercase category names; "all" selects every category,
        /// and any unmatched value exports nothing.
        /// </summary>
        private readonly string _creatorName;


        #endregion Members

        #region Fields
        /// <summary>
        /// Overwritten by ExportFiles before each ExportToTxt call, together with _excelFullPath.
        /// </summary>
        private string _excelFileName;
        /// <summary>
        /// Used both as the folder the workbooks are read from and the folder the text files are
        /// written to.
        /// </summary>
        private readonly string _txtOutputDir;
        /// <summary>
        /// Either "all" or one sheet name, matched without regard to case.
        /// </summary>
        private readonly string _exportLanguage;
        private string _excelFullPath;
        #endregion Fields

        #region Properties
        protected Workbook XlWorkBook;
        #endregion Properties


        #region Constructor

        public ExportExcelFiles(bool showMessages, string creatorName, string txtOutputDir, string exportLanguage)
        {
            _showMessages = showMessages;
            _creatorName = creatorName;
            _txtOutputDir = txtOutputDir;
            _exportLanguage = exportLanguage;
        }
        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Categories are checked in a fixed order, so "all" exports Alerts, General, Parameters,
        /// Counters, Wizards and Monitors one after another.
        /// </summary>
        public void ExportFiles()
        {
            // Alerts
            if ((_creatorName == "alerts") || (_creatorName == "all"))
            {
                _excelFileName = FilePrefixName + "Alerts" + ExcelFileExt;
                _excelFullPath = Path.Combine(_txtOutputDir, _excelFileName);
                ExportToTxt();
            }

            // General
            if ((_creatorName == "generals") || (_creatorName == "all"))
            {
                _excelFileName = FilePrefixName + "General" + ExcelFileExt;
                _excelFullPath = Path.Combine(_txtOutputDir, _excelFileName);
                ExportToTxt();
            }

            // Parameters
            if ((_creatorName == "parameters") || (_creatorName == "all"))
            {
                _excelFileName = FilePrefixName + "Parameters" + ExcelFileExt;
                _excelFullPath = Path.Combine(_txtOutputDir, _excelFileName);
                ExportToTxt();
            }

            // Counters
            if ((_creatorName == "counters") || (_creatorName == "all"))
            {
                _excelFileName = FilePrefixName + "Counters" + ExcelFileExt;
                _excelFullPath = Path.Combine(_txtOutputDir, _excelFileName);
                ExportToTxt();
            }

            // Wizards
            if ((_creatorName == "wizards") || (_creatorName == "all"))
            {
                _excelFileName = FilePrefixName + "Wizards" + ExcelFileExt;
                _excelFullPath = Path.Combine(_txtOutputDir, _excelFileName);
                ExportToTxt();
            }

            // Monitors
            if ((_creatorName == "monitors") || (_creatorName == "all"))
            {
                _excelFileName = FilePrefixName + "Monitors" + ExcelFileExt;
                _excelFullPath = Path.Combine(_txtOutputDir, _excelFileName);
                ExportToTxt();
            }
        }
        #endregion Public Methods
        #region Private Methods
        // Export Excel file to TXT
        private void ExportToTxt()
        {
            var xlApp = new Microsoft.Office.Interop.Excel.Application();

            xlApp.DefaultSheetDirection = (int)Microsoft.Office.Interop.Excel.Constants.xlLTR;
            // Stops Excel dialogs from blocking an unattended run.
            xlApp.DisplayAlerts = false;

            var str = "Working on file " + _excelFullPath;
            var excelFileSplit = _excelFileName.Split('.');
            //Display to Screen
            Console.WriteLine(str);

            // The third argument opens the workbook read-only.
            XlWorkBook = xlApp.Workbooks.Open(_excelFullPath, 0, true, 6, "", "", true, XlPlatform.xlWindows, "\t", true, false, 0, false, 1, 0);


            // Excel collections are 1-based, so the loop runs from 1 to Count inclusive.
            for (var i = 1; i <= XlWorkBook.Worksheets.Count; i++)
            {
                var sheet = XlWorkBook.Worksheets[i];
                var shouldExportSheet = _exportLanguage.ToLower() == "all" || _exportLanguage.ToLower() == sheet.Name.ToLower();
                if (shouldExportSheet)
                {
                    // The output name is the workbook name up to its first dot plus the sheet
                    // name, e.g. SolvatoEmbeddedAlerts_English.txt for sheet "English". It is
                    // written into the same directory the workbook is read from.
                    var txtPath = $"{excelFileSplit[0]}_{sheet.Name}{TxtFileExt}";

                    // The block is anchored at A1 and sized by the used range. It is read in one
                    // Value2 call instead of cell by cell.
                    int rowCount = XlWorkBook.Worksheets[i].UsedRange.Rows.Count;
                    int columnCount = XlWorkBook.Worksheets[i].UsedRange.Columns.Count;
                    object rangeValue = ((Range)XlWorkBook.Worksheets[i].Cells[1, 1].Resize[rowCount, columnCount]).Value2;
                    object[,] arrData = rangeValue as object[,];
                    // Value2 of a single cell is a scalar, not an array. Wrapping it in a 1-based
                    // 1×1 array lets the loops index it the same way.
                    if (arrData == null)
                    {
                        arrData = (object[,])Array.CreateInstance(typeof(object), new[] { 1, 1 }, new[] { 1, 1 });
                        arrData[1, 1] = rangeValue;
                    }

                    // Any existing file with the same name is overwritten.
                    using (var swToTxt = new StreamWriter(Path.Combine(_txtOutputDir, txtPath)))
                    {
                        for (int row = 1; row <= rowCount; row++)
                        {
                            var sValue = "";

                            for (int column = 1; column <= columnCount; column++)
                            {
                                // Empty cells become empty fields. CR is removed and LF becomes a
                                // literal backslash-n, so "a\r\nb" is written as a\nb and the row
                                // stays on one line.
                                string cellValue = arrData[row, column] != null ?
                                    arrData[row, column].ToString().Replace("\r", "").
                                    Replace("\n", "\\n") : "";
                                sValue = sValue + cellValue;
                                // Tabs go only between columns, so three columns give two tabs and
                                // no trailing tab.
                                if (column < columnCount)
                                {
                                    sValue = sValue + "\t";
                                }
                            }
                            swToTxt.WriteLine(sValue);
                        }
                    }

                    var createdMessage = "Created " + txtPath + " file";
                    if (!_showMessages)
                        Console.WriteLine(createdMessage);
                }
            }

            // The workbook is closed before alerts are restored and Excel is quit.
            XlWorkBook.Close(true);
            xlApp.DisplayAlerts = true;
            xlApp.Quit();

            // Releasing the COM reference and running a collection with finalizers frees the
            // interop wrappers, so the Excel process can exit.
            Marshal.ReleaseComObject(xlApp);
            xlApp = null;

            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        #endregion Private Methods
    }
}
