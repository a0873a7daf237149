/*
 * An internal resource that exposes cartridge status as one raw JObject.
 */
using Newtonsoft.Json.Linq;

namespace Common.Hardware.Interfaces.Resources
{
    internal interface ICartridgesStatusResource : IResource
    {
        JObject CartridgesStatus { get; }
    }
}
