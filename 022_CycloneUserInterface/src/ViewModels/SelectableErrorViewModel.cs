/*
 * Holds one error entry for a selectable list, along with display state the view can change.
 */
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using System.ComponentModel;
using Cyclone.UserInterface.Interfaces;
using Common.Services;
using Common.Services.Utilities;

namespace Cyclone.UserInterface.ViewModels
{
    public class SelectableErrorViewModel : ModelBase
    {
        /// <summary>
        /// Defaults: no border, enabled, empty tooltip and not selected.
        /// </summary>
        private int _borderThickness = 0;
        private bool _isEnabled = true;
        private string _toolTip = string.Empty;
        private bool _isSelected;

        /// <summary>
        /// Code, Description, Source and Priority raise no change notification; HexCode is
        /// recomputed from Code on each read.
        /// </summary>
        public uint Code { get; set; }
        public string HexCode => UintToHexStringConverter.ToHex(Code);
        public string Description { get; set; }
        public string Source { get; set; }
        public ErrorSeverity Priority { get; set; }
        public bool IsSelected
        {
            get => _isSelected;

            set
            {
                // This setter and the other notifying setters raise PropertyChanged on every
                // assignment, even when the value is unchanged.
                _isSelected = value;
                NotifyPropertyChanged();
            }
        }

        public bool IsEnabled
        {
            get => _isEnabled;

            set
            {
                _isEnabled = value;
                NotifyPropertyChanged();
            }
        }

        public string ToolTip
        {
            get => _toolTip;

            set
            {
                _toolTip = value;
                NotifyPropertyChanged();
            }
        }

        public int BorderThickness
        {
            get => _borderThickness;

            set
            {
                _borderThickness = value;
                NotifyPropertyChanged();
            }
        }
    }
}
