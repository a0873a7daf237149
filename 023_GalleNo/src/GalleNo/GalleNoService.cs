#pragma warning disable 0414, 1591, 8981
#region Designer generated code

using grpc = global::Grpc.Core;

namespace GalleNo {
  /// <summary>
  /// This is the service the client can use to call the SolvatoServer
  /// </summary>
  public static partial class GalleNoService
  {
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static void __Helper_SerializeMessage(global::Google.Protobuf.IMessage message, grpc::SerializationContext context)
    {
      #if !GRPC_DISABLE_FAST_SERIALIZATION
      if (message is global::Google.Protobuf.IBufferMessage)
      {
        context.SetPayloadLength(message.CalculateSize());
        global::Google.Protobuf.MessageExtensions.WriteTo(message, context.GetBufferWriter());
        context.Complete();
        return;
      }
      #endif
      context.Complete(global::Google.Protobuf.MessageExtensions.ToByteArray(message));
    }

    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static T __Helper_DeserializeMessage<T>(grpc::DeserializationContext context, global::Google.Protobuf.MessageParser<T> parser) where T : global::Google.Protobuf.IMessage<T>
    {
      #if !GRPC_DISABLE_FAST_SERIALIZATION
      if (__Helper_MessageCache<T>.IsBufferMessage)
      {
        return parser.ParseFrom(context.PayloadAsReadOnlySequence());
      }
      #endif
      return parser.ParseFrom(context.PayloadAsNewBuffer());
    }

