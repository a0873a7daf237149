using System;

using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using Common.Business.Interfaces.Operations;

namespace Common.Business.Configuration.Primitives
{    
    /// <summary>
    /// The concrete class that implements the "Block Status Configuration Primitive" in the Crux Service Interface
    /// </summary>
    public sealed class BlockStatusConfiguration : OperationConfiguration, IBlockStatusConfiguration, IBlockStatus
    {
        /// <summary>
        /// Block status step. Neither the mode nor the timeout is checked.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        /// Creates a default configuration object
        /// </summary>
        public BlockStatusConfiguration() : base(Version, OperationPrimitive.BlockStatus.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.BlockStatus;
        }
                
        /// <summary>
        /// Creates a configuration object for the primitive
        /// </summary>        
        /// <param name="alias">The name of the primitive</param>
        /// <param name="index">The current operation index</param>
        /// <param name="nextIndex">The next operation index</param>
        /// <param name="mode">The block status mode</param>
        /// <param name="timeout">The amount of time that should be the timeout</param>
        public BlockStatusConfiguration(string alias, int index, int nextIndex, BlockStatusMode mode, TimeSpan timeout)
            : base(Version, alias, index, nextIndex)
        {
            Primitive = OperationPrimitive.BlockStatus;
            Timeout = timeout;
            this.BlockStatusMode = mode;
        }
       
        /// <summary>
        /// This property(in ms) will be the max interval of time to wait for BlockStatus operation to complete.        
        /// </summary>
        public TimeSpan Timeout { get; set; }

        /// <summary>
        /// This property will be used to get or set Block status mode.
        /// </summary>
        public BlockStatusMode BlockStatusMode { get; set; }
    }
}
