// Stand-in for Microsoft.AppCenter (the analytics and crash service): no service here; events and errors go to the app's log (stderr).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Microsoft.AppCenter
{
    /// <summary>The service entry point; logs which services were started.</summary>
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services)
        {
            Console.Error.WriteLine("[appcenter] start " + string.Join(", ", (services ?? Array.Empty<Type>()).Select(t => t.Name)));
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    /// <summary>Custom events; each prints <c>[analytics] name {k=v,…}</c> to stderr.</summary>
    public static class Analytics
    {
        static volatile bool enabled = true;

        public static Task SetEnabledAsync(bool enabled)
        {
            Analytics.enabled = enabled;
            return Task.CompletedTask;
        }

        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            if (!enabled) return;
            var line = "[analytics] " + name;
            if (properties != null && properties.Count > 0)
                line += " {" + string.Join(",", properties.Select(p => p.Key + "=" + p.Value)) + "}";
            Console.Error.WriteLine(line);
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    /// <summary>Handled errors; each prints <c>[crash] Type: message</c> to stderr.</summary>
    public static class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            if (exception == null) return;
            var message = exception.Message?.Replace('\n', ' ').Replace('\r', ' ');
            Console.Error.WriteLine("[crash] " + exception.GetType().Name + ": " + message);
        }
    }
}
