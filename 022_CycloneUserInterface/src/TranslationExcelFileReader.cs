/*
 * Collects (wizard name, screen name) pairs from each given Excel workbook through one Excel
 * instance started over COM interop, with alerts off while reading. Even when reading throws, the
 * finally block restores alerts, quits Excel, releases the COM object and forces a garbage
 * collection so leftover COM wrappers are finalized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Application = Microsoft.Office.Interop.Excel.Application;



namespace Cyclone.UserInterface
{
    public partial class TranslationExcelFileReader
    {
        private string[] _excelFilesFullPaths;

        public TranslationExcelFileReader(string[] excelFilesFullPaths)
        {
            _excelFilesFullPaths = excelFilesFullPaths;
        }

        public IList<(string wizardName, string screenName)> GetAllScreenNames()
        {
            List<(string, string)> screenNames = new List<(string, string)>();
            // setup the Excel book and start excel application
            var excelInstance = new Application();
            excelInstance.DisplayAlerts = false;
            try
            {
                foreach (var path in _excelFilesFullPaths)
                {
                    GetScreenNamesFromExcelFile(excelInstance, path, ref screenNames);
                }
            }
            finally
            {
                excelInstance.DisplayAlerts = true; //Restore Alerts
                excelInstance.Quit();
                Marshal.ReleaseComObject(excelInstance);
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            return screenNames;
        }
    }
}
