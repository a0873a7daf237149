using Common.Services.Interfaces;
using System.ComponentModel;

namespace Cyclone.UserInterface.Interfaces.ParameterDomination
{
    /// <summary>
    /// Interface for providing a tool that wraps one Mrw data entry and lets the user modify it.
    /// Edits stay unsaved until Save, HasChanges reports them, Cancel discards them, and
    /// IsCanShareHeadChanged reports a Can Share Head change.
    /// </summary>
    public interface IMrwDataViewModel : IMrwData, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the mrw data to modify.
        /// </summary>
        IMrwData MrwData { get; }

        /// <summary>
        /// Gets a value indicating whether there are changes to this viewmodel that have not yet been saved.
        /// </summary>
        bool HasChanges { get; }

        /// <summary>
        /// Save the data in this viewmodel.
        /// </summary>
        void Save();

        /// <summary>
        /// Cancel any changes.
        /// </summary>
        void Cancel();

        /// <summary>
        /// Validate if the Can Share Head changed.
        /// </summary>
        public bool IsCanShareHeadChanged();
    }
}
