/*
 * Conditional operation that carries a settable set of machine restrictions to check.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Services;

namespace Common.Business.Interfaces.Configuration.Logical
{
    public interface ICheckMachineRestrictionsConfiguration : IConditionalConfiguration
    {
        Restrictions Restrictions { get; set; }
    }
}
