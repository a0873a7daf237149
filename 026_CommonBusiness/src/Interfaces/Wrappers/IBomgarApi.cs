using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Services;
using Common.Services.Interfaces;

namespace Common.Business.Interfaces.Wrappers;

public interface IBomgarApi : IDisposable
{
    /// <summary>
    /// Get list of representatives waiting for connection.
    /// </summary>
    /// <returns>A tuple with list of representatives waiting and status code.</returns>
    Task<(IEnumerable<IRepresentativeInfo>?, RemoteSessionResponseCode)> GetRepresentativesAsync();

    /// <summary>
    /// Starts new remote session for representative with specific ID.
    /// </summary>
    Task<RemoteSessionResponseCode> StartRemoteSessionAsync(string repId);

    /// <summary>
    /// Start remote session for a specified key.
    /// </summary>
    Task<RemoteSessionResponseCode> StartRemoteSessionForSessionKeyAsync(string sessionKey);

    /// <summary>
    /// Whether a remote support session can be started now.
    /// </summary>
    bool IsRemoteSessionAvailable();
}
