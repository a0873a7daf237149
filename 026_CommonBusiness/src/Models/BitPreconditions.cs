/*
 * Immutable set of preconditions for a BIT that records only whether the front door was open.
 */
using Common.Services.Interfaces;

namespace Common.Business.Models
{
    internal class BitPreconditions : IBitPreconditions
    {
        public BitPreconditions(bool frontDoorOpened)
        {
            this.FrontDoorOpened = frontDoorOpened;
        }

        public bool FrontDoorOpened { get; }
    }
}
