/*
 * Reads command-line switches into local flags and paths. A run with an unknown switch or with no
 * action switch is rejected. Otherwise Json.NET defaults are installed and the log is opened
 * before any work starts. Excel creation, TS creation and Excel export each run when requested, in
 * that order. After them, at most one of four steps runs, in this priority: remove translations
 * for changed English text, merge, generate a missing-translations file, set version. Progress is
 * shown in console colours, and a finally block restores the colour. The returned int becomes the
 * process exit code.
 */
using System;
using Cyclone.Business.Configurations.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Common
{
    internal static class Program
    {
        // --------------------------------------
        // Main is the program's entry point
        // --------------------------------------
        [STAThread]
        private static int Main(string[] args)
        {
            // Stays 0 unless one of the last four operations returns false. The usage path returns
            // -1 directly and does not set this.
            int exitCode = 0;
            // With no arguments at all, nothing is parsed, no usage is printed and Main returns 0.
            if (args.Length > 0)
            {
                // Parse command line parameters
                bool doCreateExcelFiles = false;
                bool doCreateTsFiles = false;
                bool doExportExcelFiles = false;
                // This default is used only when export_excel_file_to_txt: is absent. A value
                // taken from the command line is always lower case, because it is cut from the
                // lowercased argument.
                string exportLanguage = "All";
                string excelOutputDir = null;
                string tsOutputDir = null;
                string db = null;
                // Passed to most operations, but not to SetVersion. The usage text lists "all" and
                // the single creators alerts, generals, parameters, counters, wizards and
                // monitors.
                string creatorName = "all";
                bool logMissingTranslations = false;
                bool createDoneFileForTs = false;
                bool setProtection = false;
                // Set by any argument that matches no branch. One unknown argument forces the
                // usage text and -1, even when valid action switches were given alongside it.
                bool isBadParameters = false;
                bool updateWizardNamesInExcelFiles = false;
                string maintenanceSequencesFilesDir = null;
                string wizDefinitionsFileDir = null;
                bool removeChangedEnglishTranslations = false;
                string currentExcelFile = null;
                string translatedExcelFile = null;
                string translatedEnglishExcelFile = null;
                bool mergeTranslationExcelFiles = false;
                string language = null;
                bool generateExcelFileWithMissingTranslations = false;
                string previousExcelFile = null;
                bool setVersion = false;
                string versionTxtFile = null;
                string logFile = null;

                // Each value is cut from the lowercased argument, so paths, languages and creator
                // names reach the operations in lower case. For example, "DB:C:\Data\P.sqlite"
                // stores "c:\data\p.sqlite".
                foreach (string arg in args)
                {
                    // The first matching branch wins. Switches tested with Contains match anywhere
                    // in the argument, while those tested with IndexOf == 0 must start with the
                    // key. So "db:c:\create_ts_files\p.sqlite" is taken by the create_ts_files
                    // branch, because that branch is checked before db:.
                    if (arg.ToLower().Contains("create_excel_files"))
                    {
                        // Create excel files
                        doCreateExcelFiles = true;
                    }
                    else if (arg.ToLower().IndexOf("excel_output_dir:", StringComparison.Ordinal) == 0)
                    {
                        // Specify excel output directory overriding default output directory
                        excelOutputDir = arg.ToLower().Replace("excel_output_dir:", "");
                    }
                    else if (arg.ToLower().Contains("create_ts_files"))
                    {
                        // Create ts files
                        doCreateTsFiles = true;
                    }
                    else if (arg.ToLower().IndexOf("ts_output_dir:", StringComparison.Ordinal) == 0)
                    {
                        // Specify ts output directory overriding default output directory
                        tsOutputDir = arg.ToLower().Replace("ts_output_dir:", "");
                    }
                    else if (arg.ToLower().IndexOf("db:", StringComparison.Ordinal) == 0)
                    {
                        // Specify database directory and name
                        db = arg.ToLower().Replace("db:", "");
                    }
                    else if (arg.ToLower().IndexOf("creator_name:", StringComparison.Ordinal) == 0)
                    {
                        // Specify creator directory and name
                        creatorName = arg.ToLower().Replace("creator_name:", "");
                    }
                    else if (arg.ToLower().Contains("log_missing_translations"))
                    {
                        // Report missing translations for ts files
                        logMissingTranslations = true;
                    }
                    else if (arg.ToLower().Contains("create_done_file_for_ts"))
                    {
                        // Create done file for ts files
                        createDoneFileForTs = true;
                    }
                    else if (arg.ToLower().Contains("set_protection"))
                    {
                        // Set protection passwords for database and translations craators files
                        setProtection = true;
                    }
                    else if (arg.ToLower().IndexOf("export_excel_file_to_txt:", StringComparison.Ordinal) == 0)
                    {
                        // Output excel files
                        doExportExcelFiles = true;
                        // Replace removes every occurrence of the key, not only the leading one.
                        // "export_excel_file_to_txt:Korean" gives "korean".
                        exportLanguage = arg.ToLower().Replace("export_excel_file_to_txt:", "");
                    }
                    else if (arg.ToLower().Contains("update_wizard_names_in_excel_files"))
                    {
                        // Update wizard names with recipe name
                        updateWizardNamesInExcelFiles = true;
                    }
                    else if (arg.ToLower().IndexOf("maintenance_sequences_files_dir:", StringComparison.Ordinal) == 0)
                    {
                        // Specify maintenance sequences json files directory
                        maintenanceSequencesFilesDir = arg.ToLower().Replace("maintenance_sequences_files_dir:", "");
                    }
                    else if (arg.ToLower().IndexOf("wiz_definitions_file_dir:", StringComparison.Ordinal) == 0)
                    {
                        // Specify wizDefinitions json file directory
                        wizDefinitionsFileDir = arg.ToLower().Replace("wiz_definitions_file_dir:", "");
                    }
                    else if (arg.ToLower().Contains("remove_translations_for_changed_english"))
                    {
                        // Remove translations whose English text changed
                        removeChangedEnglishTranslations = true;
                    }
                    else if (arg.ToLower().Contains("translated_english_excel_file"))
                    {
                        // Matched with Contains and checked before translated_excel_file:. The
                        // value is whatever remains after "translated_english_excel_file:" is
                        // removed.
                        translatedEnglishExcelFile = arg.ToLower().Replace("translated_english_excel_file:", "");
                    }
                    else if (arg.ToLower().Contains("merge_translation_excel_files"))
                    {
                        // Selects the merge step, which uses creator_name:, use_language:,
                        // current_excel_file: and translated_excel_file:.
                        mergeTranslationExcelFiles = true;
                    }
                    else if (arg.ToLower().IndexOf("current_excel_file:", StringComparison.Ordinal) == 0)
                    {
                        // The source workbook for the remove, merge and generate operations. It
                        // stays null when not given and is passed as null.
                        currentExcelFile = arg.ToLower().Replace("current_excel_file:", "");
                    }
                    else if (arg.ToLower().IndexOf("translated_excel_file:", StringComparison.Ordinal) == 0)
                    {
                        // Read only by the merge operation.
                        translatedExcelFile = arg.ToLower().Replace("translated_excel_file:", "");
                    }
                    else if (arg.ToLower().IndexOf("use_language:", StringComparison.Ordinal) == 0)
                    {
                        // Used by merge and by generate, and also appears in generate's result
                        // messages.
                        language = arg.ToLower().Replace("use_language:", "");
                    }
                    else if (arg.ToLower().Contains("generate_excel_file_with_missing_translations"))
                    {
                        // Selects the generate step. Here excel_output_dir: names where the
                        // workbook with missing translations goes.
                        generateExcelFileWithMissingTranslations = true;
                    }
                    else if (arg.ToLower().IndexOf("previous_excel_file:", StringComparison.Ordinal) == 0)
                    {
                        // Read only by the remove-translations-for-changed-English operation,
                        // which compares it with current_excel_file:.
                        previousExcelFile = arg.ToLower().Replace("previous_excel_file:", "");
                    }
                    else if (arg.ToLower().Contains("set_version"))
                    {
                        // Selects the set-version step, which uses excel_output_dir: and
                        // version_txt_file:.
                        setVersion = true;
                    }
                    else if (arg.ToLower().IndexOf("version_txt_file:", StringComparison.Ordinal) == 0)
                    {
                        // Passed only to SetVersion.
                        versionTxtFile = arg.ToLower().Replace("version_txt_file:", "");
                    }
                    else if (arg.ToLower().IndexOf("log_file:", StringComparison.Ordinal) == 0)
                    {
                        // Handed to LogUtils.Create before any operation runs. It stays null when
                        // log_file: is absent.
                        logFile = arg.ToLower().Replace("log_file:", "");
                    }
                    else
                    {
                        // Anything not recognised, including a misspelled switch, falls here.
                        isBadParameters = true;
                    }
                }

                // Only these eight flags count as actions. Switches such as db:, set_protection or
                // log_missing_translations on their own select nothing, so "db:x" alone prints
                // usage and returns -1.
                if (isBadParameters || (!doCreateExcelFiles && !doCreateTsFiles && !doExportExcelFiles && !updateWizardNamesInExcelFiles && !removeChangedEnglishTranslations && !mergeTranslationExcelFiles && !generateExcelFileWithMissingTranslations && !setVersion))
                {
                    // Prompt usage instructions
                    Console.ForegroundColor = ConsoleColor.Red;
                    // The usage text is printed in red. The colour is reset before returning.
                    Console.WriteLine(
                        "Usage:" +
                        "\nTranslationFilesGenerator.exe " +
                        "\n\t<creator_name:\"relevant creator\"> {all|alerts|generals|parameters|counters|wizards|monitors}" +
                        "\n\t<create_excel_files> <excel_output_dir:\"path of output excel directory\">" +
                        "\n\t<create_ts_files> <ts_output_dir:\"path of output ts files directory\">" +
                        "\n\t<db:\"{full path of parameter.sqlite}\">" +
                        "\n\t<log_missing_translations>" +
                        "\n\t<create_done_file_for_ts>" +
                        "\n\t<export_excel_file_to_txt:<language default all>>" +
                        "\n\t<update_wizard_names_in_excel_files> <maintenance_sequences_files_dir:\"path of maintenance sequences json files\"> <wiz_definitions_file_dir:\"path of wizDefinitions.json file\">" +
                        "\n\t<set_protection>" +
                        "\n\t<remove_translations_for_changed_english> <creator_name:\"relevant creator\"> {alerts|generals|parameters|counters|wizards|monitors} <current_excel_file:\"full path of source excel file\"> <previous_excel_file:\"full path of previous excel file\"> [optional:<log_file:\"full path of log file\">]" +
                        "\n\t<merge_translation_excel_files> <creator_name:\"relevant creator\"> {alerts|generals|parameters|counters|wizards|monitors} <use_language:\"relevant language\"> {japanese|korean|chinesesimplified} <current_excel_file:\"full path of source excel file\"> <translated_excel_file:\"full path of translated excel file\"> [optional:<log_file:\"full path of log file\">]" +
                        "\n\t<generate_excel_file_with_missing_translations> <creator_name:\"relevant creator\"> {alerts|generals|parameters|counters|wizards|monitors} <use_language:\"relevant language\"> {japanese|korean|chinesesimplified} <current_excel_file:\"full path of source excel file\"> <excel_output_dir:\"full path of output excel file with missing translations\"> [optional:<log_file:\"full path of log file\">]" +
                        "\n\t<set_version> <excel_output_dir:\"path of output excel directory\"> <version_txt_file:\"full path of version.txt file\"> [optional:<log_file:\"full path of log file\">]");
                    Console.ResetColor();
                    // Returns before the JSON settings are installed and before LogUtils.Create is
                    // reached.
                    return -1;
                }

                // DefaultSettings is a process-wide factory. Json.NET uses it for JsonConvert
                // calls that pass no settings of their own. It is set before any operation, so
                // such calls made by the steps below see these converters.
                JsonConvert.DefaultSettings = () =>
                {
                    var settings = new JsonSerializerSettings();
                    // Enums are written as camelCase names instead of numbers, and named enum
                    // values are read back.
                    settings.Converters.Add(new StringEnumConverter { NamingStrategy = new CamelCaseNamingStrategy() });
                    settings.Converters.Add(new CycloneJsonConverter());
                    settings.Converters.Add(new WizDefinitionsJsonConverter());
                    return settings;
                };

                // Opened once, after validation and before the first operation, so the
                // LogUtils.Log calls below and in the operations come after Create.
                LogUtils.Create(logFile);

                // These three ifs are independent, so one run can create Excel files, then TS
                // files, then export, in this order. The later two steps are given the same
                // excelOutputDir as the first.
                if (doCreateExcelFiles)
                {
                    // Each step builds its own BuildTranslationFiles, so no state passes between
                    // steps through this object.
                    BuildTranslationFiles translationFiles = new BuildTranslationFiles(false);
                    Console.ForegroundColor = ConsoleColor.Cyan;
                    Console.WriteLine();
                    Console.WriteLine("Create excel files - in progress...");
                    Console.WriteLine("===================================");
                    // There is no catch. An exception from CreateExcelFiles leaves Main after the
                    // colour reset, the success line is not printed, and the later steps do not
                    // run.
                    try
                    {
                        // setProtection, updateWizardNamesInExcelFiles, db and the two JSON
                        // directories are passed only to this step.
                        translationFiles.CreateExcelFiles(creatorName, setProtection, updateWizardNamesInExcelFiles, excelOutputDir, db, maintenanceSequencesFilesDir, wizDefinitionsFileDir);
                        Console.ForegroundColor = ConsoleColor.Green;
                        Console.WriteLine("Excel files created!!!");
                    }
                    finally
                    {
                        Console.ResetColor();
                    }
                }

                if (doCreateTsFiles)
                {
                    BuildTranslationFiles translationFiles = new BuildTranslationFiles(false);
                    Console.ForegroundColor = ConsoleColor.DarkYellow;
                    Console.WriteLine();
                    Console.WriteLine("Create TS files - in progress...");
                    Console.WriteLine("===================================");
                    try
                    {
                        // createDoneFileForTs and logMissingTranslations are passed only to this
                        // step.
                        translationFiles.CreateTsFiles(creatorName, excelOutputDir, tsOutputDir, createDoneFileForTs, logMissingTranslations);
                        Console.ForegroundColor = ConsoleColor.Green;
                        Console.WriteLine("TS files created!!!");
                    }
                    finally
                    {
                        Console.ResetColor();
                    }
                }

                if (doExportExcelFiles)
                {
                    // The creator and language are given to the constructor, and ExportFiles takes
                    // no arguments. On success the colour turns green, but no success line is
                    // printed.
                    ExportExcelFiles exporter = new ExportExcelFiles(false, creatorName, excelOutputDir, exportLanguage);
                    Console.ForegroundColor = ConsoleColor.DarkYellow;
                    Console.WriteLine();
                    Console.WriteLine("Exporting Excel files - in progress...");
                    Console.WriteLine("===================================");
                    try
                    {
                        exporter.ExportFiles();
                        Console.ForegroundColor = ConsoleColor.Green;
                    }
                    finally
                    {
                        Console.ResetColor();
                    }
                }

                // Only the first set flag in this chain runs. For example,
                // merge_translation_excel_files together with set_version runs only the merge. The
                // finally resets the colour even if an operation throws.
                try
                {
                    if (removeChangedEnglishTranslations)
                    {
                        // This group reports through LogUtils rather than Console.WriteLine.
                        // Headers use the LogFile option and the result line uses LogAll.
                        BuildTranslationFiles translationFiles = new BuildTranslationFiles(true);
                        Console.ForegroundColor = ConsoleColor.Cyan;
                        LogUtils.Log(LogUtils.LogOptions.LogFile, "");
                        LogUtils.Log(LogUtils.LogOptions.LogFile, "Remove translations for changed English texts - in progress...");
                        LogUtils.Log(LogUtils.LogOptions.LogFile, "===================================");
                        // A false result is reported as failure and the process returns -1.
                        bool res = translationFiles.RemoveTranslationsForChangedEnglishInExcelFile(creatorName, currentExcelFile, previousExcelFile);
                        if (res)
                        {
                            Console.ForegroundColor = ConsoleColor.Green;
                            LogUtils.Log(LogUtils.LogOptions.LogAll, "Operation done!");
                        }
                        else
                        {
                            Console.ForegroundColor = ConsoleColor.Red;
                            LogUtils.Log(LogUtils.LogOptions.LogAll, "Operation failed!");
                            // A failure only records -1. The run still reaches the finally and
                            // returns normally.
                            exitCode = -1;
                        }
                        LogUtils.Log(LogUtils.LogOptions.LogFile, "===================================");
                    }
                    else if (mergeTranslationExcelFiles)
                    {
                        // Same pattern as the step above: header lines, one call returning bool,
                        // then a result line.
                        BuildTranslationFiles translationFiles = new BuildTranslationFiles(true);
                        Console.ForegroundColor = ConsoleColor.Cyan;
                        LogUtils.Log(LogUtils.LogOptions.LogFile, "");
                        LogUtils.Log(LogUtils.LogOptions.LogFile, "Merge excel files - in progress...");
                        LogUtils.Log(LogUtils.LogOptions.LogFile, "===================================");
                        // Any of the language or file arguments not given on the command line is
                        // passed as null.
                        bool res = translationFiles.MergeExcelFiles(creatorName, language, currentExcelFile, translatedExcelFile);
                        if (res)
                        {
                            Console.ForegroundColor = ConsoleColor.Green;
                            LogUtils.Log(LogUtils.LogOptions.LogAll, "Merge done!");
                        }
                        else
                        {
                            Console.ForegroundColor = ConsoleColor.Red;
                            LogUtils.Log(LogUtils.LogOptions.LogAll, "Merge failed!");
                            exitCode = -1;
                        }
                        LogUtils.Log(LogUtils.LogOptions.LogFile, "===================================");
                    }
                    else if (generateExcelFileWithMissingTranslations)
                    {
                        BuildTranslationFiles translationFiles = new BuildTranslationFiles(true);
                        Console.ForegroundColor = ConsoleColor.Cyan;
                        LogUtils.Log(LogUtils.LogOptions.LogFile, "");
                        LogUtils.Log(LogUtils.LogOptions.LogFile, "Generate excel file with missing translations - in progress...");
                        LogUtils.Log(LogUtils.LogOptions.LogFile, "===================================");
                        // excelOutputDir is the output location of the new workbook here, not a
                        // directory of generated files.
                        bool res = translationFiles.GenerateExcelFileWithMissingTranslations(creatorName, language, currentExcelFile, excelOutputDir);
                        if (res)
                        {
                            Console.ForegroundColor = ConsoleColor.Green;
                            LogUtils.Log(LogUtils.LogOptions.LogAll, "Excel file with missing " + language + " translations created!");
                        }
                        else
                        {
                            Console.ForegroundColor = ConsoleColor.Red;
                            // If use_language: was absent, language is null, and the concatenation
                            // renders it as empty text.
                            LogUtils.Log(LogUtils.LogOptions.LogAll, "No file created with missing " + language + " translations.");
                            exitCode = -1;
                        }
                        LogUtils.Log(LogUtils.LogOptions.LogFile, "===================================");
                    }
                    else if (setVersion)
                    {
                        BuildTranslationFiles translationFiles = new BuildTranslationFiles(true);
                        Console.ForegroundColor = ConsoleColor.Cyan;
                        LogUtils.Log(LogUtils.LogOptions.LogFile, "");
                        LogUtils.Log(LogUtils.LogOptions.LogFile, "Set version...");
                        LogUtils.Log(LogUtils.LogOptions.LogFile, "===================================");
                        // Only the output directory and the version file are used here. The
                        // creator name is not passed.
                        bool res = translationFiles.SetVersion(excelOutputDir, versionTxtFile);
                        if (res)
                        {
                            Console.ForegroundColor = ConsoleColor.Green;
                            LogUtils.Log(LogUtils.LogOptions.LogAll, "Set version done!");
                        }
                        else
                        {
                            Console.ForegroundColor = ConsoleColor.Red;
                            LogUtils.Log(LogUtils.LogOptions.LogAll, "Set version failed!");
                            exitCode = -1;
                        }
                        LogUtils.Log(LogUtils.LogOptions.LogFile, "===================================");
                    }
                }
                finally
                {
                    // Restores the console colour once for whichever of the four branches ran.
                    Console.ResetColor();
                }
            }
            // Every completed run returns 0; bad parameters and failed operations return -1.
            return exitCode;
        }
    }
}
