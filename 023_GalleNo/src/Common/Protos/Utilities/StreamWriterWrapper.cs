using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using Grpc.Core;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Protos.Utilities
{
    /// <summary>
    /// Queues messages from any thread and writes them to one gRPC stream in order, one write at a
    /// time, as a stream accepts only one pending write.
    /// </summary>
    public class StreamWriterWrapper<T> where T : class, IMessage
    {
        private readonly IAsyncStreamWriter<T> _stream;
        private readonly CancellationToken _cancellationToken;
        private readonly List<T> _queue = new List<T>();
        private readonly SemaphoreSlim _queued = new SemaphoreSlim(0);

        public StreamWriterWrapper(IAsyncStreamWriter<T> stream, CancellationToken cancellationToken)
        {
            _stream = stream ?? throw new ArgumentNullException(nameof(stream));
            _cancellationToken = cancellationToken;
        }

        /// <summary>
        /// Queues the message behind those not yet written.
        /// </summary>
        public Task WriteAsync(T message)
        {
            return Queue(message, false);
        }

        /// <summary>
        /// Queues the message; a message for the same property that is still waiting is replaced
        /// in its place, so only the latest value is written.
        /// </summary>
        public Task QueueMessageWithOverrideAsync(T message)
        {
            return Queue(message, true);
        }

        /// <summary>
        /// Writes the queued messages until either token is cancelled or a write fails; never throws.
        /// </summary>
        public async Task WriteMessageSafe(string name, CancellationToken cancellationToken)
        {
            try
            {
                using (var linked = CancellationTokenSource.CreateLinkedTokenSource(_cancellationToken, cancellationToken))
                {
                    while (true)
                    {
                        await _queued.WaitAsync(linked.Token).ConfigureAwait(false);
                        T message;
                        lock (_queue)
                        {
                            message = _queue[0];
                            _queue.RemoveAt(0);
                        }

                        await _stream.WriteAsync(message).ConfigureAwait(false);
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, $"GRPC {name}: writing to the stream failed: {e.Message}");
            }
        }

        private Task Queue(T message, bool overrideWaiting)
        {
            lock (_queue)
            {
                var key = overrideWaiting ? PropertyName(message) : null;
                var index = key == null ? -1 : _queue.FindIndex(waiting => key.Equals(PropertyName(waiting)));
                if (index >= 0)
                {
                    _queue[index] = message;
                }
                else
                {
                    _queue.Add(message);
                    _queued.Release();
                }
            }

            return Task.CompletedTask;
        }

        private static object PropertyName(T message)
        {
            return message.Descriptor.FindFieldByName("propertyName")?.Accessor.GetValue(message);
        }
    }
}
