using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Defines properties for SetErrorPopupable
    /// </summary>
    public interface ISetErrorPopupableConfiguration : IPrimitiveConfiguration
    {
        /// <summary>
        /// Gets or sets a IsErrorPopupable.
        /// </summary>
        public bool IsErrorPopupable { get; set; }

        /// <summary>
        /// Gets or sets a TurnOffPopupForEnabledChannel.
        /// </summary>
        public bool TurnOffPopupForEnabledChannel { get; set; }
    }
}
