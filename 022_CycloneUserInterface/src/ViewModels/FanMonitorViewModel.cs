/*
 * Represents one fan in the view. It holds the fan's name, id and a duty cycle set from the view,
 * and it sends that duty cycle to the command handler adapter when SetFanDutyCommand runs. Zone,
 * rpm and rpm limits come from the latest IFanData passed to Update, and every reading is 0 before
 * the first Update.
 */
using Cyclone.UserInterface.Interfaces;
using System;
using System.Windows.Input;
using Common.CommandClient.Interfaces;
using Common.Services.Interfaces;
using Common.Utilities;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.ViewModels
{
    public class FanMonitorViewModel : ViewModelBase, IFanMonitorViewModel, IFanData
    {
        #region Private members

        private readonly ICommandHandlerAdapter _commandHandlerAdapter;
        private IFanData _fanData;
        private int _dutyCycle;

        private ICommand _setFanDutyCommand;

        #endregion

        #region Constructors

        public FanMonitorViewModel(string name, int id) : base("FanMonitorViewModel")
        {
            if (String.IsNullOrWhiteSpace(name))
                throw new ArgumentNullException("name");

            // The adapter is taken from InterfaceRepository at construction, and a missing
            // registration stops construction with an exception.
            _commandHandlerAdapter = InterfaceRepository.Get<ICommandHandlerAdapter>();
            if (_commandHandlerAdapter == null) throw new NullReferenceException("_commandHandlerAdapter");

            Name = name;
            Id = id;
        }

        #endregion

        #region IFanMonitorViewModel implementation

        public int Id { get; }
        public string Name { get; set; }

        public int DutyCycle
        {
            get
            {
                return _dutyCycle;
            }
            set
            {
                // Assigning an equal value raises no change notification.
                if (_dutyCycle != value)
                {
                    _dutyCycle = value;
                    NotifyPropertyChanged("", "DutyCycle");
                }
            }
        }
        public ICommand SetFanDutyCommand => _setFanDutyCommand ?? (_setFanDutyCommand = new DelegateCommand(SetFanDuty));

        // Zone

        public int Zone => _fanData?.Zone ?? 0;
        /// <summary>
        /// Each reading forwards to the last data passed to Update and falls back to 0 while none
        /// has arrived.
        /// </summary>
        public int Rpm => _fanData?.Rpm ?? 0;

        public int LowerRpmLimit => _fanData?.LowerRpmLimit ?? 0;
        public int UpperRpmLimit => _fanData?.UpperRpmLimit ?? 0;
        /// <summary>
        /// Example: limits 800 and 2400 give "[800, 2400]". Before any Update it shows "[0, 0]".
        /// </summary>
        public string RpmRangeString => $"[{LowerRpmLimit}, {UpperRpmLimit}]";

        #endregion
        
        #region ICommands implementation

        private void SetFanDuty()
        {
            // Sends the current Id and DutyCycle; the value is not checked here.
            _commandHandlerAdapter.EnableFan(Id, DutyCycle);
        }

        public void Update(IFanData data)
        {
            // Stores the reference and raises notifications naming Zone, Rpm and RpmRangeString.
            // The two limit properties are not named in a notification of their own.
            _fanData = data;
            NotifyPropertyChanged("Zone", "Update");
            NotifyPropertyChanged("Rpm", "Update");
            NotifyPropertyChanged("RpmRangeString", "Update");
        }

        #endregion
    }
}
