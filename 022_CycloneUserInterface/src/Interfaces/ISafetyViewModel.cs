/*
 * Disposable safety summary raising property changes: an observable collection of door status
 * strings and the lock's powered and active flags.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Cyclone.UserInterface.Interfaces
{
    public interface ISafetyViewModel: INotifyPropertyChanged, IDisposable
    {
        ObservableCollection<string> DoorStatuses { get; }
        bool LockPowered { get; }
        bool LockActive { get; }
    }
}
