/*
 * Checks the posting helpers and the update monitor without a real UI loop. QueueContext acts like
 * a UI thread: Post queues a callback until RunPending drains it, while Send runs it at once. The
 * first test installs that context and restores the previous one in finally. It checks that
 * ScheduledAction, PostAsync and ToAsync take effect only when the queue is drained, and that Send
 * returns at once. The second test checks that SynchronizedMonitor folds update requests under
 * nested Enter calls into one Updated event at the outermost exit.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using Xunit;

namespace Garvanex.Tests
{
    public class ThreadingTests
    {
        /// <summary>
        /// A context that queues posts until <see cref="RunPending"/>, like a UI message loop.
        /// </summary>
        private class QueueContext : SynchronizationContext
        {
            /// <summary>
            /// Not locked; the context is used from one thread only.
            /// </summary>
            private readonly Queue<Action> _queue = new Queue<Action>();

            public override void Post(SendOrPostCallback d, object state) { _queue.Enqueue(() => d(state)); }

            public override void Send(SendOrPostCallback d, object state) { d(state); }

            public void RunPending()
            {
                // The count is checked again each pass, so callbacks posted while draining also
                // run in the same call.
                while (_queue.Count > 0)
                    _queue.Dequeue()();
            }
        }

        [Fact]
        public void J25_ScheduledActionAndPostAsyncRunAfterTheCurrentMessage()
        {
            var previous = SynchronizationContext.Current;
            var context = new QueueContext();
            // Helpers that post to the current context now queue into this one until RunPending.
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                var runs = 0;
                var scheduled = new ScheduledAction { Action = () => runs++ };
                scheduled.Schedule();
                // Two Schedule calls before the queue runs must give one run.
                scheduled.Schedule();
                var posted = context.PostAsync(() => 42);
                // Task.Exception wraps the thrown exception in an AggregateException, hence the
                // InnerException checks.
                var failed = context.PostAsync(() => { throw new InvalidOperationException(); });
                Assert.Equal(0, runs);
                Assert.False(posted.IsCompleted);

                context.RunPending();
                Assert.Equal(1, runs);
                Assert.False(scheduled.Scheduled);
                Assert.Equal(42, posted.Result);
                Assert.IsType<InvalidOperationException>(failed.Exception.InnerException);
                // A method run through ToAsync that throws faults its task.
                var thrown = new Func<int>(() => { throw new InvalidOperationException(); }).ToAsync();
                // ToAsync posts to the current context, so the fault shows only once the queue is
                // drained.
                context.RunPending();
                Assert.IsType<InvalidOperationException>(thrown.Exception.InnerException);
                // Send runs the function at once and hands back its value, 7.
                Assert.Equal(7, context.Send(() => 7));

                // A disposed action drops a pending run.
                scheduled.Schedule();
                scheduled.Dispose();
                context.RunPending();
                // Disposing after Schedule drops the queued run, so runs stays at 1.
                Assert.Equal(1, runs);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        [Fact]
        public void J25_SynchronizedMonitorRaisesUpdatedOnceAtOutermostExit()
        {
            var monitor = new SynchronizedMonitor();
            var updates = 0;
            monitor.Updated += (s, e) => updates++;

            // Enter returns an IDisposable whose disposal exits, and nested entries are counted.
            using (monitor.Enter())
            {
                monitor.RequestUpdate();
                using (monitor.Enter())
                    monitor.RequestUpdate();
                // No event while still inside the outer entry.
                Assert.Equal(0, updates);
            }
            // Two requests, one of them nested, raise Updated once.
            Assert.Equal(1, updates);

            using (monitor.Enter()) { }
            // An entry with no request raises nothing.
            Assert.Equal(1, updates);
            // Requesting an update without holding the monitor throws
            // SynchronizationLockException.
            Assert.Throws<SynchronizationLockException>(() => monitor.RequestUpdate());

            // An Updated handler that throws still releases the lock for other threads.
            var failing = new SynchronizedMonitor();
            failing.Updated += (s, e) => { throw new InvalidOperationException(); };
            // Entered without using, so that Exit can be called directly and its exception
            // asserted.
            failing.Enter();
            failing.RequestUpdate();
            Assert.Throws<InvalidOperationException>(() => failing.Exit());
            // Another thread must be able to enter within 5 seconds; Wait returns false on a
            // timeout.
            Assert.True(System.Threading.Tasks.Task.Run(() => failing.Enter().Dispose()).Wait(5000));
        }
    }
}
