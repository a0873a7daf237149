/*
 * Holds the ten editable settings of an air blast step, its pressures, speeds and timeouts, as
 * change-notifying properties and ties them to a stored configuration. The constructor seeds every
 * property from the given configuration, or from the factory default for this primitive when none
 * is given. CreateConfiguration passes all ten values, with the alias and ids, to the factory and
 * keeps the result in Configuration. That stored object is the baseline: HasChanges compares each
 * property with it and Cancel copies its values back. The constructor, CreateConfiguration,
 * HasChanges and Cancel each list the fields by hand, so a new setting has to be added to all
 * four.
 */
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Infrastructure;
using Common.Business.Interfaces.Operations;
using OperationConfigFactory = Common.Business.Interfaces.Factories.IOperationConfigurationFactory;
using OperationConfig = Common.Business.Interfaces.Configuration.Operation.IOperationConfiguration;
using AirBlastOperationConfig = Common.Business.Interfaces.Configuration.Primitives.IAirBlastConfiguration;
using System;
using System.Windows;
using Cyclone.Models.v2.Resources;
using Cyclone.UserInterface.Factories;
using System.Threading;
using Common.Business.Operations;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class AirBlastViewModel : PrimitiveViewModel, IAirBlast
    {
        /// <summary>
        /// Backing fields start at zero or TimeSpan.Zero and keep those values when the constructor
        /// finds no matching configuration.
        /// </summary>
        private Int32 _pressureMilliPsi = 0;
        private Int32 _buildSpeed = 0;
        private TimeSpan _buildTimeout;
        private TimeSpan _purgeTime;
        private Int32 _purgeSpeed;
        private Int32 _recoverSpeed;
        private TimeSpan _timeout;
        private UInt32 _block2AtmosTimeoutMs;
        private UInt32 _airBlastRecoverMilliPsi;
        private UInt32 _airBlastRecover2SwitchTimeoutMs;

        /// <summary>
        /// dragCanvas is only handed to the base class; this class does not use it.
        /// </summary>
        public AirBlastViewModel(CancellationTokenSource tokenSource, OperationConfigFactory operationConfigurationFactory, OperationConfig opConfiguration = null, IDragCanvas dragCanvas = null) : base(OperationPrimitive.AirBlast, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // An opConfiguration of another configuration type casts to null, so every property
            // keeps its initial value rather than falling back to the factory default.
            var configuration = opConfiguration == null ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.AirBlast) as AirBlastOperationConfig : opConfiguration as AirBlastOperationConfig;
            if (configuration != null)
            {
                PressureMilliPsi = configuration.PressureMilliPsi;
                BuildSpeed = configuration.BuildSpeed;
                BuildTimeout = configuration.BuildTimeout;
                PurgeTime = configuration.PurgeTime;
                PurgeSpeed = configuration.PurgeSpeed;
                RecoverSpeed = configuration.RecoverSpeed;
                Timeout = configuration.Timeout;
                Block2AtmosTimeoutMs = configuration.Block2AtmosTimeoutMs;
                AirBlastRecoverMilliPsi = configuration.AirBlastRecoverMilliPsi;
                AirBlastRecover2SwitchTimeoutMs = configuration.AirBlastRecover2SwitchTimeoutMs;
            }
        }

        /// <summary>
        /// The DisplayName attribute supplies the label text for each property; by their labels
        /// this value and the recovery pressure are in milli-PSI.
        /// </summary>
        [System.ComponentModel.DisplayName("Pressure (MilliPSI)")]
        public Int32 PressureMilliPsi
        {
            get { return _pressureMilliPsi; }
            // Setters here store and notify on every write, even when the value is unchanged, so
            // restoring in Cancel raises a notice for all ten properties.
            set { _pressureMilliPsi = value; NotifyPropertyChanged("", "PressureMilliPsi"); }
        }

        [System.ComponentModel.DisplayName("Build Speed")]
        public Int32 BuildSpeed
        {
            get { return _buildSpeed; }
            set { _buildSpeed = value; NotifyPropertyChanged("", "BuildSpeed"); }
        }

        [System.ComponentModel.DisplayName("Build Timeout")]
        public TimeSpan BuildTimeout
        {
            get { return _buildTimeout; }
            set { _buildTimeout = value; NotifyPropertyChanged("", "BuildTimeout"); }
        }

        [System.ComponentModel.DisplayName("Purge Time")]
        public TimeSpan PurgeTime
        {
            get { return _purgeTime; }
            set { _purgeTime = value; NotifyPropertyChanged("", "PurgeTime"); }
        }
        
        [System.ComponentModel.DisplayName("Purge Speed")]
        public Int32 PurgeSpeed
        {
            get { return _purgeSpeed; }
            set { _purgeSpeed = value; NotifyPropertyChanged("", "PurgeSpeed"); }
        }
        
        [System.ComponentModel.DisplayName("Recover Speed")]
        public Int32 RecoverSpeed
        {
            get { return _recoverSpeed; }
            set { _recoverSpeed = value; NotifyPropertyChanged("", "RecoverSpeed"); }
        }

        [System.ComponentModel.DisplayName("Timeout")]
        public TimeSpan Timeout
        {
            get { return _timeout; }
            set
            { 
                _timeout = value;
                NotifyPropertyChanged("", "Timeout");
            }
        }

        /// <summary>
        /// The three UInt32 settings cannot hold negative values, unlike the Int32 pressure and
        /// speeds above.
        /// </summary>
        [System.ComponentModel.DisplayName("Finalization block atmosphere timeout (msec)")]
        public UInt32 Block2AtmosTimeoutMs
        {
            get { return _block2AtmosTimeoutMs; }
            set { _block2AtmosTimeoutMs = value; NotifyPropertyChanged("", "Block2AtmosTimeoutMs"); }
        }

        [System.ComponentModel.DisplayName("Recovery pressure (mPSI)")]
        public UInt32 AirBlastRecoverMilliPsi
        {
            get { return _airBlastRecoverMilliPsi; }
            set { _airBlastRecoverMilliPsi = value; NotifyPropertyChanged("", "AirBlastRecoverMilliPsi"); }
        }

        [System.ComponentModel.DisplayName("Finalization switch timeout (msec)")]
        public UInt32 AirBlastRecover2SwitchTimeoutMs
        {
            get { return _airBlastRecover2SwitchTimeoutMs; }
            set { _airBlastRecover2SwitchTimeoutMs = value; NotifyPropertyChanged("", "AirBlastRecover2SwitchTimeoutMs"); }
        }

        /// <summary>
        /// id defaults to 1 and nextId to -1; both go to the factory together with the ten current
        /// values, and the result replaces Configuration, becoming the new baseline.
        /// </summary>
        public override OperationConfig CreateConfiguration(int id = 1, int nextId = -1)
        {
            Configuration = OperationConfigurationFactory.CreateAirBlastConfiguration(Alias, id, nextId, PressureMilliPsi, BuildSpeed, BuildTimeout, PurgeTime, PurgeSpeed, RecoverSpeed, Timeout, Block2AtmosTimeoutMs, AirBlastRecoverMilliPsi, AirBlastRecover2SwitchTimeoutMs);
            return Configuration;
        }

        public override bool HasChanges
        {
            get
            {
                var config = Configuration as AirBlastOperationConfig;
                // base.HasChanges is checked first and short-circuits the field comparison. With a
                // null or foreign Configuration every config?. value is null, so the first
                // comparison is already true; for example PressureMilliPsi 0 against null gives
                // true.
                bool anyChanges = base.HasChanges ? true : (PressureMilliPsi != config?.PressureMilliPsi || 
                                                            BuildSpeed != config?.BuildSpeed ||
                                                            BuildTimeout != config?.BuildTimeout ||
                                                            PurgeTime != config?.PurgeTime ||
                                                            PurgeSpeed != config?.PurgeSpeed ||
                                                            RecoverSpeed != config?.RecoverSpeed ||
                                                            Timeout != config?.Timeout ||
                                                            Block2AtmosTimeoutMs != config?.Block2AtmosTimeoutMs ||
                                                            AirBlastRecoverMilliPsi != config?.AirBlastRecoverMilliPsi ||
                                                            AirBlastRecover2SwitchTimeoutMs != config?.AirBlastRecover2SwitchTimeoutMs);
                return anyChanges; 
            }
        }

        public override void Cancel()
        {
            // Nothing is restored unless HasChanges reports a difference; then base.Cancel runs
            // before the fields are copied back from Configuration.
            if (HasChanges)
            {
                base.Cancel();
                var configuration = Configuration as AirBlastOperationConfig;
                // If Configuration is null or of another type, base.Cancel has still run but the
                // fields keep their edited values.
                if(configuration != null)
                {
                    PressureMilliPsi = configuration.PressureMilliPsi;
                    BuildSpeed = configuration.BuildSpeed;
                    BuildTimeout = configuration.BuildTimeout;
                    PurgeTime = configuration.PurgeTime;
                    PurgeSpeed = configuration.PurgeSpeed;
                    RecoverSpeed = configuration.RecoverSpeed;
                    Timeout = configuration.Timeout;
                    Block2AtmosTimeoutMs = configuration.Block2AtmosTimeoutMs;
                    AirBlastRecoverMilliPsi = configuration.AirBlastRecoverMilliPsi;
                    AirBlastRecover2SwitchTimeoutMs = configuration.AirBlastRecover2SwitchTimeoutMs;
                }
            }
        }

    }
}
