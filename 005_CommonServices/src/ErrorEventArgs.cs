/*
 * Event payloads for errors. One class carries an array of ErrorData built from the arguments or
 * from a single code. The other wraps a code-to-Error table for reporting the active errors.
 */
using Common.Services.Errors;
using Common.Services.Errors.Interfaces;
using System;
using System.Collections.Generic;

namespace Common.Services
{
    public class ErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Calling with no arguments gives an empty array. An explicit null argument leaves
        /// ErrorData null.
        /// </summary>
        public ErrorEventArgs(params ErrorData[] errorData)
        {
            ErrorData = errorData;
        }

        public ErrorEventArgs(uint errorCode)
        {
            // Wraps the single code in a one-element array, so handlers always read an array.
            ErrorData = new ErrorData[1]{new ErrorData(errorCode), };            
        }

        public ErrorData[] ErrorData { get; private set; }
    }

    public class ActiveErrorEventArgs : EventArgs
    {
        public ActiveErrorEventArgs(IDictionary<uint, Error> errorTable)
        {
            ErrorTable = errorTable;
        }
        /// <summary>
        /// Keeps the reference that was passed in. Later changes to that dictionary show through
        /// here.
        /// </summary>
        public IDictionary<uint, Error> ErrorTable { get;  }
    }
}
