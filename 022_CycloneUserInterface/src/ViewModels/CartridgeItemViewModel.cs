/*
 * Wraps a zero-based cartridge number for display as a selectable item. IsSelected raises a change
 * notification on every assignment, even when the value is the same.
 */
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.ViewModels
{
    public class CartridgeItemViewModel : ViewModelBase
    {
        private bool _isSelected;

        public CartridgeItemViewModel(int cartridgeNumber, bool isSelected) : base(nameof(CartridgeItemViewModel))
        {
            // The display text is one-based, so cartridge 0 shows as "1".
            CartridgeNumberText = string.Format($"{cartridgeNumber + 1}");
            CartridgeNumber = cartridgeNumber;
            IsSelected = isSelected;
        }

        public string CartridgeNumberText { get; }

        public int CartridgeNumber { get; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                NotifyPropertyChanged(string.Empty, "IsSelected");
            }
        }
    }
}
