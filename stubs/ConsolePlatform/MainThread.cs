// Part of the console stand-in for the phone platform: the app's one main thread. Work posted to
// it (BeginInvokeOnMainThread, await continuations) runs in order on the thread that runs it.
using System.Collections.Generic;
using System.Threading;

namespace ConsolePlatform
{
    public class MainThread : SynchronizationContext
    {
        private readonly Queue<(SendOrPostCallback Callback, object State)> queue = new Queue<(SendOrPostCallback, object)>();

        /// <summary>
        /// Async void handlers that have started and not yet finished.
        /// </summary>
        private int operations;

        public Thread Thread { get; } = Thread.CurrentThread;

        public override void Post(SendOrPostCallback callback, object state)
        {
            lock (queue)
            {
                queue.Enqueue((callback, state));
                Monitor.Pulse(queue);
            }
        }

        public override void OperationStarted()
        {
            lock (queue)
            {
                operations++;
            }
        }

        public override void OperationCompleted()
        {
            lock (queue)
            {
                operations--;
                Monitor.Pulse(queue);
            }
        }

        /// <summary>
        /// Runs the queued work, waiting for more while a handler still runs, until the app is
        /// idle. afterEach runs after every piece of work.
        /// </summary>
        public void RunUntilIdle(System.Action afterEach)
        {
            while (true)
            {
                (SendOrPostCallback Callback, object State) work;
                lock (queue)
                {
                    while (queue.Count == 0)
                    {
                        if (operations == 0)
                        {
                            return;
                        }
                        Monitor.Wait(queue);
                    }
                    work = queue.Dequeue();
                }
                work.Callback(work.State);
                afterEach();
            }
        }
    }
}
