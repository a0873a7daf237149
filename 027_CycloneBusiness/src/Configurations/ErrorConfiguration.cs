/*
 * Holds one compile-time boolean default, set to false, for error handling.
 */
using Cyclone.Business.Interfaces.Configurations;

namespace Cyclone.Business.Configurations
{
    public class ErrorConfiguration : IErrorConfiguration
    {
        public const bool DefaultHandleErrorsConfiguration = false;
    }
}
