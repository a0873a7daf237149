namespace Common.Business.Interfaces.Operations;

public interface IEmbeddedSequenceContinue
{
    /// <summary>
    /// Called to continue an embedded sequence when stopped due to cancellation.
    /// </summary>
    void Continue();
}
