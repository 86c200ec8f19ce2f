// Stand-in for the phone's main (UI) thread: the Android looper that runs the app's UI work in order.
// One dedicated thread runs posted work one item at a time; its SynchronizationContext brings the
// app's async continuations back to it. Each app start gets a new context: work that a previous
// app (a finished "process") still posts is dropped.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace SYRINOR.Host
{
    public sealed class UiThread
    {
        public static readonly UiThread Instance = new UiThread();

        readonly BlockingCollection<(Action Work, bool Background)> queue = new BlockingCollection<(Action, bool)>();
        readonly Thread thread;
        readonly Stopwatch clock = Stopwatch.StartNew();
        long lastWork;
        int running;
        int generation;

        /// <summary>Runs on the UI thread whenever the queue runs dry (the host refreshes the screen there).</summary>
        public Action Idle;
        /// <summary>Receives exceptions thrown by posted work (on a phone they would end the app).</summary>
        public Action<Exception> Error;

        UiThread()
        {
            thread = new Thread(Loop) { IsBackground = true, Name = "UI" };
            thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == thread;

        public int Generation => generation;

        /// <summary>Starts a new app generation: timers and contexts of the previous one stop working.</summary>
        public void NewGeneration()
        {
            Interlocked.Increment(ref generation);
            lock (waits)
            {
                waits.Clear();
                sites.Clear();
            }
            Invoke(() => SynchronizationContext.SetSynchronizationContext(new UiContext(this, generation)));
        }

        public void Post(Action work, bool background = false)
        {
            if (!background)
                Interlocked.Exchange(ref lastWork, clock.ElapsedMilliseconds);
            queue.Add((work, background));
        }

        void Post(Action work, int gen)
        {
            if (gen == generation)
                Post(work);
        }

        public void Invoke(Action work) => Invoke<object>(() => { work(); return null; });

        /// <summary>Runs work on the UI thread and waits for it; exceptions come back to the caller.</summary>
        public T Invoke<T>(Func<T> work)
        {
            if (IsCurrent)
                return work();
            T result = default;
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    try { result = work(); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null)
                throw new InvalidOperationException(error.Message, error);
            return result;
        }

        /// <summary>Device.StartTimer: calls back on the UI thread every interval while it returns true.</summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            var gen = generation;
            var wait = interval < TimeSpan.FromSeconds(1) ? Waiting(interval) : null;
            Timer timer = null;
            timer = new Timer(_ => Post(() =>
            {
                bool again = false;
                try
                {
                    if (gen == generation)
                        again = callback();
                }
                finally
                {
                    if (again)
                        timer.Change(interval, Timeout.InfiniteTimeSpan);
                    else
                    {
                        timer.Dispose();
                        if (wait != null)
                            lock (waits)
                                waits.Remove(wait);
                    }
                }
            }, background: true));
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }

        // A short timer is the app waiting a moment before it goes on (MainPageHelper.Wait): the app
        // is busy until it fires. The same place waiting again and again for over five seconds is
        // polling for something that may never come, and counts as idle.
        sealed class Wait
        {
            public string Site;
            public long PollStart;
        }

        readonly List<Wait> waits = new List<Wait>();
        readonly Dictionary<string, (long PollStart, long Last)> sites = new Dictionary<string, (long, long)>();
        static readonly string[] plumbing = { "SYRINOR.Host.", "Xamarin.Forms.", "System.", "SYRINOR.Mobile.Helpers.MainPageHelper", "Controls.Helpers.Processor" };

        Wait Waiting(TimeSpan interval)
        {
            var site = string.Join("|", new StackTrace(1, false).GetFrames()
                .Select(f => f.GetMethod()).Where(m => m?.DeclaringType != null)
                .Select(m => m.DeclaringType.FullName + "." + m.Name)
                .Where(name => !plumbing.Any(name.StartsWith)).Take(2));
            var now = clock.ElapsedMilliseconds;
            lock (waits)
            {
                var pollStart = sites.TryGetValue(site, out var seen) && now - seen.Last <= 2 * interval.TotalMilliseconds + 100 ? seen.PollStart : now;
                sites[site] = (pollStart, now);
                var wait = new Wait { Site = site, PollStart = pollStart };
                waits.Add(wait);
                return wait;
            }
        }

        bool Waiting()
        {
            var now = clock.ElapsedMilliseconds;
            lock (waits)
            {
                foreach (var wait in waits)
                    sites[wait.Site] = (wait.PollStart, now);
                return waits.Any(w => now - w.PollStart <= 5000);
            }
        }

        /// <summary>True when nothing is queued, running or briefly waited for, and no foreground work came for the quiet time.</summary>
        public bool IsQuiet(TimeSpan quiet) =>
            queue.Count == 0 && Volatile.Read(ref running) == 0 &&
            clock.ElapsedMilliseconds - Interlocked.Read(ref lastWork) >= quiet.TotalMilliseconds && !Waiting();

        void Loop()
        {
            foreach (var (work, background) in queue.GetConsumingEnumerable())
            {
                Interlocked.Exchange(ref running, 1);
                try { work(); }
                catch (Exception e) { Error?.Invoke(e); }
                if (!background)
                    Interlocked.Exchange(ref lastWork, clock.ElapsedMilliseconds);
                if (queue.Count == 0)
                {
                    try { Idle?.Invoke(); }
                    catch (Exception e) { Error?.Invoke(e); }
                }
                Interlocked.Exchange(ref running, 0);
            }
        }

        sealed class UiContext : SynchronizationContext
        {
            readonly UiThread ui;
            readonly int gen;

            public UiContext(UiThread ui, int gen)
            {
                this.ui = ui;
                this.gen = gen;
            }

            public override void Post(SendOrPostCallback d, object state) => ui.Post(() => d(state), gen);

            public override void Send(SendOrPostCallback d, object state)
            {
                if (ui.IsCurrent)
                    d(state);
                else
                    ui.Invoke(() => d(state));
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
