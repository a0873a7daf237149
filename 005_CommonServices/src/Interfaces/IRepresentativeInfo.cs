/*
 * The read-only id and display name of a support representative.
 */
using System;

namespace Common.Services.Interfaces
{
    /// <summary>Remote support representative.</summary>
    public interface IRepresentativeInfo
    {
        String Id { get; }
        String DisplayName { get; }
    }
}
