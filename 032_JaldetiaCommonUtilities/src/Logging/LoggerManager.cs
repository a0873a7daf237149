using System.Collections.Generic;
using Jaldetia.Common.Utilities.Logging.Interfaces;

namespace Jaldetia.Common.Utilities.Logging
{
    /// <summary>Holds the loggers that <see cref="Logger"/> publishes every message to.</summary>
    public class LoggerManager
    {
        private readonly object _sync = new object();
        private ILogger[] _loggers = new ILogger[0];

        /// <summary>Adds a logger; returns this manager so that calls can be chained.</summary>
        public LoggerManager AddLogger(ILogger logger)
        {
            lock (this._sync)
            {
                var loggers = new List<ILogger>(this._loggers) { logger };
                this._loggers = loggers.ToArray();
            }

            return this;
        }

        internal ILogger[] Loggers => this._loggers;
    }
}
