/*
 * Formats an environment-settings wizard record as multi-line text for display. The constructor
 * seeds an EnvironmentSettingsResult with its defaults. Callers then fill in or replace that
 * result. DisplayData reads it field by field, writing one labelled line per field and ending each
 * line with a line break.
 */
using Common.Business.Interfaces.Models;
using System;
using System.Text;

namespace Common.Business.Models
{
  public class EnvironmentSettingsMaintenanceData : SequenceMaintenanceData, IEnvironmentSettingsMaintenanceData
  {

    public EnvironmentSettingsMaintenanceData(string name, Guid guid, TimeSpan printTime, TimeSpan systemOnTime) : base(name, guid, printTime, systemOnTime)
    {
      // Because the result starts out defaulted, the address arrays and most fields already hold
      // values, so DisplayData can run before real results arrive. The exception is the languages
      // list, which is not defaulted.
      EnvironmentSettingsResult = new EnvironmentSettingsResult();
    }

    public EnvironmentSettingsResult EnvironmentSettingsResult { get; set; }

    public override string DisplayData
    { 
      get 
      { 
        var sb = new StringBuilder();

        sb.Append($"{Name}");
        sb.AppendLine();
        // String.Join throws when SupportedLanguages is null, and the default result leaves it
        // unset, so it must be assigned before this property is read.
        sb.Append($"Supported languages: {String.Join(", ", EnvironmentSettingsResult.SupportedLanguages)}");
        sb.AppendLine();
        sb.Append($"Printer Model: {EnvironmentSettingsResult.PrinterModel}");
        sb.AppendLine();
        sb.Append($"Network status: {EnvironmentSettingsResult.NetworkStatus}");
        sb.AppendLine();
        sb.Append($"Network Settings Error code: {EnvironmentSettingsResult.NetworkSettingsError}");
        sb.AppendLine();
        sb.Append($"IsDynamicNetwork = {EnvironmentSettingsResult.IsDynamicNetwork}, " +
                  $"CurrentIPAddress = {String.Join(".", EnvironmentSettingsResult.CurrentIPAddress)}, " +
                  $"CurrentSubnetMask = {String.Join(".", EnvironmentSettingsResult.CurrentSubnetMask)}, " +
                  $"CurrentGatewayAddress = {String.Join(".", EnvironmentSettingsResult.CurrentGatewayAddress)}");
        sb.AppendLine();
        sb.Append($"HostNameChangeError: {EnvironmentSettingsResult.HostNameChangeError}");
        sb.AppendLine();
        sb.Append($"IsDateTimeChangeOK: {EnvironmentSettingsResult.IsDateTimeChangeOK}");
        sb.AppendLine();
        sb.Append($"CurrentMtConnectGatewayAddress = {EnvironmentSettingsResult.CurrentMtConnectGatewayAddress}, " +
                  $"CurrentPassCode = {EnvironmentSettingsResult.CurrentPassCode}, " +
                  $"CurrentAuthorizationStatus = {EnvironmentSettingsResult.CurrentAuthorizationStatus}");
        sb.AppendLine();
        sb.Append($"Mt Connect Configuration Error = {EnvironmentSettingsResult.MtConnectConfigurationError}");
        sb.AppendLine();
        sb.Append($"Mt Connect IsBringUp = {EnvironmentSettingsResult.IsBringUp}");
        sb.AppendLine();
        sb.Append($"Mt Connect IsMasterSerial = {EnvironmentSettingsResult.IsMasterSerial}");
        sb.AppendLine();
        return sb.ToString(); 
      }
    }
    
  }
}
