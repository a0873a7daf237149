using System;

using Common.Business.Interfaces.Configuration.Primitives;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Defines the configuration for the SetErrorPopupable operation.
    /// </summary>
    /// <seealso cref="OperationConfiguration" />
    /// <seealso cref="ISetErrorPopupableConfiguration" />
    public sealed class SetErrorPopupableConfiguration : Operation.OperationConfiguration, ISetErrorPopupableConfiguration
    {
        #region Private data

        /// <summary>
        /// Schema version stored with the configuration; the class has no migrations because it is
        /// still at 1.0.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        #endregion

        #region Public methods

        /// <summary>
        /// Initializes a new instance of the <see cref="SetErrorPopupableConfiguration"/> class.
        /// </summary>
        public SetErrorPopupableConfiguration() 
            : base(Version, Operations.OperationPrimitive.SetErrorPopupable.ToString(), 1, -1)
        {
            // Both flags keep the bool default false in a fresh instance.
            Primitive = Operations.OperationPrimitive.SetErrorPopupable;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetErrorPopupableConfiguration" /> class.
        /// </summary>
        /// <param name="alias">The alias.</param>
        /// <param name="index">The index.</param>
        /// <param name="nextOperationIndex">Index of the next operation.</param>
        /// <param name="errorPopupable">if set to <c>true</c> [error popupable].</param>
        /// <param name="turnOffPopupForEnabledChannel">if set to <c>true</c> [turn off popup for already enabled channel].</param>
        public SetErrorPopupableConfiguration(string alias, int index, int nextOperationIndex, bool errorPopupable, bool turnOffPopupForEnabledChannel)
            : base(Version, alias, index, nextOperationIndex)
        {
            // The primitive is set in each constructor so that every instance reports
            // SetBitId-style identity through the base class.
            Primitive = Operations.OperationPrimitive.SetErrorPopupable;
            IsErrorPopupable = errorPopupable;
            TurnOffPopupForEnabledChannel = turnOffPopupForEnabledChannel;
        }

        #endregion

        #region ISetErrorPopupableConfiguration Members

        /// <summary>
        /// Gets or sets a value indicating whether this instance is error popupable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is error popupable; otherwise, <c>false</c>.
        /// </value>
        public bool IsErrorPopupable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [turn off popup for already enabled channel].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [turn off popup for already enabled channel]; otherwise, <c>false</c>.
        /// </value>
        public bool TurnOffPopupForEnabledChannel { get; set; }

        #endregion
    }
}
