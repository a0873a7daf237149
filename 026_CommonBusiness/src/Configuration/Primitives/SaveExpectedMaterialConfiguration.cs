/*
 * Holds the settings for saving expected material, with two switches: whether to use the error
 * module ID, and whether to set cleansers in all expected materials. There is no IsValid override,
 * so this class accepts any combination.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Configuration.Primitives.Subsystems;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;

namespace Common.Business.Configuration.Primitives
{
    public sealed class SaveExpectedMaterialConfiguration : OperationConfiguration, ISaveExpectedMaterialConfiguration
    {
        private static readonly Version Version = new (1, 0);

        /// <summary>
        /// Both switches stay false here.
        /// </summary>
        public SaveExpectedMaterialConfiguration() : base(Version, OperationPrimitive.SaveExpectedMaterial.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.SaveExpectedMaterial;
        }

        /// <summary>
        /// The two flags are stored as given; no other property is derived from them.
        /// </summary>
        public SaveExpectedMaterialConfiguration(string alias, int index, int nextIndex, bool useErrorModuleId, bool setCleansersInAllExpectedMaterials)
            : base(Version, alias, index, nextIndex)
        {
            Primitive = OperationPrimitive.SaveExpectedMaterial;
            UseErrorModuleId = useErrorModuleId;
            SetCleansersInAllExpectedMaterials = setCleansersInAllExpectedMaterials;
        }
        public bool UseErrorModuleId { get; set; }

        public bool SetCleansersInAllExpectedMaterials { get; set; }


    }
}
