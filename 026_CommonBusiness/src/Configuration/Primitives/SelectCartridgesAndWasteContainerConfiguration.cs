/*
 * Holds the settings for selecting cartridges and a waste container; the only setting is
 * DefaultSelectionType, a SelectCartridgesAndWasteContainerDefaultSelection value.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Configuration.Primitives.Subsystems;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;

namespace Common.Business.Configuration.Primitives
{
    public sealed class SelectCartridgesAndWasteContainerConfiguration : OperationConfiguration,
        ISelectCartridgesAndWasteContainerConfiguration
    {
        private static readonly Version Version = new (1, 0);

        /// <summary>
        /// Any enum value is stored as given, and no IsValid override checks it.
        /// </summary>
        public SelectCartridgesAndWasteContainerDefaultSelection DefaultSelectionType { get; set; }
        /// <summary>
        /// The no-argument form starts from AllItemsSelected, which is assigned explicitly, so this
        /// default holds whatever the enum's zero member is.
        /// </summary>
        public SelectCartridgesAndWasteContainerConfiguration() : base(Version, OperationPrimitive.SelectCartridgesAndWasteContainer.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.SelectCartridgesAndWasteContainer;
            DefaultSelectionType = SelectCartridgesAndWasteContainerDefaultSelection.AllItemsSelected;
        }

        /// <summary>
        /// The caller's selection replaces that default; the primitive, alias and indexes follow
        /// the same pattern as the other constructors.
        /// </summary>
        public SelectCartridgesAndWasteContainerConfiguration(string alias, int index, int nextOperationIndex,
            SelectCartridgesAndWasteContainerDefaultSelection defaultSelectionType) : base(Version, alias,
            index, nextOperationIndex)
        {
            Primitive = OperationPrimitive.SelectCartridgesAndWasteContainer;
            DefaultSelectionType = defaultSelectionType;
        }
    }
}
