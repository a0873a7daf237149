/*
 * Reports a new operation status to handlers, with an optional untyped parameter, both fixed at
 * construction.
 */
using System;

namespace Common.Business
{
    public class OperationStatusChangedEventArgs : EventArgs
    {
        public OperationStatus NewOperationStatus { get; private set; }
        public object Parameter { get; private set; }

        public OperationStatusChangedEventArgs(OperationStatus newOperationStatus, object parameter = null)
        {
            NewOperationStatus = newOperationStatus;
            // Stays null when omitted; handlers must cast it to use it.
            Parameter = parameter;
        }
    }
}
