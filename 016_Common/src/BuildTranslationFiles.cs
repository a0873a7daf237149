/*
 * Drives Excel through COM automation to handle six categories of translation workbooks: alerts,
 * general strings, parameters, counters, wizards and monitors. The work covers creating the
 * workbooks, turning them into TS files, removing translations whose English text changed, merging
 * translated workbooks, writing a workbook of missing translations, and stamping a version into
 * each workbook. Every public operation starts its own Excel instance, hands it to per-category
 * worker objects, and in a finally block drops the workers, quits Excel, releases the COM object
 * and forces a garbage collection. Workers report progress through UpdateProgress events that feed
 * per-category counters. Those counters are read back as percentages, and a non-null worker field
 * marks that category as running.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Common.Business.DB.Providers;
using Microsoft.Office.Interop.Excel;

namespace Common
{
    /// <summary>
    /// Holds an output folder and optional JSON paths across calls, so one instance can be reused.
    /// Several public methods overwrite _folderName, and later calls that take no folder argument
    /// still see the last value.
    /// </summary>
    class BuildTranslationFiles
    {
        /// <summary>
        /// Fixed at construction. Every worker receives this value, and it also gates the console
        /// lines written by this class.
        /// </summary>
        private readonly bool _showMessages;
        /// <summary>
        /// Captured from CreateExcelFiles and forwarded to each worker's CreateExcelFile. It keeps
        /// its last value until CreateExcelFiles runs again.
        /// </summary>
        private bool _setProtectionOnly;
        /// <summary>
        /// Read only by BuildWizardNamesForExcelFiles. CreateExcelFiles sets it only when given a
        /// non-null argument, so it may still be null, or left over from an earlier call.
        /// </summary>
        private String _maintenanceSequencesJsonFilesPath;
        /// <summary>
        /// Follows the same rule as the sequences path: it is set only when CreateExcelFiles
        /// receives a non-null value, and only the wizard names builder uses it.
        /// </summary>
        private String _wizDefinitionsJsonFilePath;

        /// <summary>
        /// Default folder for workers that get no explicit directory. CreateExcelFiles,
        /// CreateTsFiles, GenerateExcelFileWithMissingTranslations and SetVersion replace it when
        /// given a non-null directory. RemoveTranslationsForChangedEnglishInExcelFile and
        /// MergeExcelFiles only read it.
        /// </summary>
        private String _folderName = @"c:\Backup";
        /// <summary>
        /// Non-null only while an alerts workbook is being created or versioned.
        /// IsAlertsToExcelInProgress and the alerts percentage both depend on this.
        /// </summary>
        private AlertsToExcel _alertsToExcel;
        /// <summary>
        /// Sum of the increments reported by the alerts worker in the current run. It is reset to
        /// zero before each run.
        /// </summary>
        private int _progressAlertsCounter;
        private GuiStringsToExcel _generalStringsToExcel;
        private int _progressGeneralStringsCounter;

        private ParametersCountersToExcel _parametersToExcel;
        private int _progressParametersCounter;
        /// <summary>
        /// Starts at 1 and is replaced with the worker's GetTotalProgress before CreateExcelFile
        /// runs. The parameter percentage divides by this cached value instead of asking the worker
        /// on each poll.
        /// </summary>
        private int _totalParametersProgressCounter = 1;

        private ParametersCountersToExcel _countersToExcel;
        private int _progressCountersCounter;
        /// <summary>
        /// Works the same way as the parameters total. CreateCountersExcel fills it from the
        /// counters worker before generation starts.
        /// </summary>
        private int _totalCountersProgressCounter = 1;

        private GuiStringsToExcel _wizardStringsToExcel;
        private int _progressWizardStringsCounter;
        private GuiStringsToExcel _monitorsStringsToExcel;
        private int _progressMonitorsStringsCounter;
        /// <summary>
        /// Set only while BuildWizardNamesForExcelFiles builds the name list. The finally block of
        /// CreateExcelFiles clears it, and IsWizardNamesBuilderInProgress reads it.
        /// </summary>
        private WizardNamesBuilder _wizardNamesBuilder;

        /// <summary>
        /// Workers and counters for the TS direction mirror the Excel ones. Each worker field is
        /// non-null only during CreateTsFiles.
        /// </summary>
        private AlertsToTsFile _alertsToTsFile;
        private int _progressAlertsToTsCounter;
        private GuiStringsToTsFile _generalStringsToTsFile;
        private int _progressGeneralStringsToTsCounter;

        private ParametersCountersToTsFile _parametersToTsFile;
        private int _progressParametersToTsCounter;
        private ParametersCountersToTsFile _countersToTsFile;
        private int _progressCountersToTsCounter;
        private GuiStringsToTsFile _wizardStringsToTsFile;
        private int _progressWizardStringsToTsCounter;
        private GuiStringsToTsFile _monitorsStringsToTsFile;
        private int _progressMonitorsStringsToTsCounter;

        /// <summary>
        /// Only the message flag is fixed here. Folders, paths and protection mode arrive with each
        /// operation.
        /// </summary>
        public BuildTranslationFiles(bool showMessages)
        {
            _showMessages = showMessages;
        }

        /// <summary>
        /// creatorName selects one category, or "all" to run the six in a fixed order: alerts,
        /// generals, parameters, counters, wizards, monitors. Any other value creates nothing, but
        /// Excel is still started and shut down. Optional arguments replace the stored folder and
        /// JSON paths only when non-null. The SQLite path is passed straight to the parameters and
        /// counters workers, even when it is null.
        /// </summary>
        public void CreateExcelFiles(String creatorName, bool setProtectionOnly, bool updateWizardNamesInExcelFiles,
            String excelOutputDir = null, String parameterSqliteFilePath = null,
            String maintenanceSequencesJsonFilesPath = null, String wizDefinitionsJsonFilePath = null)
        {           
            // Writes a text line to the console when messages are enabled. No message pumping
            // happens in this class.
            if (_showMessages) Console.WriteLine(@"Doing Events - System.Windows.Forms.Application.DoEvents()");

            // Stored before any worker runs, because every Create...Excel helper reads the field
            // rather than taking it as an argument.
            _setProtectionOnly = setProtectionOnly;
            if (excelOutputDir != null)
                _folderName = excelOutputDir;
            if (maintenanceSequencesJsonFilesPath != null)
                _maintenanceSequencesJsonFilesPath = maintenanceSequencesJsonFilesPath;
            if (wizDefinitionsJsonFilePath != null)
                _wizDefinitionsJsonFilePath = wizDefinitionsJsonFilePath;

            // A single Excel instance is shared by every category in this call. Left-to-right
            // sheet direction is set for new sheets. Alerts are turned off so that Excel prompts,
            // such as overwrite confirmations, do not stop the automation.
            Application xlApp = new Microsoft.Office.Interop.Excel.Application();
            xlApp.DefaultSheetDirection = (int)Constants.xlLTR;
            xlApp.DisplayAlerts = false;

            try
            {
                // Stays null unless wizard names were requested. The null-conditional calls below
                // then pass null lists to the general and wizard workers instead of empty ones.
                IList<(string wizardName, string wizardSourceFileName, WizardNamesBuilder.GuiStringsTypesEnum, string excelFileName)> wizardNames = null;
                if (updateWizardNamesInExcelFiles)
                {
                    // Runs before any category, so both the general and wizard workers can take
                    // their subsets from the same list.
                    wizardNames = BuildWizardNamesForExcelFiles();
                }

                if (creatorName == "alerts" || creatorName=="all")
                {
                    CreateAlertsExcel(_folderName, xlApp);
                }

                if (creatorName == "generals" || creatorName == "all")
                {
                    const String creator = "General";
                    var folderName = _folderName;
                    var xlApp1 = xlApp;
                    // Keeps only tuples whose third, unnamed element is GuiGeneralStrings, reached
                    // as Item3, and drops that element. For example, ("A", "a.json",
                    // GuiGeneralStrings, "x.xlsx") becomes ("A", "a.json", "x.xlsx"), while a
                    // GuiWizardsStrings tuple goes only to the wizards list.
                    var list = wizardNames?.Where(i =>
                            i.Item3 == WizardNamesBuilder.GuiStringsTypesEnum.GuiGeneralStrings)
                        .Select(i => (i.wizardName, i.wizardSourceFileName, i.excelFileName)).ToList();
                    CreateGeneralStringsExcel(creator, folderName, xlApp1, list);
                }

                if (creatorName == "parameters" || creatorName=="all")
                {
                    // Parameters and counters build separate workers from the same SQLite path.
                    // Each reads its own total before generating.
                    CreateParametersExcel(_folderName, parameterSqliteFilePath, xlApp);
                }

                if (creatorName == "counters" || creatorName == "all")
                {
                    CreateCountersExcel(_folderName, parameterSqliteFilePath, xlApp);
                }

                if (creatorName == "wizards" || creatorName == "all")
                {
                    const String creator = "Wizards";
                    var folderName = _folderName;
                    var xlApp1 = xlApp;
                    // The same filter as for the general strings, but selecting GuiWizardsStrings
                    // entries for the wizards workbook.
                    var list = wizardNames?.Where(i =>
                            i.Item3 == WizardNamesBuilder.GuiStringsTypesEnum.GuiWizardsStrings)
                        .Select(i => (i.wizardName, i.wizardSourceFileName, i.excelFileName)).ToList();
                    CreateWizardStringsExcel(creator, folderName, xlApp1, list);
                }
                
                if (creatorName=="monitors" || creatorName == "all")
                {
                    const String creator = "Monitors";
                    var folderName = _folderName;
                    var xlApp1 = xlApp;
                    // Monitors never take wizard names. Their helper passes null and false to the
                    // worker.
                    CreateMonitorsStringsExcel(creator, folderName, xlApp1);
                }

                if (_showMessages) Console.WriteLine(@"Doing Events - System.Windows.Forms.Application.DoEvents()");
            }
            finally
            {
                // Worker fields are cleared first, so every In-progress property reads false after
                // the call, even when a worker threw. Percentages then fall back to 0.
                _alertsToExcel = null;
                _generalStringsToExcel = null;
                _parametersToExcel = null;
                _countersToExcel = null;
                _wizardStringsToExcel = null;
                _monitorsStringsToExcel = null;
                _wizardNamesBuilder = null;
                // Alerts are restored before quitting. ReleaseComObject then drops the runtime
                // wrapper's reference, and the forced collection with pending finalizers lets any
                // remaining COM wrappers release Excel so its process can exit.
                xlApp.DisplayAlerts = true;
                xlApp.Quit();
                Marshal.ReleaseComObject(xlApp);
                xlApp = null;
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        /// <summary>
        /// The field is assigned before the event is subscribed, so progress polled during
        /// generation sees a live worker. The counter is reset so a repeated run starts from zero
        /// instead of adding to the previous total.
        /// </summary>
        private void CreateAlertsExcel(string excelOutputDir, Application xlApp)
        {
            _alertsToExcel = new AlertsToExcel(_showMessages, excelOutputDir);
            _progressAlertsCounter = 0;
            _alertsToExcel.UpdateProgress += OnAlertsToExcelUpdateProgress;
            _alertsToExcel.CreateExcelFile(xlApp, _setProtectionOnly);
        }

        /// <summary>
        /// Passes true, and any filtered wizard names, to the worker. Monitors are the one category
        /// that passes false.
        /// </summary>
        private void CreateGeneralStringsExcel(string creatorName, string excelOutputDir, Application xlApp,
            IList<(string name, string sourceFileName, string fileName)> wizardNames)
        {
            _generalStringsToExcel =
                new GuiStringsToExcel(_showMessages, creatorName, excelOutputDir, true, wizardNames);
            _progressGeneralStringsCounter = 0;
            _generalStringsToExcel.UpdateProgress += OnGeneralStringsToExcelUpdateProgress;
            _generalStringsToExcel.CreateExcelFile(xlApp, _setProtectionOnly);
        }

        /// <summary>
        /// The total is cached into _totalParametersProgressCounter before the run. Until this line
        /// runs it still holds 1, or the value from an earlier run.
        /// </summary>
        private void CreateParametersExcel(string excelOutputDir, string parameterSqliteFilePath, Application xlApp)
        {
            _parametersToExcel = new ParametersCountersToExcel(_showMessages, "Parameters",
                excelOutputDir, parameterSqliteFilePath);
            _totalParametersProgressCounter = _parametersToExcel.GetTotalProgress();
            _progressParametersCounter = 0;
            _parametersToExcel.UpdateProgress += OnParametersToExcelUpdateProgress;
            _parametersToExcel.CreateExcelFile(xlApp, _setProtectionOnly);
        }

        /// <summary>
        /// Same sequence as parameters: construct, cache total, reset counter, subscribe, generate.
        /// Only the "Counters" name differs.
        /// </summary>
        private void CreateCountersExcel(string excelOutputDir, string parameterSqliteFilePath, Application xlApp)
        {
            _countersToExcel = new ParametersCountersToExcel(_showMessages, "Counters",
                excelOutputDir, parameterSqliteFilePath);
            _totalCountersProgressCounter = _countersToExcel.GetTotalProgress();
            _progressCountersCounter = 0;
            _countersToExcel.UpdateProgress += OnCountersToExcelUpdateProgress;
            _countersToExcel.CreateExcelFile(xlApp, _setProtectionOnly);
        }

        /// <summary>
        /// Same as the general strings helper, with the "Wizards" name and the wizard-type subset
        /// of names.
        /// </summary>
        private void CreateWizardStringsExcel(string creatorName, string excelOutputDir, Application xlApp,
            IList<(string name, string sourceFileName, string fileName)> wizardNames)
        {
            _wizardStringsToExcel =
                new GuiStringsToExcel(_showMessages, creatorName, excelOutputDir, true, wizardNames);
            _progressWizardStringsCounter = 0;
            _wizardStringsToExcel.UpdateProgress += OnWizardStringsToExcelUpdateProgress;
            _wizardStringsToExcel.CreateExcelFile(xlApp, _setProtectionOnly);
        }

        /// <summary>
        /// Returns four-element tuples of wizard name, source file, string type and workbook file
        /// name, built from the two stored JSON paths. The builder stays in the field until the
        /// finally block of CreateExcelFiles clears it.
        /// </summary>
        private IList<(string wizardName, string wizardSourceFileName, WizardNamesBuilder.GuiStringsTypesEnum, string excelFileName)>
            BuildWizardNamesForExcelFiles()
        {
            _wizardNamesBuilder = new WizardNamesBuilder(_showMessages, _maintenanceSequencesJsonFilesPath,
                _wizDefinitionsJsonFilePath);
            return _wizardNamesBuilder.BuildWizardNames();
        }

        /// <summary>
        /// No wizard names list, and false for the flag that general and wizard workers get as
        /// true.
        /// </summary>
        private void CreateMonitorsStringsExcel(string creatorName, string excelOutputDir, Application xlApp)
        {
            _monitorsStringsToExcel = new GuiStringsToExcel(_showMessages, creatorName, excelOutputDir, false, null);
            _progressMonitorsStringsCounter = 0;
            _monitorsStringsToExcel.UpdateProgress += OnMonitorsStringsToExcelUpdateProgress;
            _monitorsStringsToExcel.CreateExcelFile(xlApp, _setProtectionOnly);
        }

        /// <summary>
        /// Uses the same category selection as CreateExcelFiles, including "all". The input and
        /// output directories go to the workers as given, even when null. A non-null tsOutputDir
        /// also replaces _folderName for later calls. Unlike the other operations, it does not set
        /// the default sheet direction.
        /// </summary>
        public void CreateTsFiles(String creatorName, String excelInputDir = null, String tsOutputDir = null,
            bool createDoneFile = false, bool logMissingTranslations = false)
        {
            if (_showMessages) Console.WriteLine(@"Doing Events - System.Windows.Forms.Application.DoEvents()");

            if (tsOutputDir != null)
                _folderName = tsOutputDir;

            // One Excel instance serves every selected category and is torn down in the finally
            // block, whatever the outcome.
            Application xlApp = new Microsoft.Office.Interop.Excel.Application();
            xlApp.DisplayAlerts = false;
            try
            {
                if (creatorName == "alerts" || creatorName == "all")
                {
                    CreateAlertsTs(logMissingTranslations, createDoneFile, excelInputDir, tsOutputDir, xlApp);
                }

                if (creatorName == "generals" || creatorName == "all")
                {
                    CreateGeneralStringsTs(logMissingTranslations, createDoneFile, excelInputDir, tsOutputDir, xlApp);
                }

                if (creatorName == "parameters" || creatorName == "all")
                {
                    CreateParametersTs(logMissingTranslations, createDoneFile, excelInputDir, tsOutputDir, xlApp);
                }

                if (creatorName == "counters" || creatorName == "all")
                {
                    CreateCountersTs(logMissingTranslations, createDoneFile, excelInputDir, tsOutputDir, xlApp);
                }

                if (creatorName == "wizards" || creatorName == "all")
                {
                    CreateWizardStringsTs(logMissingTranslations, createDoneFile, excelInputDir, tsOutputDir, xlApp);
                }
                
                if (creatorName == "monitors" || creatorName == "all")
                {
                    CreateMonitorsStringsTs(logMissingTranslations, createDoneFile, excelInputDir, tsOutputDir, xlApp);
                }

                if (_showMessages) Console.WriteLine(@"Doing Events - System.Windows.Forms.Application.DoEvents()");
            }
            finally
            {
                // Clearing the TS worker fields makes the TS In-progress properties false and the
                // TS percentages 0 once the call ends.
                _alertsToTsFile = null;
                _generalStringsToTsFile = null;
                _parametersToTsFile = null;
                _countersToTsFile = null;
                _wizardStringsToTsFile = null;
                _monitorsStringsToTsFile = null;
                xlApp.DisplayAlerts = true;
                xlApp.Quit();
                Marshal.ReleaseComObject(xlApp);
                xlApp = null;
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        /// <summary>
        /// Builds the alerts TS worker with the two logging and done-file flags and both
        /// directories. It resets the counter and subscribes before CreateTsFile, so every
        /// increment from this run is counted.
        /// </summary>
        private void CreateAlertsTs(bool logMissingTranslations, bool createDoneFile, string excelInputDir, string tsOutputDir, Application xlApp)
        {
            _alertsToTsFile = new AlertsToTsFile(_showMessages, logMissingTranslations, createDoneFile, excelInputDir,
                tsOutputDir);
            _progressAlertsToTsCounter = 0;
            _alertsToTsFile.UpdateProgress += OnAlertsToTsUpdateProgress;
            _alertsToTsFile.CreateTsFile(xlApp);
        }

        /// <summary>
        /// The general strings TS worker is named "General", the same name its Excel counterpart
        /// uses.
        /// </summary>
        private void CreateGeneralStringsTs(bool logMissingTranslations, bool createDoneFile, string excelInputDir, string tsOutputDir,
            Application xlApp)
        {
            _generalStringsToTsFile = new GuiStringsToTsFile(_showMessages, logMissingTranslations, createDoneFile,
                "General", excelInputDir, tsOutputDir);
            _progressGeneralStringsToTsCounter = 0;
            _generalStringsToTsFile.UpdateProgress += OnGeneralStringsToTsUpdateProgress;
            _generalStringsToTsFile.CreateTsFile(xlApp);
        }

        /// <summary>
        /// Parameters and counters share one worker type and differ only by the name passed in.
        /// Unlike the Excel side, no total is cached here; the getter asks the worker each time.
        /// </summary>
        private void CreateParametersTs(bool logMissingTranslations, bool createDoneFile, string excelInputDir, string tsOutputDir,
            Application xlApp)
        {
            _parametersToTsFile = new ParametersCountersToTsFile(_showMessages, logMissingTranslations, createDoneFile,
                "Parameters", excelInputDir, tsOutputDir);
            _progressParametersToTsCounter = 0;
            _parametersToTsFile.UpdateProgress += OnParametersToTsUpdateProgress;
            _parametersToTsFile.CreateTsFile(xlApp);
        }

        /// <summary>
        /// Same as the parameters TS helper, using the "Counters" name and its own field and
        /// counter.
        /// </summary>
        private void CreateCountersTs(bool logMissingTranslations, bool createDoneFile, string excelInputDir, string tsOutputDir,
            Application xlApp)
        {
            _countersToTsFile = new ParametersCountersToTsFile(_showMessages, logMissingTranslations, createDoneFile,
                "Counters", excelInputDir, tsOutputDir);
            _progressCountersToTsCounter = 0;
            _countersToTsFile.UpdateProgress += OnCountersToTsUpdateProgress;
            _countersToTsFile.CreateTsFile(xlApp);
        }

        /// <summary>
        /// Uses the "Wizards" name. No wizard name list is involved on the TS side.
        /// </summary>
        private void CreateWizardStringsTs(bool logMissingTranslations, bool createDoneFile, string excelInputDir, string tsOutputDir,
            Application xlApp)
        {
            _wizardStringsToTsFile = new GuiStringsToTsFile(_showMessages, logMissingTranslations, createDoneFile,
                "Wizards", excelInputDir, tsOutputDir);
            _progressWizardStringsToTsCounter = 0;
            _wizardStringsToTsFile.UpdateProgress += OnWizardStringsToTsUpdateProgress;
            _wizardStringsToTsFile.CreateTsFile(xlApp);
        }

        /// <summary>
        /// The monitors TS worker receives the same arguments as the other GUI string categories,
        /// with no extra flag.
        /// </summary>
        private void CreateMonitorsStringsTs(bool logMissingTranslations, bool createDoneFile, string excelInputDir, string tsOutputDir,
            Application xlApp)
        {
            _monitorsStringsToTsFile = new GuiStringsToTsFile(_showMessages, logMissingTranslations, createDoneFile,
                "Monitors", excelInputDir, tsOutputDir);
            _progressMonitorsStringsToTsCounter = 0;
            _monitorsStringsToTsFile.UpdateProgress += OnMonitorsStringsToTsUpdateProgress;
            _monitorsStringsToTsFile.CreateTsFile(xlApp);
        }

        /// <summary>
        /// Each handler only adds the reported increment to its category counter. The matching
        /// Get...Progress method turns the counter into a percentage.
        /// </summary>
        private void OnAlertsToExcelUpdateProgress(int progressIncrement)
        {
            _progressAlertsCounter += progressIncrement;
            if (_showMessages) Console.WriteLine(@"Doing Events - System.Windows.Forms.Application.DoEvents()");
        }

        /// <summary>
        /// Same pattern, for the general strings workbook.
        /// </summary>
        private void OnGeneralStringsToExcelUpdateProgress(int progressIncrement)
        {
            _progressGeneralStringsCounter += progressIncrement;
            if (_showMessages) Console.WriteLine(@"Doing Events - System.Windows.Forms.Application.DoEvents()");
        }

        /// <summary>
        /// Adds to the counter that GetParametersToExcelProgress divides by the cached total.
        /// </summary>
        private void OnParametersToExcelUpdateProgress(int progressIncrement)
        {
            _progressParametersCounter += progressIncrement;
            if (_showMessages) Console.WriteLine(@"Doing Events - System.Windows.Forms.Application.DoEvents()");
        }

        /// <summary>
        /// Adds to the counter that GetCountersToExcelProgress divides by the cached total.
        /// </summary>
        private void OnCountersToExcelUpdateProgress(int progressIncrement)
        {
            _progressCountersCounter += progressIncrement;
            if (_showMessages) Console.WriteLine(@"Doing Events - System.Windows.Forms.Application.DoEvents()");
        }

        /// <summary>
        /// Same pattern, for the wizard strings workbook.
        /// </summary>
        private void OnWizardStringsToExcelUpdateProgress(int progressIncrement)
        {
            _progressWizardStringsCounter += progressIncrement;
            if (_showMessages) Console.WriteLine(@"Doing Events - System.Windows.Forms.Application.DoEvents()");
        }

        /// <summary>
        /// Same pattern, for the monitors workbook.
        /// </summary>
        private void OnMonitorsStringsToExcelUpdateProgress(int progressIncrement)
        {
            _progressMonitorsStringsCounter += progressIncrement;
            if (_showMessages) Console.WriteLine(@"Doing Events - System.Windows.Forms.Application.DoEvents()");
        }

        /// <summary>
        /// TS handlers work like the Excel ones, each feeding its own ...ToTsCounter field.
        /// </summary>
        private void OnAlertsToTsUpdateProgress(int progressIncrement)
        {
            _progressAlertsToTsCounter += progressIncrement;
            if (_showMessages) Console.WriteLine(@"Doing Events - System.Windows.Forms.Application.DoEvents()");
        }

        /// <summary>
        /// Feeds the general strings TS counter.
        /// </summary>
        private void OnGeneralStringsToTsUpdateProgress(int progressIncrement)
        {
            _progressGeneralStringsToTsCounter += progressIncrement;
            if (_showMessages) Console.WriteLine(@"Doing Events - System.Windows.Forms.Application.DoEvents()");
        }

        /// <summary>
        /// Feeds the parameters TS counter, which is divided by the worker's live total.
        /// </summary>
        private void OnParametersToTsUpdateProgress(int progressIncrement)
        {
            _progressParametersToTsCounter += progressIncrement;
            if (_showMessages) Console.WriteLine(@"Doing Events - System.Windows.Forms.Application.DoEvents()");
        }

        /// <summary>
        /// Feeds the counters TS counter.
        /// </summary>
        private void OnCountersToTsUpdateProgress(int progressIncrement)
        {
            _progressCountersToTsCounter += progressIncrement;
            if (_showMessages) Console.WriteLine(@"Doing Events - System.Windows.Forms.Application.DoEvents()");
        }

        /// <summary>
        /// Feeds the wizard strings TS counter.
        /// </summary>
        private void OnWizardStringsToTsUpdateProgress(int progressIncrement)
        {
            _progressWizardStringsToTsCounter += progressIncrement;
            if (_showMessages) Console.WriteLine(@"Doing Events - System.Windows.Forms.Application.DoEvents()");
        }

        /// <summary>
        /// Feeds the monitors TS counter.
        /// </summary>
        private void OnMonitorsStringsToTsUpdateProgress(int progressIncrement)
        {
            _progressMonitorsStringsToTsCounter += progressIncrement;
            if (_showMessages) Console.WriteLine(@"Doing Events - System.Windows.Forms.Application.DoEvents()");
        }

        /// <summary>
        /// True from worker creation until the finally block of the running operation. SetVersion
        /// also assigns the Excel worker fields, so these properties read true during a version
        /// stamp as well.
        /// </summary>
        public bool IsAlertsToExcelInProgress => _alertsToExcel != null;

        public bool IsGeneralStringsToExcelInProgress => _generalStringsToExcel != null;

        public bool IsParametersToExcelInProgress => _parametersToExcel != null;

        public bool IsCountersToExcelInProgress => _countersToExcel != null;

        public bool IsWizardStringsToExcelInProgress => _wizardStringsToExcel != null;

        public bool IsMonitorsStringsToExcelInProgress => _monitorsStringsToExcel != null;

        public bool IsAlertsToTsInProgress => _alertsToTsFile != null;

        public bool IsGeneralStringsToTsInProgress => _generalStringsToTsFile != null;

        public bool IsParametersToTsInProgress => _parametersToTsFile != null;

        public bool IsCountersToTsInProgress => _countersToTsFile != null;

        public bool IsWizardStringsToTsInProgress => _wizardStringsToTsFile != null;

        public bool IsMonitorsStringsToTsInProgress => _monitorsStringsToTsFile != null;

        /// <summary>
        /// True only while CreateExcelFiles builds wizard names, which happens only when
        /// updateWizardNamesInExcelFiles was true.
        /// </summary>
        public bool IsWizardNamesBuilderInProgress => _wizardNamesBuilder != null;

        /// <summary>
        /// Converts to float before dividing, so integer division does not truncate to zero. For
        /// example, 25 of 200 gives 25f / 200 * 100 = 12.5. Returns 0 when no alerts worker is
        /// active.
        /// </summary>
        public float GetAlertsToExcelProgress()
        {
            return IsAlertsToExcelInProgress ? (float)_progressAlertsCounter / _alertsToExcel.GetTotalProgress() * 100 : 0;
        }

        public float GetGeneralStringsToExcelProgress()
        {
            return IsGeneralStringsToExcelInProgress ? (float)_progressGeneralStringsCounter / _generalStringsToExcel.GetTotalProgress() * 100 : 0;
        }

        /// <summary>
        /// Divides by the cached total instead of the worker's. With 30 increments and a total of
        /// 120, it returns 30 / 120 * 100 = 25.
        /// </summary>
        public float GetParametersToExcelProgress()
        {
            return IsParametersToExcelInProgress ? (float)_progressParametersCounter / _totalParametersProgressCounter * 100 : 0;
        }

        /// <summary>
        /// Same formula as parameters, using the counters worker's cached total.
        /// </summary>
        public float GetCountersToExcelProgress()
        {
            return IsCountersToExcelInProgress ? (float)_progressCountersCounter / _totalCountersProgressCounter * 100 : 0;
        }

        /// <summary>
        /// Asks the wizard strings worker for its total on each call.
        /// </summary>
        public float GetWizardStringsToExcelProgress()
        {
            return IsWizardStringsToExcelInProgress ? (float)_progressWizardStringsCounter / _wizardStringsToExcel.GetTotalProgress() * 100 : 0;
        }

        /// <summary>
        /// Asks the monitors worker for its total on each call.
        /// </summary>
        public float GetMonitorsStringsToExcelProgress()
        {
            return IsMonitorsStringsToExcelInProgress ? (float)_progressMonitorsStringsCounter / _monitorsStringsToExcel.GetTotalProgress() * 100 : 0;
        }


        /// <summary>
        /// TS percentages divide by each worker's live GetTotalProgress and return 0 when the
        /// worker field is null.
        /// </summary>
        public float GetAlertsToTsFilesProgress()
        {
            return IsAlertsToTsInProgress ? (float)_progressAlertsToTsCounter / _alertsToTsFile.GetTotalProgress() * 100 : 0;
        }

        /// <summary>
        /// Same formula, for the general strings TS worker.
        /// </summary>
        public float GetGeneralStringsToTsFilesProgress()
        {
            return IsGeneralStringsToTsInProgress ? (float)_progressGeneralStringsToTsCounter / _generalStringsToTsFile.GetTotalProgress() * 100 : 0;
        }

        /// <summary>
        /// Same formula, for the parameters TS worker.
        /// </summary>
        public float GetParametersToTsFilesProgress()
        {
            return IsParametersToTsInProgress ? (float)_progressParametersToTsCounter / _parametersToTsFile.GetTotalProgress() * 100 : 0;
        }

        /// <summary>
        /// Same formula, for the counters TS worker.
        /// </summary>
        public float GetCountersToTsFilesProgress()
        {
            return IsCountersToTsInProgress ? (float)_progressCountersToTsCounter / _countersToTsFile.GetTotalProgress() * 100 : 0;
        }

        /// <summary>
        /// Same formula, for the wizard strings TS worker.
        /// </summary>
        public float GetWizardStringsToTsFilesProgress()
        {
            return IsWizardStringsToTsInProgress ? (float)_progressWizardStringsToTsCounter / _wizardStringsToTsFile.GetTotalProgress() * 100 : 0;
        }

        /// <summary>
        /// Same formula, for the monitors TS worker.
        /// </summary>
        public float GetMonitorsStringsToTsFilesProgress()
        {
            return IsMonitorsStringsToTsInProgress ? (float)_progressMonitorsStringsToTsCounter / _monitorsStringsToTsFile.GetTotalProgress() * 100 : 0;
        }

        /// <summary>
        /// Accepts one named category; "all" is not a case here. Both files must exist, and if
        /// either is missing the method logs to the console and returns false before Excel starts.
        /// The worker is built from the current _folderName, with no wizard names and no SQLite
        /// path. The worker's own result is returned.
        /// </summary>
        public bool RemoveTranslationsForChangedEnglishInExcelFile(string creatorName, string currentExcelFile, string prevExcelFile)
        {
            if (!File.Exists(currentExcelFile))
            {
                LogUtils.Log(LogUtils.LogOptions.Console, @"Error: Current file " + currentExcelFile + @" doesn't exist.");
                return false;
            }

            if (!File.Exists(prevExcelFile))
            {
                LogUtils.Log(LogUtils.LogOptions.Console, @"Error: previous file with old English translations " + prevExcelFile + @" doesn't exist.");
                return false;
            }

            // Workers in this method are locals, not fields, so the In-progress properties and
            // percentages are unaffected while it runs.
            Application xlApp = new Microsoft.Office.Interop.Excel.Application();
            xlApp.DefaultSheetDirection = (int)Constants.xlLTR;
            xlApp.DisplayAlerts = false;
            AlertsToExcel alertsToExcel = null;
            GuiStringsToExcel generalToExcel = null;
            GuiStringsToExcel wizardsToExcel = null;
            GuiStringsToExcel monitorsToExcel = null;
            ParametersCountersToExcel countersToExcel = null;
            ParametersCountersToExcel parametersToExcel = null;
            // Stays false when creatorName matches no case. Excel is still started and shut down
            // in that case.
            var res = false;

            try
            {
                // Each case builds the worker type and name used by the creation path. Monitors
                // again get false instead of true.
                switch (creatorName)
                {
                    case "alerts":
                        alertsToExcel = new AlertsToExcel(_showMessages, _folderName);
                        res = alertsToExcel.RemoveTranslationsForChangedEnglishInExcelFile(xlApp, currentExcelFile, prevExcelFile);
                        break;
                    case "generals":
                        generalToExcel = new GuiStringsToExcel(_showMessages, "General", _folderName, true, null);
                        res = generalToExcel.RemoveTranslationsForChangedEnglishInExcelFile(xlApp, currentExcelFile, prevExcelFile);
                        break;
                    case "parameters":
                        parametersToExcel = new ParametersCountersToExcel(_showMessages, "Parameters", _folderName, null);
                        res = parametersToExcel.RemoveTranslationsForChangedEnglishInExcelFile(xlApp, currentExcelFile, prevExcelFile);
                        break;
                    case "counters":
                        countersToExcel = new ParametersCountersToExcel(_showMessages, "Counters", _folderName, null);
                        res = countersToExcel.RemoveTranslationsForChangedEnglishInExcelFile(xlApp, currentExcelFile, prevExcelFile);
                        break;
                    case "wizards":
                        wizardsToExcel = new GuiStringsToExcel(_showMessages, "Wizards", _folderName, true, null);
                        res = wizardsToExcel.RemoveTranslationsForChangedEnglishInExcelFile(xlApp, currentExcelFile, prevExcelFile);
                        break;
                    case "monitors":
                        monitorsToExcel = new GuiStringsToExcel(_showMessages, "Monitors", _folderName, false, null);
                        res = monitorsToExcel.RemoveTranslationsForChangedEnglishInExcelFile(xlApp, currentExcelFile, prevExcelFile);
                        break;
                }
            }
            finally
            {
                // Setting the locals to null before collection leaves the workers unreferenced, so
                // the forced collection can finalize their COM wrappers too.
                alertsToExcel = null;
                generalToExcel = null;
                parametersToExcel = null;
                countersToExcel = null;
                wizardsToExcel = null;
                monitorsToExcel = null;
                xlApp.DisplayAlerts = true;
                xlApp.Quit();
                Marshal.ReleaseComObject(xlApp);
                xlApp = null;
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }

            return res;
        }

        /// <summary>
        /// Checks that both files exist first, returning false with a console log otherwise. It
        /// then builds a local worker for the named category and has it merge the neededLanguage
        /// translations from the translated workbook into the current one. Only single category
        /// names are handled. Unknown names return false.
        /// </summary>
        public bool MergeExcelFiles(string creatorName, string neededLanguage, string currentExcelFile, string translatedExcelFile)
        {
            if (!File.Exists(currentExcelFile))
            {
                LogUtils.Log(LogUtils.LogOptions.Console, @"Error: Original file " + currentExcelFile + @" doesn't exist.");
                return false;
            }

            if (!File.Exists(translatedExcelFile))
            {
                LogUtils.Log(LogUtils.LogOptions.Console, @"Error: file with new translations " + translatedExcelFile + @" doesn't exist.");
                return false;
            }

            // A separate Excel instance is started for this single merge and released in the
            // finally block.
            Application xlApp = new Microsoft.Office.Interop.Excel.Application();
            xlApp.DefaultSheetDirection = (int)Constants.xlLTR;
            xlApp.DisplayAlerts = false;
            AlertsToExcel alertsToExcel = null;
            GuiStringsToExcel generalToExcel = null;
            GuiStringsToExcel wizardsToExcel = null;
            GuiStringsToExcel monitorsToExcel = null;
            ParametersCountersToExcel countersToExcel = null;
            ParametersCountersToExcel parametersToExcel = null;
            var res = false;

            try
            {
                // The workers are the same as in the removal path. Only the method called and the
                // extra language argument differ.
                switch (creatorName)
                {
                    case "alerts":
                        alertsToExcel = new AlertsToExcel(_showMessages, _folderName);
                        res = alertsToExcel.MergeTranslationsToExcelFile(xlApp, neededLanguage, currentExcelFile, translatedExcelFile);
                        break;
                    case "generals":
                        generalToExcel = new GuiStringsToExcel(_showMessages, "General", _folderName, true, null);
                        res = generalToExcel.MergeTranslationsToExcelFile(xlApp, neededLanguage, currentExcelFile, translatedExcelFile);
                        break;
                    case "parameters":
                        parametersToExcel = new ParametersCountersToExcel(_showMessages, "Parameters", _folderName, null);
                        res = parametersToExcel.MergeTranslationsToExcelFile(xlApp, neededLanguage, currentExcelFile, translatedExcelFile);
                        break;
                    case "counters":
                        countersToExcel = new ParametersCountersToExcel(_showMessages, "Counters", _folderName, null);
                        res = countersToExcel.MergeTranslationsToExcelFile(xlApp, neededLanguage, currentExcelFile, translatedExcelFile);
                        break;
                    case "wizards":
                        wizardsToExcel = new GuiStringsToExcel(_showMessages, "Wizards", _folderName, true, null);
                        res = wizardsToExcel.MergeTranslationsToExcelFile(xlApp, neededLanguage, currentExcelFile, translatedExcelFile);
                        break;
                    case "monitors":
                        monitorsToExcel = new GuiStringsToExcel(_showMessages, "Monitors", _folderName, false, null);
                        res = monitorsToExcel.MergeTranslationsToExcelFile(xlApp, neededLanguage, currentExcelFile, translatedExcelFile);
                        break;
                }
            }
            finally
            {
                // Excel is torn down the same way as in the other operations.
                alertsToExcel = null;
                generalToExcel = null;
                countersToExcel = null;
                parametersToExcel = null;
                wizardsToExcel = null;
                monitorsToExcel = null;
                xlApp.DisplayAlerts = true;
                xlApp.Quit();
                Marshal.ReleaseComObject(xlApp);
                xlApp = null;
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            return res;

        }

        /// <summary>
        /// Asks the category worker to write a workbook listing neededLanguage translations missing
        /// from currentExcelFile. The worker is given _folderName, which this method may replace
        /// first.
        /// </summary>
        public bool GenerateExcelFileWithMissingTranslations(string creatorName, string neededLanguage,
            string currentExcelFile, string excelOutputDir)
        {
            // Replaced before the existence check. A call that fails on a missing file still
            // changes the folder used by later calls.
            if (excelOutputDir!=null)
                _folderName = excelOutputDir;

            // Only the input workbook is checked. The output folder is not tested here.
            if (!File.Exists(currentExcelFile))
            {
                LogUtils.Log(LogUtils.LogOptions.Console, @"Error: Current file " + currentExcelFile + @" doesn't exist.");
                return false;
            }

            Application xlApp = new Microsoft.Office.Interop.Excel.Application();
            xlApp.DefaultSheetDirection = (int)Constants.xlLTR;
            xlApp.DisplayAlerts = false;
            AlertsToExcel alertsToExcel = null;
            GuiStringsToExcel generalToExcel = null;
            GuiStringsToExcel wizardsToExcel = null;
            GuiStringsToExcel monitorsToExcel = null;
            ParametersCountersToExcel countersToExcel = null;
            ParametersCountersToExcel parametersToExcel = null;
            var res = false;

            try
            {
                // Single category names only. An unrecognised name leaves res false.
                switch (creatorName)
                {
                    case "alerts":
                        alertsToExcel = new AlertsToExcel(_showMessages, _folderName);
                        res = alertsToExcel.GenerateExcelFileWithMissingTranslations(xlApp, neededLanguage, currentExcelFile);
                        break;
                    case "generals":
                        generalToExcel = new GuiStringsToExcel(_showMessages, "General", _folderName, true, null);
                        res = generalToExcel.GenerateExcelFileWithMissingTranslations(xlApp, neededLanguage, currentExcelFile);
                        break;
                    case "parameters":
                        parametersToExcel = new ParametersCountersToExcel(_showMessages, "Parameters", _folderName, null);
                        res = parametersToExcel.GenerateExcelFileWithMissingTranslations(xlApp, neededLanguage, currentExcelFile);
                        break;
                    case "counters":
                        countersToExcel = new ParametersCountersToExcel(_showMessages, "Counters", _folderName, null);
                        res = countersToExcel.GenerateExcelFileWithMissingTranslations(xlApp, neededLanguage, currentExcelFile);
                        break;
                    case "wizards":
                        wizardsToExcel = new GuiStringsToExcel(_showMessages, "Wizards", _folderName, true, null);
                        res = wizardsToExcel.GenerateExcelFileWithMissingTranslations(xlApp, neededLanguage, currentExcelFile);
                        break;
                    case "monitors":
                        monitorsToExcel = new GuiStringsToExcel(_showMessages, "Monitors", _folderName, false, null);
                        res = monitorsToExcel.GenerateExcelFileWithMissingTranslations(xlApp, neededLanguage, currentExcelFile);
                        break;
                }
            }
            finally
            {
                // Shutdown matches the other operations: locals cleared, alerts restored, Excel
                // quit, COM object released, collection forced.
                alertsToExcel = null;
                generalToExcel = null;
                parametersToExcel = null;
                countersToExcel = null;
                wizardsToExcel = null;
                monitorsToExcel = null;
                xlApp.DisplayAlerts = true;
                xlApp.Quit();
                Marshal.ReleaseComObject(xlApp);
                xlApp = null;
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            return res;

        }

        /// <summary>
        /// Stamps the version and current time into the workbooks of all six categories in
        /// _folderName. There is no category selector here. The result is true only if every
        /// worker's SetVersion succeeds.
        /// </summary>
        public bool SetVersion(string excelOutputDir, string versionFilePath)
        {
            // Applied before the version file check, as in
            // GenerateExcelFileWithMissingTranslations, so a failed call still changes the stored
            // folder.
            if (excelOutputDir!=null)
                _folderName = excelOutputDir;

            String version = null;
            if (!File.Exists(versionFilePath))
            {
                LogUtils.Log(LogUtils.LogOptions.Console, @"Error: File " + versionFilePath + @" doesn't exist.");
                return false;
            }

            // Only the first line is used as the version. On an empty file ReadLine returns null,
            // and that null is logged and passed to every worker.
            using (StreamReader reader = File.OpenText(versionFilePath))
            {
                version = reader.ReadLine();
                LogUtils.Log(LogUtils.LogOptions.Console, @"Current version: " + version);
            }

            Application xlApp = new Microsoft.Office.Interop.Excel.Application();
            xlApp.DefaultSheetDirection = (int)Constants.xlLTR;
            xlApp.DisplayAlerts = false;

            // Local time, formatted as two-digit day, month, four-digit year and 24-hour time. All
            // six workbooks share this one value, so they carry the same stamp.
            var date = DateTime.Now.ToString(@"dd-MM-yyyy HH:mm:ss");
            LogUtils.Log(LogUtils.LogOptions.Console, @"Current date: " + date);
            var res = true;
            try
            {
                // Uses the fields instead of locals, so the Excel In-progress properties read true
                // during stamping. A failed category clears res but does not stop the later ones.
                // Only an exception does, and the finally block still runs.
                _alertsToExcel = new AlertsToExcel(_showMessages, _folderName);
                if (!_alertsToExcel.SetVersion(xlApp, version, date)) res=false;
                _generalStringsToExcel = new GuiStringsToExcel(_showMessages, "General",
                    _folderName, true, null);
                if (!_generalStringsToExcel.SetVersion(xlApp, version, date)) res = false;
                _wizardStringsToExcel = new GuiStringsToExcel(_showMessages, "Wizards",
                    _folderName, true, null);
                if (!_wizardStringsToExcel.SetVersion(xlApp, version, date)) res = false;
                _monitorsStringsToExcel = new GuiStringsToExcel(_showMessages, "Monitors",
                    _folderName, false, null);
                if (!_monitorsStringsToExcel.SetVersion(xlApp, version, date)) res = false;
                _parametersToExcel = new ParametersCountersToExcel(_showMessages, "Parameters", _folderName, null);
                if (!_parametersToExcel.SetVersion(xlApp, version, date)) res = false;
                _countersToExcel = new ParametersCountersToExcel(_showMessages, "Counters", _folderName, null);
                if (!_countersToExcel.SetVersion(xlApp, version, date)) res = false;
            }
            finally
            {
                // The wizard names builder is not used here, so only the six Excel worker fields
                // need clearing.
                _alertsToExcel = null;
                _generalStringsToExcel = null;
                _parametersToExcel = null;
                _countersToExcel = null;
                _wizardStringsToExcel = null;
                _monitorsStringsToExcel = null;
                xlApp.DisplayAlerts = true;
                xlApp.Quit();
                Marshal.ReleaseComObject(xlApp);
                xlApp = null;
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            return res;

        }
    }
}
