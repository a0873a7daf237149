/*
 * Holds the outcome of the environment-settings wizard: languages, printer model, network state
 * and addressing, host-name and date-time results, and the MtConnect gateway, pass code and
 * authorization fields. The constructor gives most fields a starting value, so code that reads the
 * result early gets defined values.
 */
using Common.Business.Interfaces.Models;
using Common.Services;
using Common.Services.Interfaces;

namespace Common.Business.Models
{
  public class EnvironmentSettingsResult : IEnvironmentSettingsResult
  {
    public EnvironmentSettingsResult()
    {
      NetworkSettingsError = NetworkSettingsErrors.NetworkNoError;
      HostNameChangeError = HostNameChangeErrors.HostNameToBeUpdated;
      IsDynamicNetwork  = true;
      // Each address is kept as four separate ints, one per octet, and starts as all zeros.
      // SupportedLanguages, PrinterModel, NetworkStatus and IsDateTimeChangeOK are not set here
      // and keep their type defaults: null, the enum's zero value or false.
      CurrentIPAddress = new int[4];
      CurrentSubnetMask = new int[4];
      CurrentGatewayAddress = new int[4];
      CurrentPassCode = string.Empty;
      CurrentMtConnectGatewayAddress = string.Empty;
      IsBringUp = false;
      IsMasterSerial = false;
      CurrentAuthorizationStatus = MtConnectAuthorizationType.MtConnectNotAuth;
      MtConnectConfigurationError = MtConnectConfigurationErrors.MtConnectValidAddress;
    }
    public string[] SupportedLanguages { get; set; }
    public string PrinterModel { get; set; }
    public NetworkStatus NetworkStatus { get; set; }
    public NetworkSettingsErrors NetworkSettingsError { get; set; }
    public bool IsDynamicNetwork { get; set; }
    public int[] CurrentIPAddress { get; set; }
    public int[] CurrentSubnetMask { get; set; }
    public int[] CurrentGatewayAddress { get; set; }
    public HostNameChangeErrors HostNameChangeError { get; set; }
    public bool IsDateTimeChangeOK { get; set; }
    public string CurrentMtConnectGatewayAddress { get; set; }
    public bool IsBringUp { get; set; }
    public bool IsMasterSerial { get; set; }
    public string CurrentPassCode { get; set; }
    public MtConnectAuthorizationType CurrentAuthorizationStatus { get; set; }
    public MtConnectConfigurationErrors MtConnectConfigurationError { get; set; }
  }
}
