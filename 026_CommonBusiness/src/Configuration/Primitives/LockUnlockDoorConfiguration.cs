using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Devices;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;
using Common.Utilities.Helpers;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Primitive configuration class to lock or unlock the doors
    /// </summary>
    sealed public class LockUnlockDoorConfiguration : OperationConfiguration, ILockUnlockDoorConfiguration
    {
        /// <summary>
        /// Schema version for the door lock settings, passed to OperationConfiguration.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        /// Gets the timeout.
        /// </summary>
        public System.TimeSpan Timeout { get; set;}

        /// <summary>
        /// Gets or sets the state of the lock door.
        /// </summary>
        /// <value>The state of the lock door.</value>
        public bool LockDoor { get; set;}

         /// <summary>
        ///     Initializes a new instance of the <see cref="LockUnlockDoorConfiguration" /> class.
        /// </summary>
        public LockUnlockDoorConfiguration() : base(Version, OperationPrimitive.LockUnlockDoor.ToString(), 1, -1)
        {
            // Timeout stays TimeSpan.Zero and LockDoor stays false here. IsValid needs a positive
            // timeout, so this instance is invalid until Timeout is set.
            Primitive = OperationPrimitive.LockUnlockDoor;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LockUnlockDoorConfiguration"/> class.
        /// </summary>
        /// <param name="alias">The alias.</param>
        /// <param name="index">The index.</param>
        /// <param name="nextIndex">Index of the next operation.</param>
        /// <param name="lockDoor">A bool to lock or unlock the doors</param>
        /// <param name="timeouts">Timeout.</param>
        public LockUnlockDoorConfiguration(string alias, int index, int nextIndex, bool lockDoor, TimeSpan timeouts)  : base(Version, alias, index, nextIndex)
        {
            // The primitive is set in the body because the base constructor does not receive it.
            Primitive = OperationPrimitive.LockUnlockDoor;
            // true locks the doors and false unlocks them, using the same primitive.
            LockDoor = lockDoor;
            // Must be greater than zero for IsValid to pass. For example, 500 ms is accepted and
            // TimeSpan.Zero is rejected.
            Timeout = timeouts;
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="LockUnlockDoorConfiguration"/> is valid.
        /// </summary>
        /// <value><c>true</c> if valid; otherwise, <c>false</c>.</value>
        public override bool IsValid => Timeout.TotalMilliseconds > 0 && base.IsValid;
    }
}
