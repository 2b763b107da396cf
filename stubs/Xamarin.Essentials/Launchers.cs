// Stand-in for Xamarin.Essentials Launcher, Browser and Share: no other app here, so each prints one line.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>Opens a URI in another app; here prints <c>[launcher] uri</c>.</summary>
    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
            if (uri == null) throw new ArgumentNullException(nameof(uri));
            Console.Out.WriteLine("[launcher] " + uri.OriginalString);
            return Task.CompletedTask;
        }
    }

    /// <summary>Opens a web page; here prints <c>[browser] url</c>.</summary>
    public static class Browser
    {
        public static Task OpenAsync(string uri)
        {
            if (uri == null) throw new ArgumentNullException(nameof(uri));
            Console.Out.WriteLine("[browser] " + uri);
            return Task.CompletedTask;
        }
    }

    /// <summary>The share sheet; here prints <c>[share] text</c>.</summary>
    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            if (request == null) throw new ArgumentNullException(nameof(request));
            Console.Out.WriteLine("[share] " + request.Text);
            return Task.CompletedTask;
        }
    }

    public abstract class ShareRequestBase
    {
        public string Title { get; set; }
    }

    public class ShareTextRequest : ShareRequestBase
    {
        public string Subject { get; set; }
        public string Text { get; set; }
    }
}
