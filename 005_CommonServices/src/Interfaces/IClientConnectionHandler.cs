/*
 * Disposable handler with paired start and stop listening calls.
 */
using System;
namespace Common.Services.Interfaces
{
    public interface IClientConnectionHandler : IDisposable
    {
        void StartListening();

        void StopListening();
    }

}
