/*
 * Result of a travel-append request as a single success flag. The inherited Error is not set by
 * the constructor and stays 0 unless assigned.
 */
using Common.Hardware.Interfaces.Resources;

namespace Common.Hardware.Resources
{
    public class TravelAppendResource : Resource, ITravelAppendResource
    {
        public TravelAppendResource(bool isSuccessful)
        {
            IsSuccessful = isSuccessful;
        }

        public bool IsSuccessful { get; }
    }
}
