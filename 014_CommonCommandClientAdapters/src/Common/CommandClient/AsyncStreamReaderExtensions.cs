using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using Grpc.Core;

namespace Common.CommandClient
{
    /// <summary>
    /// ReadAllAsync for gRPC response streams, which Grpc.Core offers only on newer frameworks than net48.
    /// </summary>
    public static class AsyncStreamReaderExtensions
    {
        public static async IAsyncEnumerable<T> ReadAllAsync<T>(this IAsyncStreamReader<T> streamReader, [EnumeratorCancellation] CancellationToken cancellationToken = default)
        {
            if (streamReader == null) throw new ArgumentNullException(nameof(streamReader));

            while (await streamReader.MoveNext(cancellationToken).ConfigureAwait(false))
            {
                yield return streamReader.Current;
            }
        }
    }
}
