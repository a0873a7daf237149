/*
 * Configures the InitMaint primitive with a timeout. Both constructors pass version 1.0 to the
 * base.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    public sealed class InitMaintConfiguration : OperationConfiguration, IInitMaintConfiguration
    {
        private static readonly Version Version = new Version(1, 0);

        public InitMaintConfiguration()
            : base(Version, OperationPrimitive.InitMaint.ToString(), 1, -1)
        {
            this.Primitive = OperationPrimitive.InitMaint;
        }

        public InitMaintConfiguration(string alias, int index, int nextIndex, TimeSpan timeout)
            : base(Version, alias, index, nextIndex)
        {
            this.Primitive = OperationPrimitive.InitMaint;
            this.Timeout = timeout;
        }

        /// <summary>
        /// Zero when the parameterless constructor is used. IsValid is not overridden, so a zero
        /// value is not rejected here.
        /// </summary>
        public TimeSpan Timeout { get; set; }
    }
}
