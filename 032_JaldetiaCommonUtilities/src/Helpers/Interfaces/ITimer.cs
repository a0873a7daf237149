using System;
using System.Timers;

namespace Jaldetia.Common.Utilities.Helpers.Interfaces
{
    /// <summary>A timer that raises <see cref="Elapsed"/> every <see cref="Interval"/> milliseconds while started.</summary>
    public interface ITimer : IDisposable
    {
        event ElapsedEventHandler Elapsed;

        double Interval { get; set; }

        bool Enabled { get; set; }

        bool AutoReset { get; set; }

        void Start();

        void Stop();
    }
}
