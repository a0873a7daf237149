using System.ComponentModel;

namespace Common.CommandClient.Interfaces
{
    /// <summary>
    /// Number of clients connected to the back end, kept current.
    /// </summary>
    public interface IConnectionAdapter : INotifyPropertyChanged
    {
        int NumClientsConnected { get; }
    }
}
