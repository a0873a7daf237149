/*
 * Reads application settings to prepare two shared facilities before the rest of the service is
 * built: the logger's output file and the default database file paths. Each method brackets its
 * work with the logger's start and end stamps. Each one catches every exception and logs it as
 * fatal. The database step turns failure into a false result. The logger step swallows failure and
 * reports nothing to its caller.
 */
using System;
using System.IO;
using Common.LoggerWrapper;
using Common.Shared;
using Common.Shared.Settings;
using JobManager.Logic.Interfaces;

namespace JobManager.Service
{
    public class JobManagerServiceInitializer : IJobManagerServiceInitializer
    {
        #region Fields

        private readonly IConfigurationWrapper _configurationWrapper;
        private readonly ICommonLoggerWrapper _logger;
        private readonly IDatabasesPathHelper _databasesPathHelper;

        #endregion Fields

        #region Constructor

        public JobManagerServiceInitializer(IConfigurationWrapper configurationWrapper, IDatabasesPathHelper databasesPathHelper, ICommonLoggerWrapper logger)
        {
            _configurationWrapper = configurationWrapper;
            _databasesPathHelper = databasesPathHelper;
            _logger = logger;
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Returns false when any lookup throws or when the native path setter rejects the three
        /// paths; otherwise it returns true.
        /// </summary>
        public bool InitializeParametersDatabase()
        {
            var success = true;
            _logger.StampStart();

            try
            {
                // Set Global parameters
                // Bypass the StudioDataFolder key in CDbClr.dll since this key doesn't exist in App.Config
                var studioDataFolder = _configurationWrapper.AppSettings["StudioDataFolder"];
                // Both folder helpers receive the literal text "StudioDataFolder", not the setting
                // value read on the line above.
                var dbSystemFolder = _databasesPathHelper.GetPolyJetServerDatabasePath("StudioDataFolder");
                _logger.Debug("ConfigurationConstants.StudioDataFolder = StudioDataFolder");
                var dbBackupFolder = _databasesPathHelper.GetPolyJetServerDatabaseBackupPath("StudioDataFolder");
                // A false return becomes an exception carrying the system folder path. This sends
                // it through the same fatal log and false result as a thrown error.
                if (!CDbClr.SetDefaultDatabaseFilesPath(studioDataFolder,
                                                        dbSystemFolder,
                                                        dbBackupFolder))
                    throw new Exception(dbSystemFolder);
            }
            catch (Exception ex)
            {
                _logger.Fatal("Failed to initialize parameters database:", ex);
                success = false;
            }

            _logger.StampEnd();
            return success;
        }

        public void InitializeLoggerParameters()
        {
            _logger.StampStart();

            try
            {
                // Initialize Logger
                var loggerFolder = _configurationWrapper.AppSettings["LoggerFolder"];
                var loggerFileName = _configurationWrapper.AppSettings["LoggerFileName"];
                // Path.Combine throws on a null argument, so a missing folder or file name setting
                // is caught below and the logger path is left unset.
                var filepath = Path.Combine(loggerFolder,
                                            loggerFileName);
                // A missing or non-numeric setting falls back to 1000. For example, "250" gives
                // 250, while "abc" or no key gives 1000.
                if (!Int32.TryParse(_configurationWrapper.AppSettings["LoggerMaxNumOfRaygunErrors"], out int maxRaygunErrors))
                {
                    // Logger default value.
                    maxRaygunErrors = 1000;
                }
                // Receives the combined file path and the retained error limit together.
                LoggerConfigure.InitLoggerPath(filepath, maxRaygunErrors);
            }
            catch (Exception ex)
            {
                _logger.Fatal("Failed to initialize logger parameters:", ex);
            }

            _logger.StampEnd();
        }

        #endregion Methods
    }
}
