using System;

namespace Jaldetia.Common.Utilities.ProducerConsumer
{
    /// <summary>A queue whose items are handed to a consumer on another thread; <see cref="Helpers.DataQueue{T}"/> is one.</summary>
    public interface IProducerConsumerQueue<T> : IDisposable
    {
        void Enqueue(T item);
    }
}
