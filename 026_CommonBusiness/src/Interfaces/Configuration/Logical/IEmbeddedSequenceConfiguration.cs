/*
 * Logical operation that refers to another sequence, and to its host sequence, by string.
 */
using Common.Business.Interfaces.Configuration.Operation;

namespace Common.Business.Interfaces.Configuration.Logical
{
    public interface IEmbeddedSequenceConfiguration : IOperationConfiguration, ILogicalConfiguration
    {
        string Sequence { get; set; }
        string HostSequence { get; set; }
    }   
}
