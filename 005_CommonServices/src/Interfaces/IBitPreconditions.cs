/*
 * Reports through a read-only flag whether the front door is open.
 */
using System;

namespace Common.Services.Interfaces
{
    public interface IBitPreconditions
    {
        Boolean FrontDoorOpened { get; }
    }
}
