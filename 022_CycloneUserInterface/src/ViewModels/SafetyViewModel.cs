/*
 * Shows the printer's door and lock safety state. The constructor reads the door configurations
 * once, builds the initial door list from the printer's Safety data, and subscribes to printer
 * property changes. Lock changes are forwarded by name, and door changes rebuild the list on the
 * dispatcher. Dispose unsubscribes and releases the adapter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Threading;
using Common.CommandClient.Interfaces;
using Common.Hardware.Configuration;
using Common.Utilities;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels
{
    public class SafetyViewModel : ViewModelBase, ISafetyViewModel, IDisposable
    {
        private IPrinterAdapter _printerAdapter;
        private readonly IList<DoorConfiguration> _doorConfigurations;

        public SafetyViewModel() : base(nameof(SafetyViewModel))
        {
            _printerAdapter = InterfaceRepository.Get<IPrinterAdapter>();
            if (_printerAdapter == null) throw new NullReferenceException(nameof(_printerAdapter));
            var hardwareConfigurationAdapter = InterfaceRepository.Get<IHardwareConfigurationAdapter>();
            if (hardwareConfigurationAdapter == null) throw new NullReferenceException(nameof(hardwareConfigurationAdapter));
            
            _printerAdapter.PropertyChanged += OnPrinterPropertyChanged;
            _doorConfigurations = hardwareConfigurationAdapter.DoorConfigurations;
            DoorStatuses = new ObservableCollection<string>();
            UpdateDoorStates(_printerAdapter.Safety.Doors);
        }
        
        /// <summary>
        /// Holds one "name: Open/Closed" line per shown door, rebuilt in place so bindings keep the
        /// same collection instance.
        /// </summary>
        public ObservableCollection<string> DoorStatuses { get; private set; }

        public bool LockPowered => _printerAdapter.Safety.LockPowered;
        public bool LockActive => _printerAdapter.Safety.LockActive;
        
        private void OnPrinterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // nameof yields only the final identifier, so these cases match plain names such
                // as LockPowered, which are also this view model's property names.
                case nameof(_printerAdapter.Safety.LockPowered):
                case nameof(_printerAdapter.Safety.LockActive):
                    NotifyPropertyChanged(e.PropertyName);
                    break;
                case nameof(_printerAdapter.Safety.Doors):
                    // The collection is bound to the view, so it is changed on the dispatcher
                    // thread.
                    RunOnDispatcher(() =>
                        {
                            UpdateDoorStates(_printerAdapter.Safety.Doors);
                        },
                        DispatcherPriority.Normal);
                    break;
            }
        }

        /// <summary>
        /// Doors are matched to configuration by position: entry i uses the configuration whose
        /// Index is i. For states [true, false], with index 0 configured as "Front" and enabled and
        /// no entry for index 1, the list becomes "Front: Open" and "Door 2 (not configured):
        /// Closed". A configured but disabled door is left out.
        /// </summary>
        private void UpdateDoorStates(IList<bool> doorStates)
        {
            DoorStatuses.Clear();
            for (int i = 0; i < doorStates.Count(); i++)
            {
                var doorState = doorStates[i] ? "Open" : "Closed";
                DoorConfiguration doorConfiguration = _doorConfigurations.FirstOrDefault(c => c.Index == i);
                if (doorConfiguration != null && (!doorConfiguration.Enabled)) continue;
                var doorName = doorConfiguration == null ? $"Door {i + 1} (not configured)" : doorConfiguration.Name;
                DoorStatuses.Add($"{doorName}: {doorState}");
            }
        }

        public void Dispose()
        {
            // Clearing the field makes a second Dispose do nothing.
            if (_printerAdapter != null)
            {
                _printerAdapter.PropertyChanged -= OnPrinterPropertyChanged;
                _printerAdapter = null;
            }
        }
    }
}
