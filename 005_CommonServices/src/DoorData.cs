/*
 * Mutable snapshot of lock power and activation flags and one open/closed flag per door. Doors
 * stays null until it is set.
 */
using Common.Services.Interfaces;
using System.Collections.Generic;

namespace Common.Services
{
    public class DoorData : IDoorData
    {
        public bool LockPowered { get; set; }
        public bool LockActive { get; set; }

        public IList<bool> Doors { get; set; }
    }
}
