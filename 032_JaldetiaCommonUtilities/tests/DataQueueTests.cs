/*
 * Tests DataQueue through its DataReady event. Items added before Start are held, and by the time
 * Dispose returns every item has arrived once and in order. A bounded queue blocks Add while it is
 * full, until Start lets the consumer drain it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FluentAssertions;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.ProducerConsumer;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Jaldetia.Common.Utilities.Tests
{
    [TestClass]
    public class DataQueueTests
    {
        [TestMethod]
        public void Items_AreHeldUntilStart_ThenHandedOverInOrder_AndDisposeDeliversTheRest()
        {
            var received = new List<int>();
            var queue = new DataQueue<int>();
            queue.DataReady += (sender, e) => received.AddRange(e.Data);

            for (var i = 0; i < 100; i++) queue.Add(i);
            received.Should().BeEmpty();

            queue.Start();
            ((IProducerConsumerQueue<int>)queue).Enqueue(100);
            for (var i = 101; i < 1000; i++) queue.Add(i);
            queue.Dispose();

            received.Should().Equal(Enumerable.Range(0, 1000));
        }

        [TestMethod]
        public void BoundedQueue_AddWaitsWhileFull()
        {
            var queue = new DataQueue<int>(1);
            queue.Add(1);

            var secondAdd = Task.Run(() => queue.Add(2));
            // The second Add must still be blocked after 200 ms, because the single slot is taken
            // and nothing consumes before Start.
            secondAdd.Wait(200).Should().BeFalse();

            queue.Start();
            secondAdd.Wait(30000).Should().BeTrue();
            queue.Dispose();
        }
    }
}