    /// <summary>Service descriptor</summary>
    public static global::Google.Protobuf.Reflection.ServiceDescriptor Descriptor
    {
      get { return GalleNoServiceReflection.Descriptor.Services[0]; }
    }

    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    public static grpc::ServerServiceDefinition BindService(GalleNoServiceBase serviceImpl)
    {
      return grpc::ServerServiceDefinition.CreateBuilder()
          .AddMethod(__Method_Handshake, serviceImpl.Handshake)
          .AddMethod(__Method_CanExecute, serviceImpl.CanExecute)
          .AddMethod(__Method_PrepareForMaintenance, serviceImpl.PrepareForMaintenance)
          .AddMethod(__Method_GlobalButtonEvent, serviceImpl.GlobalButtonEvent)
          .AddMethod(__Method_Pause, serviceImpl.Pause)
          .AddMethod(__Method_EmergencyStop, serviceImpl.EmergencyStop)
          .AddMethod(__Method_Cancel, serviceImpl.Cancel)
          .AddMethod(__Method_Continue, serviceImpl.Continue)
          .AddMethod(__Method_Yes, serviceImpl.Yes)
          .AddMethod(__Method_No, serviceImpl.No)
          .AddMethod(__Method_Play, serviceImpl.Play)
          .AddMethod(__Method_SelectFromList, serviceImpl.SelectFromList)
          .AddMethod(__Method_UpdateParameters, serviceImpl.UpdateParameters)
          .AddMethod(__Method_UpdateProperties, serviceImpl.UpdateProperties)
          .AddMethod(__Method_SetSuperUserPassword, serviceImpl.SetSuperUserPassword)
          .AddMethod(__Method_ValidateSuperUserPassword, serviceImpl.ValidateSuperUserPassword)
          .AddMethod(__Method_ResetCounter, serviceImpl.ResetCounter)
          .AddMethod(__Method_BeginService, serviceImpl.BeginService)
          .AddMethod(__Method_EndService, serviceImpl.EndService)
          .AddMethod(__Method_MoveAxis, serviceImpl.MoveAxis)
          .AddMethod(__Method_SpinAxis, serviceImpl.SpinAxis)
          .AddMethod(__Method_StopSpinAxis, serviceImpl.StopSpinAxis)
          .AddMethod(__Method_AbortSpinAxis, serviceImpl.AbortSpinAxis)
          .AddMethod(__Method_WaitAxis, serviceImpl.WaitAxis)
          .AddMethod(__Method_HomeAxis, serviceImpl.HomeAxis)
          .AddMethod(__Method_DisableAxis, serviceImpl.DisableAxis)
          .AddMethod(__Method_EnableUv, serviceImpl.EnableUv)
          .AddMethod(__Method_SetSSLedOn, serviceImpl.SetSSLedOn)
          .AddMethod(__Method_EnableWasteCure, serviceImpl.EnableWasteCure)
          .AddMethod(__Method_MoveMaterialPump, serviceImpl.MoveMaterialPump)
          .AddMethod(__Method_MoveWastePump, serviceImpl.MoveWastePump)
          .AddMethod(__Method_PressvacPumpSpin, serviceImpl.PressvacPumpSpin)
          .AddMethod(__Method_GetValidPumpIds, serviceImpl.GetValidPumpIds)
          .AddMethod(__Method_SetPressvacValve, serviceImpl.SetPressvacValve)
          .AddMethod(__Method_EnablePressVac, serviceImpl.EnablePressVac)
          .AddMethod(__Method_EnableFan, serviceImpl.EnableFan)
          .AddMethod(__Method_EnableInterlock, serviceImpl.EnableInterlock)
          .AddMethod(__Method_SetHeaterSetpoints, serviceImpl.SetHeaterSetpoints)
          .AddMethod(__Method_SetRgbLed, serviceImpl.SetRgbLed)
          .AddMethod(__Method_ExportData, serviceImpl.ExportData)
          .AddMethod(__Method_MigrateParameters, serviceImpl.MigrateParameters)
          .AddMethod(__Method_ErrorShutdown, serviceImpl.ErrorShutdown)
          .AddMethod(__Method_ErrorPowerDown, serviceImpl.ErrorPowerDown)
          .AddMethod(__Method_ResumeJob, serviceImpl.ResumeJob)
          .AddMethod(__Method_CleanResumableJob, serviceImpl.CleanResumableJob)
          .AddMethod(__Method_ClearAlert, serviceImpl.ClearAlert)
          .AddMethod(__Method_ClearAllAlerts, serviceImpl.ClearAllAlerts)
          .AddMethod(__Method_ClearIsLastOperation, serviceImpl.ClearIsLastOperation)
          .AddMethod(__Method_EnableDisableThermistorControlLoop, serviceImpl.EnableDisableThermistorControlLoop)
          .AddMethod(__Method_SetBlockAutofill, serviceImpl.SetBlockAutofill)
          .AddMethod(__Method_SelectChannels, serviceImpl.SelectChannels)
          .AddMethod(__Method_SelectHeads, serviceImpl.SelectHeads)
          .AddMethod(__Method_SelectSingleChannel, serviceImpl.SelectSingleChannel)
          .AddMethod(__Method_SelectSingleHead, serviceImpl.SelectSingleHead)
          .AddMethod(__Method_UpdatePrintHeadVppValues, serviceImpl.UpdatePrintHeadVppValues)
          .AddMethod(__Method_LoopFromList, serviceImpl.LoopFromList)
          .AddMethod(__Method_Poll, serviceImpl.Poll)
          .AddMethod(__Method_EvaluateMrwSelection, serviceImpl.EvaluateMrwSelection)
          .AddMethod(__Method_GetInstallerVersionsInfo, serviceImpl.GetInstallerVersionsInfo)
          .AddMethod(__Method_GetUsbInstallerVersionsInfo, serviceImpl.GetUsbInstallerVersionsInfo)
          .AddMethod(__Method_GetConfiguration, serviceImpl.GetConfiguration)
          .AddMethod(__Method_GetPrinterIp, serviceImpl.GetPrinterIp)
          .AddMethod(__Method_GetCartridgeInfo, serviceImpl.GetCartridgeInfo)
          .AddMethod(__Method_GetChannelsInfo, serviceImpl.GetChannelsInfo)
          .AddMethod(__Method_GetWetWasteInfo, serviceImpl.GetWetWasteInfo)
          .AddMethod(__Method_GetMaintenanceHistory, serviceImpl.GetMaintenanceHistory)
          .AddMethod(__Method_GetServiceControlData, serviceImpl.GetServiceControlData)
          .AddMethod(__Method_GetSuperUserPasswordToken, serviceImpl.GetSuperUserPasswordToken)
          .AddMethod(__Method_GetParameter, serviceImpl.GetParameter)
          .AddMethod(__Method_GetParameterValue, serviceImpl.GetParameterValue)
          .AddMethod(__Method_GetParameters, serviceImpl.GetParameters)
          .AddMethod(__Method_GetCounters, serviceImpl.GetCounters)
          .AddMethod(__Method_GetCalibrationValues, serviceImpl.GetCalibrationValues)
          .AddMethod(__Method_GetParameterValues, serviceImpl.GetParameterValues)
          .AddMethod(__Method_GetParametersByCategory, serviceImpl.GetParametersByCategory)
          .AddMethod(__Method_GetParameterValuesByCategory, serviceImpl.GetParameterValuesByCategory)
          .AddMethod(__Method_GetParametersBySubcategory, serviceImpl.GetParametersBySubcategory)
          .AddMethod(__Method_GetParameterValuesBySubcategory, serviceImpl.GetParameterValuesBySubcategory)
          .AddMethod(__Method_GetAlertActions, serviceImpl.GetAlertActions)
          .AddMethod(__Method_GetMachineConfiguration, serviceImpl.GetMachineConfiguration)
          .AddMethod(__Method_GetServerInstalledVersion, serviceImpl.GetServerInstalledVersion)
          .AddMethod(__Method_GetConnectivityInfo, serviceImpl.GetConnectivityInfo)
          .AddMethod(__Method_JobMoveUp, serviceImpl.JobMoveUp)
          .AddMethod(__Method_JobMoveDown, serviceImpl.JobMoveDown)
          .AddMethod(__Method_JobResume, serviceImpl.JobResume)
          .AddMethod(__Method_JobRestart, serviceImpl.JobRestart)
          .AddMethod(__Method_JobDelete, serviceImpl.JobDelete)
          .AddMethod(__Method_JobStop, serviceImpl.JobStop)
          .AddMethod(__Method_GetJobStatus, serviceImpl.GetJobStatus)
          .AddMethod(__Method_printFromFile, serviceImpl.printFromFile)
          .AddMethod(__Method_GetJobSnapshot, serviceImpl.GetJobSnapshot)
          .AddMethod(__Method_GetJobList, serviceImpl.GetJobList)
          .AddMethod(__Method_GetCurrentJob, serviceImpl.GetCurrentJob)
          .AddMethod(__Method_UpdateCurrentJob, serviceImpl.UpdateCurrentJob)
          .AddMethod(__Method_GetJobStatusAction, serviceImpl.GetJobStatusAction)
          .AddMethod(__Method_GetJobInfoAction, serviceImpl.GetJobInfoAction)
          .AddMethod(__Method_GetIsGcConnected, serviceImpl.GetIsGcConnected)
          .AddMethod(__Method_GetRemoteSessionRepresentatives, serviceImpl.GetRemoteSessionRepresentatives)
          .AddMethod(__Method_StartRemoteSession, serviceImpl.StartRemoteSession)
          .AddMethod(__Method_StartRemoteSessionForSessionKey, serviceImpl.StartRemoteSessionForSessionKey)
          .AddMethod(__Method_IsRemoteSessionAvailable, serviceImpl.IsRemoteSessionAvailable)
          .AddMethod(__Method_GetBitDataList, serviceImpl.GetBitDataList)
          .AddMethod(__Method_SetSelectedBitDataList, serviceImpl.SetSelectedBitDataList)
          .AddMethod(__Method_StartBitRound, serviceImpl.StartBitRound)
          .AddMethod(__Method_AbortBitRound, serviceImpl.AbortBitRound)
          .AddMethod(__Method_GetBitProgress, serviceImpl.GetBitProgress)
          .AddMethod(__Method_GetBitResults, serviceImpl.GetBitResults)
          .AddMethod(__Method_GetBitPreconditions, serviceImpl.GetBitPreconditions)
          .Build();
    }
  }
}
#endregion
