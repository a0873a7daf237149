using Common.Business.Operations;

namespace Cyclone.UserInterface.Models
{
    /// <summary>
    /// Operation type of a stored step, numbered as OperationPrimitive.
    /// </summary>
    internal enum OperationType
    {
        EmbeddedSequence = (int)OperationPrimitive.EmbeddedSequence
    }

    /// <summary>
    /// Command primitive of a stored step, numbered as OperationPrimitive.
    /// </summary>
    internal enum Primitive
    {
        CmdEmbeddedSequence = (int)OperationPrimitive.EmbeddedSequence
    }
}
