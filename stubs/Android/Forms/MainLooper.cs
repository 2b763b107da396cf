// Stands in for Android's main-thread looper (android.os.Looper.getMainLooper) that Xamarin.Forms.Platform.Android
// dispatches to. A host pumps it: RunPending runs what is due, RunUntilIdle runs until the app is quiet.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// The main-thread queue. Work posted from any thread runs on the thread that pumps (the one that called
    /// Prepare, ActivityHost.Start or Forms.Init). That thread gets a SynchronizationContext, so awaits in event
    /// handlers come back to it, and async void handlers count as pending work until they finish.
    /// </summary>
    public static class MainLooper
    {
        sealed class Item
        {
            public long Due, Seq;
            public Action Action;
        }

        static readonly object gate = new object();
        static readonly List<Item> queue = new List<Item>();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static long seq;
        static int operations;
        static int requests;

        /// <summary>The main thread, or null before Prepare.</summary>
        public static Thread Thread { get; private set; }

        public static SynchronizationContext SynchronizationContext { get; } = new LooperSynchronizationContext();

        public static bool IsMainThread => Thread.CurrentThread == Thread;

        /// <summary>Async void handlers started on the main thread and not finished yet.</summary>
        public static int PendingOperations => Volatile.Read(ref operations);

        /// <summary>HTTP requests sent and not answered yet.</summary>
        public static int PendingRequests => Volatile.Read(ref requests);

        /// <summary>Called for an exception that escapes work run on the main thread; when nobody listens it goes to stderr.</summary>
        public static event Action<Exception> UnhandledException;

        /// <summary>Makes the calling thread the main thread (once) and installs the SynchronizationContext on it.</summary>
        public static void Prepare()
        {
            lock (gate)
            {
                if (Thread == null)
                {
                    Thread = Thread.CurrentThread;
                    HttpRequestCounter.Start();
                }
            }
            if (IsMainThread && SynchronizationContext.Current != SynchronizationContext)
                SynchronizationContext.SetSynchronizationContext(SynchronizationContext);
        }

        public static void Post(Action action) => PostDelayed(action, TimeSpan.Zero);

        public static void PostDelayed(Action action, TimeSpan delay)
        {
            if (action == null) throw new ArgumentNullException(nameof(action));
            lock (gate)
            {
                var item = new Item { Due = clock.ElapsedTicks + (long)(Math.Max(0, delay.TotalSeconds) * Stopwatch.Frequency), Seq = seq++, Action = action };
                int i = queue.Count;
                while (i > 0 && queue[i - 1].Due > item.Due) i--;
                queue.Insert(i, item);
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>Runs every action that is due now (including ones they post for now); returns how many ran.</summary>
        public static int RunPending()
        {
            Prepare();
            if (!IsMainThread) throw new InvalidOperationException("Only the main thread pumps the main looper.");
            int ran = 0;
            while (ran < 100000)
            {
                Item item;
                lock (gate)
                {
                    if (queue.Count == 0 || queue[0].Due > clock.ElapsedTicks) break;
                    item = queue[0];
                    queue.RemoveAt(0);
                }
                Run(item.Action);
                ran++;
            }
            return ran;
        }

        /// <summary>
        /// Runs the queue until nothing is due, no async handler or HTTP request is pending and no timer falls due
        /// within <paramref name="quiet"/> (default 100 ms). Returns false if that did not happen within timeout.
        /// </summary>
        public static bool RunUntilIdle(TimeSpan timeout, TimeSpan? quiet = null)
        {
            var quietTicks = (long)((quiet ?? TimeSpan.FromMilliseconds(100)).TotalSeconds * Stopwatch.Frequency);
            var deadline = clock.ElapsedTicks + (long)(timeout.TotalSeconds * Stopwatch.Frequency);
            while (true)
            {
                RunPending();
                lock (gate)
                {
                    long now = clock.ElapsedTicks;
                    bool busy = PendingOperations > 0 || PendingRequests > 0;
                    long next = queue.Count > 0 ? queue[0].Due : long.MaxValue;
                    if (!busy && (next == long.MaxValue || next - now > quietTicks))
                        return true;
                    if (now >= deadline)
                        return false;
                    long waitTicks = Math.Min(Math.Min(next - now, deadline - now), Stopwatch.Frequency / 20);
                    if (waitTicks > 0)
                        Monitor.Wait(gate, TimeSpan.FromSeconds((double)waitTicks / Stopwatch.Frequency));
                }
            }
        }

        static void Run(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                var handler = UnhandledException;
                if (handler != null) handler(e);
                else Console.Error.WriteLine("E/AndroidRuntime: FATAL EXCEPTION: main\n" + e);
            }
        }

        static void Wake()
        {
            lock (gate) Monitor.PulseAll(gate);
        }

        sealed class LooperSynchronizationContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => MainLooper.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (IsMainThread) { d(state); return; }
                Exception error = null;
                using var done = new ManualResetEventSlim();
                MainLooper.Post(() =>
                {
                    try { d(state); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                done.Wait();
                if (error != null) throw new System.Reflection.TargetInvocationException(error);
            }

            public override void OperationStarted() => Interlocked.Increment(ref operations);

            public override void OperationCompleted()
            {
                Interlocked.Decrement(ref operations);
                Wake();
            }

            public override SynchronizationContext CreateCopy() => this;
        }

        /// <summary>Counts HttpClient requests in flight through .NET's HTTP diagnostics events.</summary>
        sealed class HttpRequestCounter : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            static IDisposable subscription;

            public static void Start() => subscription ??= DiagnosticListener.AllListeners.Subscribe(new HttpRequestCounter());

            public void OnNext(DiagnosticListener listener)
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                    listener.Subscribe(this, (name, a, b) => name == "System.Net.Http.Request" || name == "System.Net.Http.Response");
            }

            public void OnNext(KeyValuePair<string, object> e)
            {
                if (e.Key == "System.Net.Http.Request") Interlocked.Increment(ref requests);
                else if (e.Key == "System.Net.Http.Response") { Interlocked.Decrement(ref requests); Wake(); }
            }

            public void OnCompleted() { }
            public void OnError(Exception error) { }
        }
    }
}
