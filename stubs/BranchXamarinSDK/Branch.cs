// Stands in for BranchXamarinSDK.Branch (BranchXamarinSDK package).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Xamarin.Forms;

namespace BranchXamarinSDK
{
    /// <summary>
    /// The Branch service, handled locally. A session starts at init, and again for each link
    /// handed to <see cref="OpenLink"/>; the app's callback gets the session data on the main thread.
    /// Events are kept in <see cref="SentEvents"/>. The first session's data is kept in
    /// LocalApplicationData/BranchXamarinSDK/install.json, which also marks later sessions as not first.
    /// </summary>
    public class Branch
    {
        static Branch instance;

        readonly object gate = new object();
        readonly IBranchSessionInterface callback;
        Dictionary<string, object> firstParams;
        Dictionary<string, object> lastParams = new Dictionary<string, object>();

        internal Branch(string branchKey, IBranchSessionInterface callback)
        {
            BranchKey = branchKey;
            this.callback = callback;
        }

        /// <summary>The instance set up by BranchAndroid.Init, or null before it.</summary>
        public static Branch GetInstance() => instance;

        internal static Branch Create(string branchKey, IBranchSessionInterface callback)
        {
            instance = new Branch(branchKey, callback);
            return instance;
        }

        public string BranchKey { get; }
        public bool TrackingDisabled { get; private set; }

        /// <summary>
        /// Hosts whose links are Branch links (the link domain that Branch's dashboard gives the app's key; the host
        /// sets it); other links reach the app as non-Branch links.
        /// </summary>
        public static ISet<string> LinkDomains { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Events sent while tracking was enabled, oldest first.</summary>
        public IReadOnlyList<BranchEvent> SentEvents
        {
            get { lock (gate) return sentEvents.ToList(); }
        }
        readonly List<BranchEvent> sentEvents = new List<BranchEvent>();

        static string InstallFile => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BranchXamarinSDK", "install.json");

        public void SetTrackingDisabled(bool disabled) => TrackingDisabled = disabled;

        public void SendEvent(BranchEvent branchEvent)
        {
            if (branchEvent == null || TrackingDisabled)
                return;
            lock (gate)
                sentEvents.Add(branchEvent);
        }

        /// <summary>The data of the app's first session (the link it was installed from, if any).</summary>
        public Dictionary<string, object> GetFirstReferringParams()
        {
            lock (gate)
                return new Dictionary<string, object>(firstParams ?? new Dictionary<string, object>());
        }

        /// <summary>The data of the latest session.</summary>
        public Dictionary<string, object> GetLastReferringParams()
        {
            lock (gate)
                return new Dictionary<string, object>(lastParams);
        }

        /// <summary>Android opening the app with a link: starts a session for it.</summary>
        public void OpenLink(string link) => StartSession(link);

        internal void StartSession(string link)
        {
            Dictionary<string, object> data;
            lock (gate)
            {
                data = LinkData(link);
                var isFirst = LoadFirstParams() == null;
                data["+is_first_session"] = isFirst;
                if (isFirst)
                    SaveFirstParams(data);
                lastParams = data;
            }
            var copy = new Dictionary<string, object>(data);
            RunOnMainThread(() => callback?.InitSessionComplete(copy));
        }

        Dictionary<string, object> LinkData(string link)
        {
            var data = new Dictionary<string, object> { ["+clicked_branch_link"] = false };
            if (string.IsNullOrWhiteSpace(link))
                return data;
            if (!Uri.TryCreate(link, UriKind.Absolute, out var uri) || !LinkDomains.Contains(uri.Host))
            {
                data["+non_branch_link"] = link;
                return data;
            }

            // A Branch link: its query values become link data, and the link without its query is the deep link path.
            data["+clicked_branch_link"] = true;
            data["~referring_link"] = link;
            data["$deeplink_path"] = uri.GetLeftPart(UriPartial.Path);
            foreach (var pair in uri.Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = pair.Split('=', 2);
                var key = Uri.UnescapeDataString(parts[0].Replace('+', ' '));
                if (key.Length > 0)
                    data[key] = parts.Length > 1 ? Uri.UnescapeDataString(parts[1].Replace('+', ' ')) : string.Empty;
            }
            return data;
        }

        Dictionary<string, object> LoadFirstParams()
        {
            if (firstParams == null && File.Exists(InstallFile))
            {
                var saved = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(InstallFile)) ?? new Dictionary<string, string>();
                firstParams = saved.ToDictionary(p => p.Key, p => (object)p.Value);
            }
            return firstParams;
        }

        void SaveFirstParams(Dictionary<string, object> data)
        {
            firstParams = new Dictionary<string, object>(data);
            Directory.CreateDirectory(Path.GetDirectoryName(InstallFile));
            File.WriteAllText(InstallFile, JsonSerializer.Serialize(data.ToDictionary(p => p.Key, p => Convert.ToString(p.Value))));
        }

        static void RunOnMainThread(Action action)
        {
            try
            {
                Device.BeginInvokeOnMainThread(action);
            }
            catch (InvalidOperationException)
            {
                // No Forms platform yet: call back directly.
                action();
            }
        }
    }
}
