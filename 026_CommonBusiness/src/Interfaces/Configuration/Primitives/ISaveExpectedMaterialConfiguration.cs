using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Defines the properties for SaveExpectedMaterialOperation.
    /// </summary>
    public interface ISaveExpectedMaterialConfiguration : IPrimitiveConfiguration
    {
        /// <summary>
        /// Property to determine to use ErrorModuleId from cartridge or expected material.
        /// </summary>
        public bool UseErrorModuleId { get; set; }
        /// <summary>
        /// Property to set All Expected material cleanser according to global cleanser settings.
        /// </summary>
        public bool SetCleansersInAllExpectedMaterials { get; set; }
    }
}
