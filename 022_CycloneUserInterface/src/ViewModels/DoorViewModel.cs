/*
 * Shows the open or closed state of one door, chosen by its position in the door list of incoming
 * door data.
 */
using System;
using Common.Services.Interfaces;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels
{
    public class DoorViewModel : ViewModelBase, IDoorViewModel
    {
        readonly int _index;
        bool _open;

        public DoorViewModel(string name, int index) : base(nameof(DoorViewModel))
        {
            if (string.IsNullOrEmpty(name)) { throw new ArgumentNullException(nameof(name)); }

            // The index is this door's slot in IDoorData.Doors, so it cannot be negative.
            if (index < 0) { throw new ArgumentOutOfRangeException(nameof(index)); }

            Name = name;
            _index = index;
        }

        public string? Name { get; set; }

        public bool Open
        {
            get => _open;
            set
            {
                if (_open == value) { return; }

                _open = value;
                NotifyPropertyChanged();
            }
        }

        public void Update(IDoorData data)
        {
            // An index past the end of the incoming list leaves Open unchanged. For example, index
            // 3 with 2 doors reported does nothing.
            if (_index < data.Doors.Count) { Open = data.Doors[_index]; }
        }
    }
}
