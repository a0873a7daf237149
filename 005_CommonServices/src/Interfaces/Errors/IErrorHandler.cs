using System;

namespace Common.Services.Interfaces.Errors
{
    /// <summary>Receives the errors that operations and managers raise.</summary>
    public interface IErrorHandler
    {
        void OnError(object sender, ErrorEventArgs e);
        void OnFatalError(object sender, ErrorEventArgs e);
    }
}
