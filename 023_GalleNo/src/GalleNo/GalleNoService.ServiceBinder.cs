#pragma warning disable 0414, 1591, 8981
#region Designer generated code

using grpc = global::Grpc.Core;

namespace GalleNo;

public static partial class GalleNoService
{
  /// <summary>
  /// GeneratedCodeAttribute marks the method as tool-produced, so analyzers that honour it can skip
  /// it; its version argument is null here. BindService returns nothing and keeps no state: all of
  /// its effect is the sequence of AddMethod calls on serviceBinder. That parameter must not be
  /// null, because the first call below is an instance call on it.
  /// </summary>
  [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
  public static void BindService(grpc::ServiceBinderBase serviceBinder, GalleNoServiceBase serviceImpl)
  {
    // Every line has the same shape. AddMethod infers TRequest and TResponse from both arguments,
    // so the descriptor's types and the delegate's generic arguments must agree or the line does
    // not compile. Handshake is the only entry with VoidMessage on both sides. The null test is
    // repeated on each line rather than hoisted, but nothing here reassigns serviceImpl, so all
    // 108 lines take the same branch.
    serviceBinder.AddMethod(__Method_Handshake, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.VoidMessage>(serviceImpl.Handshake));
    // CanExecute maps a CommandTypeMessage to a BoolMessage, so callers get a yes or no answer
    // rather than a response code. A method group such as serviceImpl.CanExecute creates a
    // delegate whose target is serviceImpl. As a result, every handler registered here calls into
    // the same object, which the server may invoke from several calls at once.
    serviceBinder.AddMethod(__Method_CanExecute, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.CommandTypeMessage, global::GalleNo.BoolMessage>(serviceImpl.CanExecute));
    // PrepareForMaintenance is the first of many entries that take a plain StringMessage. Others
    // include SelectFromList, the super-user password methods, ResetCounter, ExportData and
    // several job and remote-session calls. The message type alone therefore doesn't show which
    // operation a payload belongs to; only the descriptor does.
    serviceBinder.AddMethod(__Method_PrepareForMaintenance, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.StringMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.PrepareForMaintenance));
    serviceBinder.AddMethod(__Method_GlobalButtonEvent, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.GlobalButtonMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.GlobalButtonEvent));
    // Pause, EmergencyStop, Continue, Yes, No and Play carry no payload and return
    // ResponseCodeMessage, so they differ only in their descriptor. If two of these descriptors
    // were swapped between lines, the code would still compile because the types agree, and calls
    // would reach the wrong handler.
    serviceBinder.AddMethod(__Method_Pause, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.Pause));
    serviceBinder.AddMethod(__Method_EmergencyStop, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.EmergencyStop));
    // Cancel takes a BoolMessage, unlike its neighbours Pause and Continue, so its handler
    // receives one flag with the request.
    serviceBinder.AddMethod(__Method_Cancel, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.BoolMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.Cancel));
    serviceBinder.AddMethod(__Method_Continue, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.Continue));
    serviceBinder.AddMethod(__Method_Yes, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.Yes));
    serviceBinder.AddMethod(__Method_No, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.No));
    serviceBinder.AddMethod(__Method_Play, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.Play));
    // SelectFromList takes a single StringMessage, whereas LoopFromList further down takes a
    // StringArrayMessage.
    serviceBinder.AddMethod(__Method_SelectFromList, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.StringMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.SelectFromList));
    // UpdateParameters accepts ParameterValuesMessage, the same type that GetParameterValues,
    // GetParameterValuesByCategory and GetParameterValuesBySubcategory return. A value read
    // through those methods therefore has the shape this one accepts. UpdateProperties takes its
    // own PropertyValueMessage.
    serviceBinder.AddMethod(__Method_UpdateParameters, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.ParameterValuesMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.UpdateParameters));
    serviceBinder.AddMethod(__Method_UpdateProperties, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.PropertyValueMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.UpdateProperties));
    // The super-user password methods are split between these two lines and
    // GetSuperUserPasswordToken below. Setting and validating each take a StringMessage and return
    // a response code, while the token getter takes nothing and returns a StringMessage.
    serviceBinder.AddMethod(__Method_SetSuperUserPassword, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.StringMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.SetSuperUserPassword));
    serviceBinder.AddMethod(__Method_ValidateSuperUserPassword, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.StringMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.ValidateSuperUserPassword));
    // ResetCounter takes a StringMessage, while GetCounters below returns a
    // MaintenanceCountersArray.
    serviceBinder.AddMethod(__Method_ResetCounter, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.StringMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.ResetCounter));
    // BeginService and EndService both map VoidMessage to ResponseCodeMessage. The binder records
    // them as two independent methods, and nothing in this registration enforces an order between
    // them.
    serviceBinder.AddMethod(__Method_BeginService, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.BeginService));
    serviceBinder.AddMethod(__Method_EndService, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.EndService));
    // MoveAxis and SpinAxis each have a dedicated request type, while the five axis methods after
    // them share AxisMessage.
    serviceBinder.AddMethod(__Method_MoveAxis, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.MoveAxisMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.MoveAxis));
    serviceBinder.AddMethod(__Method_SpinAxis, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.SpinAxisMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.SpinAxis));
    // StopSpinAxis, AbortSpinAxis, WaitAxis, HomeAxis and DisableAxis all have the same signature,
    // AxisMessage to ResponseCodeMessage. For these lines, only the descriptor name keeps each
    // handler attached to its own method.
    serviceBinder.AddMethod(__Method_StopSpinAxis, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.AxisMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.StopSpinAxis));
    serviceBinder.AddMethod(__Method_AbortSpinAxis, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.AxisMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.AbortSpinAxis));
    serviceBinder.AddMethod(__Method_WaitAxis, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.AxisMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.WaitAxis));
    serviceBinder.AddMethod(__Method_HomeAxis, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.AxisMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.HomeAxis));
    serviceBinder.AddMethod(__Method_DisableAxis, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.AxisMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.DisableAxis));
    // EnableUv takes an IntMessage while SetSSLedOn takes a BoolMessage. EnableWasteCure uses its
    // own WasteCureMessage.
    serviceBinder.AddMethod(__Method_EnableUv, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.IntMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.EnableUv));
    serviceBinder.AddMethod(__Method_SetSSLedOn, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.BoolMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.SetSSLedOn));
    serviceBinder.AddMethod(__Method_EnableWasteCure, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.WasteCureMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.EnableWasteCure));
    // The two pump moves use separate request types, MoveMaterialPumpMessage and
    // MoveWastePumpMessage, so their payloads can't be mixed up at compile time.
    serviceBinder.AddMethod(__Method_MoveMaterialPump, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.MoveMaterialPumpMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.MoveMaterialPump));
    serviceBinder.AddMethod(__Method_MoveWastePump, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.MoveWastePumpMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.MoveWastePump));
    // PressvacPumpSpin is the only entry here with a DoubleMessage request. GetValidPumpIds, next,
    // takes no payload and returns an IntArrayMessage.
    serviceBinder.AddMethod(__Method_PressvacPumpSpin, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.DoubleMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.PressvacPumpSpin));
    serviceBinder.AddMethod(__Method_GetValidPumpIds, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.IntArrayMessage>(serviceImpl.GetValidPumpIds));
    // SetPressvacValve has its own message type. EnablePressVac, EnableInterlock and, further
    // down, EnableDisableThermistorControlLoop each take a single BoolMessage.
    serviceBinder.AddMethod(__Method_SetPressvacValve, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.SetPressvacValveMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.SetPressvacValve));
    serviceBinder.AddMethod(__Method_EnablePressVac, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.BoolMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.EnablePressVac));
    // EnableFan uses EnableFanMessage rather than BoolMessage, and SetHeaterSetpoints and
    // SetRgbLed likewise have dedicated request types.
    serviceBinder.AddMethod(__Method_EnableFan, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.EnableFanMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.EnableFan));
    serviceBinder.AddMethod(__Method_EnableInterlock, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.BoolMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.EnableInterlock));
    serviceBinder.AddMethod(__Method_SetHeaterSetpoints, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.SetHeaterSetpointsMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.SetHeaterSetpoints));
    serviceBinder.AddMethod(__Method_SetRgbLed, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.SetRgbLedMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.SetRgbLed));
    // ExportData takes a StringMessage and MigrateParameters takes a MigrateParametersMessage;
    // both report back through ResponseCodeMessage.
    serviceBinder.AddMethod(__Method_ExportData, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.StringMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.ExportData));
    serviceBinder.AddMethod(__Method_MigrateParameters, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.MigrateParametersMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.MigrateParameters));
    // ErrorShutdown, ErrorPowerDown and ResumeJob take no payload. CleanResumableJob and
    // ClearAlert then carry a UintMessage, and ClearAllAlerts and ClearIsLastOperation again take
    // none.
    serviceBinder.AddMethod(__Method_ErrorShutdown, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.ErrorShutdown));
    serviceBinder.AddMethod(__Method_ErrorPowerDown, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.ErrorPowerDown));
    serviceBinder.AddMethod(__Method_ResumeJob, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.ResumeJob));
    // UintMessage is the request type for CleanResumableJob and ClearAlert here, and for the six
    // job methods from JobMoveUp to JobStop further down.
    serviceBinder.AddMethod(__Method_CleanResumableJob, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.UintMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.CleanResumableJob));
    serviceBinder.AddMethod(__Method_ClearAlert, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.UintMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.ClearAlert));
    serviceBinder.AddMethod(__Method_ClearAllAlerts, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.ClearAllAlerts));
    serviceBinder.AddMethod(__Method_ClearIsLastOperation, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.ClearIsLastOperation));
    serviceBinder.AddMethod(__Method_EnableDisableThermistorControlLoop, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.BoolMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.EnableDisableThermistorControlLoop));
    // SetBlockAutofill, SelectChannels and SelectHeads each take a BoolArrayMessage, whereas
    // SelectSingleChannel and SelectSingleHead take one IntMessage. The handlers, not this
    // binding, interpret the array contents and the integer.
    serviceBinder.AddMethod(__Method_SetBlockAutofill, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.BoolArrayMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.SetBlockAutofill));
    serviceBinder.AddMethod(__Method_SelectChannels, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.BoolArrayMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.SelectChannels));
    serviceBinder.AddMethod(__Method_SelectHeads, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.BoolArrayMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.SelectHeads));
    serviceBinder.AddMethod(__Method_SelectSingleChannel, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.IntMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.SelectSingleChannel));
    serviceBinder.AddMethod(__Method_SelectSingleHead, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.IntMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.SelectSingleHead));
    // UpdatePrintHeadVppValues takes its own PrintHeadVppValuesMessage and, like the commands
    // above it, returns a ResponseCodeMessage.
    serviceBinder.AddMethod(__Method_UpdatePrintHeadVppValues, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.PrintHeadVppValuesMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.UpdatePrintHeadVppValues));
    serviceBinder.AddMethod(__Method_LoopFromList, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.StringArrayMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.LoopFromList));
    // Poll is the only entry that returns PrinterState. It takes VoidMessage, as most of the
    // getters that follow do.
    serviceBinder.AddMethod(__Method_Poll, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.PrinterState>(serviceImpl.Poll));
    // EvaluateMrwSelection takes an EvaluateMrwSelectionData and returns an
    // EvaluateMrwSelectionStatus; neither type is used by any other entry here.
    serviceBinder.AddMethod(__Method_EvaluateMrwSelection, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.EvaluateMrwSelectionData, global::GalleNo.EvaluateMrwSelectionStatus>(serviceImpl.EvaluateMrwSelection));
    // GetInstallerVersionsInfo and GetUsbInstallerVersionsInfo return the same
    // InstallerVersionInfoArray type, so only the descriptor distinguishes them.
    serviceBinder.AddMethod(__Method_GetInstallerVersionsInfo, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.InstallerVersionInfoArray>(serviceImpl.GetInstallerVersionsInfo));
    serviceBinder.AddMethod(__Method_GetUsbInstallerVersionsInfo, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.InstallerVersionInfoArray>(serviceImpl.GetUsbInstallerVersionsInfo));
    // From GetConfiguration to GetConnectivityInfo, every entry takes VoidMessage except
    // GetParameter, GetParameterValue and the four category lookups. Those other handlers receive
    // no request data.
    serviceBinder.AddMethod(__Method_GetConfiguration, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.PrinterConfiguration>(serviceImpl.GetConfiguration));
    // GetPrinterIp returns a StringMessage, as do GetSuperUserPasswordToken and
    // GetServerInstalledVersion.
    serviceBinder.AddMethod(__Method_GetPrinterIp, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.StringMessage>(serviceImpl.GetPrinterIp));
    serviceBinder.AddMethod(__Method_GetCartridgeInfo, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.CartridgeInfoArray>(serviceImpl.GetCartridgeInfo));
    serviceBinder.AddMethod(__Method_GetChannelsInfo, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.ChannelInfoArray>(serviceImpl.GetChannelsInfo));
    serviceBinder.AddMethod(__Method_GetWetWasteInfo, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.WasteInfo>(serviceImpl.GetWetWasteInfo));
    serviceBinder.AddMethod(__Method_GetMaintenanceHistory, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.MaintenanceInfoArray>(serviceImpl.GetMaintenanceHistory));
    serviceBinder.AddMethod(__Method_GetServiceControlData, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.ServiceControlData>(serviceImpl.GetServiceControlData));
    serviceBinder.AddMethod(__Method_GetSuperUserPasswordToken, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.StringMessage>(serviceImpl.GetSuperUserPasswordToken));
    // GetParameter and GetParameterValue both take a ParameterIDMessage but return different
    // types. The same ID yields a ParameterMessage from one and a ParameterValueMessage from the
    // other.
    serviceBinder.AddMethod(__Method_GetParameter, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.ParameterIDMessage, global::GalleNo.ParameterMessage>(serviceImpl.GetParameter));
    serviceBinder.AddMethod(__Method_GetParameterValue, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.ParameterIDMessage, global::GalleNo.ParameterValueMessage>(serviceImpl.GetParameterValue));
    // GetParameters and GetParameterValues return the same types as the category lookups below but
    // take no request data.
    serviceBinder.AddMethod(__Method_GetParameters, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.ParametersMessage>(serviceImpl.GetParameters));
    serviceBinder.AddMethod(__Method_GetCounters, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.MaintenanceCountersArray>(serviceImpl.GetCounters));
    serviceBinder.AddMethod(__Method_GetCalibrationValues, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.CalibrationValueArray>(serviceImpl.GetCalibrationValues));
    serviceBinder.AddMethod(__Method_GetParameterValues, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.ParameterValuesMessage>(serviceImpl.GetParameterValues));
    // All four category lookups take a CategoryMessage. The ByCategory and BySubcategory pairs are
    // told apart only by descriptor, so swapping those descriptors would still compile.
    serviceBinder.AddMethod(__Method_GetParametersByCategory, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.CategoryMessage, global::GalleNo.ParametersMessage>(serviceImpl.GetParametersByCategory));
    serviceBinder.AddMethod(__Method_GetParameterValuesByCategory, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.CategoryMessage, global::GalleNo.ParameterValuesMessage>(serviceImpl.GetParameterValuesByCategory));
    serviceBinder.AddMethod(__Method_GetParametersBySubcategory, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.CategoryMessage, global::GalleNo.ParametersMessage>(serviceImpl.GetParametersBySubcategory));
    serviceBinder.AddMethod(__Method_GetParameterValuesBySubcategory, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.CategoryMessage, global::GalleNo.ParameterValuesMessage>(serviceImpl.GetParameterValuesBySubcategory));
    serviceBinder.AddMethod(__Method_GetAlertActions, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.AlertActionsArray>(serviceImpl.GetAlertActions));
    serviceBinder.AddMethod(__Method_GetMachineConfiguration, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.MachineConfiguration>(serviceImpl.GetMachineConfiguration));
    serviceBinder.AddMethod(__Method_GetServerInstalledVersion, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.StringMessage>(serviceImpl.GetServerInstalledVersion));
    serviceBinder.AddMethod(__Method_GetConnectivityInfo, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.ConnectivityDataMessage>(serviceImpl.GetConnectivityInfo));
    // JobMoveUp through JobStop return eErrorCodeMessage rather than ResponseCodeMessage. Clients
    // of these job commands therefore read a different result type from the printer commands
    // above.
    serviceBinder.AddMethod(__Method_JobMoveUp, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.UintMessage, global::GalleNo.eErrorCodeMessage>(serviceImpl.JobMoveUp));
    serviceBinder.AddMethod(__Method_JobMoveDown, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.UintMessage, global::GalleNo.eErrorCodeMessage>(serviceImpl.JobMoveDown));
    serviceBinder.AddMethod(__Method_JobResume, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.UintMessage, global::GalleNo.eErrorCodeMessage>(serviceImpl.JobResume));
    serviceBinder.AddMethod(__Method_JobRestart, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.UintMessage, global::GalleNo.eErrorCodeMessage>(serviceImpl.JobRestart));
    serviceBinder.AddMethod(__Method_JobDelete, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.UintMessage, global::GalleNo.eErrorCodeMessage>(serviceImpl.JobDelete));
    serviceBinder.AddMethod(__Method_JobStop, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.UintMessage, global::GalleNo.eErrorCodeMessage>(serviceImpl.JobStop));
    // GetJobStatus and GetJobSnapshot take a StringMessage, unlike the job commands above, which
    // take a UintMessage.
    serviceBinder.AddMethod(__Method_GetJobStatus, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.StringMessage, global::GalleNo.JobStatusMessage>(serviceImpl.GetJobStatus));
    // printFromFile keeps its lowercase name in both the descriptor and the handler. It answers
    // with a BoolMessage, not a response code.
    serviceBinder.AddMethod(__Method_printFromFile, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.printFromFileMessage, global::GalleNo.BoolMessage>(serviceImpl.printFromFile));
    serviceBinder.AddMethod(__Method_GetJobSnapshot, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.StringMessage, global::GalleNo.jobSnapshotMessage>(serviceImpl.GetJobSnapshot));
    // GetJobList, UpdateCurrentJob and GetJobStatusAction each take a BoolMessage.
    // UpdateCurrentJob returns VoidMessage, so its caller receives no result data.
    serviceBinder.AddMethod(__Method_GetJobList, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.BoolMessage, global::GalleNo.getJobListMessage>(serviceImpl.GetJobList));
    serviceBinder.AddMethod(__Method_GetCurrentJob, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.CurrentJob>(serviceImpl.GetCurrentJob));
    serviceBinder.AddMethod(__Method_UpdateCurrentJob, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.BoolMessage, global::GalleNo.VoidMessage>(serviceImpl.UpdateCurrentJob));
    serviceBinder.AddMethod(__Method_GetJobStatusAction, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.BoolMessage, global::GalleNo.JobStatusButtonsMessage>(serviceImpl.GetJobStatusAction));
    // GetJobInfoAction returns an IntMessage for a JobInfoButtonMessage request.
    serviceBinder.AddMethod(__Method_GetJobInfoAction, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.JobInfoButtonMessage, global::GalleNo.IntMessage>(serviceImpl.GetJobInfoAction));
    // GetIsGcConnected and IsRemoteSessionAvailable both map VoidMessage to BoolMessage.
    serviceBinder.AddMethod(__Method_GetIsGcConnected, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.BoolMessage>(serviceImpl.GetIsGcConnected));
    // The representatives query returns a RemoteSessionAllActiveRepresentatives. The two start
    // methods below both take a StringMessage and return RemoteSessionResponseCodeMessage, a third
    // result type alongside ResponseCodeMessage and eErrorCodeMessage.
    serviceBinder.AddMethod(__Method_GetRemoteSessionRepresentatives, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.RemoteSessionAllActiveRepresentatives>(serviceImpl.GetRemoteSessionRepresentatives));
    serviceBinder.AddMethod(__Method_StartRemoteSession, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.StringMessage, global::GalleNo.RemoteSessionResponseCodeMessage>(serviceImpl.StartRemoteSession));
    serviceBinder.AddMethod(__Method_StartRemoteSessionForSessionKey, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.StringMessage, global::GalleNo.RemoteSessionResponseCodeMessage>(serviceImpl.StartRemoteSessionForSessionKey));
    serviceBinder.AddMethod(__Method_IsRemoteSessionAvailable, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.BoolMessage>(serviceImpl.IsRemoteSessionAvailable));
    // GetBitDataList takes a StringMessage and returns a BitDataList, while SetSelectedBitDataList
    // takes a GlobalTestIdList.
    serviceBinder.AddMethod(__Method_GetBitDataList, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.StringMessage, global::GalleNo.BitDataList>(serviceImpl.GetBitDataList));
    serviceBinder.AddMethod(__Method_SetSelectedBitDataList, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.GlobalTestIdList, global::GalleNo.ResponseCodeMessage>(serviceImpl.SetSelectedBitDataList));
    // StartBitRound and AbortBitRound take no payload. Nothing here orders them, so any sequencing
    // between starting, aborting and reading progress is left to the handlers.
    serviceBinder.AddMethod(__Method_StartBitRound, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.StartBitRound));
    serviceBinder.AddMethod(__Method_AbortBitRound, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.ResponseCodeMessage>(serviceImpl.AbortBitRound));
    serviceBinder.AddMethod(__Method_GetBitProgress, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.BitProgressMessage>(serviceImpl.GetBitProgress));
    serviceBinder.AddMethod(__Method_GetBitResults, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.BitResultList>(serviceImpl.GetBitResults));
    // This is the last registration. A new method needs its own AddMethod line here as well as a
    // descriptor and a base-class method; otherwise BindService never passes it to the binder.
    serviceBinder.AddMethod(__Method_GetBitPreconditions, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::GalleNo.VoidMessage, global::GalleNo.BitPreconditions>(serviceImpl.GetBitPreconditions));
  }
}
#endregion
