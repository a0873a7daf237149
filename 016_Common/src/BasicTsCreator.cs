/*
 * Turns one Excel workbook into one Qt-style .ts translation file per value of SupportedLanguages.
 * CreateTsFile opens the workbook through a caller-supplied Excel.Application and caches its
 * worksheets. It then marks which rows are archived and, for each language, opens a TsFileWriter
 * and hands the per-language work to the subclass's WriteTsData. The subclass reads the shared
 * protected state: the worksheets, LastRowNumber, ArchivedEntries and the current TsFileWriter.
 * GetTotalProgress gives a progress total derived from the row and sheet counts.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Common.Services;
using Excel = Microsoft.Office.Interop.Excel;

namespace Common
{
    /// <summary>
    /// Subclasses supply the row-to-translation logic in WriteTsData and TrFieldsPrefix, and the
    /// state that logic reads is filled by CreateTsFile before each call.
    /// </summary>
    public abstract class BasicTsCreator : IExcelCreator
    {
        #region Constants
        /// <summary>
        /// Used when the constructor receives null for the matching argument; a non-null argument
        /// replaces it, which readonly fields allow inside the constructor.
        /// </summary>
        protected readonly string ExcelInputDir = "c:\\Backup";
        protected readonly string TsOutputDir = "c:\\Backup";
        protected readonly bool ShowMessages;
        protected readonly bool LogMissingTranslations;
        protected readonly bool CreateDoneFile;

        protected readonly string TsCreatorName;

        private const string FilePrefixName = $"SolvatoEmbedded";
        private const string ExcelFileExt = ".xlsx";
        private const string TsFileExt = ".ts";
        #endregion

        #region Variables
        private readonly string _excelFullPath;
        private string _tsFullPath;
        protected int LastRowNumber = 0;
        private int _numOfWorkSheets = 0;
        private Excel.Workbook _xlWorkBook;
        protected Excel.Worksheet[] XlWorkSheetArr;
        protected TsFileWriter TsFileWriter;
        /// <summary>
        /// Indexed by the worksheet row number minus one, so entry i covers sheet row i+1; entry 0
        /// is never set by CreateTsFile.
        /// </summary>
        protected bool[] ArchivedEntries;
        protected readonly object MisValue = System.Reflection.Missing.Value;
        protected abstract string[] TrFieldsPrefix { get; }

        public event Action<int> UpdateProgress;
        #endregion

        protected BasicTsCreator(bool showMessages, bool logMissingTranslations, bool createDoneFile, string tsCreatorName,
            string excelInputDir = null, string tsOutputDir = null)
        {
            ShowMessages = showMessages;
            LogMissingTranslations = logMissingTranslations;
            CreateDoneFile = createDoneFile;
            TsCreatorName = tsCreatorName;

            if (excelInputDir != null) ExcelInputDir = excelInputDir;
            if (tsOutputDir != null) TsOutputDir = tsOutputDir;

            // For a creator name "X" and the default folder, this gives
            // c:\Backup\SolvatoEmbeddedX.xlsx.
            string fileName = FilePrefixName + TsCreatorName + ExcelFileExt;
            _excelFullPath = Path.Combine(ExcelInputDir, fileName);
        }

        public virtual void CreateTsFile(Excel.Application xlApp)
        {
            if (xlApp == null)
            {
                string errMsg = "Excel.Application is null";
                Console.WriteLine(errMsg);
                return;
            }

            try
            {
                Console.WriteLine($"Working on file {_excelFullPath}");
                // Opens read-only and does not add the file to Excel's recent-file list.
                _xlWorkBook = xlApp.Workbooks.Open(_excelFullPath, 0, true, 6, "", "", true, Excel.XlPlatform.xlWindows, "\t", true, false, 0, false, 1, 0);
                XlWorkSheetArr = new Excel.Worksheet[_xlWorkBook.Worksheets.Count];

                for (int i = 0; i < XlWorkSheetArr.Length; i++)
                    XlWorkSheetArr[i] = (Excel.Worksheet)_xlWorkBook.Worksheets[i + 1];

                // The row count comes from the second worksheet's used range, so the workbook
                // needs at least two sheets; with fewer, the index throws and the catch below
                // prints the message.
                LastRowNumber = XlWorkSheetArr[1].UsedRange.Rows.Count;
                ArchivedEntries = new bool[LastRowNumber];
                _numOfWorkSheets = XlWorkSheetArr.Length;
                // Value2 of a multi-cell range is a 1-based object array, so uniqueTags[i, 1]
                // holds column C of sheet row i+1 on the first worksheet.
                var uniqueTags = (object[,])((Excel.Range)XlWorkSheetArr[0].Cells[2, 3]).Resize[LastRowNumber, 1].Value2;

                for (int i = 1; i < LastRowNumber; i++)
                {
                    var archived = uniqueTags[i, 1]?.ToString();
                    // Any non-empty text in column C marks the row as archived.
                    ArchivedEntries[i] = !string.IsNullOrEmpty(archived) || archived == "V";
                }

                if (!Directory.Exists(TsOutputDir))
                {
                    Directory.CreateDirectory(TsOutputDir);
                }

                int langCount = 0;
                foreach (SupportedLanguages lang in Enum.GetValues(typeof(SupportedLanguages)).Cast<SupportedLanguages>())
                {
                    langCount++;
                    string langDir = Path.Combine(TsOutputDir, lang.ToString());

                    if (!Directory.Exists(langDir))
                    {
                        Directory.CreateDirectory(langDir);
                    }

                    // The result is OutputDir\Lang\SolvatoEmbedded + creator name + "_" + Lang +
                    // ".ts". An existing file of that name is replaced by the new writer.
                    _tsFullPath = Path.Combine(langDir, $"{FilePrefixName}{TsCreatorName}_{lang}{TsFileExt}");
                    // A new writer is created for each language, and it replaces the field the
                    // subclass writes through.
                    TsFileWriter = new TsFileWriter(_tsFullPath, lang.ToString());
                    TsFileWriter.WriteContext("QObject");
                    // Passes the 1-based position of the language in enum order; the first
                    // language gives 1.
                    WriteTsData(langCount);
                    TsFileWriter.CloseFile();
                    string finishMsgText = $"Created {TsCreatorName} TS file: {_tsFullPath}";
                    if (!ShowMessages) Console.WriteLine(finishMsgText);

                    if (CreateDoneFile)
                    {
                        //Create Done file
                        var doneFile = Path.Combine(TsOutputDir, $"{lang}.txt");

                        using (var sw = File.CreateText(doneFile))
                        {
                            sw.WriteLine("Done");
                        }

                        finishMsgText = $"Created done file: {doneFile}";
                        if (!ShowMessages) Console.WriteLine(finishMsgText);
                    }
                }
                _xlWorkBook.Close(true, MisValue, MisValue);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            finally
            {
                // Releases every cached COM reference so Excel does not keep the objects alive,
                // whether or not the work above succeeded.
                if (XlWorkSheetArr != null)
                {
                    for (int i = 0; i < XlWorkSheetArr.Length; i++)
                    {
                        if (XlWorkSheetArr[i] != null)
                        {
                            Marshal.ReleaseComObject(XlWorkSheetArr[i]);
                            XlWorkSheetArr[i] = null;
                        }
                    }
                }
                if (_xlWorkBook != null)
                {
                    Marshal.ReleaseComObject(_xlWorkBook);
                    _xlWorkBook = null;
                }
            }
        }

        public int GetTotalProgress()
        {
            // Before CreateTsFile has set the row count, the total is 1 rather than 0.
            if (LastRowNumber == 0) return 1;
            // Excludes the header row and one sheet. For example, 101 rows and 4 sheets give 100 *
            // 3 = 300.
            return (LastRowNumber - 1) * (_numOfWorkSheets - 1);
        }

        protected abstract void WriteTsData(int sheet);

        protected void ReportMissingTranslation(string msg) => Console.WriteLine(msg);
    }
}
