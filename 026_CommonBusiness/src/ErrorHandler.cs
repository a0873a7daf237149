/*
 * Routes ordinary and fatal error notifications to two separately assignable delegates, so error
 * handling can be attached or swapped after construction.
 */
using System;
using Common.Business.Interfaces.Managers;
using Common.Services;
using Common.Services.Interfaces.Errors;

namespace Common.Business
{
    public class ErrorHandler : IErrorHandler, IErrorCallback, IFatalErrorCallback
    {
        public void OnError(object sender, ErrorEventArgs e)
        {
            // With Action unset, the error is dropped without an exception, and fatal errors never
            // reach this delegate.
            Action?.Invoke(sender, e);
        }

        public void OnFatalError(object sender, ErrorEventArgs e)
        {
            FatalAction?.Invoke(sender, e);
        }

        public Action<object, ErrorEventArgs> Action { get; set; }
        public Action<object, ErrorEventArgs> FatalAction { get; set; }

        public override string ToString() => nameof(ErrorHandler);
    }
}
