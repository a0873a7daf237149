/*
 * Abstract base for the axis-initialisation primitives. It stores the primitive passed in by the
 * derived type, plus a timeout that IsValid requires to be non-zero.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    public abstract class InitAxisPrimitiveConfiguration : OperationConfiguration, IInitAxisPrimitiveConfiguration
    {
        protected InitAxisPrimitiveConfiguration(Version version, OperationPrimitive name, string alias, int id, int nextOperationId, TimeSpan timeout)
            : base(version, alias, id, nextOperationId)
        {
            Primitive = name;
            Timeout = timeout;
        }

        public TimeSpan Timeout { get; set; }


        /// <summary>
        /// A zero Timeout fails. For example, the parameterless constructors of the derived types
        /// pass TimeSpan.Zero, so their instances are invalid until a timeout is set. A negative
        /// timeout still passes.
        /// </summary>
        public override bool IsValid => Timeout != TimeSpan.Zero && base.IsValid;
    }
}
