using System;

namespace Common.Services
{
    /// <summary>
    /// Defines network connection status
    /// </summary>
    [Flags]
    public enum NetworkStatus
    {
        /// <summary>
        /// Under Flags, -1 has every bit set, so HasFlag returns true for any value when called on
        /// None. Connected is 0 and therefore matches everything in a HasFlag test. Compare these
        /// with == rather than HasFlag.
        /// </summary>
        None = -1,
        /// <summary>
        /// Connection is ok
        /// </summary>
        Connected = 0,
        /// <summary>
        /// No adaptor found
        /// </summary>
        AdapterNotFound = 1,
        /// <summary>
        /// Disconnected
        /// </summary>
        Disconnected = 2
    }


}
