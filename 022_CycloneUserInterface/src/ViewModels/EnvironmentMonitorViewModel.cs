/*
 * Holds build-chamber and upper-chamber temperatures, changed only through Update, and raises
 * change notifications only for differences NumericExtensions.Equals7DigitPrecision does not treat
 * as equal.
 */
using Common.Services.Interfaces;
using Cyclone.UserInterface.Interfaces;
using Jaldetia.Common.Utilities.Helpers;

namespace Cyclone.UserInterface.ViewModels
{
    public class EnvironmentMonitorViewModel : ViewModelBase, IEnvironmentMonitorViewModel, IEnvironmentData
    {
        float _buildDegC;
        float _upperDegC;

        public EnvironmentMonitorViewModel() : base(nameof(EnvironmentMonitorViewModel)) {}

        public float BuildChamberDegC
        {
            get => _buildDegC;
            private set
            {
                // Values that compare equal at this precision are dropped without notifying.
                if (NumericExtensions.Equals7DigitPrecision(value, _buildDegC)) { return; }
                _buildDegC = value;
                NotifyPropertyChanged();
            }
        }

        public float UpperChamberDegC
        {
            get => _upperDegC;
            private set
            {
                if (NumericExtensions.Equals7DigitPrecision(value, _upperDegC)) { return; }
                _upperDegC = value;
                NotifyPropertyChanged();
            }
        }

        public void Update(IEnvironmentData data)
        {
            BuildChamberDegC = data.BuildChamberDegC;
            UpperChamberDegC = data.UpperChamberDegC;
        }
    }
}
