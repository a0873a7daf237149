/*
 * Pairs the information read from a cartridge with the material configuration it maps to, as a
 * bindable model. Both values come in through the constructor without any notification. Later
 * assignments through the properties raise a change notification only when a different object
 * reference is set, so assigning the same instance again stays silent.
 */
using Common.Business.Interfaces.Configuration;
using Common.Business.Interfaces.Models;
using Jaldetia.Common.Utilities.MVVM;
using System.ComponentModel;
using Common.Services.Interfaces;

namespace Common.Business.Models
{
    public class Material : ModelBase, IMaterial
    {
        private ICartridgeInfo _cartridgeInfo;
        private IMaterialConfiguration _configuration;
        
        public Material(ICartridgeInfo cartridgeInfo, IMaterialConfiguration configuration)
        {
            _cartridgeInfo = cartridgeInfo;
            _configuration = configuration;
        }


        [Description("Information that is retrieved from the cartridge")]
        public ICartridgeInfo CartridgeInfo
        {
            get { return _cartridgeInfo; }
            set
            {
                // The comparison is by reference, not equality: an equal but distinct object still
                // counts as a change and notifies.
                if (ReferenceEquals(_cartridgeInfo, value))
                    return;
                _cartridgeInfo = value;
                NotifyPropertyChanged();
            }
        }
        
        [Description("Material Configuration Information")]
        public IMaterialConfiguration Configuration
        {
            get { return _configuration; }
            set
            {
                if (ReferenceEquals(_configuration, value))
                    return;
                _configuration = value;
                NotifyPropertyChanged();
            }
        }
    }
}
