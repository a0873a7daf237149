/*
 * An operation that runs a named sequence inside a host sequence; both names are settable.
 */
namespace Common.Business.Interfaces.Operations;

public interface IEmbeddedSequence : ILogical, IOperation
{
    #region //PropertyReferences

    string Sequence { get; set;  }
    string HostSequence { get; set; }

    #endregion //PropertyReferences
}
