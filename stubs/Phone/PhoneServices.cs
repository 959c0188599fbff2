// Stand-in for the phone's OS: the platform services Xamarin.Forms asks the host for,
// and the main thread as a work queue.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    /// <summary>
    /// The main thread's queue. Async void methods report their start and end here, so the host
    /// knows when the app has work in flight.
    /// </summary>
    public class MainQueue : SynchronizationContext
    {
        readonly BlockingCollection<Action> colWork = new BlockingCollection<Action>();
        int iOutstanding;

        public int Outstanding => Volatile.Read(ref iOutstanding);

        public override void Post(SendOrPostCallback d, object state) => colWork.Add(() => d(state));

        /// <summary>
        /// Unlike SynchronizationContext.Send, which runs the callback before returning, this only
        /// queues it, so the caller does not wait for it to run.
        /// </summary>
        public override void Send(SendOrPostCallback d, object state) => Post(d, state);

        public override void OperationStarted() => Interlocked.Increment(ref iOutstanding);

        public override void OperationCompleted() => Interlocked.Decrement(ref iOutstanding);

        public bool TryTake(out Action oWork, int iMilliseconds) => colWork.TryTake(out oWork, iMilliseconds);
    }

    public class PhoneServices : IPlatformServices, ISystemResourcesProvider
    {
        readonly MainQueue oQueue;
        readonly Action<string> oLog;

        public PhoneServices(MainQueue queue, string runtimePlatform, Action<string> log)
        {
            oQueue = queue;
            oLog = log;
            RuntimePlatform = runtimePlatform;
        }

        public string RuntimePlatform { get; }

        public bool IsInvokeRequired => SynchronizationContext.Current != oQueue;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => oQueue.Post(_ => action(), null);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer oTimer = null;
            oTimer = new Timer(_ => oQueue.Post(__ =>
            {
                if (callback())
                {
                    oTimer.Change(interval, Timeout.InfiniteTimeSpan);
                }
            }, null), null, interval, Timeout.InfiniteTimeSpan);
        }

        public void OpenUriAction(Uri uri) => oLog("OPEN " + uri);

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies().Append(typeof(TalleTra.Droid.SaveAndLoad).Assembly).Distinct().ToArray();
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        /// <summary>
        /// Every view measures as zero by zero here, where a platform would measure its native
        /// control.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(0, 0));

        public Ticker CreateTicker() => new PhoneTicker();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new HttpClient().GetStreamAsync(uri, cancellationToken);

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        public void QuitApplication() => Environment.Exit(0);

        public IResourceDictionary GetSystemResources() => new ResourceDictionary();

        public class PhoneInfo : DeviceInfo
        {
            /// <summary>
            /// The screen sizes and scaling are fixed here instead of being read from the device.
            /// </summary>
            public override Size PixelScreenSize => new Size(1080, 1920);
            public override Size ScaledScreenSize => new Size(360, 640);
            public override double ScalingFactor => 3;
        }

        class PhoneTicker : Ticker
        {
            /// <summary>
            /// The ticker never starts here, so Xamarin.Forms animations get no frames, unlike on a
            /// device.
            /// </summary>
            protected override void EnableTimer()
            {
            }

            protected override void DisableTimer()
            {
            }
        }
    }
}
