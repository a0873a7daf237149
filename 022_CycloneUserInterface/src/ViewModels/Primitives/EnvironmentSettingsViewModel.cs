using System;
using System.ComponentModel;
using System.Threading;
using Common.Business;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Common.Services;
using Cyclone.UserInterface.Interfaces;
namespace Cyclone.UserInterface.ViewModels.Primitives
{
    /// <summary>
    /// The wizard used to configure the machine's environment.
    /// </summary>
    public class EnvironmentSettingsViewModel : PrimitiveViewModel
    {
        private Common.Business.EnvironmentSettingsWizardStage _wizardStage;
                                                /// <summary> Backing field for HostName. </summary>
                private string               _hostName;
                                            /// <summary> Backing field for PrinterSerialNumber. </summary>
                private string               _printerSerialNumber;
                        /// <summary> Backing field for CurrentLanguage. </summary>
                        private string               _currentLanguage;
                        /// <summary> Backing field for ChangeNeeded. </summary>
                        private bool                 _changeNeeded;
                        /// <summary> Backing field for Year. </summary>
                        private int                  _year;
                        /// <summary> Backing field for Month. </summary>
                        private int                  _month;
                        /// <summary> Backing field for Day. </summary>
                        private int                  _day;
                        /// <summary> Backing field for Hour. </summary>
                        private int                  _hour;
                        /// <summary> Backing field for Minute. </summary>
                        private int                  _minute;
                        /// <summary> Backing field for Second. </summary>
                        private int                  _second;
                        /// <summary> Backing field for IsDynamicNetwork. </summary>
                        private bool                 _isDynamicNetwork;
            

            /// <summary> Backing field for CurrentIPAddress. </summary>
            private int[]                _currentIPAddress;
            /// <summary> Backing field for CurrentSubnetMask. </summary>
            private int[]                _currentSubnetMask;
            /// <summary> Backing field for CurrentGatewayAddress. </summary>
            private int[]                _currentGatewayAddress;
            /// <summary> Backing field for CurrentMtConnectUserSelection. </summary>
        private MtConnectAuthorizationType _mtConnectUserSelection;
        private string _currentActivationCode;
        private string _currentMtConnectGatewayAddress;

        /// <summary>
        /// Initializes a new instance of <see cref="EnvironmentSettingsViewModel"/>
        /// </summary>
        /// <param name="tokenSource">A <see cref="CancellationTokenSource"/> to pass on.</param>
        /// <param name="operationConfigurationFactory">An <see cref="IOperationConfigurationFactory"/> used to create <see cref="EnvironmentSettingsConfiguration"/>s</param>
        /// <param name="opConfiguration">A base <see cref="IOperationConfiguration"/></param>
        /// <param name="dragCanvas">An <see cref="IDragCanvas"/> to be used for drag and drop functionalities</param>
        public EnvironmentSettingsViewModel(CancellationTokenSource tokenSource, 
            IOperationConfigurationFactory operationConfigurationFactory, 
            IOperationConfiguration opConfiguration, 
            IDragCanvas? dragCanvas = null) 
            : base(OperationPrimitive.EnvironmentSettings, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // A null opConfiguration falls back to the factory's configuration for this primitive,
            // and a configuration of any other type leaves the stage at its default value.
            if ((opConfiguration ?? operationConfigurationFactory.GetConfiguration(OperationPrimitive.EnvironmentSettings)) is IEnvironmentSettingsConfiguration environmentSettingsConfiguration)
            {
                // Only the wizard stage is loaded here. The language, date, network and licensing
                // fields start unset until Cancel assigns them.
                _wizardStage = environmentSettingsConfiguration.WizardStage;
            }
            // This is set after the stage is loaded, so the stage load does not depend on Name.
            Name = "Environment Settings";
        }
        

        /// <summary>
        /// The current wizard setup stage. In-step number.
        /// </summary>
        [DisplayName("Environment Settings wizard stage")]
        public Common.Business.EnvironmentSettingsWizardStage WizardStage
        {
            get { return _wizardStage; }
            // The setter is private and raises the stage notifications for all five stage flags,
            // so bindings to each flag re-read it.
            private set
            {
                _wizardStage = value;
                NotifyStageChanged();
            }
        }

        /// <summary>
        /// The current language.
        /// </summary>
        [DisplayName("Current language")]
        public string CurrentLanguage 
        {
            get => _currentLanguage; 
            // Every property here passes an empty first argument with its own name second. Only
            // the second argument changes between the setters in this file.
            private set { _currentLanguage = value; NotifyPropertyChanged("", "CurrentLanguage"); } 
        }

        /// <summary>
        /// A flag indicating if a change to the current time and date was made.
        /// </summary>
        [DisplayName("Change was done")]
        public bool ChangeNeeded 
        {
            get => _changeNeeded;
            private set { _changeNeeded = value; NotifyPropertyChanged("", "ChangeNeeded"); } 
        }

