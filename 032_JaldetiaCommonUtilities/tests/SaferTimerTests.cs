/*
 * Checks SaferTimer by counting handler calls across threads with Interlocked. A timer built
 * without auto reset still ticks again after each handler until the handler or caller stops it. A
 * timer stopped right after Start never fires, and a repeating timer never runs its handler twice
 * at once.
 */
using System.Threading;
using FluentAssertions;
using Jaldetia.Common.Utilities.Helpers;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Jaldetia.Common.Utilities.Tests
{
    [TestClass]
    public class SaferTimerTests
    {
        /// <summary>
        /// The code builds its periodic timers without auto reset (the simulated main board's
        /// heaters, the ready-to-print countdown) and stops them itself.
        /// </summary>
        [TestMethod]
        public void TimerWithoutAutoReset_TicksAgainAfterItsHandler_UntilStopped_AndAStoppedTimerNever()
        {
            var fired = 0;
            using (var timer = new SaferTimer(false) { Interval = 20 })
            {
                // The handler stops the timer on its third call, so exactly three ticks are
                // expected.
                timer.Elapsed += (sender, e) => { if (Interlocked.Increment(ref fired) == 3) ((SaferTimer)sender).Stop(); };
                timer.Start();
                SpinWait.SpinUntil(() => Volatile.Read(ref fired) >= 3, 30000);
                // The pause after the third tick gives any further tick time to show up before the
                // count is checked.
                Thread.Sleep(300);
            }

            var stoppedFired = 0;
            using (var stopped = new SaferTimer(false) { Interval = 100 })
            {
                stopped.Elapsed += (sender, e) => Interlocked.Increment(ref stoppedFired);
                stopped.Start();
                // Stopping well before the 100 ms interval passes must keep the handler from ever
                // running.
                stopped.Stop();
                Thread.Sleep(300);
            }

            fired.Should().Be(3);
            stoppedFired.Should().Be(0);
        }

        [TestMethod]
        public void RepeatingTimer_NeverRunsItsHandlerTwiceAtOnce()
        {
            int running = 0, maxRunning = 0, ticks = 0;
            using (var timer = new SaferTimer { Interval = 5 })
            {
                timer.Elapsed += (sender, e) =>
                {
                    var now = Interlocked.Increment(ref running);
                    // maxRunning records the most handlers running at once; with a 50 ms handler
                    // and a 5 ms interval, any overlap would push it above 1.
                    if (now > maxRunning) maxRunning = now;
                    Thread.Sleep(50);
                    Interlocked.Increment(ref ticks);
                    Interlocked.Decrement(ref running);
                };
                timer.Start();
                SpinWait.SpinUntil(() => Volatile.Read(ref ticks) > 1, 30000);
                timer.Stop();
                // The pause lets a handler that is still running finish before the using block
                // disposes the timer.
                Thread.Sleep(100);
            }

            ticks.Should().BeGreaterThan(1);
            maxRunning.Should().Be(1);
        }
    }
}
