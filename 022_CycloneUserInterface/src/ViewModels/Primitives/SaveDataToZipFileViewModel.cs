/*
 * Represents a SaveDataToZipFile operation step with five yes/no options: three choose what data
 * to collect and two choose where to save. The options are plain auto-properties, so they start
 * false and raise no change notification. Their DisplayName attributes supply the labels shown for
 * them. Change tracking and Cancel defer to the base class. CreateConfiguration builds a
 * configuration from the alias and the two ids, stores it in Configuration and returns it.
 */
using System.Threading;
using Common.Business;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Common.Services.Adapters;
using Common.Services.Data;
using Cyclone.UserInterface.Interfaces;
using System.ComponentModel;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class SaveDataToZipFileViewModel : PrimitiveViewModel, ISaveDataToZipFile
    {
        public SaveDataToZipFileViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory,
            IOperationConfiguration opConfiguration, IDragCanvas dragCanvas = null) :
            base(OperationPrimitive.SaveDataToZipFile, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // As in the other primitives, the factory's configuration for this primitive is used
            // when none is passed.
            var config = opConfiguration == null ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.SaveDataToZipFile) as ISaveDataToZipFileConfiguration : opConfiguration as ISaveDataToZipFileConfiguration;

            if (config != null)
            {
            }
        }

        public override bool HasChanges
        {
            get
            {
                var dirty = false;

                var configuration = Configuration as ISaveDataToZipFileConfiguration;				
                if (configuration != null)
                {
                }

                return base.HasChanges || dirty;
            }
        }

        [DisplayName("Collect Printer Software Data?")]
        public bool CollectPrinterSoftwareData { get; set; }

        [DisplayName("Collect Job Manager Data?")]
        public bool CollectJobManagerData { get; set; }

        [DisplayName("Collect Print Job History Data?")]
        public bool CollectPrintJobHistoryData { get; set; }

        [DisplayName("Is Save To USB Drive?")]
        public bool IsSaveToUsbDrive { get; set; } 

        [DisplayName("Is Save Locally?")]
        public bool IsSaveLocally { get; set; }

        public override void Cancel()
        {
            base.Cancel();

            var configuration = Configuration as ISaveDataToZipFileConfiguration;
            if (configuration != null)
            {
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Configuration is replaced before it is returned, so later HasChanges checks compare
            // against this new configuration.
            Configuration = OperationConfigurationFactory.CreateSaveDataToZipFileConfiguration(Alias, id, nextId);
            return Configuration;
        }
    }
}