        /// <summary>
        /// The current year
        /// </summary>
        [DisplayName("Year")]
        public int Year 
        {
            get => _year; 
            private set { _year = value; NotifyPropertyChanged("", "Year"); } 
        }

        /// <summary>
        /// The current month
        /// </summary>
        [DisplayName("Month")]
        public int Month 
        {
            get => _month; 
            private set { _month = value; NotifyPropertyChanged("", "Month"); } 
        }

        /// <summary>
        /// The current day
        /// </summary>
        [DisplayName("Day")]
        public int Day 
        {
            get => _day;
            private set { _day = value; NotifyPropertyChanged("", "Day"); } 
        }

        /// <summary>
        /// The current hour
        /// </summary>
        [DisplayName("Hour")]
        public int Hour 
        {
            get => _hour; 
            private set { _hour = value; NotifyPropertyChanged("", "Hour"); } 
        }

        /// <summary>
        /// The current minute
        /// </summary>
        [DisplayName("Minute")]
        public int Minute 
        {
            get => _minute; 
            private set { _minute = value; NotifyPropertyChanged("", "Minute"); } 
        }

        /// <summary>
        /// The current second
        /// </summary>
        [DisplayName("Second")]
        public int Second 
        {
            get => _second; 
            private set { _second = value; NotifyPropertyChanged("", "Second"); } 
        }

        /// <summary>
        /// The seettings host name.
        /// </summary>
        [DisplayName("Host name")]
        public string HostName 
        {
            get => _hostName;
            private set { _hostName = value; NotifyPropertyChanged("", "HostName"); } 
        }

        /// <summary>
        /// The seettings printer serial number.
        /// </summary>
        [DisplayName("Printer serial number")]
        public string PrinterSerialNumber 
        {
            get => _printerSerialNumber; 
            private set { _printerSerialNumber = value; NotifyPropertyChanged("", "PrinterSerialNumber"); } 
        }
        
        /// <summary>
        /// A flag indicatin if the network is dynamic(DHCP) or static(manual setting of subnet and IP)
        /// </summary>
        [DisplayName("Is dynamic network?")]
        public bool IsDynamicNetwork 
        {
            get => _isDynamicNetwork; 
            // A true value means the address, mask and gateway arrays are not set by hand.
            private set { _isDynamicNetwork = value; NotifyPropertyChanged("", "IsDynamicNetwork"); } 
        }

        /// <summary>
        /// The network IP address.
        /// </summary>
        [DisplayName("IP address")]
        public int[] CurrentIPAddress 
        {
            get => _currentIPAddress; 
            private set { _currentIPAddress = value; NotifyPropertyChanged("", "CurrentIPAddress"); } 
        }

        /// <summary>
        /// The network's subnet mask.
        /// </summary>
        [DisplayName("Subnet mask")]
        public int[] CurrentSubnetMask 
        {
            get => _currentSubnetMask; 
            private set { _currentSubnetMask = value; NotifyPropertyChanged("", "CurrentSubnetMask"); } 
        }

        /// <summary>
        /// The network's gateway IP address.
        /// </summary>
        [DisplayName("Gateway address")]
        public int[] CurrentGatewayAddress 
        {
            get => _currentGatewayAddress; 
            private set { _currentGatewayAddress = value; NotifyPropertyChanged("", "CurrentGatewayAddress"); } 
        }

        /// <summary>
        /// The machine's mt connect gateway address.
        /// </summary>
        [DisplayName("Connectivity Gateway address")]
        public string CurrentMtConnectGatewayAddress 
        {
            get => _currentMtConnectGatewayAddress; 
            private set { _currentMtConnectGatewayAddress = value; NotifyPropertyChanged("", "CurrentMtConnectGatewayAddress"); } 
        }
        /// <summary>
        /// The machine's activation code.
        /// </summary>
        [DisplayName("Activation Key")]
        public string CurrentPassCode 
        {
            get => _currentActivationCode; 
            private set { _currentActivationCode = value; NotifyPropertyChanged("", "CurrentPassCode"); } 
        }
        /// <summary>
        /// Communication with Mt-Connect Server user preferences.
        /// </summary>
        [DisplayName("Mt Connect User Selection")]
        public MtConnectAuthorizationType CurrentMtConnectUserSelection 
        {
            get => _mtConnectUserSelection; 
            private set { _mtConnectUserSelection = value; NotifyPropertyChanged("", "CurrentMtConnectUserSelection"); } 
        }

        /// <summary>
        /// The stage flags are all computed from the single _wizardStage field. When one flag
        /// changes, the others can flip too, so all five are raised together.
        /// </summary>
        private void NotifyStageChanged()
        {
            NotifyPropertyChanged("LanguageSettings", "NotifyStageChanged");
            NotifyPropertyChanged("DateTimeSettings", "NotifyStageChanged");
            NotifyPropertyChanged("PrinterModelSerialNumberHostnameSettings", "NotifyStageChanged");
            NotifyPropertyChanged("NetworkSettings", "NotifyStageChanged");
            NotifyPropertyChanged("Finish", "NotifyStageChanged");
        }
        
