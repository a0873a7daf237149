using System.ComponentModel;
using System.Threading;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Primitives;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    /// <summary>
    /// A class that defines geo calibration process.
    /// </summary>
    public class GeoCalibrationViewModel : PrimitiveViewModel, IGeoCalibration, IGeoCalibrationViewModel
    {
        /// <summary> Backing field for IsExportParameters. </summary>
        private bool _isExportParameters;
        /// <summary> Backing field for IgnorePath. </summary>
        private bool _ignorePath;

        /// <summary>
        /// Initializes a new instance of <see cref="GeoCalibrationViewModel"/>
        /// </summary>
        /// <param name="tokenSource">An <see cref="CancellationTokenSource"/> that may be used to cancel the operation.</param>
        /// <param name="operationConfigurationFactory">An <see cref="IOperationConfigurationFactory"/> used to create, modify and save <see cref="IOperationConfiguration"/>s</param>
        /// <param name="opConfiguration">A base <see cref="IOperationConfiguration"/></param>
        /// <param name="dragCanvas">An <see cref="IDragCanvas"/> to be used for drag and drop functionalities</param>
        public GeoCalibrationViewModel(CancellationTokenSource tokenSource,
                                     IOperationConfigurationFactory operationConfigurationFactory, 
                                     IOperationConfiguration? opConfiguration = null, 
                                     IDragCanvas? dragCanvas = null)
            : base(OperationPrimitive.GeoCalibration, 
                   tokenSource, 
                   operationConfigurationFactory, 
                   opConfiguration, 
                   dragCanvas)
        {
            if ((opConfiguration ??
                operationConfigurationFactory.GetConfiguration(OperationPrimitive.GeoCalibration)) is
                    IGeoCalibrationConfiguration geoCalibrationConfiguration)
            {
                // The values go through the setters, so each raises a notification during
                // construction.
                IsExportParameters = geoCalibrationConfiguration.IsExportParameters;
                IgnorePath = geoCalibrationConfiguration.IgnorePath;
            }
        }

        /// <inheritdoc />
        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Write, SourceSequencePrimitive, WriteType, ReadType and MustGetData come from the
            // base view model. InputPath is not passed, so it is never saved.
            Configuration = OperationConfigurationFactory
                .CreateGeoCalibrationConfiguration(Alias,
                id,
                nextId,
                Write,
                SourceSequencePrimitive,
                WriteType,
                ReadType,
                MustGetData,
                IsExportParameters,
                IgnorePath);
            return Configuration;
        }

        /// <inheritdoc />
        public override void Cancel()
        {
            // Only base.Cancel depends on HasChanges. The two flags below are restored through
            // their setters every time, which raises notifications even when nothing changed.
            if (HasChanges)
            {
                base.Cancel();
            }

            if (Configuration is IGeoCalibrationConfiguration configuration)
            {
                IsExportParameters = configuration.IsExportParameters;
                IgnorePath = configuration.IgnorePath;
            }
        }



        /// <summary>
        /// A value indicate if the configuration contains any changes.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                // Only the two flags are compared here. Any other differences are left to
                // base.HasChanges.
                var hasChanges = false;
                if (Configuration is IGeoCalibrationConfiguration geoCalibrationConfiguration)
                {
                    if (_isExportParameters != geoCalibrationConfiguration.IsExportParameters)
                        hasChanges = true;
                    if (_ignorePath != geoCalibrationConfiguration.IgnorePath)
                        hasChanges = true;
                }

                return base.HasChanges || hasChanges;
            }
        }


        /// <summary>
        /// Input Path
        /// </summary>
        [DisplayName("Input Path")]
        public string? InputPath { get; set; }

        /// <summary>
        /// true if export parameters.
        /// </summary>
        [DisplayName("true if export parameters.")]
        public bool IsExportParameters
        {
            get => _isExportParameters;
            set
            {
                _isExportParameters = value;
                NotifyPropertyChanged("", "IsExportParameters");
            }
        }

        /// <summary>
        /// true if need to ignore.
        /// </summary>
        [DisplayName("true if need to ignore.")]
        public bool IgnorePath
        {
            get => _ignorePath;
            set
            {
                _ignorePath = value;
                NotifyPropertyChanged("", "IgnorePath");
            }
        }
    }
}
