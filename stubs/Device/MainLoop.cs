// Stand-in for the phone's main (UI) thread: one thread running the callbacks posted to its
// SynchronizationContext in order, as Android's main looper does. An exception escaping a
// callback is printed as a crash of the app; the loop goes on.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace PhoneDevice
{
    internal sealed class MainLoop : SynchronizationContext
    {
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private readonly Thread thread;
        private readonly Stopwatch sinceWork = Stopwatch.StartNew();
        private volatile bool running;

        public MainLoop()
        {
            thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        public override void Post(SendOrPostCallback callback, object state) => queue.Add(() => callback(state));

        public override void Send(SendOrPostCallback callback, object state)
        {
            if (Thread.CurrentThread == thread)
                callback(state);
            else
                Run(() => callback(state));
        }

        public override SynchronizationContext CreateCopy() => this;

        /// <summary>Runs the action on the main thread and waits for it; its exception is thrown here.</summary>
        public void Run(Action action) => Run<object>(() => { action(); return null; });

        public T Run<T>(Func<T> func)
        {
            var done = new TaskCompletionSource<T>();
            queue.Add(() =>
            {
                try { done.SetResult(func()); }
                catch (Exception e) { done.SetException(e); }
            });
            return done.Task.GetAwaiter().GetResult();
        }

        /// <summary>Waits until the main thread has had nothing to do for quietMs (at most maxMs in all).</summary>
        public void Settle(int quietMs = 150, int maxMs = 3000)
        {
            var total = Stopwatch.StartNew();
            while (total.ElapsedMilliseconds < maxMs)
            {
                if (queue.Count == 0 && !running && sinceWork.ElapsedMilliseconds >= quietMs)
                    return;
                Thread.Sleep(10);
            }
        }

        private void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var action in queue.GetConsumingEnumerable())
            {
                running = true;
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Program.Crash(e);
                }
                finally
                {
                    running = false;
                    sinceWork.Restart();
                }
            }
        }
    }
}
