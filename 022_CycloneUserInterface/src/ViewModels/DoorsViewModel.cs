/*
 * Holds the shared door-lock state and the per-door view models, and refreshes them from incoming
 * door data. The interlock adapter comes from InterfaceRepository at construction. Setting
 * LockActive from the UI sends EnableInterlock. Update reflects the reported lock state without
 * sending it back, then passes the data to each door view model.
 */
using System;
using System.Collections.Generic;
using Common.CommandClient.Interfaces;
using Common.Services.Interfaces;
using Common.Utilities;
using Cyclone.UserInterface.Interfaces;
using Jaldetia.Common.Utilities.Interfaces;

namespace Cyclone.UserInterface.ViewModels
{
    public class DoorsViewModel : ViewModelBase, IDoorsViewModel
    {
        readonly ICommandHandlerAdapter? _commandHandlerAdapter;
        bool _lockPowered;
        bool _locActive;

        public DoorsViewModel(IEnumerable<IDoorViewModel>? doors) : base(nameof(DoorViewModel))
        {
            if (doors is null) { throw new ArgumentNullException(nameof(doors)); }

            _commandHandlerAdapter = InterfaceRepository.Get<ICommandHandlerAdapter>();
            if (_commandHandlerAdapter is null) { throw new NullReferenceException(nameof(_commandHandlerAdapter)); }

            DoorViewModels = doors;
        }

        public bool LockPowered
        {
            get => _lockPowered;
            set
            {
                if (value == _lockPowered) { return; }
                _lockPowered = value;
                NotifyPropertyChanged();
            }
        }

        public bool LockActive
        {
            get => _locActive;
            set
            {
                if (value == _locActive) { return; }
                _locActive = value;
                // Only a real change reaches here, so the interlock command is sent once per
                // toggle.
                _commandHandlerAdapter.EnableInterlock(value);
                NotifyPropertyChanged();
            }
        }

        public IList<bool>? Doors { get; private set; }

        public IEnumerable<IDoorViewModel> DoorViewModels { get; }

        public void Update(IDoorData data)
        {
            LockPowered = data.LockPowered;

            // The backing field is written directly, bypassing the setter, so reported lock state
            // raises a change notification without calling EnableInterlock.
            if (_locActive != data.LockActive)
            {
                _locActive = data.LockActive;
                NotifyPropertyChanged(nameof(LockActive), "Update");
            }

            Doors = data.Doors;
            foreach (var door in DoorViewModels)
            {
                door.Update(data);
            }
        }
    }
}
