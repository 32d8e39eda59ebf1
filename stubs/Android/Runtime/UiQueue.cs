// Stand-in for the Android host's main looper: one UI queue, run by the host in due-time order on a
// clock that the host advances.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Android.Runtime
{
    public static class UiQueue
    {
        private class Item { public long Due; public long Order; public Action Action; public object Owner; }

        private static readonly object gate = new object();
        private static readonly List<Item> items = new List<Item>();
        private static long order;

        /// <summary>The host's clock in milliseconds; the queue runs what is due by it.</summary>
        public static long Now { get; private set; }

        private static int pendingOperations;

        /// <summary>
        /// Called by the host on the thread that plays the UI thread. As on Android, awaits that
        /// start there come back to it through the queue.
        /// </summary>
        public static void BecomeUiThread()
        {
            SynchronizationContext.SetSynchronizationContext(new UiSynchronizationContext());
        }

        private class UiSynchronizationContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => UiQueue.Post(() => d(state), 0);
            public override void Send(SendOrPostCallback d, object state) => d(state);
            public override SynchronizationContext CreateCopy() => this;

            // async void methods tell their context when they start and end, so the host knows
            // background loads are still on their way back.
            public override void OperationStarted() => Interlocked.Increment(ref pendingOperations);
            public override void OperationCompleted()
            {
                Interlocked.Decrement(ref pendingOperations);
                lock (gate) { Monitor.PulseAll(gate); }
            }
        }

        public static void Post(Action action, long delayMillis, object owner = null)
        {
            lock (gate)
            {
                items.Add(new Item { Due = Now + Math.Max(0, delayMillis), Order = order++, Action = action, Owner = owner });
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>Drops the pending posts of this action that the owner (a Handler) made.</summary>
        public static void Remove(object owner, Action action)
        {
            lock (gate) { items.RemoveAll(i => i.Owner == owner && Equals(i.Action, action)); }
        }

        public static void Reset()
        {
            lock (gate) { items.Clear(); Now = 0; pendingOperations = 0; }
        }

        /// <summary>Runs everything due now, including work it posts with no delay; true if anything ran.</summary>
        public static bool RunDue()
        {
            var ran = false;
            while (true)
            {
                Item next;
                lock (gate)
                {
                    next = items.Where(i => i.Due <= Now).OrderBy(i => i.Due).ThenBy(i => i.Order).FirstOrDefault();
                    if (next == null) return ran;
                    items.Remove(next);
                }
                next.Action();
                ran = true;
            }
        }

        /// <summary>
        /// Advances the clock by the given time, stopping at each piece of due work. At each stop,
        /// background work (Task.Run, awaits) that posts back is given time to land first, so the
        /// clock does not run past a load that is still on its way.
        /// </summary>
        public static void Advance(long millis, int settleMillis = 20)
        {
            var end = Now + millis;
            while (true)
            {
                do
                {
                    Settle(settleMillis);
                }
                while (RunDue());
                long? due;
                lock (gate) { due = items.Where(i => i.Due <= end).Select(i => (long?)i.Due).Min(); }
                if (due == null) break;
                Now = Math.Max(Now, due.Value);
            }
            Now = end;
            do
            {
                Settle(settleMillis);
            }
            while (RunDue());
        }

        /// <summary>Waits a short while for background work to post back, longer while async loads are open.</summary>
        private static void Settle(int millis)
        {
            var deadline = DateTime.UtcNow.AddMilliseconds(millis);
            var cap = DateTime.UtcNow.AddSeconds(30);
            lock (gate)
            {
                while (!items.Any(i => i.Due <= Now))
                {
                    var until = Volatile.Read(ref pendingOperations) > 0 ? cap : deadline;
                    var left = until - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero) break;
                    Monitor.Wait(gate, left < TimeSpan.FromMilliseconds(50) ? left : TimeSpan.FromMilliseconds(50));
                }
            }
        }
    }
}
