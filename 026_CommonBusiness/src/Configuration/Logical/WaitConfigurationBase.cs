/*
 * Holds the settings shared by wait operations, the required action, timeout and prompt, on top of
 * the index and alias from OperationConfiguration. Derived classes supply their own version and
 * pick a constructor to fill these, and IsValid checks only the index pair.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;
using Common.Services;

namespace Common.Business.Configuration.Logical
{
    public abstract class WaitConfigurationBase : OperationConfiguration, IWaitConfiguration
    {

        /// <summary>
        /// Only the alias comes from primitive; the body sets Primitive to Wait and Timeout to zero
        /// whatever primitive was passed.
        /// </summary>
        protected WaitConfigurationBase(Version version, OperationPrimitive primitive)
            : base(version, primitive.ToString())
        {

            Primitive = OperationPrimitive.Wait;
            RequiredAction = WaitAction.All;
            Timeout = TimeSpan.Zero;
            Prompt = "Wait For Timeout";
        }

        protected WaitConfigurationBase(Version version, string alias, int index = 1, int nextOperationIndex = -1)
            : base(version, alias, index, nextOperationIndex)
        {
        }

        protected WaitConfigurationBase(Version version, OperationPrimitive primitive, string alias, int index, int nextOperationIndex, string prompt, WaitAction requiredAction, TimeSpan timeout)
            : this(version, alias, index, nextOperationIndex)
        {
            Primitive = primitive;
            RequiredAction = requiredAction;
            Prompt = prompt;
            Timeout = timeout;
        }

        public WaitAction RequiredAction { get; set; }
        public TimeSpan Timeout { get; set; }
        public string Prompt { get; set; }

        public override bool IsValid
        {
            get
            {
                // Example: Index 1 with NextOperationIndex -1 passes; Index 3 with next 3 fails,
                // and so does Index 0.
                return Index > 0 && NextOperationIndex >= -1 && Index != NextOperationIndex;
            }
        }
    }
}
