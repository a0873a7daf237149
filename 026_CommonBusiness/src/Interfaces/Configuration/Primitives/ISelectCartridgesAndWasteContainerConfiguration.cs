using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Defines interface for SelectCartridgesAndWasteContainerConfiguration.
    /// </summary>
    public interface ISelectCartridgesAndWasteContainerConfiguration : IPrimitiveConfiguration
    {
       /// <summary>
        /// Gets the default choice to be selected in SelectCartridgesAndWasteContainerOperation.
       /// </summary>
        public SelectCartridgesAndWasteContainerDefaultSelection DefaultSelectionType { get; set; }
    }
}