        /// <summary>
        /// A value indicating if setup set to <see cref="EnvironmentSettingsWizardStage.Language"/>.  
        /// </summary>
        public bool LanguageSettings
        {
            get => _wizardStage == EnvironmentSettingsWizardStage.Language;
            // The assigned value is ignored, so setting any stage flag to false still selects that
            // stage. The flags act like radio buttons, where only a true from the selected button
            // is expected.
            set
            {
                _wizardStage = EnvironmentSettingsWizardStage.Language;
                NotifyStageChanged();
            }
        }

        /// <summary>
        /// A value indicating if setup set to <see cref="EnvironmentSettingsWizardStage.DateAndTime"/>
        /// </summary>
        public bool DateTimeSettings
        {
            get => _wizardStage == EnvironmentSettingsWizardStage.DateAndTime;
            set
            {
                _wizardStage = EnvironmentSettingsWizardStage.DateAndTime;
                NotifyStageChanged();
            }
        }

        /// <summary>
        /// A value indicating if setup set to <see cref="EnvironmentSettingsWizardStage.PrinterModelSerialNumberHostname"/>
        /// </summary>
        public bool PrinterModelSerialNumberHostnameSettings
        {
            get => _wizardStage == EnvironmentSettingsWizardStage.PrinterModelSerialNumberHostname;
            set
            {
                _wizardStage = EnvironmentSettingsWizardStage.PrinterModelSerialNumberHostname;
                NotifyStageChanged();
            }
        }

        /// <summary>
        ///A value indicating if setup set to <see cref="EnvironmentSettingsWizardStage.Network"/>
        /// </summary>
        public bool NetworkSettings
        {
            get => _wizardStage == EnvironmentSettingsWizardStage.Network;
            set
            {
                _wizardStage = EnvironmentSettingsWizardStage.Network;
                NotifyStageChanged();
            }
        }

        /// <summary>
        /// A value indicating if setup set to <see cref="EnvironmentSettingsWizardStage.Finish"/>
        /// </summary>
        public bool Finish
        {
            
            get => _wizardStage == EnvironmentSettingsWizardStage.Finish;
            set
            {
                _wizardStage = EnvironmentSettingsWizardStage.Finish;
                NotifyStageChanged();
            }
        }
        
        /// <summary>
        /// A value indicating if the setup stage has changed.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                // Only the wizard stage counts toward changes here. Edits to the language, date,
                // network or licensing fields never make this return true.
                bool hasChanges = false;
                if (Configuration is IEnvironmentSettingsConfiguration configuration)
                {
                    if (_wizardStage != configuration.WizardStage)
                        hasChanges = true;
                }

                return hasChanges || base.HasChanges;
            }
        }

        /// <summary>
        /// Restores the wizard stage of the current <see cref="IEnvironmentSettingsConfiguration"/> and resets all other values.
        /// </summary>
        public override void Cancel()
        {
            // base.Cancel runs first so the shared state is restored before this step's fields are
            // reset.
            base.Cancel();
            // If Configuration is not an environment settings configuration, nothing in this class
            // is reset and no notifications are raised.
            if (Configuration is IEnvironmentSettingsConfiguration configuration)
            {
                // Only the stage comes back from the configuration. Every other field is reset to
                // a fixed default, because the configuration stores nothing else.
                _wizardStage = configuration.WizardStage;
                _hostName = "";
                _printerSerialNumber = "";
                _currentLanguage = "";
                _changeNeeded = false;
                _year = 0;
                // Month and day reset to 1 rather than 0, which keeps them inside the valid
                // calendar range. Year 0 and the zero time fields are left as sentinels.
                _month = 1;
                _day = 1;
                _hour = 0;
                _minute = 0;
                _second = 0;
                _isDynamicNetwork = false;
                // New arrays are created on each reset, so no previously exposed array is changed
                // in place.
                _currentIPAddress = new int[4] { 0, 0, 0, 0 };
                _currentSubnetMask = new int[4] { 0, 0, 0, 0 };
                _currentGatewayAddress = new int[4] { 0, 0, 0, 0 };
                // The backing fields are written directly, so no per-property notifications fire.
                // The single notification with the Cancel name is the only signal for these
                // values.
                _currentActivationCode = String.Empty;
                _currentMtConnectGatewayAddress = String.Empty;
                _mtConnectUserSelection = MtConnectAuthorizationType.not_defined;
                NotifyStageChanged();
                NotifyPropertyChanged("", "Cancel");
            }
        }

        /// <summary>
        /// Create a new <see cref="IEnvironmentSettingsConfiguration"/>.
        /// </summary>
        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Only the alias, ids and wizard stage are persisted. The other values held by this
            // view model are not part of the saved configuration.
            Configuration = OperationConfigurationFactory.CreateEnvironmentSettingsConfiguration(Alias,id,nextId,_wizardStage);
            return Configuration;
        }
    }
}
