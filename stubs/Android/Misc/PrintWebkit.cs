// Stands in for Mono.Android's Android.Print (the print spooler) and Android.Webkit.WebView.
// PrintManager.Print prints "[print] job" and runs the adapter's layout and write into a file under the data folder,
// as the system print dialog would before handing the document to a printer.
using System;
using System.IO;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Platform.Android;

namespace Android.Print
{
    public enum PrintContentType { Document = 0, Photo = 1, Unknown = -1 }

    public class PrintAttributes : Java.Lang.Object
    {
        public Margins MinMargins { get; set; }
        public MediaSize Size { get; set; }

        public sealed class Margins : Java.Lang.Object
        {
            public static readonly Margins NoMargins = new Margins(0, 0, 0, 0);
            public Margins(int leftMils, int topMils, int rightMils, int bottomMils) { LeftMils = leftMils; TopMils = topMils; RightMils = rightMils; BottomMils = bottomMils; }
            public int LeftMils { get; }
            public int TopMils { get; }
            public int RightMils { get; }
            public int BottomMils { get; }
        }

        public sealed class MediaSize : Java.Lang.Object
        {
            public static readonly MediaSize IsoA4 = new MediaSize("ISO_A4", 8270, 11690);
            public static readonly MediaSize NaLetter = new MediaSize("NA_LETTER", 8500, 11000);
            public MediaSize(string id, int widthMils, int heightMils) { Id = id; WidthMils = widthMils; HeightMils = heightMils; }
            public string Id { get; }
            public int WidthMils { get; }
            public int HeightMils { get; }
        }

        public sealed class Resolution : Java.Lang.Object
        {
            /// <summary>
            /// Drops the label, which the Android class keeps.
            /// </summary>
            public Resolution(string id, string label, int horizontalDpi, int verticalDpi) { Id = id; HorizontalDpi = horizontalDpi; VerticalDpi = verticalDpi; }
            public string Id { get; }
            public int HorizontalDpi { get; }
            public int VerticalDpi { get; }
        }
    }

    public sealed class PageRange : Java.Lang.Object
    {
        public static readonly PageRange AllPages = new PageRange(0, int.MaxValue);
        public PageRange(int start, int end) { Start = start; End = end; }
        public int Start { get; }
        public int End { get; }
    }

    public sealed class PrintDocumentInfo : Java.Lang.Object
    {
        PrintDocumentInfo(string name, PrintContentType type) { Name = name; ContentType = type; }
        public string Name { get; }
        public PrintContentType ContentType { get; }

        public sealed class Builder : Java.Lang.Object
        {
            readonly string name;
            PrintContentType type = PrintContentType.Unknown;
            public Builder(string name) { this.name = name; }
            public Builder SetContentType(PrintContentType type) { this.type = type; return this; }
            /// <summary>
            /// Ignores the page count, which the Android builder stores in the document info.
            /// </summary>
            public Builder SetPageCount(int pageCount) => this;
            public PrintDocumentInfo Build() => new PrintDocumentInfo(name, type);
        }
    }

    public abstract class PrintDocumentAdapter : Java.Lang.Object
    {
        public virtual void OnStart() { }
        public abstract void OnLayout(PrintAttributes oldAttributes, PrintAttributes newAttributes, CancellationSignal cancellationSignal, LayoutResultCallback callback, Bundle extras);
        public abstract void OnWrite(PageRange[] pages, ParcelFileDescriptor destination, CancellationSignal cancellationSignal, WriteResultCallback callback);
        public virtual void OnFinish() { }

        public abstract class LayoutResultCallback : Java.Lang.Object
        {
            public virtual void OnLayoutFinished(PrintDocumentInfo info, bool changed) { }
            public virtual void OnLayoutFailed(string error) { }
            public virtual void OnLayoutCancelled() { }
        }

        public abstract class WriteResultCallback : Java.Lang.Object
        {
            public virtual void OnWriteFinished(PageRange[] pages) { }
            public virtual void OnWriteFailed(string error) { }
            public virtual void OnWriteCancelled() { }
        }
    }

    public sealed class PrintJob : Java.Lang.Object
    {
        internal PrintJob(string name, string file) { Name = name; OutputFile = file; }
        public string Name { get; }
        /// <summary>Where the spooled document was written.</summary>
        public string OutputFile { get; }
    }

    /// <summary>The print spooler.</summary>
    public sealed class PrintManager : Java.Lang.Object
    {
        readonly Context context;
        internal PrintManager(Context context) { this.context = context; }

        public PrintJob Print(string printJobName, PrintDocumentAdapter documentAdapter, PrintAttributes attributes)
        {
            Console.Out.WriteLine("[print] " + printJobName);
            var dir = Path.Combine(Android.App.AndroidDevice.DataDirectory, "print");
            Directory.CreateDirectory(dir);
            var file = Path.Combine(dir, string.Join("_", printJobName.Split(Path.GetInvalidFileNameChars())));
            var job = new PrintJob(printJobName, file);
            MainLooper.Post(() => Spool(documentAdapter, attributes ?? new PrintAttributes { Size = PrintAttributes.MediaSize.IsoA4 }, file));
            return job;
        }

        static void Spool(PrintDocumentAdapter adapter, PrintAttributes attributes, string file)
        {
            adapter.OnStart();
            var layout = new Layout();
            adapter.OnLayout(null, attributes, new CancellationSignal(), layout, null);
            // Only a synchronous OnLayoutFinished call is seen here; the Android spooler waits for
            // the callback, so an adapter that finishes layout later gets nothing written.
            if (layout.Info != null)
            {
                using var stream = File.Create(file);
                // The write callback is ignored and the stream is closed when this block ends,
                // while Android waits for OnWriteFinished before using the output.
                adapter.OnWrite(new[] { PageRange.AllPages }, new ParcelFileDescriptor(new Java.IO.FileDescriptor(stream)), new CancellationSignal(), new Write());
            }
            adapter.OnFinish();
        }

        sealed class Layout : PrintDocumentAdapter.LayoutResultCallback
        {
            public PrintDocumentInfo Info;
            public override void OnLayoutFinished(PrintDocumentInfo info, bool changed) => Info = info;
        }

        sealed class Write : PrintDocumentAdapter.WriteResultCallback { }
    }
}

namespace Android.Webkit
{
    /// <summary>A web view: remembers what it was given to show; nothing renders here.</summary>
    public class WebView : Android.Widget.FrameLayout
    {
        public WebView(Context context) : base(context) { }

        public string Url { get; private set; }
        public string Data { get; private set; }

        public void LoadUrl(string url) => Url = url;
        /// <summary>
        /// Keeps only the data; the MIME type and encoding are ignored.
        /// </summary>
        public void LoadData(string data, string mimeType, string encoding) => Data = data;
        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl) { Url = baseUrl; Data = data; }
    }
}
