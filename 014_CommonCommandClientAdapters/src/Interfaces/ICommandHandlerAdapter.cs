/*
 * Declares the calls a client makes on the back end's command handler: flow commands such as
 * pause, cancel and continue, answers to prompts, selections and parameter updates, and direct
 * service control of axes, LEDs, UV, pumps, heaters and fans. Most calls return a ResponseCode;
 * CanExecute returns a bool, Poll returns the printer state, and a few getters return service
 * data, a token or pump ids.
 */
using System.Collections.Generic;
using Common.Services;
using Common.Services.Interfaces;

namespace Common.CommandClient.Interfaces
{
    /// <summary>
    /// Client side of the back end's command handler: printer commands and service actions.
    /// </summary>
    public interface ICommandHandlerAdapter
    {
        /// <summary>
        /// Lets a caller check whether a command type can run before issuing it.
        /// </summary>
        bool CanExecute(CommandType commandType);
        ResponseCode Pause();
        ResponseCode EmergencyStop();
        /// <summary>
        /// stopJobFromStudio is optional, so a plain Cancel() passes false.
        /// </summary>
        ResponseCode Cancel(bool stopJobFromStudio = false);
        ResponseCode Continue();
        ResponseCode Yes();
        ResponseCode No();
        ResponseCode Play();
        IPrinterState Poll();
        ResponseCode PrepareForMaintenance(string maintenanceOperation);
        ResponseCode GlobalButtonEvent(ButtonAction action, string commandArgument = "");
        ResponseCode SetSuperUserPassword(string password);
        ResponseCode ValidateSuperUserPassword(string password);
        ResponseCode SelectFromList(string selection);
        ResponseCode LoopFromList(string[] selections);
        ResponseCode UpdateParameters(IParameterValue[] parameterValues);
        ResponseCode UpdateProperties(IPropertyValue[] propertyValues);
        /// <summary>
        /// SelectChannels and SelectHeads take one flag per channel or head, while the Single
        /// variants take one index.
        /// </summary>
        ResponseCode SelectChannels(bool[] selectedChannels);
        ResponseCode SelectHeads(bool[] selectedHeads);
        ResponseCode SelectSingleChannel(int selectedChannelIndex);
        ResponseCode SelectSingleHead(int selectedHeadIndex);
        ResponseCode ExportData(string directoryPath);
        ResponseCode MigrateParameters(string migrationSourceFilePath, string dncFilePath);
        ResponseCode ErrorShutdown();
        ResponseCode ClearAllAlerts();
        ResponseCode DisableAxis(Axis axis);
        ResponseCode HomeAxis(Axis axis);
        /// <summary>
        /// MoveAxis takes a target location and an integer speed, while SpinAxis takes rps and no
        /// position.
        /// </summary>
        ResponseCode MoveAxis(Axis axis, float location, int speed);
        ResponseCode SpinAxis(Axis axis, float rps);
        ResponseCode StopSpinAxis(Axis axis);
        ResponseCode AbortSpinAxis(Axis axis);
        ResponseCode WaitAxis(Axis axis);
        ResponseCode SetRgbLed(int stripIndex, int red, int green, int blue);
        ResponseCode EnableUv(int intensity);
        ResponseCode SetSSLedOn(bool on);
        ResponseCode EnableInterlock(bool enabled);
        ResponseCode MoveWastePump(int pumpId, int speed);
        ResponseCode EnableWasteCure(int sideDuty, int topDuty);
        ResponseCode EnablePressVac(bool enabled);
        ResponseCode SetPressvacValve(int valveIndex, bool on);
        ResponseCode PressvacPumpSpin(float rps);
        ResponseCode SetHeaterSetpoints(float blockDegC, float preheaterDegC);
        ResponseCode MoveMaterialPump(int cartridge, int speed);
        IServiceControlData GetServiceControlData();
        ResponseCode BeginService();
        ResponseCode EndService();
        ResponseCode EnableFan(int fan, int pwm);
        string GetSuperUserPasswordToken();
        IList<int> GetValidPumpIds();
        ResponseCode StartBitRound();
    }
}
