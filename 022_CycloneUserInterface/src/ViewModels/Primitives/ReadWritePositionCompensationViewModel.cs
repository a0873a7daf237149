/*
 * Edits a position-compensation operation: a read or write direction, a printer or display target,
 * an axis, a timeout and a backup-on-start-up flag. The setters keep IsRead/IsWrite and
 * SendToPrinter/SendToDisplay as exclusive pairs, and setting BackupOnStartUp true clears all four
 * and forces the secondary axis. Only IsRead and SendToPrinter are stored, so their partners are
 * derived as negations when loading. HasChanges and Cancel compare against and restore from
 * Configuration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Common.Services;
using Common.Services.Errors;
using Common.Utilities;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class ReadWritePositionCompensationViewModel : PrimitiveViewModel, IReadWritePositionCompensation
    {
        private bool _isRead;
        private bool _isWrite;
        private bool _sendToPrinter;
        private bool _sendToDisplay;
        private Axis _selectedAxis;
        private TimeSpan _timeout;
        private bool _backupOnStartUp;

        #region constructor

        public ReadWritePositionCompensationViewModel(CancellationTokenSource tokenSource,
                                                 IOperationConfigurationFactory operationConfigurationFactory,
                                                 IOperationConfiguration opConfiguration = null,
                                                 IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.ReadWritePositionCompensation, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            var configuration = (opConfiguration == null ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.ReadWritePositionCompensation) : opConfiguration) as IReadWritePositionCompensationConfiguration;
            if (configuration != null)
            {
                Timeout = configuration.Timeout;
                SelectedAxis = configuration.Axis;
                IsRead = configuration.IsRead;
                // The stored configuration has a single read flag, so IsWrite is taken as its
                // opposite; SendToDisplay is derived from SendToPrinter the same way.
                IsWrite = !configuration.IsRead;
                SendToPrinter = configuration.SendToPrinter;
                SendToDisplay = !configuration.SendToPrinter;
                // Set last so that a stored true clears the four flags just loaded: IsRead true
                // with backup true ends with IsRead false, IsWrite false and axis Secondary.
                BackupOnStartUp = configuration.BackupOnStartUp;

            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// A new list is built on every read, with Secondary ahead of Primary.
        /// </summary>
        public IList<Axis> AxisTypes => new List<Axis>() { Axis.Secondary, Axis.Primary };

        [DisplayName("BackupOnStartUp")]
        public bool BackupOnStartUp
        {
            get => _backupOnStartUp;
            set
            {
                _backupOnStartUp = value;
                // Turning backup on clears both pairs and sets the secondary axis. Turning it off
                // leaves the other flags as they are.
                if (_backupOnStartUp)
                {
                    IsRead = false;
                    IsWrite = false;
                    SendToPrinter = false;
                    SendToDisplay = false;
                    SelectedAxis = Axis.Secondary;
                }
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Timeout")]
        public TimeSpan Timeout
        {
            get => _timeout;
            set
            {
                _timeout = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("IsRead")]
        public bool IsRead
        {
            get => _isRead;
            set
            {
                _isRead = value;
                // Cascades run only on true and only assign false, and a false assignment triggers
                // no further cascade, so the setters never nest more than one level deep.
                if (_isRead)
                {
                    IsWrite = false;
                    BackupOnStartUp = false;
                }
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Axis")]
        public Axis SelectedAxis
        {
            get => _selectedAxis;
            set
            {
                _selectedAxis = value;
                NotifyPropertyChanged();
            }
        }

        public bool IsWrite
        {
            get => _isWrite;
            set
            {
                _isWrite = value;
                // Mirrors IsRead: true clears IsRead and backup, while false changes nothing else.
                if (_isWrite)
                {
                    IsRead = false;
                    BackupOnStartUp = false;
                }
                NotifyPropertyChanged();
            }
        }

        public bool SendToPrinter
        {
            get => _sendToPrinter;
            set
            {
                _sendToPrinter = value;
                // The target pair follows the same rules as the direction pair.
                if (_sendToPrinter)
                {
                    SendToDisplay = false;
                    BackupOnStartUp = false;
                }
                NotifyPropertyChanged();
            }
        }

        public bool SendToDisplay
        {
            get => _sendToDisplay;
            set
            {
                _sendToDisplay = value;
                if(_sendToDisplay)
                { 
                    SendToPrinter = false;
                    BackupOnStartUp = false;
                }
                NotifyPropertyChanged();
            }
        }
        #endregion

        #region Overrides of PrimitiveViewModel

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Only _isRead and _sendToPrinter are passed, so IsWrite and SendToDisplay are not
            // stored. With IsRead and IsWrite both false, the saved read flag is false and
            // reloading turns IsWrite on.
            Configuration = OperationConfigurationFactory.CreateReadWritePositionCompensationConfiguration(Alias, id, nextId, _isRead, _sendToPrinter, _selectedAxis, Timeout, BackupOnStartUp);
            return Configuration;
        }
        public override bool HasChanges
        {
            get
            {
                var configuration = Configuration as IReadWritePositionCompensationConfiguration;
                // Compares the five stored values. Without a position-compensation configuration
                // only the base result counts.
                return base.HasChanges || (configuration != null && (configuration.Timeout != Timeout || configuration.IsRead != _isRead || configuration.SendToPrinter != _sendToPrinter || configuration.Axis != _selectedAxis || configuration.BackupOnStartUp != _backupOnStartUp));
            }
        }

        public override void Cancel()
        {
            if (HasChanges)
            {
                base.Cancel();
                var configuration = Configuration as IReadWritePositionCompensationConfiguration;
                if (configuration != null)
                {
                    // Values go through the setters so the exclusion rules run. BackupOnStartUp
                    // comes last, so a stored true again clears the flags and resets the axis.
                    Timeout = configuration.Timeout;
                    IsRead = configuration.IsRead;
                    SendToPrinter = configuration.SendToPrinter;
                    SelectedAxis = configuration.Axis;
                    BackupOnStartUp= configuration.BackupOnStartUp;
                }
            }
        }        
        #endregion
    }
}
