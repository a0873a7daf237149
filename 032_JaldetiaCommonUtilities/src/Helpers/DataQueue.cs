using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Jaldetia.Common.Utilities.Helpers.Interfaces;
using Jaldetia.Common.Utilities.ProducerConsumer;

namespace Jaldetia.Common.Utilities.Helpers
{
    /// <summary>
    /// Producers add items from any thread; after <see cref="Start"/> one background thread raises
    /// <see cref="DataReady"/> with everything queued so far, in the order added. A capacity above
    /// zero bounds the queue, and Add then blocks while it is full.
    /// </summary>
    public class DataQueue<T> : IDataQueue<T>, IProducerConsumerQueue<T>
    {
        private readonly BlockingCollection<T> _items;
        private Thread _consumerThread;

        public DataQueue(int capacity = 0)
        {
            _items = capacity > 0 ? new BlockingCollection<T>(capacity) : new BlockingCollection<T>();
        }

        public event EventHandler<DataEventArgs<T>> DataReady;

        public void Add(T item)
        {
            _items.Add(item);
        }

        void IProducerConsumerQueue<T>.Enqueue(T item)
        {
            Add(item);
        }

        public void Start()
        {
            if (_consumerThread != null) return;

            _consumerThread = new Thread(Consume) { IsBackground = true, Name = $"{nameof(DataQueue<T>)}<{typeof(T).Name}>" };
            _consumerThread.Start();
        }

        /// <summary>Stops accepting items, lets the consumer hand over what is left, then waits for it.</summary>
        public void Dispose()
        {
            if (_items.IsAddingCompleted) return;

            _items.CompleteAdding();
            if (_consumerThread == null || _consumerThread == Thread.CurrentThread) return;

            _consumerThread.Join();
            _items.Dispose();
        }

        private void Consume()
        {
            foreach (var item in _items.GetConsumingEnumerable())
            {
                var batch = new List<T> { item };
                while (_items.TryTake(out var next)) batch.Add(next);

                DataReady?.Invoke(this, new DataEventArgs<T>(batch));
            }
        }
    }
}
