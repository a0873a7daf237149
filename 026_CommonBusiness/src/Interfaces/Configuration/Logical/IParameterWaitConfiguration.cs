/*
 * Wait operation that can draw on a parameter, selected by the UseParameter flag and the Parameter
 * id.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Services;

namespace Common.Business.Interfaces.Configuration.Logical
{
    public interface IParameterWaitConfiguration : IWaitConfiguration
    {
        bool UseParameter { get; }
        ParameterIDs Parameter { get; }
    }
}
