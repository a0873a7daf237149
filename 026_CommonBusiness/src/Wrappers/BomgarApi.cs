// Stand-in for the Bomgar remote-support appliance client: no appliance is reachable here, so no representative is listed and no session starts.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Business.Interfaces.Wrappers;
using Common.Services;
using Common.Services.Interfaces;

namespace Common.Business.Wrappers
{
    /// <summary>
    /// Remote-support client: reports a connection error for every request.
    /// </summary>
    public class BomgarApi : IBomgarApi
    {
        public Task<(IEnumerable<IRepresentativeInfo>, RemoteSessionResponseCode)> GetRepresentativesAsync()
        {
            return Task.FromResult<(IEnumerable<IRepresentativeInfo>, RemoteSessionResponseCode)>((Array.Empty<IRepresentativeInfo>(), RemoteSessionResponseCode.ConnectionError));
        }

        public Task<RemoteSessionResponseCode> StartRemoteSessionAsync(string repId)
        {
            return Task.FromResult(RemoteSessionResponseCode.ConnectionError);
        }

        public Task<RemoteSessionResponseCode> StartRemoteSessionForSessionKeyAsync(string sessionKey)
        {
            return Task.FromResult(RemoteSessionResponseCode.ConnectionError);
        }

        public bool IsRemoteSessionAvailable()
        {
            return false;
        }

        public void Dispose()
        {
        }
    }
}
