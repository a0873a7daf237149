using System.Threading;
using System.Timers;
using Jaldetia.Common.Utilities.Helpers.Interfaces;
using Timer = System.Timers.Timer;

namespace Jaldetia.Common.Utilities.Helpers
{
    /// <summary>
    /// A <see cref="System.Timers.Timer"/> whose handlers never overlap and never run after Stop or
    /// Dispose: a tick that comes while the previous one still runs, or that was queued before the
    /// timer stopped, is dropped. Without auto reset the timer is started again once its handler is
    /// done, so it still ticks until Stop (its callers stop it themselves).
    /// </summary>
    public class SaferTimer : ITimer
    {
        private readonly Timer _timer;
        private readonly object _tickLock = new object();
        private volatile bool _stopped = true;

        public SaferTimer(bool autoReset = true)
        {
            _timer = new Timer { AutoReset = autoReset };
            _timer.Elapsed += OnTimerElapsed;
        }

        public event ElapsedEventHandler Elapsed;

        public double Interval
        {
            get => _timer.Interval;
            set => _timer.Interval = value;
        }

        public bool Enabled
        {
            get => _timer.Enabled;
            set
            {
                if (value) Start();
                else Stop();
            }
        }

        public bool AutoReset
        {
            get => _timer.AutoReset;
            set => _timer.AutoReset = value;
        }

        public void Start()
        {
            _stopped = false;
            _timer.Start();
        }

        public void Stop()
        {
            _stopped = true;
            _timer.Stop();
        }

        public void Dispose()
        {
            Stop();
            _timer.Elapsed -= OnTimerElapsed;
            _timer.Dispose();
        }

        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            if (_stopped || !Monitor.TryEnter(_tickLock)) return;

            try
            {
                if (!_stopped) Elapsed?.Invoke(this, e);
            }
            finally
            {
                if (!_stopped && !_timer.AutoReset) _timer.Start();
                Monitor.Exit(_tickLock);
            }
        }
    }
}
