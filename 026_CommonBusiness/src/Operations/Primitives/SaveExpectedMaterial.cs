/*
 * Overwrites the expected-material parameters in one of three ways chosen by configuration: for
 * the channel of the error that led here, with cleansers in all of them, or for every channel.
 * Initialize reads the error code from the parent error's status and derives the channel from it,
 * so the error-channel mode needs an error status to have arrived first. DoWork runs synchronously
 * and returns its success or failure as a completed task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    public class SaveExpectedMaterial : Primitive
    {
        /// <summary>
        /// Stays -1 until an error status supplies a channel. It is kept across Initialize calls
        /// that pass no error status, so such a run reuses the last channel.
        /// </summary>
        private int _channelId;
        private uint _errorCode;
        private readonly bool _useErrorModuleId;
        private readonly bool _setCleansersInAllExpectedMaterials;
        private readonly IMaterialManager _materialManager;

        public SaveExpectedMaterial(ISaveExpectedMaterialConfiguration configuration, IPrintManager printManager,
            IErrorHandler errorHandler, IParameterManager parameterManager, IMaterialManager materialManager) :
            base(OperationPrimitive.SaveExpectedMaterial, configuration, printManager.Printer, errorHandler,
                parameterManager)
        {
            if (parameterManager == null)
            {
                throw new ArgumentNullException(nameof(parameterManager));
            }

            if (configuration == null)
            {
                throw new ArgumentNullException(nameof(configuration));
            }

            if (materialManager == null)
            {
                throw new ArgumentNullException(nameof(materialManager));
            }
            _channelId = -1;
            _useErrorModuleId = configuration.UseErrorModuleId;
            _setCleansersInAllExpectedMaterials = configuration.SetCleansersInAllExpectedMaterials;
            _materialManager = materialManager;
        }

        /// <summary>
        /// Sets the error details from the parent error operation
        /// </summary>
        /// <param name="sequenceName">The name of the current sequence</param>
        /// <param name="guid">The unique guid of the error operation inside the current sequence</param>
        /// <param name="cancellationToken">Cancellation token used to cancel the execution.</param>
        /// <param name="maintenanceOperationData">Non-error-specific data required for this operation. Contains the instance of MaintenanceOperationResult.</param>
        /// <param name="errorStatus">Error specific data that is forwarded to the child operations.</param>
        public override void Initialize(string sequenceName, Guid guid, CancellationToken cancellationToken, Interfaces.IMaintenanceOperationData maintenanceOperationData, IErrorStatus? errorStatus = null)
        {
            // errorStatus is not passed to the base class. It is used only here.
            base.Initialize(sequenceName, guid, cancellationToken, maintenanceOperationData);

            // Get error code from the parent error operation
            if (errorStatus == null) return;

            // The code is kept next to the channel id that ErrorEvaluator derives from it.
            _errorCode = errorStatus.ErrorCode;
            _channelId = ErrorEvaluator.ChannelId(_errorCode);
        }

        protected override Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                // UseErrorModuleId wins when both flags are set. With neither flag, the loop
                // covers channels 0 to ChannelCount - 1, so a count of 0 changes nothing.
                if (_useErrorModuleId)
                {
                    _materialManager.OverrideExpectedMaterialParameterWithCurrentlyLoadedCartridge(_channelId);
                }
                else if (_setCleansersInAllExpectedMaterials)
                {
                    _materialManager.SetAllExpectedMaterialParametersWithCleansers();
                }
                else
                {
                    for (int i = 0; i < _materialManager.ChannelCount; i++)
                    {
                        _materialManager.OverrideExpectedMaterialParameterWithCurrentlyLoadedCartridge(i);
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Log(LogLevel.Error, $"Exception thrown starting {DisplayName}");
                Logger.Log(exception);
                return Task.FromResult(false);
            }

            return Task.FromResult(true);
        }
    }
}
