/*
 * An error table keyed by uint, the same dictionary type as IPrinter.ErrorTable.
 */
using System.Collections.Generic;
using Common.Services.Errors;

namespace Common.Hardware.Interfaces.Resources
{
    public interface IFirmwareErrorsResource : IResource
    {
        IDictionary<uint, Error> ErrorTable { get; }
    }
}
