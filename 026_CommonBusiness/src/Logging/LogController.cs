/*
 * Sets up the library's static logging when constructed. It registers a console logger and the
 * given log model with Logger.Manager, sets the global level from the verbosity text, and then
 * logs the version and commit strings. Only the log model is exposed afterwards.
 */
using Common.Business.Interfaces.Logging;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.Logging.Loggers;
using System;

namespace Common.Business.Logging
{
    public class LogController : ILogController
    {
        private readonly ILogModel _logModel;
        private readonly string _verbosity;
        private readonly string _appDataDirectory;

        public LogController(ILogModel logModel, string verbosity, string appDataDirectory, string version, string gitCommit)
        {
            if (logModel == null) throw new ArgumentNullException(nameof(logModel));
            // Blank or whitespace strings are rejected with ArgumentNullException, the same as
            // null.
            if (String.IsNullOrWhiteSpace(verbosity)) throw new ArgumentNullException(nameof(verbosity));
            if (String.IsNullOrWhiteSpace(appDataDirectory)) throw new ArgumentNullException(nameof(appDataDirectory));
            if (String.IsNullOrWhiteSpace(version)) throw new ArgumentNullException(nameof(version));
            if (String.IsNullOrWhiteSpace(gitCommit)) throw new ArgumentNullException(nameof(gitCommit));

            this._logModel = logModel;
            this._verbosity = verbosity;
            this._appDataDirectory = appDataDirectory;

            InitializeLogging(version, gitCommit);
        }

        public ILogModel LogModel
        {
            get { return this._logModel; }
        }

        private void InitializeLogging(string version, string gitCommit)
        {
            string verbosity = this._verbosity;
            // Registration goes to the static Logger.Manager, so it affects the whole process
            // rather than this instance.
            Logger.Manager.AddLogger(new ConsoleLogger())
                          .AddLogger(this._logModel);

            // Parsing ignores case, so "debug" and "DEBUG" both select Debug. Text that matches no
            // name, such as "verbose", falls back to Info. Enum.TryParse also accepts numeric
            // strings.
            if (!Enum.TryParse(verbosity, true, out LogLevel logLevel))
            {
                logLevel = LogLevel.Info;
            }

            Logger.LogLevel = logLevel;
            // These lines are logged after the level is set, so they follow the chosen verbosity.
            Logger.Log(LogLevel.Info, "CurrentVersion: " + version);
            Logger.Log(LogLevel.Info, "Git commit: " + gitCommit);
        }
    }
}
