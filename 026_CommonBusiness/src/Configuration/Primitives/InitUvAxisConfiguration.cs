using System;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    ///     Asynchronous Primitive configuration class to initialize the UV axis.
    /// </summary>
    public sealed class InitUvAxisConfiguration : InitAxisPrimitiveConfiguration, IInitUvAxisConfiguration
    {
        /// <summary>
        /// Schema version for this class only, passed to InitAxisPrimitiveConfiguration together
        /// with the InitUvAxis primitive.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        ///     Initializes a new instance of the <see cref="InitUvAxisConfiguration" /> class.
        /// </summary>
        public InitUvAxisConfiguration() : base(
            Version,
            OperationPrimitive.InitUvAxis,
            OperationPrimitive.InitUvAxis.ToString(), 1, -1, TimeSpan.Zero)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="InitUvAxisConfiguration" /> class.
        /// </summary>
        public InitUvAxisConfiguration(string alias, int id, int nextOperationId, TimeSpan timeout) : base(Version, OperationPrimitive.InitUvAxis, alias, id, nextOperationId, timeout)
        {
        }
    }
}
