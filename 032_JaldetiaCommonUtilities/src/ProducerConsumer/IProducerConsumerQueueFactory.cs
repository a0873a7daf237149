using System;

namespace Jaldetia.Common.Utilities.ProducerConsumer
{
    /// <summary>Creates queues that pass each item to a consumer action.</summary>
    public interface IProducerConsumerQueueFactory
    {
        IProducerConsumerQueue<T> CreateProducerConsumerQueue<T>(int queueSize, Action<T> consumerAction);
    }
}
