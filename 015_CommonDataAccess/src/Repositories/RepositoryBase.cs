/*
 * Base for repositories: HandleDatabaseException logs database failures, while RaiseDatabaseError
 * separately raises the private Error event with the DatabaseError alert code.
 */
using System;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Logging;

namespace Common.DataAccess.Repositories
{
    public abstract partial class RepositoryBase : IDisposable
    {
        private readonly IErrorHandler _errorHandler;   
 
        #region Events

        private event EventHandler<ErrorEventArgs> Error;

        #endregion

        #region Protected methods

        /// <summary>
        /// Only logs: first a line naming the concrete repository type via GetType, then the
        /// exception itself; it raises no event.
        /// </summary>
        protected void HandleDatabaseException(Exception ex)
        {
            Logger.Log(LogLevel.Error, "Exception thrown accessing database in " + GetType().Name);
            Logger.Log(ex);
        }

        protected void RaiseDatabaseError()
        {
            Error.RaiseEvent(this, new ErrorEventArgs(CycloneErrorsAlerts.DatabaseError.Code));
        }

        #endregion
    }
}
