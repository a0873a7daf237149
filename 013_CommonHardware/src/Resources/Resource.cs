/*
 * Base class for hardware resources; it gives each one a publicly settable numeric Error code.
 */
using Common.Hardware.Interfaces.Resources;

namespace Common.Hardware.Resources
{
    public class Resource : IResource
    {
        public uint Error { get; set; }
    }
}
