using System.ComponentModel;

namespace Common.CommandClient.Interfaces
{
    /// <summary>
    /// The back end's translation mode, kept current.
    /// </summary>
    public interface ITranslationAdapter : INotifyPropertyChanged
    {
        bool IsTranslationMode { get; }
        void OpenGuiScreenInTranslationMode(string wizardName, string screenName);
        void ExitTranslationMode();
    }
}
