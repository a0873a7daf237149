using System;

namespace Common.Shared
{
    /// <summary>
    /// IClock on the system clock.
    /// </summary>
    public class Clock : IClock
    {
        public DateTime Now => DateTime.Now;
    }
}
