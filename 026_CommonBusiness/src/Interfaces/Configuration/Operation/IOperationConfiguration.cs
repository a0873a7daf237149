/*
 * One step of a sequence: its primitive kind, its own index, the next operation's index, an alias
 * and a validity flag, plus drawing position.
 */
using System;
using Common.Business.Operations;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Operation
{
    public interface IOperationConfiguration : IDrawingPrimitiveConfiguration, IVersionedConfiguration
    {
        OperationPrimitive Primitive { get; }
        int Index { get; set; }
        int NextOperationIndex { get; set; }
        string Alias { get; set; }

        bool IsValid { get; }
    }
}
