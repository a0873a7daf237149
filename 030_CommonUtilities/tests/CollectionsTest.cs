/*
 * Tests PriorityQueue, RollingAverage and WaitQueue. The WaitQueue tests start waiters on other
 * threads and wait until they block. They then enqueue or clear, and join with 30 second limits.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Common.Utilities.Tests
{
    [TestClass]
    public class CollectionsTest
    {
        [TestMethod]
        public void PriorityQueue_DequeuesSmallestFirst_AndThrowsWhenEmpty()
        {
            var queue = new PriorityQueue<int>();
            // The duplicate 1s must both come out, ahead of 2.
            foreach (var item in new[] { 5, 1, 4, 3, 1, 2 })
                queue.Enqueue(item);

            var order = new int[6];
            for (int i = 0; i < order.Length; i++)
                order[i] = queue.Dequeue();

            order.Should().Equal(1, 1, 2, 3, 4, 5);
            // Dequeue on an empty queue throws ArgumentOutOfRangeException.
            queue.Invoking(q => q.Dequeue()).Should().Throw<ArgumentOutOfRangeException>();
        }

        [TestMethod]
        public void PriorityQueue_WhenTheFrontItemIsRemoved_DequeuesTheNextSmallest()
        {
            var queue = new PriorityQueue<int>();
            foreach (var item in new[] { 3, 1, 2 })
                queue.Enqueue(item);

            // Removes the front item, so the next smallest, 2, must move to the front.
            queue.Remove(1);

            queue.Dequeue().Should().Be(2);
            queue.Dequeue().Should().Be(3);
        }

        [TestMethod]
        public void RollingAverage_AveragesTheLastCapacityValues()
        {
            var average = new RollingAverage(3);
            // An empty average reads 0.
            average.Average.Should().Be(0);
            foreach (var value in new double[] { 1, 2, 3, 4 })
                average.Add(value);

            // With capacity 3, adding 1, 2, 3, 4 keeps only 2, 3 and 4, which average to 3.
            average.Average.Should().Be(3);
            average.Clear();
            // After Clear only 8 remains, so the average is 8; a capacity of 0 throws.
            average.Add(8);
            average.Average.Should().Be(8);
            ((Action)(() => new RollingAverage(0))).Should().Throw<ArgumentOutOfRangeException>();
        }

        [TestMethod]
        public void WaitQueue_WakesAWaiterWithTheEnqueuedItem()
        {
            var queue = new WaitQueue<string>();
            // Returns null if WaitDequeue reports false.
            var waiter = Task.Run(() => queue.WaitDequeue(out var item) ? item : null);
            // Gives the waiter time to block before the item arrives.
            Task.Delay(100).Wait();
            queue.Enqueue("job");
            waiter.Wait(30000).Should().BeTrue();
            waiter.Result.Should().Be("job");
        }

        [TestMethod]
        public void WaitQueue_WhenClearedWithTwoWaiters_ReleasesBoth()
        {
            var queue = new WaitQueue<string>();
            // Starts as true so the test can show that Clear made both calls return false.
            var dequeued = new bool[] { true, true };
            var waiters = new Thread[2];
            for (int i = 0; i < waiters.Length; i++)
            {
                int index = i;
                waiters[i] = new Thread(() => dequeued[index] = queue.WaitDequeue(out _)) { IsBackground = true };
                waiters[i].Start();
            }
            foreach (var waiter in waiters)
                SpinWait.SpinUntil(() => (waiter.ThreadState & ThreadState.WaitSleepJoin) != 0, 30000).Should().BeTrue();
            Task.Delay(100).Wait();

            // Clear must wake both blocked waiters, and both then get false.
            queue.Clear();

            foreach (var waiter in waiters)
                waiter.Join(30000).Should().BeTrue();
            dequeued.Should().Equal(false, false);
        }

        [TestMethod]
        public void WaitQueue_WhenTwoItemsAreEnqueuedForTwoWaiters_WakesBoth()
        {
            var queue = new WaitQueue<string>();
            var items = new string[2];
            var waiters = new Thread[2];
            for (int i = 0; i < waiters.Length; i++)
            {
                int index = i;
                waiters[i] = new Thread(() => queue.WaitDequeue(out items[index])) { IsBackground = true };
                waiters[i].Start();
            }
            foreach (var waiter in waiters)
                SpinWait.SpinUntil(() => (waiter.ThreadState & ThreadState.WaitSleepJoin) != 0, 30000).Should().BeTrue();
            Task.Delay(100).Wait();

            queue.Enqueue("first");
            queue.Enqueue("second");

            foreach (var waiter in waiters)
                waiter.Join(30000).Should().BeTrue();
            // Which waiter gets which item is not fixed, so the order is ignored.
            items.Should().BeEquivalentTo("first", "second");
        }
    }
}
