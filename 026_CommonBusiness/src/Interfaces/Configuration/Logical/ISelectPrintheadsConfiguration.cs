/*
 * User prompt for choosing printheads, with a settable SelectSingle flag.
 */
using Common.Business.Interfaces.Configuration.Operation;

namespace Common.Business.Interfaces.Configuration.Logical
{
    public interface ISelectPrintheadsConfiguration : IPromptUserConfiguration
    {
        bool SelectSingle { get; set; }
    }
}
