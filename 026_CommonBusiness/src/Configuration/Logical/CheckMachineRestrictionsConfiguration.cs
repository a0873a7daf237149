/*
 * Defines a CheckMachineRestrictions conditional step that carries a Restrictions value next to
 * the branch indices from ConditionalConfigurationBase. The parameterless constructor leaves
 * Restrictions unset and fills in a default title and prompt.
 */
using System;

namespace Common.Business.Configuration.Logical
{
    using Common.Business.Interfaces.Configuration.Logical;
    using Common.Business.Operations;
    using Common.Services;

    public sealed class CheckMachineRestrictionsConfiguration : ConditionalConfigurationBase, ICheckMachineRestrictionsConfiguration
    {
        private static readonly Version  Version = new Version(1, 0);

        #region Public Properties

        public Restrictions Restrictions { get; set; }

        #endregion

        #region Ctors

        public CheckMachineRestrictionsConfiguration()
            : base(Version, OperationPrimitive.CheckMachineRestrictions)
        {
            Title = "CheckMachineRestrictions";
            Prompt = "CheckMachineRestrictions?";
        }

        /// <summary>
        /// Title and prompt go straight to the base, so they stay null when left out. With the
        /// default indices (index 1, both branches -1) the base validity check passes.
        /// </summary>
        public CheckMachineRestrictionsConfiguration(Restrictions restrictions, string alias, int index = 1, int trueIndex = -1, 
            int falseIndex = -1, string title = null, string prompt = null)
            : base(Version, OperationPrimitive.CheckMachineRestrictions, alias, index, trueIndex, falseIndex, title, prompt)
        {
            this.Restrictions = restrictions;
        }

        #endregion
    }
}
