using System;

namespace Common.Services.Interfaces
{
    /// <summary>Service station LED data.</summary>
    public interface ISSLedData
    {
    }
}
