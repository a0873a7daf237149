/*
 * User prompt for choosing channels, with a settable SelectSingle flag.
 */
using Common.Business.Interfaces.Configuration.Operation;

namespace Common.Business.Interfaces.Configuration.Logical
{
    public interface ISelectChannelsConfiguration : IPromptUserConfiguration
    {
        bool SelectSingle { get; set; }
    }
}
