using System;

namespace Jaldetia.Common.Utilities.Helpers.Interfaces
{
    /// <summary>A queue whose items are handed in batches to <see cref="DataReady"/> on a consumer thread once started.</summary>
    public interface IDataQueue<T> : IDisposable
    {
        event EventHandler<DataEventArgs<T>> DataReady;

        void Add(T item);

        void Start();
    }
}
