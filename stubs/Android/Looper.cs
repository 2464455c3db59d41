// Stand-in for Android.OS.Looper: the app's main thread with its message loop.
// One thread takes posted actions one at a time; a SynchronizationContext on that thread brings awaits back to it.
// Idle handlers (as MessageQueue.IdleHandler) run when the queue has drained.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace Android.OS
{
    public sealed class Looper
    {
        static readonly Looper Main = new Looper();

        readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        readonly List<Action> _idleHandlers = new List<Action>();
        Thread _thread;
        int _busy;
        long _lastWork = System.Environment.TickCount64;

        public static Looper MainLooper => Main;

        public bool IsCurrentThread => Thread.CurrentThread == _thread;

        /// <summary>Work that is not on the queue but will come back to it (e.g. requests in flight).</summary>
        public static int PendingOutside;

        /// <summary>Raised for an exception that escapes a posted action (on Android the app would crash).</summary>
        public event Action<Exception> Crashed;

        public void Post(Action action)
        {
            Interlocked.Exchange(ref _lastWork, System.Environment.TickCount64);
            _queue.Add(action);
        }

        public void AddIdleHandler(Action handler) => _idleHandlers.Add(handler);

        /// <summary>
        /// Starts the main thread (once) and returns. As Android's runtime does, the phone's language
        /// becomes the culture of the main thread and the default for every other thread.
        /// </summary>
        public void Start()
        {
            if (_thread != null)
                return;
            var culture = PhoneCulture(Java.Util.Locale.Default.ToLanguageTag());
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = culture;
            _thread = new Thread(() =>
            {
                CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = culture;
                Loop();
            }) { IsBackground = true, Name = "main" };
            _thread.Start();
        }

        /// <summary>A tag .NET does not know falls back to its language alone, an unknown language to the invariant culture.</summary>
        static CultureInfo PhoneCulture(string tag)
        {
            foreach (var name in new[] { tag, tag.Split('-')[0] })
            {
                try
                {
                    return new CultureInfo(name);
                }
                catch (CultureNotFoundException)
                {
                }
            }
            return CultureInfo.InvariantCulture;
        }

        void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext(this));
            while (true)
            {
                if (!_queue.TryTake(out var action))
                {
                    foreach (var handler in _idleHandlers.ToArray())
                        Run(handler);
                    if (_queue.Count == 0)
                        Volatile.Write(ref _busy, 0);
                    action = _queue.Take();
                }
                Volatile.Write(ref _busy, 1);
                Run(action);
                Interlocked.Exchange(ref _lastWork, System.Environment.TickCount64);
            }
        }

        void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Crashed?.Invoke(ex);
            }
        }

        /// <summary>Waits until nothing is queued, nothing runs, nothing is pending and the loop has been quiet a while.</summary>
        public void WaitUntilIdle(int quietMs = 250, int timeoutMs = 30000)
        {
            var start = System.Environment.TickCount64;
            while (System.Environment.TickCount64 - start < timeoutMs)
            {
                Thread.Sleep(20);
                if (_queue.Count == 0 && Volatile.Read(ref _busy) == 0 && Volatile.Read(ref PendingOutside) <= 0
                    && System.Environment.TickCount64 - Interlocked.Read(ref _lastWork) >= quietMs)
                    return;
            }
        }
    }

    public sealed class LooperSynchronizationContext : SynchronizationContext
    {
        readonly Looper _looper;

        public LooperSynchronizationContext(Looper looper)
        {
            _looper = looper;
        }

        public override void Post(SendOrPostCallback d, object state) => _looper.Post(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (_looper.IsCurrentThread)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                _looper.Post(() => { try { d(state); } finally { done.Set(); } });
                done.Wait();
            }
        }

        public override SynchronizationContext CreateCopy() => this;
    }
}
