/*
 * A read-only snapshot for the initial environment setup screens. It covers the wizard stage, the
 * language, clock fields split from year down to second, host and printer identity, network
 * addressing, and MtConnect gateway and authorization state. IsBringUp is the only member that can
 * be set through this interface.
 */
using Common.Services;

namespace Common.Business.Interfaces.Operations;

public interface IEnvironmentSettings
{
    // initial setup screens
    public EnvironmentSettingsWizardStage WizardStage { get; }
    public string CurrentLanguage { get; }
    public bool ChangeNeeded { get; }
    public int Year { get; }
    public int Month { get; }
    public int Day { get; }
    public int Hour { get; }
    public int Minute { get; }
    public int Second { get; }
    public string HostName { get; }
    
    public string PrinterModel { get; }
    public string PrinterSerialNumber { get; }

    public bool IsDynamicNetwork { get; }
    /// <summary>
    /// The IP address, subnet mask and gateway are int arrays, while the MtConnect gateway address
    /// is a string.
    /// </summary>
    public int[] CurrentIPAddress { get; }
    public int[] CurrentSubnetMask { get; }
    public int[] CurrentGatewayAddress { get; }

    public string CurrentMtConnectGatewayAddress { get; }
    public bool IsBringUp { get; set; }
    public string CurrentPassCode { get; }
    public MtConnectAuthorizationType CurrentAuthorizationStatus { get; }
    public MtConnectConfigurationErrors MtConnectConfigurationError { get; }
    
    public int CurrentMtConnectUserSelection { get; }
    
    public NetworkStatus NetworkStatus { get; }
}
