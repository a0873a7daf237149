/*
 * Edits a printhead-data operation made of three independent flags: read the selected printheads'
 * EEPROM, write to it, and save printhead serial numbers to the database. The flags load from the
 * supplied configuration or the factory default, and CreateConfiguration stores them back.
 * HasChanges and Cancel compare against and restore from Configuration.
 */
using System.ComponentModel;
using System.Threading;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Common.CommandClient.Interfaces;
using Common.Utilities;
using Cyclone.UserInterface.Interfaces;


namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class ReadWritePrintheadDataViewModel : PrimitiveViewModel
    {
        #region Constructor

        public ReadWritePrintheadDataViewModel(CancellationTokenSource tokenSource,
                                               IOperationConfigurationFactory operationConfigurationFactory,
                                               IOperationConfiguration opConfiguration = null,
                                               IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.ReadWritePrintheadData, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // ?? falls back to the factory's default for this primitive. If the result is not a
            // printhead-data configuration, all three flags stay false.
            var configuration = (opConfiguration ?? operationConfigurationFactory.GetConfiguration(OperationPrimitive.ReadWritePrintheadData)) as IReadWritePrintheadDataConfiguration;
            if (configuration != null)
            {
                // Each flag raises a change, so bound controls see values set here or in Cancel.
                ReadPrinthead = configuration.ReadPrinthead;
                WritePrinthead = configuration.WritePrinthead;
                SavePrintheadSerialNumbersToDB = configuration.SavePrintheadSerialNumbersToDB;
            }

        }

        #endregion

        #region Properties

        /// <summary>
        /// No setter touches another flag, so every combination of the three is kept as set.
        /// </summary>
        private bool _readPrinthead;
        private bool _writePrinthead;
        private bool _savePrintheadSerialNumbersToDB;

        [DisplayName("Read Selected Printheads EEPROM")]
        public bool ReadPrinthead
        { get => _readPrinthead; set { _readPrinthead = value; NotifyPropertyChanged(); } }

        [DisplayName("Write to Selected Printheads EEPROM")]
        public bool WritePrinthead
        { get => _writePrinthead; set { _writePrinthead = value; NotifyPropertyChanged(); } }

        [DisplayName("Save to Printheads Serial Numbers into DB")]
        public bool SavePrintheadSerialNumbersToDB

        { get => _savePrintheadSerialNumbersToDB; set { _savePrintheadSerialNumbersToDB = value; NotifyPropertyChanged(); } }

        #endregion

        #region Overrides of PrimitiveViewModel
        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // This factory method takes the flags before alias, id and next id, unlike the other
            // primitives' factory calls.
            Configuration = OperationConfigurationFactory.CreateReadWritePrintheadDataConfiguration(ReadPrinthead, WritePrinthead, SavePrintheadSerialNumbersToDB, Alias, id, nextId);
            return Configuration;
        }

        public override bool HasChanges
        {
            get
            {
                var configuration = Configuration as IReadWritePrintheadDataConfiguration;
                var changed = false;
                if (configuration != null)
                {
                    // Any one differing flag counts as a change. With no printhead-data
                    // configuration only the base result counts.
                    changed = (ReadPrinthead != configuration.ReadPrinthead) || (WritePrinthead != configuration.WritePrinthead) || (SavePrintheadSerialNumbersToDB != configuration.SavePrintheadSerialNumbersToDB);
                }
                return base.HasChanges || changed;
            }
        }

        public override void Cancel()
        {
            // Reverts only when something changed: base state first, then the three flags through
            // their setters.
            if (HasChanges)
            {
                base.Cancel();
                var configuration = Configuration as IReadWritePrintheadDataConfiguration;
                if (configuration != null)
                {
                    ReadPrinthead = configuration.ReadPrinthead;
                    WritePrinthead = configuration.WritePrinthead;
                    SavePrintheadSerialNumbersToDB = configuration.SavePrintheadSerialNumbersToDB;
                }
            }
        }
        #endregion
    }
}
