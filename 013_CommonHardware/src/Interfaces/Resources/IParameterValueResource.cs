/*
 * Values keyed by name, the dictionary type that IPrinterClient.UpdateParameterReceive takes.
 */
using System.Collections.Generic;

namespace Common.Hardware.Interfaces.Resources
{
    public interface IParameterValueResource : IResource
    {
        IReadOnlyDictionary<string, object> Values { get; }
    }
}
