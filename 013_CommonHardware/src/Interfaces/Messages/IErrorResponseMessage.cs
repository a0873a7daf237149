/*
 * Exposes the list of error entries carried by a response.
 */
using System.Collections.Generic;

using Common.Services.Errors;

namespace Common.Hardware.Interfaces.Messages
{
    public interface IErrorResponseMessage
    {
        IList<ErrorData> Errors { get; }
    }
}
