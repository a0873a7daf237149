using System;
using Common.Services.Interfaces.Errors;

namespace Common.DataAccess.Repositories
{
    public abstract partial class RepositoryBase
    {
        /// <summary>
        /// Database errors raised by the repository go to the given error handler until Dispose.
        /// </summary>
        protected RepositoryBase(IErrorHandler errorHandler)
        {
            _errorHandler = errorHandler;
            Error += _errorHandler.OnError;
        }

        public void Dispose()
        {
            Error -= _errorHandler.OnError;
        }
    }
}
