using System.ComponentModel;
using System.Threading;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    /// <summary>
    /// Retreived all the instrument state-dependent files packed as a single C2V file.
    /// </summary>
    public class ExportC2VFileViewModel : PrimitiveViewModel, IExportC2VFile
    {
        /// <summary> Backing field for FolderPath. </summary>
        private string _folderPath;

        /// <summary> Backing field for ExportToUsb. </summary>
        private bool _exportToUsb;

        /// <summary>
        /// Initializes a new instance of <see cref="ExportC2VFileViewModel"/>
        /// </summary>
        /// <param name="tokenSource">An <see cref="CancellationTokenSource"/> that may be used to cancel the operation.</param>
        /// <param name="operationConfigurationFactory">An <see cref="IOperationConfigurationFactory"/> used to create, modify and save <see cref="IOperationConfiguration"/>s</param>
        /// <param name="opConfiguration">A base <see cref="IOperationConfiguration"/></param>
        /// <param name="dragCanvas">An <see cref="IDragCanvas"/> to be used for drag and drop functionalities</param>
        public ExportC2VFileViewModel(CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            IOperationConfiguration opConfiguration,
            IDragCanvas? dragCanvas = null)
            : base(OperationPrimitive.ExportC2VFile,
                tokenSource,
                operationConfigurationFactory,
                opConfiguration,
                dragCanvas)
        {
            // FolderPath and ExportToUsb are set through their fields here. The ExportToUsb setter
            // would clear the path when the flag is false, and writing the fields keeps a saved
            // path intact on load.
            if ((opConfiguration ??
                operationConfigurationFactory.GetConfiguration(OperationPrimitive.ExportC2VFile)) is
                IExportC2VFileConfiguration configuration)
            {
                _folderPath = configuration.FolderPath;
                _exportToUsb = configuration.ExportToUsb;
            }
        }

        /// <summary>
        /// The path of the output C2V file.
        /// </summary>
        [DisplayName("C2V Folder Path")]
        public string FolderPath
        {
            get { return _folderPath; }
            set
            {
                _folderPath = value;
                NotifyPropertyChanged("", "FolderPath");
            }
        }

        /// <summary>
        /// A value indicating if the c2v file should be exported in an USB stick.
        /// </summary>
        [DisplayName("Export to USB")]
        public bool ExportToUsb
        {
            get { return _exportToUsb; }
            set
            {
                _exportToUsb = value;
                // Turning off USB export discards the folder path. Turning it on again does not
                // bring the previous path back.
                if (!value)
                    FolderPath = null;
                NotifyPropertyChanged("", "ExportToUsb");
            }
        }

        /// <summary>
        /// A value indicating if any changes have been made.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                var configuration = Configuration as IExportC2VFileConfiguration;

                // If Configuration is not an export configuration, both comparisons against null
                // return true, so this reports changes.
                return base.HasChanges
                       || FolderPath != configuration?.FolderPath
                       || ExportToUsb != configuration?.ExportToUsb;
            }
        }

        /// <summary>
        /// Restore all values to those of the current <see cref="IExportC2VFileConfiguration"/>.
        /// </summary>
        public override void Cancel()
        {
            base.Cancel();

            if (Configuration is IExportC2VFileConfiguration configuration)
            {
                // ExportToUsb has to be restored before FolderPath: if the restored flag is false,
                // its setter clears the path, which the saved path then replaces.
                ExportToUsb = configuration.ExportToUsb;
                FolderPath = configuration.FolderPath;
            }
        }

        /// <summary>
        /// Creates a new <see cref="IExportC2VFileConfiguration"/>.
        /// </summary>
        /// <param name="id">The configuration's identifier.</param>
        /// <param name="nextId">The identifier of the next operation in sequence.</param>
        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            Configuration = OperationConfigurationFactory.CreateExportC2VFileConfiguration(Alias,
                id,
                nextId,
                FolderPath,
                ExportToUsb);
            return Configuration;
        }
    }
}
