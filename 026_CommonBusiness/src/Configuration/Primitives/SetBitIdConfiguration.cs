using System;

using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Operations;
using Common.Business.Models;
using Common.Hardware.Configuration;
using Common.Hardware.Interfaces.Configuration;
using Common.Services.Interfaces;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Defines the configuration for the SetBitId operation.
    /// </summary>
    /// <seealso cref="OperationConfiguration" />
    /// <seealso cref="ISetBitIdConfiguration" />
    public sealed class SetBitIdConfiguration : Operation.OperationConfiguration, ISetBitIdConfiguration
    {
        #region Private data

        /// <summary>
        /// Schema version stored with each saved configuration; raising it requires a GetMigrations
        /// override covering the step from the old version.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        #endregion

        #region Public methods

        /// <summary>
        /// Initializes a new instance of the <see cref="SetBitIdConfiguration"/> class.
        /// </summary>
        public SetBitIdConfiguration()
            : base(Version, Operations.OperationPrimitive.SetBitId.ToString(), 1, -1)
        {
            Primitive = Operations.OperationPrimitive.SetBitId;
            // Zeros make a fresh default instance fail IsValid, because GroupId and TestId must be
            // at least 1, so a real id has to be assigned before use.
            GlobalTestId = new GlobalTestId(0,0,0);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetBitIdConfiguration" /> class.
        /// </summary>
        /// <param name="alias">The alias.</param>
        /// <param name="index">The index.</param>
        /// <param name="nextOperationIndex">Index of the next operation.</param>
        /// <param name="globalTestId">The global test id.</param>
        public SetBitIdConfiguration(string alias, int index, int nextOperationIndex, IGlobalTestId globalTestId = null)
            : base(Version, alias, index, nextOperationIndex)
        {
            Primitive = Operations.OperationPrimitive.SetBitId;
            // Null is accepted here, but IsValid then returns false, so a null id is caught at
            // validation and not at construction.
            GlobalTestId = globalTestId;
        }
        #endregion
        #region ISetBitIdConfiguration Members

        /// <summary>
        /// Gets or sets the global test id.
        /// </summary>
        /// <value>The global test id.</value>
        public IGlobalTestId GlobalTestId { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        public override bool IsValid
        {
            get
            {
                // Checked first so the range checks below never dereference a null id.
                if (GlobalTestId == null)
                    return false;

                // The other are not validated
                // There are custom operations that assign -1 for step ID and
                // custom modification allows to change group, test, and step id.
                // If you happen to enter a number that is way out of range, the operation
                // will fail and an error will be reported during execution.
                if (GlobalTestId.GroupId < 1 || GlobalTestId.TestId < 1 || GlobalTestId.StepId < -1)
                    return false;

                // The subclass checks come first and the base rules are applied last, so both must
                // pass.
                return base.IsValid;
            }
        }
        #endregion
    }
}
