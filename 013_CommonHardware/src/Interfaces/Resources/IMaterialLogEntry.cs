/*
 * A material log entry holding an id, with its time stored both as a uint timestamp and as a
 * DateTime.
 */
using System;

namespace Common.Hardware.Interfaces.Resources
{
    public interface IMaterialLogEntry : IResource
    {
        int Id { get; set; }

        uint Timestamp { get; set; }

        DateTime Time { get; set; }

        bool IsEqual(IMaterialLogEntry headInfo);
    }
}
