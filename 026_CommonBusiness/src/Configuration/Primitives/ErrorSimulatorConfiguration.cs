/*
 * Configures the ErrorSimulator primitive with an Error value and a repeat count. Neither
 * constructor accepts an alias: both pass the enum name "ErrorSimulator", so every instance has
 * that same alias.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using Common.Services.Errors;

namespace Common.Business.Configuration.Primitives
{
    public sealed class ErrorSimulatorConfiguration : OperationConfiguration, IErrorSimulatorConfiguration
    {
        private static readonly Version Version = new Version(1, 0);

        public ErrorSimulatorConfiguration()
            : base(Version, OperationPrimitive.ErrorSimulator.ToString(), 1, -1)
        {
            // Error stays at its type's default and Repeats at 0 until they are set.
            this.Primitive = OperationPrimitive.ErrorSimulator;
        }

        public ErrorSimulatorConfiguration(int index, int nextIndex, Error errorCode, int repeats)
            : base(Version, OperationPrimitive.ErrorSimulator.ToString(), index, nextIndex)
        {
            this.Primitive = OperationPrimitive.ErrorSimulator;
            this.Error = errorCode;
            this.Repeats = repeats;
        }

        public Error Error { get; set; }

        public int Repeats { get; set; }
    }

}
