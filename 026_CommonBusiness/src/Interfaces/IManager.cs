using System.ComponentModel;

namespace Common.Business.Interfaces
{
    /// <summary>
    /// A manager of the business layer: reports property changes and is disposed with the model.
    /// </summary>
    public interface IManager : INotifyPropertyChanged, IDisposable
    {
    }
}
