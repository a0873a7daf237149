/*
 * Printer command contract that adds value-carrying property-change events, a per-command-type
 * execute check, door data access and translation-mode controls, and is disposable.
 */
using System;

namespace Common.Services.Interfaces
{
    public interface ICommandHandler : IPrinterCommandIcd, IDisposable
    {
        event EventHandler<PropertyChangedWithValueEventArgs> WithValuePropertyChanged;
        Boolean CanExecute(CommandType commandType);
        IDoorData GetDoorData();
        (Boolean, String, String) TranslationModeData { get; }
        void OpenGuiScreenInTranslationMode(string wizardName, string screenName);
        void ExitTranslationMode();
        void LaunchPreSetInstallerCommand();
    }
}
